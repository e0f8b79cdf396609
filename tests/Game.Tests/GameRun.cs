using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rewired.StandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program as the host does: a fresh data folder, the root object with Main, then frames.
/// </summary>
public sealed class GameRun : IDisposable
{
	public readonly List<string> log = new List<string>();
	public readonly List<string> pages = new List<string>();
	private readonly string dataDir;

	public Main main;

	public GameRun()
	{
		dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Engine.ThrowExceptions = true;
		Engine.Log = log.Add;
		Start();
	}

	// The program started again on the same data folder.
	public void Restart()
	{
		pages.Clear();
		Start();
	}

	private void Start()
	{
		Engine.Reset();
		Pads.Reset();
		main = new GameObject("Main").AddComponent<Main>();
		NotePage();
	}

	// Every level that LevelObjects and Game name.
	public static readonly string[] Levels = {
		"1-1_hoodlum", "1-2_hoodlum", "1-3_hoodlum", "1-4_hoodlum", "1-5_hoodlum", "1-5a_hoodlum",
		"2-1_misconducts", "2-2_misconducts", "2-3_misconducts", "2-4_misconducts", "2-5_misconducts", "2-5a_misconducts",
		"3-1_heatseekers", "3-2_heatseekers", "3-3_heatseekers", "3-4_heatseekers", "3-5_heatseekers", "3-5a_heatseekers",
		"4-1_no1_suspects", "4-2_no1_suspects", "4-3_no1_suspects", "4-4_no1_suspects", "4-5_no1_suspects", "4-5a_no1_suspects", "4-5b_no1_suspects",
		"6-1_test", "alpha_test1", "bravo_test1", "charlie_test1", "charlie_test2", "dev_test1" };

	// A fresh run whose level starts as the map starts it (MainMenu.StartLoadLevel): Mamba, with
	// Saw Jaw as player 2 when two play; waits until the game's status is inStatus.
	public static GameRun StartLevel(string inLevel, int inPlayers = 1, int inDifficulty = 1, string inStatus = "play")
	{
		GameRun run = WithPlayers(inPlayers, inDifficulty);
		run.main.mainMenu.StartLoadLevel(inLevel);
		run.RunUntil(() => run.Page == null && run.main.game != null && run.main.game.gameStatus == inStatus, 900, inStatus + " in " + inLevel);
		return run;
	}

	public static GameRun WithPlayers(int inPlayers = 1, int inDifficulty = 1)
	{
		GameRun run = new GameRun();
		GameData tData = run.main.gameData;
		tData.players = inPlayers;
		tData.player1Character = Character.Mamba;
		tData.player2Character = inPlayers == 2 ? Character.SawJaw : Character.None;
		tData.Difficulty = inDifficulty;
		return run;
	}

	// The first of the level's objects, idle or active, of type T that inWhere takes (any without
	// it); null when there is none.
	public T Find<T>(Func<T, bool> inWhere = null) where T : GeneralObject
	{
		return main.game.idleObjectArray.Concat(main.game.objectArray).OfType<T>().FirstOrDefault(o => inWhere == null || inWhere(o));
	}

	public void WaitForPlay(int inMax = 900)
	{
		RunUntil(() => Page == null && main.game != null && main.game.gameStatus == "play", inMax, "play");
	}

	public string Page
	{
		get { return main.mainMenu.active != null ? main.mainMenu.active.menuId : null; }
	}

	public void Frames(int inCount)
	{
		for (int i = 0; i < inCount && !Engine.QuitRequested; i++)
		{
			Pads.Step();
			Engine.Step();
			NotePage();
		}
	}

	// Steps until the condition holds; fails the test after inMax frames.
	public void RunUntil(Func<bool> inCondition, int inMax, string inWhat)
	{
		for (int i = 0; i < inMax; i++)
		{
			if (inCondition())
			{
				return;
			}
			Frames(1);
		}
		Assert.Fail("not reached in " + inMax + " frames: " + inWhat + " (pages: " + string.Join(" > ", pages) + ")");
	}

	public void WaitForPage(string inPage, int inMax = 3000)
	{
		RunUntil(() => Page == inPage, inMax, "page " + inPage);
	}

	// Waits until the title takes keys and presses one: the start menu opens.
	public void BootToStartMenu()
	{
		WaitForPage("LogoMenu", 4000);
		Frames(200);
		Tap(KeyCode.Return);
		WaitForPage("StartMenu", 200);
		Frames(30);
	}

	// Moves the cursor down inRow rows and confirms.
	public void Choose(int inRow)
	{
		for (int i = 0; i < inRow; i++)
		{
			Tap(KeyCode.DownArrow);
		}
		Tap(KeyCode.Return);
	}

	// A key pressed for one frame, then a few frames for the page to act on it.
	public void Tap(KeyCode inKey)
	{
		Engine.Tap(inKey);
		Frames(3);
	}

	// A pad button pressed, held a frame and let go.
	public void PadTap(Rewired.Joystick inPad, string inButton)
	{
		Pads.Press(inPad, inButton);
		Frames(2);
		Pads.Release(inPad, inButton);
		Frames(3);
	}

	// What the screen shows: "name: sprite" of every active object with a sprite.
	public static List<string> Shown()
	{
		List<string> tShown = new List<string>();
		foreach (GameObject tRoot in Engine.RootObjects)
		{
			AddShown(tRoot.transform, tShown);
		}
		return tShown;
	}

	private static void AddShown(Transform inTransform, List<string> inShown)
	{
		if (!inTransform.gameObject.activeInHierarchy)
		{
			return;
		}
		SpriteRenderer tRenderer = inTransform.gameObject.GetComponent<SpriteRenderer>();
		if (tRenderer != null && tRenderer.enabled && tRenderer.sprite != null)
		{
			inShown.Add(inTransform.gameObject.name + ": " + tRenderer.sprite.name);
		}
		for (int i = 0; i < inTransform.childCount; i++)
		{
			AddShown(inTransform.GetChild(i), inShown);
		}
	}

	public void Dispose()
	{
		Engine.Reset();
		Pads.Reset();
		Engine.Log = Console.WriteLine;
		if (Directory.Exists(dataDir))
		{
			Directory.Delete(dataDir, true);
		}
	}

	private void NotePage()
	{
		string tPage = Page;
		if (pages.Count == 0 || pages[pages.Count - 1] != tPage)
		{
			pages.Add(tPage);
		}
	}
}
