// One test a job, driving the scripts through the example's scenes and commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new Jobs for each test, so the constructor's reset runs before every test.
/// Parallel runs are turned off because all tests share the same static state.
/// </summary>
public class Jobs
{
	// The scripts share static state, so each test starts from cleared state and sets its own.
	public Jobs()
	{
		PlayerPrefs.DeleteAll();
		GUIFunc.moreselection = false;
		MenuGUI.levelnumber = 0;
		MenuGUI.LevelName = null;
		AudioListener.pause = false;
		Application.quit = false;
		// Begin comes after the resets so that the Loading scene starts with them in place; it
		// also puts Time.time back to 0.
		Player.Begin();
	}

	/// <summary>
	/// Player.Command runs at least one frame after each command, so Update and any due Invoke
	/// calls happen between commands, as they would between clicks.
	/// </summary>
	static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Player.Command(command);
		}
	}

	/// <summary>
	/// Shown uses activeInHierarchy, so it is false under a hidden parent; the tests read
	/// activeSelf where only the object's own flag counts.
	/// </summary>
	static bool Shown(string name)
	{
		return Player.Find(name).activeInHierarchy;
	}

	static string Coins()
	{
		return Player.Find("MenuCoins").GetComponent<UnityEngine.UI.Text>().text;
	}

	[Fact]
	public void LoadingOpensTheMenuAfterFiveSeconds()
	{
		// At 1/64 s a frame, wait 4.9 runs round(313.6) = 314 frames and reaches 4.90625 s. Then
		// wait 0.1 adds round(6.4) = 6 frames and reaches exactly 5 s, because sums of 1/64 are
		// exact in float. A call due at 5 s runs in that frame, and its load happens at the
		// frame's end.
		Run("wait 4.9");
		Assert.Equal("Loading", Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shown("menuPanel"));
	}

	[Fact]
	public void MenuStartShowsStoredCoinsVehicleAndLevelSetChoice()
	{
		PlayerPrefs.SetInt("coins", 300);
		PlayerPrefs.SetInt("carindex", 1);
		// Load sends Start with no frame after it, so these asserts see only what Start set.
		Player.Load("Menu");
		Assert.Equal("300", Coins());
		Assert.True(Player.Find("carSelection[1]").activeSelf);
		Assert.True(Player.Find("Buggylock").activeSelf);
		Assert.False(Shown("LevelSelection_M"));

		PlayerPrefs.SetInt("carindex", 2);
		PlayerPrefs.SetInt("carunlocked2", 1);
		GUIFunc.moreselection = true;
		Player.Load("Menu");
		Assert.True(Player.Find("carSelection[2]").activeSelf);
		Assert.False(Player.Find("Jeeplock").activeSelf);
		Assert.True(Shown("LevelSelection_M"));
	}

	[Fact]
	public void MenuButtonsAndEscapeMoveBetweenScreens()
	{
		PlayerPrefs.SetInt("carunlocked", 1);
		Player.Load("Menu");
		Run("play");
		Assert.True(Shown("VehicleSelection"));
		Assert.False(Shown("menuPanel"));
		// With carunlocked stored, carNext is expected to reach a playable vehicle, and carPlay is
		// expected to store its index.
		Run("carNext", "carPlay");
		Assert.True(Shown("LevelSelection_M"));
		Assert.Equal(1, PlayerPrefs.GetInt("carindex"));
		Run("level1");
		Assert.True(Shown("LevelSelection"));
		Run("back", "level2");
		Assert.True(Shown("LevelSelection2"));
		// Each back clicks the first reachable back button in add order, so the panel that is
		// shown decides which handler runs.
		Run("back", "back");
		Assert.True(Shown("VehicleSelection"));
		Run("back", "Setting");
		Assert.True(Shown("SettingPanel"));
		Run("back");
		Assert.True(Shown("menuPanel"));
		Run("play", "carNext", "lck2", "ok");
		Assert.False(Shown("sorry"));
		Assert.True(Shown("VehicleSelection"));

		// Frame clears Input.keysDown at its end, so each esc is seen by only one frame's Update.
		Run("carPrev", "carPlay", "level2", "esc");
		Assert.True(Shown("LevelSelection_M"));
		Run("esc");
		Assert.True(Shown("VehicleSelection"));
		Run("esc");
		Assert.True(Shown("menuPanel"));
		Assert.False(Shown("VehicleSelection"));
		Run("esc");
		Assert.True(Shown("quit"));
		Run("no");
		Assert.False(Shown("quit"));
		Run("esc", "yes");
		Assert.True(Application.quit);
	}

	[Fact]
	public void VehicleArrowsWrapAndLockedVehiclesHidePlay()
	{
		Player.Load("Menu");
		Run("play", "carNext");
		Assert.True(Shown("carSelection[1]"));
		Assert.True(Shown("Buggylock"));
		Assert.False(Shown("PlayIfLock"));
		Run("carPlay");
		Assert.False(Shown("LevelSelection_M"));
		Run("carNext");
		Assert.True(Shown("Jeeplock"));
		Assert.False(Shown("Buggylock"));
		Run("carNext");
		Assert.True(Shown("carSelection[0]"));
		Assert.True(Shown("PlayIfLock"));
		Run("carPrev");
		Assert.True(Shown("carSelection[2]"));
		Assert.False(Shown("carSelection[0]"));

		float angle = Player.Find("_plane").transform.eulerAngles.y;
		// wait 0 still runs Math.Max(1, 0) = 1 frame, so the angle is expected to grow by .5 in a
		// single Update.
		Run("wait 0");
		Assert.Equal(angle + .5f, Player.Find("_plane").transform.eulerAngles.y);
	}

	[Fact]
	public void LocksBuyVehiclesWithStoredCoins()
	{
		PlayerPrefs.SetInt("coins", 6200);
		Player.Load("Menu");
		Run("play", "carNext", "lck1");
		// The expected sums set the prices: 6200 - 1200 = 5000 for lck1, and later 9000 - 1500 =
		// 7500 for lck2, which 1200 coins can't meet.
		Assert.Equal("1200", Coins());
		Assert.Equal(1200, PlayerPrefs.GetInt("coins"));
		Assert.False(Shown("Buggylock"));
		Assert.True(Shown("PlayIfLock"));
		Run("carNext", "lck2");
		Assert.True(Shown("sorry"));
		Assert.True(Shown("Jeeplock"));
		Assert.Equal("1200", Coins());
		Assert.Equal(0, PlayerPrefs.GetInt("carunlocked2"));

		PlayerPrefs.SetInt("coins", 9000);
		Player.Load("Menu");
		Run("play", "carPrev", "lck2");
		Assert.Equal("1500", Coins());
		Assert.Equal(1, PlayerPrefs.GetInt("carunlocked2"));
		Assert.False(Shown("Jeeplock"));
	}

	[Fact]
	public void LevelButtonsLoadTheirSetsScene()
	{
		Player.Load("Menu");
		Run("play", "carPlay", "level1", "level1-1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal(1, MenuGUI.levelnumber);
		Assert.True(Shown("levels[0]"));
		Assert.True(Shown("level1[0]"));

		// A stored unlock2 of 3 is expected to hide LevelsToUnlock2[1], the cover of level2-3.
		PlayerPrefs.SetInt("unlock2", 3);
		Player.Load("Menu");
		Run("play", "carPlay", "level2", "level2-3");
		Assert.Equal("GamePlay_1", Application.loadedLevelName);
		Assert.Equal(3, MenuGUI.levelnumber);
		Assert.True(Shown("level3[0]"));
		Assert.False(Shown("levels[0]"));
	}

	[Fact]
	public void StoredUnlocksUncoverThatManyLevels()
	{
		PlayerPrefs.SetInt("unlock", 3);
		Player.Load("Menu");
		Assert.False(Player.Find("LevelsToUnlock[1]").activeSelf);
		Assert.True(Player.Find("LevelsToUnlock[2]").activeSelf);
		Assert.True(Player.Find("LevelsToUnlock2[0]").activeSelf);
		// level1-4 is covered by LevelsToUnlock[2], which stays shown with unlock 3.
		// Button.reachable therefore blocks the click, and no load happens.
		Run("play", "carPlay", "level1", "level1-4");
		Assert.Equal("Menu", Application.loadedLevelName);

		PlayerPrefs.SetInt("unlock", 0);
		PlayerPrefs.SetInt("unlock2", 3);
		Player.Load("Menu");
		Assert.True(Player.Find("LevelsToUnlock[0]").activeSelf);
		Assert.False(Player.Find("LevelsToUnlock2[1]").activeSelf);
		Assert.True(Player.Find("LevelsToUnlock2[2]").activeSelf);
	}

	[Fact]
	public void SettingsHoldAcrossLoads()
	{
		Player.Load("Menu");
		Run("Setting", "soundoff", "tilt");
		Assert.True(AudioListener.pause);
		// Clearing pause by hand means the later assert passes only if the reloaded menu sets
		// pause again from the stored settings.
		AudioListener.pause = false;
		Run("load Menu", "Setting");
		Assert.True(AudioListener.pause);
		Assert.True(Shown("soundOffButton"));
		Assert.False(Shown("soundOnButton"));
		Assert.True(Shown("TiltButton"));
		Assert.False(Shown("SteeringButton"));
	}

	[Theory]
	[InlineData("level1", "level1-1", "unlock", "unlock2")]
	[InlineData("level2", "level2-1", "unlock2", "unlock")]
	public void CheckpointsLeadToTheLevelsEnd(string set, string level, string unlock, string other)
	{
		Player.Load("Menu");
		// hit sends OnTriggerEnter with the first shown Finish object. Both sets use the level1
		// objects, because GamePlay and GamePlay_1 are built alike.
		Run("play", "carPlay", set, level, "hit");
		Assert.True(Player.car.checkMusic.GetComponent<AudioSource>().isPlaying);
		Assert.True(Shown("level1[1]"));
		Assert.False(Shown("level1[0]"));
		Run("hit", "hit");
		Assert.False(Checkpoints.IsGameComplete);
		Run("hit");
		Assert.True(Checkpoints.IsGameComplete);
		Assert.True(Shown("level1[3]"));
		Assert.Equal(2, PlayerPrefs.GetInt(unlock));
		Assert.Equal(0, PlayerPrefs.GetInt(other));

		// Replaying level 1 keeps a later unlock.
		PlayerPrefs.SetInt(unlock, 4);
		Run("load Menu", "play", "carPlay", set, level, "hit", "hit", "hit", "hit");
		Assert.True(Checkpoints.IsGameComplete);
		Assert.Equal(4, PlayerPrefs.GetInt(unlock));
	}

	[Fact]
	public void OffRoadTimerEndsTheSecondSetsRuns()
	{
		Player.Load("Menu");
		// Each offroad and onroad runs a frame too, so each stretch off road is 257 frames, about
		// 4.02 s. The wait 1 brings it to 321 frames, about 5.02 s, so the limit falls between the
		// two, and onroad restarts the count.
		Run("play", "carPlay", "level2", "level2-1", "offroad", "wait 4", "onroad", "offroad", "wait 4");
		Assert.False(Checkpoints.IsGameOver);
		Run("wait 1");
		Assert.True(Checkpoints.IsGameOver);

		Run("load Menu", "play", "carPlay", "level1", "level1-1", "offroad", "wait 10");
		Assert.False(Checkpoints.IsGameOver);
	}

	[Fact]
	public void MoreAndRateusOpenStoreAddresses()
	{
		Player.Load("Menu");
		// Console.Out is restored before Assert runs, so a failed match doesn't leave later output
		// going to the StringWriter.
		TextWriter console = Console.Out;
		foreach (string button in new[] { "More", "Rateus" })
		{
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			Run(button);
			Console.SetOut(console);
			Assert.Matches("OpenURL: https://\\S+", output.ToString());
		}
	}
}
