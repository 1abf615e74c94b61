// The start: a console program that plays Unity's part for the scripts in src/. It reads commands from
// standard input, one a line, and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program
{
	public static void Main()
	{
		Player.Begin();
		Console.WriteLine(Player.Screen());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() != "")
			{
				Player.Command(line.Trim());
				Console.WriteLine(Player.Screen());
			}
		}
	}
}

/// <summary>
/// A UI button: clicking it calls its handler while the object it is on is shown and no shown lock
/// covers it.
/// </summary>
public class Button
{
	public string name;
	public GameObject on, cover;
	public Action onClick;

	public bool reachable
	{
		get { return on.activeInHierarchy && (cover == null || !cover.activeInHierarchy); }
	}
}

/// <summary>
/// Unity's part: the loaded scene's objects and buttons, the frames and the commands.
/// </summary>
public static class Player
{
	public static List<GameObject> objects = new List<GameObject>();
	public static List<Button> buttons = new List<Button>();
	public static Checkpoints car;
	public static Collider road, ground;

	public static void Begin()
	{
		Time.time = 0;
		Time.deltaTime = 1f / 64;
		Application.levels = new[] { "Loading", "Menu", "GamePlay", "GamePlay_1" };
		Load("Loading");
	}

	public static GameObject Find(string name)
	{
		return objects.FirstOrDefault(o => o.name == name);
	}

	/// <summary>
	/// Drops the old scene's objects, builds the new one and runs Start on its scripts.
	/// </summary>
	public static void Load(string name)
	{
		objects.Clear();
		buttons.Clear();
		car = null;
		MonoBehaviour.invoked.Clear();
		Application.loadedLevelName = name;
		Scenes.Build(name);
		foreach (GameObject o in objects.ToList())
		{
			o.SendMessage("Start");
		}
	}

	public static void Frame()
	{
		Time.time += Time.deltaTime;
		foreach (GameObject o in objects.ToList())
		{
			if (o.activeInHierarchy)
			{
				o.SendMessage("Update");
			}
		}
		foreach (KeyValuePair<float, Action> call in MonoBehaviour.invoked.Where(c => c.Key <= Time.time).ToList())
		{
			MonoBehaviour.invoked.Remove(call);
			call.Value();
		}
		Input.keysDown.Clear();
		if (Application.levelToLoad != null)
		{
			string name = Application.levelToLoad;
			Application.levelToLoad = null;
			Load(name);
		}
	}

	public static void Command(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		float seconds;
		if (words[0] == "esc")
		{
			Input.keysDown.Add(KeyCode.Escape);
		}
		else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
		}
		else if (words[0] == "load" && words.Length == 2 && Application.levels.Contains(words[1]))
		{
			Application.levelToLoad = words[1];
		}
		else if (car != null && (words[0] == "offroad" || words[0] == "onroad"))
		{
			car.fr.ground = car.fl.ground = car.br.ground = car.bl.ground = words[0] == "onroad" ? road : ground;
		}
		else if (car != null && words[0] == "hit")
		{
			GameObject checkpoint = Checkpoint();
			if (checkpoint != null)
			{
				car.gameObject.SendMessage("OnTriggerEnter", checkpoint.GetComponent<Collider>());
			}
		}
		else if (buttons.Any(b => b.name == command))
		{
			Button button = buttons.FirstOrDefault(b => b.name == command && b.reachable);
			if (button != null)
			{
				button.onClick();
			}
		}
		else
		{
			Console.WriteLine("unknown command: " + command);
			return;
		}
		for (int i = 0; i < frames; i++)
		{
			Frame();
		}
	}

	static GameObject Checkpoint()
	{
		return objects.FirstOrDefault(o => o.tag == "Finish" && o.activeInHierarchy);
	}

	public static string Screen()
	{
		string screen = "[" + Application.loadedLevelName + "] " + string.Join(" ", objects.Where(o => o.activeInHierarchy).Select(o => o.name));
		GameObject coins = Find("MenuCoins");
		if (coins != null)
		{
			screen += "\ncoins: " + coins.GetComponent<UnityEngine.UI.Text>().text;
		}
		if (car != null)
		{
			GameObject checkpoint = Checkpoint();
			screen += "\ncheckpoint: " + (checkpoint == null ? "none" : checkpoint.name) + "  complete: " + Checkpoints.IsGameComplete + "  over: " + Checkpoints.IsGameOver;
		}
		return screen;
	}
}
