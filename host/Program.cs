// The engine's part and no more: the root object with the Main component (what the engine's scene
// does), the frame loop, scripted input, and a printout of what a screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.StandIn;
using Rewired;
using Rewired.StandIn;

public static class Program
{
	// One scripted input: a key or a pad button ("pad1.Jump"), pressed at a frame and held a number of frames.
	private class KeyEvent
	{
		public int frame;
		public int held = 1;
		public KeyCode key;
		public int pad;
		public string action;
	}

	public static int Main(string[] args)
	{
		int frames = 900;
		List<KeyEvent> events = new List<KeyEvent>();
		string slot = null;
		for (int i = 0; i < args.Length - 1; i += 2)
		{
			if (args[i] == "--frames")
			{
				frames = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
			}
			else if (args[i] == "--keys")
			{
				// "@file" reads the script from a file (as host/scripts/ has them).
				events = ParseKeys(args[i + 1].StartsWith("@") ? System.IO.File.ReadAllText(args[i + 1].Substring(1)) : args[i + 1]);
			}
			else if (args[i] == "--slot")
			{
				slot = args[i + 1];
			}
			else
			{
				Console.Error.WriteLine("usage: host [--frames N] [--slot A-L] [--keys \"frame:key[:held],frame:pad1.Action[:held]\" | --keys @file]");
				return 2;
			}
		}

		Engine.Reset();
		Pads.Reset();
		if (slot != null)
		{
			PrepareSlot(slot);
			Engine.Reset();
		}
		Main main = new GameObject("Main").AddComponent<Main>();
		// Every pad the script names is plugged in from the start.
		Dictionary<int, Joystick> pads = new Dictionary<int, Joystick>();
		foreach (KeyEvent e in events)
		{
			if (e.action != null && !pads.ContainsKey(e.pad))
			{
				pads[e.pad] = Pads.Plug("Virtual Pad " + e.pad);
			}
		}
		string page = null;
		string gameStatus = null;
		for (int frame = 0; frame < frames && !Engine.QuitRequested; frame++)
		{
			foreach (KeyEvent e in events)
			{
				if (e.frame == frame)
				{
					if (e.action != null) Pads.Press(pads[e.pad], e.action); else Engine.Press(e.key);
				}
				if (e.frame + e.held == frame)
				{
					if (e.action != null) Pads.Release(pads[e.pad], e.action); else Engine.Release(e.key);
				}
			}
			Pads.Step();
			Engine.Step();

			string nowPage = main.mainMenu != null && main.mainMenu.active != null ? main.mainMenu.active.menuId : "none";
			if (nowPage != page)
			{
				page = nowPage;
				Console.WriteLine("frame " + frame + ": page " + page);
			}
			string nowStatus = main.game != null ? main.game.gameStatus : null;
			if (nowStatus != gameStatus)
			{
				gameStatus = nowStatus;
				Console.WriteLine("frame " + frame + ": game " + gameStatus);
			}
		}
		if (Engine.QuitRequested)
		{
			Console.WriteLine("frame " + Engine.Frame + ": quit");
			return 0;
		}
		PrintScreen();
		return 0;
	}

	// A new save slot in the data folder, as a played-through one would be at area A level L: every
	// level before it killed, it open, the briefs of the areas reached played. Written by the game's
	// own save code on a Main that is then dropped.
	private static void PrepareSlot(string inSlot)
	{
		GameData tData = new GameObject("Main").AddComponent<Main>().gameData;
		string[] tParts = inSlot.Split('-');
		int tArea = int.Parse(tParts[0], CultureInfo.InvariantCulture) - 1;
		int tLevel = int.Parse(tParts[1], CultureInfo.InvariantCulture) - 1;
		tData.AddSaveSlot();
		tData.player1Character = Character.Mamba;
		for (int a = 0; a <= tArea; a++)
		{
			tData.SetAreaState(a, "open");
			tData.areaData[a].briefPlayed = a < tArea || tLevel > 0;
			tData.areaData[a].areaShown = tData.areaData[a].briefPlayed;
			for (int l = 0; l < 5; l++)
			{
				tData.SetLevelState(a, l, a < tArea || l < tLevel ? "killed" : (l == tLevel ? "open" : "locked"));
			}
		}
		tData.StartSaveSlot();
	}

	private static List<KeyEvent> ParseKeys(string script)
	{
		List<KeyEvent> events = new List<KeyEvent>();
		foreach (string entry in script.Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = entry.Trim().Split(':');
			KeyEvent e = new KeyEvent();
			e.frame = int.Parse(parts[0], CultureInfo.InvariantCulture);
			if (parts.Length > 2)
			{
				e.held = int.Parse(parts[2], CultureInfo.InvariantCulture);
			}
			if (parts[1].StartsWith("pad"))
			{
				int dot = parts[1].IndexOf('.');
				e.pad = int.Parse(parts[1].Substring(3, dot - 3), CultureInfo.InvariantCulture);
				e.action = parts[1].Substring(dot + 1);
			}
			else
			{
				e.key = (KeyCode)Enum.Parse(typeof(KeyCode), parts[1]);
			}
			events.Add(e);
		}
		return events;
	}

	// The stand-in for a screen: every active object that shows a sprite, with its position.
	private static void PrintScreen()
	{
		Console.WriteLine("screen at frame " + Engine.Frame + ":");
		foreach (GameObject root in Engine.RootObjects)
		{
			PrintObject(root.transform);
		}
	}

	private static void PrintObject(Transform t)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		SpriteRenderer r = t.gameObject.GetComponent<SpriteRenderer>();
		if (r != null && r.enabled && r.sprite != null && r.color.a > 0f)
		{
			Vector3 p = t.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:0},{2:0}) sprite {3}", t.gameObject.name, p.x, p.y, r.sprite.name));
		}
		for (int i = 0; i < t.childCount; i++)
		{
			PrintObject(t.GetChild(i));
		}
	}
}
