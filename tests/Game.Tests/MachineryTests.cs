using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The level machinery: triggers, elevators, trains, doors, water, gas, wind, secrets,
// hidden rooms and passages, each where LevelObjects and the level's data place it: the level
// starts as the map starts it and the player is put down on the level's floor before the piece.
// The trigger rule of EnemiesDead is shown on the open test level alpha_test1.
public class MachineryTests
{
	// The level started as the map starts it, the player put down at inX, inY, unhurt by its
	// enemies (god mode keeps the health count; the jobs below read it only where nothing shoots).
	private static GameRun At(string inLevel, float inX, float inY)
	{
		GameRun run = GameRun.StartLevel(inLevel);
		run.main.game.player.MoveToPoint(inX, inY, 1);
		run.Frames(5);
		return run;
	}

	private static GameRun StartAt700()
	{
		return At("alpha_test1", 700, 416);
	}

	private static void WalkUntil(GameRun run, KeyCode inKey, Func<bool> inCondition, string inWhat)
	{
		Engine.Press(inKey);
		run.RunUntil(inCondition, 600, inWhat);
		Engine.Release(inKey);
		run.Frames(1);
	}

	private static int Triggers(Game inGame)
	{
		return inGame.idleObjectArray.Concat(inGame.objectArray).Count(o => o is Trigger && o.isOK);
	}

	[Fact]
	public void A43HateLineIsSaidOnceAndNotSetUpAgainOnTheNextLoad()
	{
		using (GameRun run = GameRun.StartLevel("4-3_no1_suspects"))
		{
			Game tGame = run.main.game;
			run.main.gameData.godMode = true;
			// HateBruceLee and HateBirds.
			Assert.Equal(2, Triggers(tGame));
			// Into the rect of HateBruceLee (x 1600 to 1728).
			tGame.player.MoveToPoint(1660, 432, 1);
			run.RunUntil(() => tGame.levelPersistentFlags.Contains("HateBruceLee"), 600, "the hate line");
			Assert.True(run.main.snd.PlayerVoiceIsPlaying());
			run.Frames(2);
			Assert.Equal(1, Triggers(tGame));
			// The restart after a death keeps the flags, so LevelObjects leaves the trigger out.
			tGame.restartFromCheckpoint = true;
			tGame.ResetGame("gameover");
			run.RunUntil(() => tGame.gameStatus == "play" && tGame.objectsLoaded && tGame.levelObjectsLoaded, 900, "play again");
			Assert.Contains("HateBruceLee", tGame.levelPersistentFlags);
			Assert.Equal(1, Triggers(tGame));
		}
	}

	// The trigger waits while an enemy stands in its rect (Game.GetActiveHostilesinRect).
	[Fact]
	public void EnemiesDeadWaitsUntilTheEnemyInItsRectIsShot()
	{
		using (GameRun run = StartAt700())
		{
			Game tGame = run.main.game;
			run.main.gameData.godMode = true;
			EnemyStand tEnemy = new EnemyStand(run.main, 860, 416, 1, -1, "pistol", 40);
			tGame.AddLevelObject(tEnemy);
			Trigger tTrigger = new Trigger(run.main, new Trigger.Element[] {
				Trigger.EnemiesDead(800, 352, 300, 128),
				Trigger.PlayPlayerClip("EncounterSledgehammer", true)
			});
			tGame.AddLevelObject(tTrigger);
			run.Frames(30);
			Assert.True(tTrigger.isOK);
			for (int i = 0; i < 30 && tEnemy.health > 0; i++)
			{
				run.Tap(KeyCode.C);
				run.Frames(10);
			}
			Assert.True(tEnemy.health <= 0);
			run.RunUntil(() => !tTrigger.isOK, 120, "the trigger goes on");
			Assert.True(run.main.snd.PlayerVoiceIsPlaying());
		}
	}

	// A player on the street beside the lift (x 2240) calls it down; it carries them up to its floor.
	[Fact]
	public void TheLiftOf21ComesForThePlayerAndCarriesThemUpToItsFloor()
	{
		using (GameRun run = At("2-1_misconducts", 2232, 416))
		{
			Player tPlayer = run.main.game.player;
			Elevator tLift = run.Find<Elevator>();
			run.main.gameData.godMode = true;
			run.RunUntil(() => tLift.y == 416, 300, "the lift comes down");
			run.RunUntil(() => tLift.y == 224, 300, "the lift goes up with the player");
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 2300, "onto the floor at the top");
			run.Frames(30);
			Assert.Equal(224, tPlayer.locY, 0);
		}
	}

	// 2-2: the passing train runs down a player on its rails (y 368); the one stopping at the
	// station (3600) sends the event that opens the station's door (x 4171, on its floor at y 304).
	[Fact]
	public void ATrainOf22RunsThePlayerDownAndTheStoppingOneOpensTheStationDoor()
	{
		using (GameRun run = At("2-2_misconducts", 1930, 368))
		{
			Game tGame = run.main.game;
			Player tPlayer = tGame.player;
			Assert.True(tGame.IsLocWall(4171, 290));
			run.RunUntil(() => tPlayer.gameStatus == "explosion", 300, "the train runs the player down");
			run.RunUntil(() => tPlayer.gameStatus == "play", 300, "up again");
			// The second train stops at 3020; the third at the station.
			tPlayer.MoveToPoint(2820, 368, 1);
			run.Frames(700);
			tPlayer.MoveToPoint(3610, 368, 1);
			run.RunUntil(() => !tGame.IsLocWall(4171, 290), 600, "the train stops and the door opens");
		}
	}

	// Dirty water (2-3, x 416 to 736 just after the start) hurts; 2-4's first gas vents (x 680
	// and 720, from y 64) reach the plank under them; the wind of 3-5a pushes to the left.
	[Fact]
	public void WaterAndGasHurtAndWindPushes()
	{
		using (GameRun run = At("2-3_misconducts", 430, 448))
		{
			Player tPlayer = run.main.game.player;
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.health < 5, "hurt in the water");
			Assert.True(run.main.game.IsLocWater(tPlayer.locX, tPlayer.locY - 8));
		}
		using (GameRun run = At("2-4_misconducts", 690, 352))
		{
			Player tPlayer = run.main.game.player;
			// On the plank (y 352), under the vent at 720.
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 712, "under the vent");
			Assert.Equal(352, tPlayer.locY, 0);
			run.RunUntil(() => tPlayer.health < 5, 200, "the gas");
		}
		using (GameRun run = GameRun.StartLevel("3-5a_heatseekers"))
		{
			run.main.gameData.godMode = true;
			run.RunUntil(() => run.main.game.player.InPlay(), 300, "the player on the car");
			float tX = run.main.game.player.locX;
			run.Frames(30);
			Assert.True(run.main.game.player.locX < tX - 10);
		}
	}

	// 3-3's secret (x 1923) counts once; 2-5's door (x 1332 on its floor at y 592, reached by the
	// lift at 1856) opens on the hidden room behind it, which the screen keeps out until then.
	[Fact]
	public void ASecretIsFoundOnceAndADoorRevealsTheHiddenRoom()
	{
		using (GameRun run = At("3-3_heatseekers", 1850, 304))
		{
			Player tPlayer = run.main.game.player;
			// Its enemies shot on the way.
			run.main.gameData.godMode = true;
			run.main.game.SetWeapon(tPlayer, "m60", 999);
			Engine.Press(KeyCode.C);
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 1930, "into the secret's hollow");
			run.Frames(2);
			Assert.True(run.main.game.showMessageOn);
			Assert.Equal(1, run.main.gameData.secretsFound);
			Engine.Release(KeyCode.C);
			run.Frames(20);
			Engine.Press(KeyCode.V);
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 2000, "out");
			Engine.Release(KeyCode.V);
			WalkUntil(run, KeyCode.LeftArrow, () => tPlayer.locY == 320, "in again");
			Assert.Equal(1, run.main.gameData.secretsFound);
		}
		using (GameRun run = At("2-5_misconducts", 1810, 912))
		{
			Game tGame = run.main.game;
			Player tPlayer = tGame.player;
			int tMyRes = run.main.gfx.myRes;
			// The lift up to its floor (y 320); off its left end down to the door's floor.
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 1850, "onto the lift");
			run.RunUntil(() => tPlayer.locY == 320, 900, "the lift up");
			WalkUntil(run, KeyCode.LeftArrow, () => tPlayer.locY == 592, "down to the door's floor");
			Assert.True(tGame.camX >= 1280 * tMyRes);
			WalkUntil(run, KeyCode.LeftArrow, () => !tGame.IsLocWall(1332, 580), "the door opens");
			WalkUntil(run, KeyCode.LeftArrow, () => tPlayer.locX < 1100, "into the room");
			run.Frames(60);
			Assert.True(tGame.camX < 940 * tMyRes);
		}
	}

	// 1-4's wooden passage (x 2112 on the upper floor, y 240, up the planks at 1920) stops the
	// player and shows its sign; action kicks it open. 3-4's window at 5825 (on its step, y 192)
	// shows its sign too.
	[Fact]
	public void ThePassageOf14IsKickedOpenAndTheWindowOf34ShowsItsSign()
	{
		using (GameRun run = At("1-4_hoodlum", 1980, 560))
		{
			Game tGame = run.main.game;
			Player tPlayer = tGame.player;
			for (int i = 0; i < 8 && tPlayer.locY > 240; i++)
			{
				Hold(run, KeyCode.V, 30);
			}
			Assert.Equal(240, tPlayer.locY, 0);
			WalkUntil(run, KeyCode.RightArrow, () => tGame.actionButton.interactOn, "the passage's sign");
			Assert.True(tPlayer.locX < 2118);
			Hold(run, KeyCode.X, 3);
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 2150, "through the passage");
		}
		using (GameRun run = At("3-4_heatseekers", 5760, 208))
		{
			Game tGame = run.main.game;
			// Up the step and on to the window.
			Engine.Press(KeyCode.V);
			WalkUntil(run, KeyCode.RightArrow, () => tGame.player.locY == 192, "up the step");
			Engine.Release(KeyCode.V);
			WalkUntil(run, KeyCode.RightArrow, () => tGame.actionButton.interactOn, "the window's sign");
			Assert.Equal(192, tGame.player.locY, 0);
		}
	}

	private static void Hold(GameRun run, KeyCode inKey, int inFrames)
	{
		Engine.Press(inKey);
		run.Frames(inFrames);
		Engine.Release(inKey);
		run.Frames(30);
	}
}
