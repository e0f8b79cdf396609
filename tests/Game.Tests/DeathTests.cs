using System.IO;
using Rewired.StandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Death and restart, revive, player two joining and leaving, the pause menu, level complete, the
// cheat menu and the game's completion, in the dev test level alpha_test1 (start x 96, a
// checkpoint at x 250). Enemies are not fought here: their hits are Player.SetHit calls, the
// bounty's 1000-point pickup is Game.StartLevelDone (as ScorePopup calls it), and a level of the
// real areas is stood in for by setting gameData's area and level after the load.
public class DeathTests
{
	// An enemy's hits until the player is down.
	private static void Kill(Player inPlayer)
	{
		for (int i = 0; i < 10; i++)
		{
			inPlayer.SetHit(1, 0, 0, 1, true);
		}
	}

	private static void WalkPastTheCheckpoint(GameRun run)
	{
		Player tPlayer = run.main.game.player;
		Engine.Press(KeyCode.RightArrow);
		run.RunUntil(() => tPlayer.locX > 262, 300, "past the checkpoint");
		Engine.Release(KeyCode.RightArrow);
		run.Frames(2);
	}

	// A slot whose levels up to inArea, inLevel are done with every trophy; that level is open.
	private static void SlotUpTo(GameData inData, int inArea, int inLevel)
	{
		inData.AddSaveSlot();
		for (int a = 0; a <= inArea; a++)
		{
			inData.SetAreaState(a, "open");
			for (int l = 0; l < 5 && (a < inArea || l < inLevel); l++)
			{
				inData.SetLevelState(a, l, "killed", 3000, true, true, true);
			}
		}
		inData.SetLevelState(inArea, inLevel, "open");
		inData.areaNr = inArea;
		inData.levelNr = inLevel;
	}

	// The bounty is dead with every kill and stash taken; the results roll and are committed.
	private static void CompleteLevel(GameRun run)
	{
		Game tGame = run.main.game;
		tGame.player1Kills = tGame.killsNeeded = run.main.gameValues.levelKills[run.main.gameData.areaNr][run.main.gameData.levelNr];
		tGame.stashTaken[0] = tGame.stashTaken[1] = tGame.stashTaken[2] = true;
		tGame.StartLevelDone();
		run.WaitForPage("LevelComplete", 5);
		run.Frames(130);
		// Return fast-forwards the roll; the commit follows on the next beat.
		run.Tap(KeyCode.Return);
		run.Frames(45);
	}

	[Fact]
	public void DyingRestartsAtTheLevelStartThenAtThePassedCheckpoint()
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1"))
		{
			Game tGame = run.main.game;
			Kill(tGame.player);
			run.RunUntil(() => tGame.gameStatus == "gameover", 100, "the fade");
			run.WaitForPlay(300);
			Assert.Equal(tGame.level.startX, tGame.player.locX, 0);
			Assert.Equal("play", tGame.player.gameStatus);
			Assert.Equal(1, tGame.deaths);

			WalkPastTheCheckpoint(run);
			Kill(tGame.player);
			run.RunUntil(() => tGame.gameStatus == "gameover", 100, "the fade");
			run.WaitForPlay(300);
			// The surgery vehicle drives up and sets the player down beside the checkpoint.
			Assert.Equal(250 + 134, tGame.player.locX, 0);
			Assert.Equal("getbackup", tGame.player.gameStatus);
			run.RunUntil(() => tGame.surgeryVehicle.status == "in", 3, "the vehicle");
			Assert.True(GameObject.Find("SurgeryVehicle") != null);
			run.RunUntil(() => tGame.player.gameStatus == "play", 120, "the player up");
			run.RunUntil(() => tGame.surgeryVehicle.status == "idle", 200, "the vehicle gone");
			Assert.True(run.main.mainMenu.canChangePlayers);
			Assert.Equal(2, tGame.deaths);
		}
	}

	[Fact]
	public void APartnerHoldingActionRevivesAndOneLeftTooLongComesBackAtTheNextCheckpoint()
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1", 2))
		{
			Game tGame = run.main.game;
			Kill(tGame.playerB);
			run.RunUntil(() => tGame.revivePlayer.isOK, 100, "the revive");
			Assert.False(tGame.playerOnB);
			Assert.True(tGame.AllPlayersAlive());
			Assert.True(GameObject.Find("revive sign") != null);
			// Player one stands beside the body and holds action (X).
			Engine.Press(KeyCode.X);
			run.RunUntil(() => tGame.playerOnB, 120, "player two revived");
			Engine.Release(KeyCode.X);
			Assert.Equal("getbackup", tGame.playerB.gameStatus);
			Assert.Equal(tGame.playerB.startHealth / 2, tGame.playerB.health);
			run.RunUntil(() => tGame.playerB.gameStatus == "play", 100, "player two up");

			Kill(tGame.playerB);
			run.RunUntil(() => tGame.revivePlayer.isOK, 100, "the revive");
			run.RunUntil(() => !tGame.revivePlayer.isOK, 1000, "the revive time out");
			Assert.False(tGame.playerOnB);
			Assert.False(tGame.AllPlayersAlive());
			run.Frames(20);
			Assert.True(GameObject.Find("revive sign") == null);

			WalkPastTheCheckpoint(run);
			Assert.True(tGame.playerOnB);
			Assert.Equal("getbackup", tGame.playerB.gameStatus);
			Assert.Equal("in", tGame.surgeryVehicle.status);
		}
	}

	[Fact]
	public void PlayerTwoJoinsByKeyLeavesWithKillsFoldedAndJoinsAgainByPad()
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1"))
		{
			Game tGame = run.main.game;
			GameData tData = run.main.gameData;
			// Players can change once the level's title has gone.
			run.RunUntil(() => run.main.mainMenu.canChangePlayers, 300, "the level intro's end");
			// Player two's jump key: the pause menu's join row asks.
			run.Tap(KeyCode.R);
			Assert.Equal("QuestionMenu", run.Page);
			run.Tap(KeyCode.Return);
			Assert.Equal("SubChoosePlayerMenu", run.Page);
			// Player two steps to the second hunter offered and takes it.
			run.Tap(KeyCode.L);
			run.Tap(KeyCode.R);
			Assert.Null(run.Page);
			Assert.Equal(2, tData.players);
			Assert.True(tGame.playerOnB);
			Assert.Equal(Character.MowMan, tGame.playerB.character);

			tGame.player1Kills = 2;
			tGame.player2Kills = 3;
			run.Tap(KeyCode.Escape);
			run.Choose(2);
			Assert.Equal("QuestionMenu", run.Page);
			// Player one's held dash stays held: only player two's keys are reset.
			tGame.dashKey = true;
			run.Choose(0);
			Assert.True(tGame.dashKey);
			Assert.Null(run.Page);
			Assert.Equal(1, tData.players);
			Assert.False(tGame.playerOnB);
			Assert.Equal(5, tGame.player1Kills);

			// Two pads: the first press claims each; player two's jump asks, the next one joins.
			Rewired.Joystick tPad1 = Pads.Plug("pad 1");
			Rewired.Joystick tPad2 = Pads.Plug("pad 2");
			PadTap(run, tPad1, "Dash");
			PadTap(run, tPad2, "Jump");
			Assert.Equal("QuestionMenu", run.Page);
			PadTap(run, tPad2, "Jump");
			Assert.Null(run.Page);
			Assert.True(tGame.playerOnB);
		}
	}

	private static void PadTap(GameRun run, Rewired.Joystick inPad, string inButton)
	{
		Pads.Press(inPad, inButton);
		run.Frames(2);
		Pads.Release(inPad, inButton);
		run.Frames(3);
	}

	[Fact]
	public void PauseResumesOpensOptionsAndChangesTheCharacter()
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1"))
		{
			Game tGame = run.main.game;
			run.Tap(KeyCode.Escape);
			Assert.Equal("PauseMenu", run.Page);
			Assert.Equal("gameMenu", tGame.gameStatus);
			run.Tap(KeyCode.Return);
			Assert.Null(run.Page);
			Assert.Equal("play", tGame.gameStatus);

			run.Tap(KeyCode.Escape);
			run.Choose(3);
			Assert.Equal("OptionMenu", run.Page);
			run.Tap(KeyCode.Backspace);
			Assert.Equal("PauseMenu", run.Page);

			run.Tap(KeyCode.UpArrow);
			run.Tap(KeyCode.UpArrow);
			run.Tap(KeyCode.Return);
			Assert.Equal("QuestionMenu", run.Page);
			run.Choose(0);
			Assert.Equal("ChoosePlayerMenu", run.Page);
			run.RunUntil(() => run.main.mainMenu.active.GetStatus() == "choose", 600, "the hunters");
			run.Tap(KeyCode.RightArrow);
			run.Tap(KeyCode.Return);
			run.Frames(20);
			run.Tap(KeyCode.Return);
			// The level starts again with the new hunter.
			run.WaitForPage("LoadLevel", 200);
			Assert.Equal(Character.SawJaw, run.main.gameData.player1Character);
		}
	}

	[Theory]
	[InlineData(0, "ComputerMap")]
	[InlineData(1, "LogoMenu")]
	[InlineData(2, null)]
	public void QuitFromThePauseGoesToTheMapTheTitleOrTheDesktop(int inRow, string inPage)
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1"))
		{
			// The map shows the area of the level (alpha_test1 stands for 1-1).
			run.main.gameData.areaNr = 0;
			run.main.gameData.levelNr = 0;
			run.Tap(KeyCode.Escape);
			run.Choose(5);
			Assert.Equal("AbandonGameMenu", run.Page);
			run.Choose(inRow);
			Assert.Equal("QuestionMenu", run.Page);
			run.Choose(0);
			if (inPage == null)
			{
				Assert.True(Engine.QuitRequested);
				return;
			}
			run.WaitForPage(inPage, 200);
			Assert.False(run.main.game.IsActive());
		}
	}

	[Fact]
	public void LevelCompleteSavesOpensTheNextBountyAndOffersARestartOnALevelDoneBefore()
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1"))
		{
			GameData tData = run.main.gameData;
			SlotUpTo(tData, 0, 0);
			string tSlotFile = Path.Combine(Application.persistentDataPath, "saves", "slot" + tData.slotId + ".sav");
			Assert.False(File.Exists(tSlotFile));
			CompleteLevel(run);
			LevelData tDone = tData.areaData[0].levels[0];
			Assert.True(tDone.kills && tDone.stash && tDone.survive);
			Assert.Equal("open", tData.GetLevelState(0, 1));
			Assert.True(File.Exists(tSlotFile));
			// Only proceed is offered the first time: it goes to the map.
			run.Tap(KeyCode.Return);
			run.WaitForPage("ComputerMap", 120);
			Assert.Equal("stagecomplete", tData.GetMapStatus());

			run.main.mainMenu.StartLoadLevel("alpha_test1");
			run.WaitForPlay(300);
			tData.areaNr = 0;
			tData.levelNr = 0;
			CompleteLevel(run);
			// Done before: restart (left of proceed) loads the level again.
			run.Tap(KeyCode.LeftArrow);
			run.Tap(KeyCode.Return);
			run.WaitForPage("LoadLevel", 5);
			Assert.Equal("1-1_hoodlum", run.main.devLevelName);
		}
	}

	[Fact]
	public void TheCheatMenuSwitchesCheatsThatWorkInPlay()
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1"))
		{
			Game tGame = run.main.game;
			run.main.gameData.CheatAllowed = true;
			run.Tap(KeyCode.Escape);
			run.Choose(5);
			Assert.Equal("CheatMenu", run.Page);
			run.Choose(0);
			run.Choose(1);
			run.Choose(1);
			run.Choose(1);
			Assert.Equal("PauseMenu", run.Page);
			run.Tap(KeyCode.Backspace);
			Assert.Null(run.Page);

			Kill(tGame.player);
			run.Frames(80);
			Assert.Equal("play", tGame.player.gameStatus);
			tGame.SetWeapon(tGame.player, "uzi", 3);
			for (int i = 0; i < 5; i++)
			{
				run.Tap(KeyCode.C);
			}
			Assert.Equal(3, tGame.player.weaponAmmo);
			Assert.True(GameObject.Find("Hud1Health0") == null);
		}
	}

	[Fact]
	public void CompletingTheLastLevelCompletesTheGameAndUnlocksADifficulty()
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1"))
		{
			GameData tData = run.main.gameData;
			SlotUpTo(tData, 3, 4);
			CompleteLevel(run);
			// Every level done with every trophy: 100 %, the cheat menu is unlocked.
			Assert.Equal("MessageMenu", run.Page);
			Assert.True(tData.CheatAllowed);
			run.Tap(KeyCode.Return);
			Assert.Equal("gamecomplete", tData.GetMapStatus());
			Assert.Equal(2, tData.gameCompletion);
			run.Tap(KeyCode.Return);
			// DifficultyUnlocked (whose id is DifficultyMenu's), then the title.
			run.WaitForPage("DifficultyMenu", 150);
			Assert.IsType<DifficultyUnlocked>(run.main.mainMenu.active);
			run.Frames(80);
			run.Tap(KeyCode.Return);
			run.WaitForPage("LogoMenu", 100);

			// A later completion goes to the map's game-complete brief.
			tData.player1Character = Character.Mamba;
			run.main.mainMenu.StartLoadLevel("alpha_test1");
			run.WaitForPlay(300);
			SlotUpTo(tData, 3, 4);
			tData.gameCompletion = 2;
			CompleteLevel(run);
			run.Tap(KeyCode.Return);
			run.WaitForPage("ComputerMap", 150);
			Assert.Equal("brief", run.main.mainMenu.active.GetStatus());
		}
	}

	[Fact]
	public void ACutscenePauseHoldsTheReviveClockAndLeavingEndsTheRevive()
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1", 2))
		{
			Game tGame = run.main.game;
			Kill(tGame.playerB);
			run.RunUntil(() => tGame.revivePlayer.isOK, 100, "the revive");
			tGame.PauseGame(null);
			int tTime = tGame.revivePlayer.reviveTime;
			run.Frames(30);
			Assert.Equal(tTime, tGame.revivePlayer.reviveTime);
			tGame.UnPauseGame();
			run.Frames(30);
			Assert.Equal(tTime - 30, tGame.revivePlayer.reviveTime);

			// Player two leaves while down: no revive is left waiting.
			run.main.mainMenu.ChangePlayerNumber(1);
			Assert.False(tGame.revivePlayer.isOK);
			Assert.True(tGame.AllPlayersAlive());
			run.Frames(2);
			Assert.True(GameObject.Find("revive sign") == null);
		}
	}
}
