using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Scripted scenes and scenery, as the levels place them (LevelObjects): the tutorial of 1-1, an
// area's opening, the backgrounds. Each level starts as the map starts it (MainMenu.StartLoadLevel,
// Mamba, normal).
public class ScenesTests
{
	// The level started and in play.
	private GameRun Start(string inLevel, string inStatus = "play")
	{
		GameRun run = GameRun.StartLevel(inLevel, inStatus: inStatus);
		// Out of the enemies' reach: the scenes are what is watched here.
		run.main.game.player.noHurt = 100000;
		return run;
	}

	// The text of the message in the middle of the screen, if one shows.
	private static string Message()
	{
		GameObject tObj = GameObject.Find("Message");
		return tObj == null ? null : tObj.GetComponent<SpriteRenderer>().sprite.name;
	}

	private static void Hold(GameRun inRun, KeyCode inKey, int inFrames)
	{
		Engine.Press(inKey);
		inRun.Frames(inFrames);
		Engine.Release(inKey);
	}

	[Fact]
	public void TheTutorialOf11TeachesMovingShootingCoverAndDroppingDown()
	{
		using (GameRun run = Start("1-1_hoodlum"))
		{
			Game tGame = run.main.game;
			Player tPlayer = tGame.player;
			Transform tSkyline = GameObject.Find("Background1_1").transform;
			float tCamX = tGame.camX / run.main.gfx.myRes;
			float tSkylineX = tSkyline.localPosition.x - tCamX;
			// After the level's title: moving, then shooting.
			Assert.Null(Message());
			run.RunUntil(() => Message() == "move with left and right, jump with jump", 240, "the move tip");
			run.RunUntil(() => Message() == "shoot with shoot, throw with throw", 200, "the shoot tip");
			run.RunUntil(() => Message() == null, 200, "the tips done");
			// At the first crate (x 400): how to take cover.
			Engine.Press(KeyCode.RightArrow);
			run.RunUntil(() => Message() == "at a crate press up to take cover", 300, "the cover tip");
			// Over it and up on the first platform (x 688-816, y 352): how to drop down, which works.
			Hold(run, KeyCode.V, 25);
			run.RunUntil(() => tPlayer.locX > 660, 300, "below the platform");
			Hold(run, KeyCode.V, 25);
			run.RunUntil(() => tPlayer.locY == 352 || tPlayer.locX > 816, 60, "on the platform");
			Engine.Release(KeyCode.RightArrow);
			run.RunUntil(() => Message() == "hold down and press jump to drop down", 30, "the drop tip");
			Engine.Press(KeyCode.DownArrow);
			Hold(run, KeyCode.V, 2);
			Engine.Release(KeyCode.DownArrow);
			run.RunUntil(() => tPlayer.locY == tGame.level.startY, 60, "down again");
			// On screen the skyline behind went a quarter as far as the street.
			float tMoved = tGame.camX / run.main.gfx.myRes - tCamX;
			Assert.True(tMoved > 300);
			float tShift = Mathf.Repeat(tSkyline.localPosition.x - tGame.camX / run.main.gfx.myRes - tSkylineX, 480f);
			Assert.Equal(Mathf.Repeat(-tMoved / 4, 480f), tShift, 1);
		}
	}

	[Fact]
	public void AnAreasOpeningLooksAheadAndComesBackThenTheLineAndSkipCutsItShort()
	{
		using (GameRun run = Start("2-1_misconducts", "pause"))
		{
			// From the level's left edge a screen ahead and back, paused behind bars.
			Game tGame = run.main.game;
			Assert.Equal("pause", tGame.gameStatus);
			Assert.NotNull(GameObject.Find("Blackbar0"));
			run.RunUntil(() => tGame.camX == 480 * run.main.gfx.myRes, 120, "a screen ahead");
			run.RunUntil(() => tGame.gameStatus == "play", 300, "play again");
			Assert.Equal(0, tGame.camX);
			Assert.Null(GameObject.Find("Blackbar0"));
			Assert.True(run.main.snd.PlayerVoiceIsPlaying());
		}
		using (GameRun run = Start("2-1_misconducts", "pause"))
		{
			Game tGame = run.main.game;
			run.Frames(20);
			run.Tap(KeyCode.Return);
			Assert.Equal("play", tGame.gameStatus);
			run.RunUntil(() => GameObject.Find("Blackbar0") == null, 40, "the bars gone");
			Assert.Null(GameObject.Find("SkipButton"));
			Assert.True(run.main.snd.PlayerVoiceIsPlaying());
		}
	}

	[Fact]
	public void ThunderFlashesUntilStopped()
	{
		// 4-2's storm; the sisters of 4-1 stop theirs the same way.
		using (GameRun run = Start("4-2_no1_suspects"))
		{
			run.RunUntil(() => GameObject.Find("Thunder") != null, 900, "a flash");
			Assert.True(run.main.game.EventCallPlayObjects("thunderstop"));
			run.Frames(900);
			Assert.Null(GameObject.Find("Thunder"));
		}
	}
}
