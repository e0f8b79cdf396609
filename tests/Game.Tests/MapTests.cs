/*
 * Each test builds a fresh GameRun, sets the map phase and any extra save data before the map
 * opens, then drives it only through key taps and frame steps. Results are read in two ways: the
 * active page's status string, and the sprite names of what is on screen, filtered by object name.
 * Every run sits in a using block, so its data folder and engine state are dropped when the test
 * ends. Frame counts between taps give animations and slides time to finish before the next key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The level-select map (ComputerMap), driven by keys through MainMenu. The tests open the map as
// the car intro does, with a fresh slot's data (SaveTests takes the route from a new game).
public class MapTests
{
	/// <summary>
	/// The map phase is set before StartComputerMap, so the map opens straight in that phase:
	/// "intro", "area", "level" or "gamecomplete".
	/// </summary>
	private static GameRun StartMap(string inMapStatus, Action<GameData> inSetup = null)
	{
		GameRun run = new GameRun();
		GameData tData = run.main.gameData;
		tData.players = 1;
		tData.player1Character = Character.Mamba;
		tData.SetMapStatus(inMapStatus);
		// inSetup runs after the one-player defaults, so it can override them, as the two-player
		// pause test does with players and player2Character.
		if (inSetup != null) {
			inSetup(tData);
		}
		run.main.mainMenu.StartComputerMap();
		return run;
	}

	// Area 0 already visited (brief and download intro seen), its first two bounties open.
	private static void AreaSeen(GameData inData)
	{
		inData.areaData[0].briefPlayed = true;
		inData.areaData[0].areaShown = true;
		inData.SetLevelState(0, 0, "open");
		inData.SetLevelState(0, 1, "open");
	}

	/// <summary>
	/// Reads the active page, so it needs a page to be open; with none, the member access throws.
	/// </summary>
	private static string Status(GameRun inRun)
	{
		return inRun.main.mainMenu.active.GetStatus();
	}

	private static void WaitForAreas(GameRun inRun)
	{
		inRun.RunUntil(() => Status(inRun) == "area", 100, "the area screen");
		// Forty more frames after the status turns "area", so the first key lands after the screen
		// has settled rather than on the status change itself.
		inRun.Frames(40);
	}

	// The texts of the shown objects named inName (text sprites are named after their text).
	private static List<string> Shown(string inName)
	{
		// The ": " is part of the prefix, so a name that only begins the same way does not match;
		// for example, "IntelRow: crimes: robbery and assault" gives "crimes: robbery and
		// assault".
		string tPrefix = inName + ": ";
		return GameRun.Shown().Where(s => s.StartsWith(tPrefix)).Select(s => s.Substring(tPrefix.Length)).ToList();
	}

	private static bool BountiesReady()
	{
		// The bounties count as ready once any intelButton sprite is on screen.
		return Shown("intelButton").Count > 0;
	}

	[Fact]
	public void TheMapsBootIntroPlaysToTheAreasAndAKeySkipsIt()
	{
		using (GameRun run = StartMap("intro"))
		{
			// Checked before any frame runs: the intro status holds from the moment the map opens.
			Assert.Equal("intro", Status(run));
			// Watched: slide, noise, password, the network's logo, then the areas.
			run.RunUntil(() => Shown("logo").Count > 0, 600, "the logo");
			run.RunUntil(() => Status(run) == "area", 200, "the areas");
			Assert.Equal("area", run.main.gameData.GetMapStatus());

			// The intro again, skipped by a key while the scene slides.
			run.main.gameData.SetMapStatus("intro");
			run.main.mainMenu.StartComputerMap(false);
			// Thirty frames puts the Space tap inside the slide, so the skip goes to "toArea"
			// rather than to the areas directly.
			run.Frames(30);
			run.Tap(KeyCode.Space);
			Assert.Equal("toArea", Status(run));
			run.RunUntil(() => Status(run) == "area", 25, "the areas");
		}
	}

	[Fact]
	public void AreasScrollAndALockedOneIsRefusedThenLeftForTheNearestOpenOne()
	{
		using (GameRun run = StartMap("area", d => d.SetAreaState(1, "open")))
		{
			WaitForAreas(run);
			// Area 1, opened by the setup, is where the map opens; one step right reaches area 2,
			// which stays locked.
			Assert.Equal(1, run.main.gameData.areaNr);
			run.Tap(KeyCode.RightArrow);
			run.Frames(50);
			Assert.Equal(2, run.main.gameData.areaNr);
			// Locked: the first engage is refused ("AccessDenied").
			run.Tap(KeyCode.Return);
			run.Frames(10);
			Assert.Equal("area", Status(run));
			Assert.Equal(2, run.main.gameData.areaNr);
			// A second engage a second later moves to the nearest open area.
			run.Frames(60);
			run.Tap(KeyCode.Return);
			run.Frames(50);
			Assert.Equal(1, run.main.gameData.areaNr);
			run.Tap(KeyCode.LeftArrow);
			run.Frames(50);
			Assert.Equal(0, run.main.gameData.areaNr);
		}
	}

	[Fact]
	public void AnAreasBriefPlaysOnItsFirstVisitOnlyThenItsBounties()
	{
		using (GameRun run = StartMap("area"))
		{
			WaitForAreas(run);
			run.Tap(KeyCode.Return);
			run.RunUntil(() => Status(run) == "brief", 80, "the brief");
			run.RunUntil(() => Shown("BriefSubtitle").Count > 0, 60, "the brief's subtitles");
			Assert.Equal("hunters, this is your dispatcher.", Shown("BriefSubtitle")[0]);
			run.Frames(200);
			run.Tap(KeyCode.Return);
			Assert.Equal("toLevel", Status(run));
			// The coordinates download, then the bounties; the brief does not come back.
			run.RunUntil(() => { Assert.Empty(Shown("BriefSubtitle")); return BountiesReady(); }, 900, "the bounties");

			run.Tap(KeyCode.Backspace);
			WaitForAreas(run);
			run.Tap(KeyCode.Return);
			Assert.Equal("toLevel", Status(run));
			// Forty frames, against 900 the first time, shows the second visit skips what filled
			// the first wait.
			run.RunUntil(BountiesReady, 40, "the bounties");
		}
	}

	[Fact]
	public void BountiesAreBrowsedAndABountysIntelIsPagedAndClosed()
	{
		using (GameRun run = StartMap("level", AreaSeen))
		{
			// With the brief and the area already seen, the "level" phase shows the bounties
			// within ten frames.
			run.RunUntil(BountiesReady, 10, "the bounties");
			run.Tap(KeyCode.RightArrow);
			run.Frames(50);
			Assert.Equal(1, run.main.gameData.levelNr);
			// Z opens the intel of the bounty under the cursor, here bounty 1.
			run.Tap(KeyCode.Z);
			Assert.Equal(new[] { "1/2" }, Shown("IntelPage"));
			Assert.Contains("42.702504_-83.298738", Shown("IntelRow"));
			Assert.Contains("crimes: robbery and assault", Shown("IntelRow"));
			run.Tap(KeyCode.RightArrow);
			Assert.Equal(new[] { "2/2" }, Shown("IntelPage"));
			run.Frames(20);
			run.Tap(KeyCode.LeftArrow);
			Assert.Equal(new[] { "1/2" }, Shown("IntelPage"));
			run.Tap(KeyCode.Backspace);
			Assert.Empty(Shown("IntelPanel"));
			Assert.Equal("level", Status(run));
			run.Tap(KeyCode.LeftArrow);
			run.Frames(50);
			Assert.Equal(0, run.main.gameData.levelNr);
		}
	}

	[Fact]
	public void EngageOnAnOpenBountyStartsLoadingItsLevel()
	{
		using (GameRun run = StartMap("level", AreaSeen))
		{
			run.RunUntil(BountiesReady, 10, "the bounties");
			run.Tap(KeyCode.RightArrow);
			run.Frames(50);
			// Engage acts on the release; the LoadLevel page is opened in that frame
			// and not run here.
			Engine.Tap(KeyCode.Return);
			// Engine.Tap with two frames, not run.Tap, whose three frames would go on to step the
			// LoadLevel page just opened.
			run.Frames(2);
			Assert.Equal("1-2_hoodlum", run.main.devLevelName);
			Assert.Equal("LoadLevel", run.Page);
		}
	}

	[Fact]
	public void BackingOutGoesToTheAreasThenAskedToTheTitle()
	{
		using (GameRun run = StartMap("level", AreaSeen))
		{
			run.RunUntil(BountiesReady, 10, "the bounties");
			run.Tap(KeyCode.Backspace);
			WaitForAreas(run);
			run.Tap(KeyCode.Backspace);
			Assert.Equal("QuestionMenu", run.Page);
			run.Tap(KeyCode.Return);
			Assert.Equal("toExit", Status(run));
			run.WaitForPage("LogoMenu", 120);
		}
	}

	private static void Pause(GameRun inRun)
	{
		inRun.Tap(KeyCode.Escape);
		Assert.Equal("MapPauseMenu", inRun.Page);
	}

	[Fact]
	public void MapPauseResumesAndOpensTheOptions()
	{
		using (GameRun run = StartMap("area"))
		{
			WaitForAreas(run);
			Pause(run);
			run.Tap(KeyCode.Return);
			Assert.Equal("ComputerMap", run.Page);
			Assert.Equal("area", Status(run));
			Pause(run);
			run.Choose(3);
			Assert.Equal("OptionMenu", run.Page);
			run.Tap(KeyCode.Backspace);
			Assert.Equal("MapPauseMenu", run.Page);
		}
	}

	[Fact]
	public void MapPauseOffersTheCheatMenuWhenAllowed()
	{
		using (GameRun run = StartMap("area", d => d.CheatAllowed = true))
		{
			WaitForAreas(run);
			Pause(run);
			run.Choose(4);
			Assert.Equal("CheatMenu", run.Page);
		}
	}

	[Fact]
	public void MapPauseKicksAndJoinsPlayerTwoChangesCharacterAndQuits()
	{
		using (GameRun run = StartMap("area", d => { d.players = 2; d.player2Character = Character.SawJaw; }))
		{
			WaitForAreas(run);
			Pause(run);
			// Row 2 asks a question: confirming it with two players drops player 2, and with one
			// player joins them again.
			run.Choose(2);
			run.Tap(KeyCode.Return);
			Assert.Equal(1, run.main.gameData.players);
			Assert.Equal("ComputerMap", run.Page);
			Pause(run);
			run.Choose(2);
			run.Tap(KeyCode.Return);
			Assert.Equal(2, run.main.gameData.players);
			Assert.Equal("ComputerMap", run.Page);
			Pause(run);
			run.Choose(1);
			Assert.Equal("ChoosePlayerMenu", run.Page);

			// The map is reopened directly from the character page rather than by going back
			// through it.
			run.main.mainMenu.StartComputerMap();
			WaitForAreas(run);
			Pause(run);
			// Without CheatAllowed, row 4 of the pause menu is the quit question; the cheat test
			// shows the same row opening CheatMenu.
			run.Choose(4);
			Assert.Equal("QuestionMenu", run.Page);
			run.Tap(KeyCode.Return);
			run.WaitForPage("LogoMenu", 120);
		}
	}

	[Fact]
	public void ALockedBountyIsRefusedThenTheCursorGoesToTheLastOpenOne()
	{
		using (GameRun run = StartMap("level", AreaSeen))
		{
			run.RunUntil(BountiesReady, 10, "the bounties");
			run.Tap(KeyCode.RightArrow);
			run.Frames(50);
			run.Tap(KeyCode.RightArrow);
			run.Frames(50);
			// The third bounty is locked: no level, no intel.
			run.Tap(KeyCode.Return);
			run.Tap(KeyCode.Z);
			// An empty devLevelName shows that no level load began.
			Assert.Equal("", run.main.devLevelName);
			Assert.Empty(Shown("IntelPanel"));
			run.Frames(60);
			// The second engage, after the wait, moves the cursor to bounty 1, the last open one,
			// whose intel shows the coordinates seen before.
			run.Tap(KeyCode.Return);
			run.Frames(50);
			run.Tap(KeyCode.Z);
			Assert.Contains("42.702504_-83.298738", Shown("IntelRow"));
		}
	}

	[Fact]
	public void TheGameCompleteBriefEndsTheRunWithTheCredits()
	{
		using (GameRun run = StartMap("gamecomplete"))
		{
			// "gamecomplete" opens on the brief with no frame run, and that brief ends on the
			// credits.
			Assert.Equal("brief", Status(run));
			run.RunUntil(() => Shown("BriefSubtitle").Count > 0, 60, "the brief's subtitles");
			Assert.Equal("every crew is gone.", Shown("BriefSubtitle")[0]);
			run.WaitForPage("Credits", 800);
		}
	}
}
