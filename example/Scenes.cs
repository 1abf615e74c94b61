// Builds each scene in code the way its scene file holds it: objects named after the scripts' public
// fields, the scripts attached, every field wired, and the buttons on their panels.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is called only from Player.Load, which clears the object and button lists first and sends
/// Start to every object afterwards, so every field wired here is set before any script's Start
/// runs.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Any name but Loading and Menu builds the one gameplay layout, so GamePlay and GamePlay_1 get
	/// the same objects.
	/// </summary>
	public static void Build(string name)
	{
		if (name == "Loading")
		{
			Make("Loading", null, true).AddComponent<Loading>();
		}
		else if (name == "Menu")
		{
			Menu();
		}
		else
		{
			GamePlay();
		}
	}

	/// <summary>
	/// Each object joins Player.objects in creation order, the list that Frame updates, Screen
	/// prints and Find searches. The shown flag is only the object's own, so a shown child under a
	/// hidden parent is still not activeInHierarchy.
	/// </summary>
	static GameObject Make(string name, GameObject parent, bool shown)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.SetActive(shown);
		Player.objects.Add(o);
		return o;
	}

	/// <summary>
	/// Names carry a zero-based index in brackets: name carSelection with count 3 gives
	/// carSelection[0] through carSelection[2].
	/// </summary>
	static List<GameObject> List(string name, int count, GameObject parent, bool shown)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < count; i++)
		{
			list.Add(Make(name + "[" + i + "]", parent, shown));
		}
		return list;
	}

	/// <summary>
	/// Command matches buttons by name, so several can share one, such as back. The click goes to
	/// the first in add order whose on object is shown and whose cover, if it has one, is hidden.
	/// </summary>
	static void Button(string name, GameObject on, Action onClick, GameObject cover = null)
	{
		Player.buttons.Add(new Button { name = name, on = on, onClick = onClick, cover = cover });
	}

	static void Menu()
	{
		GameObject canvas = Make("Canvas", null, true);
		MenuGUI menu = canvas.AddComponent<MenuGUI>();
		Setting setting = canvas.AddComponent<Setting>();
		LevelSelection levels = canvas.AddComponent<LevelSelection>();
		menu.menuPanel = Make("menuPanel", null, true);
		menu.SettingPanel = Make("SettingPanel", null, false);
		menu.VehicleSelection = Make("VehicleSelection", null, false);
		menu.LevelSelection_M = Make("LevelSelection_M", null, false);
		menu.LevelSelection = Make("LevelSelection", null, false);
		menu.LevelSelection2 = Make("LevelSelection2", null, false);
		menu.quit = Make("quit", null, false);
		menu.sorry = Make("sorry", null, false);
		menu._plane = Make("_plane", null, true);
		menu.carSelection = List("carSelection", 3, menu._plane, false);
		// The locks and PlayIfLock are children of VehicleSelection, so their buttons can be
		// reached only while that panel is shown, whatever their own flags.
		menu.Buggylock = Make("Buggylock", menu.VehicleSelection, false);
		menu.Jeeplock = Make("Jeeplock", menu.VehicleSelection, false);
		menu.PlayIfLock = Make("PlayIfLock", menu.VehicleSelection, true);
		menu.MenuCoins = Make("MenuCoins", null, true).AddComponent<Text>();
		setting.soundOnButton = Make("soundOnButton", menu.SettingPanel, true);
		setting.soundOffButton = Make("soundOffButton", menu.SettingPanel, true);
		setting.Buttons = Make("Buttons", menu.SettingPanel, true);
		setting.TiltButton = Make("TiltButton", menu.SettingPanel, true);
		setting.SteeringButton = Make("SteeringButton", menu.SettingPanel, true);
		levels.LevelsToUnlock = List("LevelsToUnlock", 5, menu.LevelSelection, true);
		levels.LevelsToUnlock2 = List("LevelsToUnlock2", 5, menu.LevelSelection2, true);

		foreach (string b in new[] { "play", "Setting", "More", "Rateus" })
		{
			Button(b, menu.menuPanel, () => menu.Buttons(b));
		}
		foreach (string b in new[] { "carNext", "carPrev", "back" })
		{
			Button(b, menu.VehicleSelection, () => menu.Buttons(b));
		}
		Button("carPlay", menu.PlayIfLock, () => menu.Buttons("carPlay"));
		Button("lck1", menu.Buggylock, () => menu.Buttons("lck1"));
		Button("lck2", menu.Jeeplock, () => menu.Buttons("lck2"));
		Button("ok", menu.sorry, () => menu.Buttons("ok"));
		foreach (string b in new[] { "level1", "level2", "back" })
		{
			Button(b, menu.LevelSelection_M, () => menu.Buttons(b));
		}
		// Level i is covered by list entry i - 2, so level 1 never is. For example, level1-4 is
		// covered by LevelsToUnlock[2] and does nothing while that entry is shown. The copy into
		// level is needed because the for variable is shared across passes; without it every
		// lambda would pass 6.
		for (int i = 1; i <= 5; i++)
		{
			int level = i;
			Button("level1-" + i, menu.LevelSelection, () => menu.levelselect(level), i > 1 ? levels.LevelsToUnlock[i - 2] : null);
			Button("level2-" + i, menu.LevelSelection2, () => menu.levelselect2(level), i > 1 ? levels.LevelsToUnlock2[i - 2] : null);
		}
		Button("back", menu.LevelSelection, () => menu.Buttons("back"));
		Button("back", menu.LevelSelection2, () => menu.Buttons("back"));
		Button("yes", menu.quit, () => menu.Buttons("yes"));
		Button("no", menu.quit, () => menu.Buttons("no"));
		foreach (string b in new[] { "soundon", "soundoff", "steering", "tilt", "buttons" })
		{
			Button(b, menu.SettingPanel, () => setting.SettingPanel(b));
		}
		Button("back", menu.SettingPanel, () => menu.Buttons("back"));
	}

	static void GamePlay()
	{
		// Storing the car in Player.car turns on the offroad, onroad and hit commands and the
		// checkpoint line of Screen.
		Checkpoints car = Player.car = Make("car", null, true).AddComponent<Checkpoints>();
		GameObject road = Make("road", null, true);
		// The tag is the only thing that tells road from ground. All four wheels start on road,
		// and offroad and onroad switch all four at once.
		road.tag = "road";
		Player.road = road.AddComponent<Collider>();
		Player.ground = Make("ground", null, true).AddComponent<Collider>();
		car.fr = car.gameObject.AddComponent<WheelCollider>();
		car.fl = car.gameObject.AddComponent<WheelCollider>();
		car.br = car.gameObject.AddComponent<WheelCollider>();
		car.bl = car.gameObject.AddComponent<WheelCollider>();
		car.fr.ground = car.fl.ground = car.br.ground = car.bl.ground = Player.road;
		car.checkMusic = Make("checkMusic", null, true);
		car.checkMusic.AddComponent<AudioSource>();
		// The holders start hidden and each checkpoint list hangs under one, so a checkpoint
		// counts as shown only when its own flag and its holder's are both on.
		car.levels = List("levels", 5, null, false);
		int[] counts = { 4, 8, 7, 7, 11 };
		List<GameObject>[] checkpoints = new List<GameObject>[5];
		for (int i = 0; i < 5; i++)
		{
			checkpoints[i] = List("level" + (i + 1), counts[i], car.levels[i], false);
			foreach (GameObject checkpoint in checkpoints[i])
			{
				// The Finish tag lets Player.Checkpoint find the object, and the Collider is what
				// hit passes to OnTriggerEnter; without it GetComponent would return null.
				checkpoint.tag = "Finish";
				checkpoint.AddComponent<Collider>();
			}
		}
		car.level1 = checkpoints[0];
		car.level2 = checkpoints[1];
		car.level3 = checkpoints[2];
		car.level4 = checkpoints[3];
		car.level5 = checkpoints[4];
	}
}
