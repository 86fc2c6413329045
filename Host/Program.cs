// The start: a console program that plays Unity's part. It registers the scene builders, loads the
// first scene and runs frames, reading commands one a line from standard input or from a file:
//   frames N | click PATH | hold N PATH | mouse X Y down|move|up | key NAME | screen | quit
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		Application.LoadLevel(Scenes.First);
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (!Run(line))
				return 0;
		}
		EngineLoop.Quit();
		return 0;
	}

	// Runs one command; false once the run has ended (the game has quit).
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		switch (words[0])
		{
		case "frames":
			Frames(int.Parse(words[1]));
			break;
		case "click":
			Click(line.Trim().Substring(5).Trim());
			break;
		case "hold":
			Hold(int.Parse(words[1]), line.Trim().Substring(4).Trim().Substring(words[1].Length).Trim());
			break;
		case "mouse":
			Input.SetMousePosition(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f));
			if (words[3] != "move")
				Input.SetMouseButton(0, words[3] == "down");
			Frames(1);
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(words[1], true, out key))
			{
				Console.WriteLine("key: the game reads no key " + words[1]);
				break;
			}
			Input.PressKey(key);
			Frames(1);
			break;
		case "screen":
			Console.Write(Screens.Describe());
			break;
		case "quit":
			EngineLoop.Pause(true); // the player leaves the game: the phone pauses it first
			EngineLoop.Quit();
			return false;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
		return !EngineLoop.HasQuit;
	}

	// Runs count frames, fewer if the game quits.
	public static void Frames(int count)
	{
		for (int i = 0; i < count && !EngineLoop.HasQuit; i++)
			EngineLoop.Step();
	}

	// NGUI's press, release and click on the object at that hierarchy path, as a touch would send them,
	// the press held for that many frames (a disabled button, whose collider NGUI switches off, gets none).
	public static bool Hold(int frames, string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null)
		{
			Console.WriteLine("click: nothing on screen at " + path);
			return false;
		}
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
		{
			Console.WriteLine("click: " + path + " is disabled");
			return false;
		}
		UICamera.Notify(go, "OnPress", true);
		Frames(frames);
		UICamera.Notify(go, "OnPress", false);
		UICamera.Notify(go, "OnClick", null);
		return true;
	}

	public static bool Click(string path)
	{
		return Hold(0, path);
	}
}
