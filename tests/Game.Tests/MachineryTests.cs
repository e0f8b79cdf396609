using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The level machinery (issue 11): triggers, elevators, trains, doors, water, gas, wind, secrets and
// hidden rooms. The hate trigger runs in its level (4-3); the others are built as LevelObjects builds
// them, moved onto the open test level alpha_test1 (flat ground at y 416, nothing in the way past
// x 700), where the player is put at x 700.
public class MachineryTests
{
	private static GameRun StartAt700()
	{
		GameRun run = GameRun.StartLevel("alpha_test1");
		run.main.game.player.MoveToPoint(700, 416, 1);
		run.Frames(5);
		return run;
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

	[Fact]
	public void AnElevatorComesForThePlayerAndCarriesThemUp()
	{
		using (GameRun run = StartAt700())
		{
			Player tPlayer = run.main.game.player;
			// Top stop y 300, bottom stop on the ground 116 below.
			Elevator tLift = new Elevator();
			tLift.SetVars(run.main, 1000, 300, 116, 2, false, 1f, false);
			run.main.game.AddLevelObject(tLift);
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 990, "to the shaft");
			run.RunUntil(() => tLift.y == 416, 300, "the lift comes down");
			run.RunUntil(() => tLift.y == 300, 300, "the lift goes up with the player");
			run.Frames(2);
			Assert.Equal(300, tPlayer.locY, 0);
			Assert.Equal("play", tPlayer.gameStatus);
			// Off the edge and down to the ground again.
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locY > 400, "off the lift");
		}
	}

	[Fact]
	public void APassingTrainHurtsAndAStoppingOneOpensTheStationDoor()
	{
		using (GameRun run = StartAt700())
		{
			Game tGame = run.main.game;
			Player tPlayer = tGame.player;
			Train tTrain = new Train(run.main);
			tTrain.AddAction("pass", new Rect(800, 0, 64, 512), 1500, 416, 0, 0, 0, null, 2);
			tTrain.AddAction("stop", new Rect(1000, 0, 64, 512), 1500, 416, 1100, 1200, 60, "train1", 1, "doorevent1");
			tGame.ActivateObject(tTrain);
			tGame.AddLevelObject(new DoorAuto(run.main, 1300, 416, 1));
			run.Frames(2);
			Assert.True(tGame.IsLocWall(1300, 400));
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 810, "onto the first rails");
			run.RunUntil(() => tPlayer.health < 5, 200, "the train runs the player down");
			Assert.Equal("explosion", tPlayer.gameStatus);
			run.RunUntil(() => tPlayer.gameStatus == "play", 200, "up again");
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 1010, "onto the station");
			run.RunUntil(() => !tGame.IsLocWall(1300, 400), 300, "the train stops and the door opens");
			Assert.Equal(1100, tTrain.x, 0);
			run.RunUntil(() => !tTrain.isOK, 600, "the train leaves");
			// Through the open door.
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 1320, "through the door");
		}
	}

	[Fact]
	public void WaterAndGasHurtAndWindPushes()
	{
		using (GameRun run = StartAt700())
		{
			Game tGame = run.main.game;
			Player tPlayer = tGame.player;
			// Dirty water 32 deep over the ground from x 800 to 928.
			tGame.AddLevelObject(new Water(run.main, 3, 800, 384, 2, true));
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 860, "into the water");
			Assert.True(tGame.IsLocWater(tPlayer.locX, tPlayer.locY - 8));
			Assert.True(tPlayer.health < 5);

			// A vent over x 1100, quiet 120 steps then blowing 60.
			tPlayer.MoveToPoint(1100, 416, 1);
			int tHealth = tPlayer.health;
			tGame.AddLevelObject(new GasTrap(run.main, 1100, 300, 1, 0, 60, 120, 120));
			run.Frames(100);
			Assert.Equal(tHealth, tPlayer.health);
			run.Frames(40);
			Assert.Equal(tHealth - 1, tPlayer.health);

			// Head wind pushes to the left, one step after another.
			run.Frames(60);
			float tX = tPlayer.locX;
			tGame.AddMovePlayObject(new Wind(run.main));
			run.Frames(30);
			Assert.True(tPlayer.locX < tX - 10);
		}
	}

	[Fact]
	public void ASecretIsFoundOnceAndADoorRevealsTheHiddenRoom()
	{
		using (GameRun run = StartAt700())
		{
			Game tGame = run.main.game;
			Player tPlayer = tGame.player;
			int tMyRes = run.main.gfx.myRes;
			tGame.AddLevelObject(new SecretFound(run.main, new Rect(800, 384, 32, 64)));
			// 2-5's door and its room, moved: the room lies behind the door at x 1500.
			DoorRight tDoor = new DoorRight(run.main, 1500, 416, 2, "Walls");
			Rect tRoom = new Rect(1520, 352, 200, 64);
			tDoor.SetHiddenArea(tRoom);
			tGame.AddLevelObject(tDoor);
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 805, "into the secret");
			run.Frames(2);
			Assert.True(tGame.showMessageOn);
			Assert.Equal(1, run.main.gameData.secretsFound);
			WalkUntil(run, KeyCode.LeftArrow, () => tPlayer.locX < 780, "out");
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 1400, "in again, on to the door");
			Assert.Equal(1, run.main.gameData.secretsFound);
			// Before the door the screen keeps out of the room.
			Assert.True(tGame.camX + run.main.gfx.screenWidth <= tRoom.x * tMyRes + 1);
			WalkUntil(run, KeyCode.RightArrow, () => !tGame.IsLocWall(1500, 400), "the door opens");
			WalkUntil(run, KeyCode.RightArrow, () => tPlayer.locX > 1560, "into the room");
			run.Frames(60);
			Assert.True(tGame.camX + run.main.gfx.screenWidth > tRoom.xMax * tMyRes);
		}
	}

	// Every level builds its machinery and runs it as the player goes through it a screen at a time
	// (LevelTests loads each level and plays at its start; this goes through to the end).
	[Fact]
	public void EveryLevelBuildsItsMachineryAndPlays()
	{
		foreach (string tLevel in GameRun.Levels)
		{
			using (GameRun run = GameRun.StartLevel(tLevel))
			{
				// Through the whole level, a screen at a time, the player unhurt.
				Game tGame = run.main.game;
				run.main.gameData.godMode = true;
				for (float tX = tGame.level.startX; tX < tGame.level.tileLengthX * 16; tX += 480)
				{
					tGame.player.MoveToPoint(tX, tGame.level.startY, 1);
					run.Frames(30);
				}
			}
		}
	}
}
