using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The bosses with their own fight: the Unholy goalie (2-5 lift, 2-5a), Ringo's road rage (3-5 end,
// 3-5a), the sisters (4-1) and Cyra with her snake (4-4). Levels start as the map starts them
// (MainMenu.StartLoadLevel, Mamba, normal); the player is put where the developer menu's "to
// bounty" (Game.CheatToBounty) or the lift's street puts him and plays with the keyboard: arrows,
// C shoots (the m60 is handed over and god mode keeps him up in the long fights).
public class BossTests
{
	private GameRun run;
	private Game game;
	private Player player;
	private int scoreBefore;

	private void StartLevel(string inLevel)
	{
		run = GameRun.StartLevel(inLevel);
		WaitForPlay(inLevel);
	}

	private void WaitForPlay(string inLevel, int inMax = 900)
	{
		run.RunUntil(() => run.Page == null && run.main.devLevelName == inLevel && run.main.game.gameStatus == "play", inMax, "play in " + inLevel);
		game = run.main.game;
		player = game.player;
	}

	private void Arm()
	{
		run.main.gameData.godMode = true;
		game.SetWeapon(player, "m60", 999);
	}

	private T Find<T>() where T : GeneralObject
	{
		return run.Find<T>(o => o.isOK);
	}

	// The game's sound source playing the clip inName, if any.
	private AudioSource Sound(string inName)
	{
		foreach (AudioSource tSource in run.main.go.GetComponents<AudioSource>())
		{
			if (tSource.isPlaying && tSource.clip != null && tSource.clip.name == inName)
			{
				return tSource;
			}
		}
		return null;
	}

	private void ReleaseKeys()
	{
		Engine.Release(KeyCode.C);
		Engine.Release(KeyCode.LeftArrow);
		Engine.Release(KeyCode.RightArrow);
	}

	// Shoots at the boss at inTargetX() until inDone: walks up to it and turns to it. Every 100 frames
	// the keys go up for a frame, as cutscenes drop the keys held through them.
	private void Fight(Func<float> inTargetX, Func<bool> inDone, int inMax, string inWhat)
	{
		int tFrame = 0;
		run.RunUntil(() =>
		{
			tFrame++;
			if (tFrame % 100 == 0)
			{
				ReleaseKeys();
			}
			else if (tFrame % 10 == 1)
			{
				Engine.Press(KeyCode.C);
				Face(inTargetX());
			}
			return inDone();
		}, inMax, inWhat);
		ReleaseKeys();
	}

	// Walks right, shooting the crates in the way, until inDone (the keys are pressed again now and
	// then: the level's start and cutscenes drop the keys held through them).
	private void WalkRight(Func<bool> inDone, int inMax, string inWhat)
	{
		int tFrame = 0;
		run.RunUntil(() =>
		{
			tFrame++;
			if (tFrame % 60 == 0)
			{
				ReleaseKeys();
			}
			else if (tFrame % 60 == 1)
			{
				Engine.Press(KeyCode.RightArrow);
				Engine.Press(KeyCode.C);
			}
			return inDone();
		}, inMax, inWhat);
		ReleaseKeys();
	}

	private void Face(float inX)
	{
		int tDir = (inX < player.locX) ? -1 : 1;
		KeyCode tKey = (tDir < 0) ? KeyCode.LeftArrow : KeyCode.RightArrow;
		Engine.Release((tDir < 0) ? KeyCode.RightArrow : KeyCode.LeftArrow);
		if (Mathf.Abs(inX - player.locX) > 140f)
		{
			Engine.Press(tKey);
		}
		else
		{
			Engine.Release(tKey);
			if (tDir != player.playerDir)
			{
				Engine.Tap(tKey);
			}
		}
	}

	private Pickup FindReward()
	{
		foreach (GeneralObject tObj in game.objectArray)
		{
			if (tObj is Pickup && tObj.isOK && ((Pickup)tObj).version == "score")
			{
				return (Pickup)tObj;
			}
		}
		return null;
	}

	// The bounty's 1000 reward: walked to and taken, the level-complete page opens.
	private void TakeReward()
	{
		Pickup tReward = null;
		run.RunUntil(() => (tReward = FindReward()) != null, 400, "the reward");
		run.Frames(60);
		Engine.Press((tReward.x > player.locX) ? KeyCode.RightArrow : KeyCode.LeftArrow);
		run.RunUntil(() => game.player1Score >= scoreBefore + 1000, 400, "the reward taken");
		ReleaseKeys();
		run.RunUntil(() => run.Page == "LevelComplete", 300, "the level-complete page");
	}

	// 2-5: from the street before the arena the player walks onto the lift; the ride starts the
	// goalie's speech, and 28 s later the arena (2-5a) loads with the speech going on.
	private UnholySystem RideTheLift()
	{
		StartLevel("2-5_misconducts");
		Arm();
		player.MoveToPoint(2300f, 960f, 1);
		WalkRight(() => Sound("UnholySpeech") != null, 2000, "the ride");
		Assert.False(game.okMove);
		float tY = player.locY;
		run.Frames(300);
		Assert.True(player.locY < tY - 100f);
		WaitForPlay("2-5a_misconducts", 2400);
		Assert.True(run.main.snd.GetMusicTime() > 25f);
		return Find<UnholySystem>();
	}

	// The lift, the goalie's intro watched to its end; the fight starts at his checkpoint.
	[Fact]
	public void TheLiftOf25TakesThePlayerToTheGoalieWhoseIntroPlaysOverHisSpeech()
	{
		UnholySystem tSystem = RideTheLift();
		using (run)
		{
			UnholyGoalie tGoalie = tSystem.unholyGoalie;
			Assert.NotNull(tSystem.intro);
			Assert.True(game.hud.skipButton.GetEnabled());
			Assert.False(game.okMove);
			// The goalie's lines come with the speech, then the intro hands over to the fight.
			run.RunUntil(() => tGoalie.voice.IsPlaying(), 600, "the goalie's first line");
			run.RunUntil(() => tSystem.intro == null, 6000, "the end of the intro");
			Assert.Equal(tGoalie.checkpointId, game.checkpointId);
			Assert.True(game.okMove);
			Assert.True(game.timerActive);
			Assert.NotNull(Sound("UnholyLoop"));
			Assert.NotNull(Sound("UnholyCrowd"));
			Assert.Null(Sound("HealthBoost"));
			Assert.Equal("play", tGoalie.status);
		}
	}

	// The intro skipped; the goalie fights (the crowd retreats, the rage), dies, and his
	// reward ends the level.
	[Fact]
	public void TheGoaliesIntroIsSkippedAndHisDeathEndsTheLevel()
	{
		UnholySystem tSystem = RideTheLift();
		using (run)
		{
			UnholyGoalie tGoalie = tSystem.unholyGoalie;
			run.Frames(60);
			Engine.Tap(KeyCode.Return);
			run.RunUntil(() => tSystem.intro == null, 300, "the fight after the skip");
			Assert.Equal(tGoalie.checkpointId, game.checkpointId);
			Assert.False(game.hud.skipButton.GetEnabled());
			scoreBefore = game.player1Score;
			Fight(() => tGoalie.x, () => tGoalie.status == "torage", 30000, "the rage");
			// His helper walks up to his place 32 px left of him.
			run.RunUntil(() => tGoalie.playStatus == "turntorage" && tGoalie.time > 212, 600, "the helper's walk");
			Assert.Equal(tGoalie.x - 32f, GameObject.Find("helper").transform.localPosition.x, 0);
			// Control comes back with his 30-frame wait before he shoots.
			run.RunUntil(() => tGoalie.status == "play", 900, "the fight again");
			run.Frames(20);
			Assert.Equal("waitshoot3", tGoalie.playStatus);
			Fight(() => tGoalie.x, () => tGoalie.status == "dying", 30000, "the goalie down");
			// The rage scene's skip went with it.
			Assert.False(game.hud.skipButton.GetEnabled());
			// The crowd stops chanting as he falls.
			run.Frames(2);
			Assert.Null(Sound("UnholyCrowd"));
			TakeReward();
		}
	}

	// The end of 3-5 shows Ringo and fades to his fight (3-5a): the intro, his air strike
	// hurts, the three stages, his death ends the level.
	[Fact]
	public void RingosRoadRageFollows35HisMissilesHurtAndHisDeathEndsTheLevel()
	{
		StartLevel("3-5_heatseekers");
		using (run)
		{
			Arm();
			game.CheatToBounty();
			WalkRight(() => game.gameStatus == "pause", 600, "Ringo's truck on the highway");
			Assert.NotNull(GameObject.Find("RingoTruck"));
			WaitForPlay("3-5a_heatseekers");
			RingoSystem tSystem = Find<RingoSystem>();
			RingoRoadRage tRingo = tSystem.ringoRoadRage;
			Assert.False(game.okMove);
			run.RunUntil(() => game.okMove, 1200, "the end of the intro");
			Assert.Equal(tRingo.checkpointId, game.checkpointId);
			// Behind the players the cart has blown up and walled the road.
			Assert.True(game.IsLocWall(2584f, 240f));
			// The air strike: a missile falls on the road by the player (the wind pushes him back to it)
			// and its blast throws him down, one health off.
			run.main.gameData.godMode = false;
			int tHealth = player.health;
			run.RunUntil(() =>
			{
				if (player.gameStatus == "explosion")
				{
					return true;
				}
				tHealth = player.health;
				return false;
			}, 900, "a missile's blast");
			Assert.Equal(tHealth - 1, player.health);
			Arm();
			scoreBefore = game.player1Score;
			Fight(() => tRingo.x, () => tRingo.status == "dying", 30000, "Ringo down");
			TakeReward();
		}
	}

	// The sisters' intro, both fight; the first to fall leaves the other raging with the
	// traps awake, the last one's reward ends the level.
	[Fact]
	public void TheSistersIntroTheirFightAndTheLastToFallEndsTheLevel()
	{
		StartLevel("4-1_no1_suspects");
		using (run)
		{
			Arm();
			EnemySisters tSisters = Find<EnemySisters>();
			game.CheatToBounty();
			WalkRight(() => tSisters.status == "intro", 300, "the sisters' intro");
			run.RunUntil(() => tSisters.status == "play", 1200, "the sisters' fight");
			Assert.Equal(tSisters.checkpointId, game.checkpointId);
			Assert.False(game.hud.skipButton.GetEnabled());
			// Their lines duck the bounty music for as long as they last (a hurt line: 0.8 s).
			AudioSource tMusic = Sound("BountyLoop");
			float tFull = 1f;
			run.RunUntil(() => tMusic.volume == tFull, 600, "the music at full");
			tSisters.PlayVoice(1, "Sister1Hurt1", 1f, false);
			run.Frames(40);
			Assert.Equal(tFull / 2f, tMusic.volume, 3);
			run.Frames(10);
			Assert.Equal(tFull, tMusic.volume, 3);
			scoreBefore = game.player1Score;
			Fight(() => tSisters.x, () => tSisters.lastSister != null, 20000, "the first sister down");
			Assert.Equal("play", tSisters.lastSister.status);
			Fight(() => tSisters.lastSister.x, () => tSisters.lastSister.status != "play", 20000, "the last sister down");
			Assert.Equal(0, tSisters.health);
			TakeReward();
		}
	}

	// Cyra's fight: from the street the lift (x 3472) and the planks beside it take the
	// player up to her roof; she calls her snake, shots on it hurt her but cannot finish her; when it
	// has gone she fights on, and her reward ends the level.
	[Fact]
	public void CyraCallsHerSnakeWhoseWoundsAreHersAndHerDeathEndsTheLevel()
	{
		StartLevel("4-4_no1_suspects");
		using (run)
		{
			Arm();
			EnemyCyra tCyra = Find<EnemyCyra>();
			// Beside the shaft the lift comes down, then carries the player up to its landing.
			Elevator tLift = Find<Elevator>();
			player.MoveToPoint(3420, 1504, 1);
			run.RunUntil(() => tLift.y == 1504, 900, "the lift down");
			Engine.Press(KeyCode.RightArrow);
			run.Frames(25);
			Engine.Release(KeyCode.RightArrow);
			run.RunUntil(() => player.locY == 912, 900, "up on the lift");
			Engine.Press(KeyCode.LeftArrow);
			run.Frames(40);
			Engine.Release(KeyCode.LeftArrow);
			// A jump a plank up to her roof; her arena starts below it, and her intro stops play on the way.
			for (float tY = 848; tY >= 336; tY -= 64)
			{
				Engine.Press(KeyCode.V);
				run.RunUntil(() => player.locY == tY, 600, "up to the plank at " + tY);
				Engine.Release(KeyCode.V);
				run.Frames(1);
			}
			run.RunUntil(() => tCyra.status == "play", 400, "Cyra's fight");
			scoreBefore = game.player1Score;
			Fight(() => tCyra.x, () => GameObject.Find("snakehead") != null && GameObject.Find("snakehead").activeSelf, 4000, "the snake");
			// Shot while the snake runs, she loses health through it only.
			int tHealth = tCyra.health;
			Fight(() => tCyra.x, () => tCyra.health < tHealth, 2000, "a shot on the snake");
			Fight(() => tCyra.x, () => GameObject.Find("snakehead") == null, 6000, "the snake gone");
			Assert.True(tCyra.health > 0);
			Fight(() => tCyra.x, () => tCyra.status == "dying", 6000, "Cyra down");
			TakeReward();
		}
	}

	// From the upper street the lift takes the player down to the end of 4-5, where the
	// Shogun is shown (ShogunIntro) and the screen fades to his mech (4-5a).
	[Fact]
	public void TheEndOf45ShowsTheShogunAndLoadsHisMech()
	{
		StartLevel("4-5_no1_suspects");
		using (run)
		{
			Arm();
			player.MoveToPoint(4600f, 416f, 1);
			WalkRight(() => game.gameStatus == "pause", 1500, "the Shogun at the end of 4-5");
			Assert.True(player.locY > 600f);
			Assert.True(GameObject.Find("Shogun").activeSelf);
			WaitForPlay("4-5a_no1_suspects");
		}
	}

	// The mech of 4-5a beaten, the end fight (4-5b) follows; the Shogun's reward completes
	// the game: level complete, "new difficulty unlocked", the title, and the slot list keeps the
	// completion. A later completion goes to the map's game-complete brief, then the credits.
	[Fact]
	public void BeatingTheMechAndTheShogunCompletesTheGame()
	{
		StartLevel("4-5a_no1_suspects");
		using (run)
		{
			GameData tData = run.main.gameData;
			tData.AddSaveSlot();
			Arm();
			EnemyShogunMechSystem tMech = Find<EnemyShogunMechSystem>();
			Fight(() => tMech.x, () => tMech.status == "dying", 20000, "the mech down");
			BeatTheShogun();
			Assert.Equal("gamecomplete", tData.GetMapStatus());
			run.Tap(KeyCode.Return);
			run.RunUntil(() => run.main.mainMenu.active is DifficultyUnlocked, 300, "new difficulty unlocked");
			run.Frames(80);
			run.Tap(KeyCode.Return);
			// The title; the slot list, read again from the data folder, keeps the completion.
			run.BootToStartMenu();
			run.Tap(KeyCode.Return);
			run.WaitForPage("SlotMenu", 100);
			Assert.Equal(2, tData.gameCompletion);

			tData.player1Character = Character.Mamba;
			run.main.mainMenu.StartLoadLevel("4-5b_no1_suspects");
			BeatTheShogun();
			run.Tap(KeyCode.Return);
			run.WaitForPage("ComputerMap", 150);
			Assert.Equal("brief", run.main.mainMenu.active.GetStatus());
			run.WaitForPage("Credits", 1200);
		}
	}

	// 4-5b: the Shogun fought down, his reward taken and the level-complete roll fast-forwarded.
	private void BeatTheShogun()
	{
		WaitForPlay("4-5b_no1_suspects", 1200);
		Arm();
		ShogunEndFightSystem tShogun = Find<ShogunEndFightSystem>();
		scoreBefore = game.player1Score;
		Fight(() => tShogun.x, () => tShogun.status == "dying", 20000, "the Shogun down");
		TakeReward();
		run.Frames(130);
		run.Tap(KeyCode.Return);
		run.Frames(45);
	}
}
