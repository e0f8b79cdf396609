using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Loading and starting levels (LoadLevel, Level and its data, the dev loader, camera and HUD), as
// the map starts them: MainMenu.StartLoadLevel with one player (Mamba, normal).
public class LevelTests
{
	private static void AssertAtStart(Game inGame)
	{
		Assert.Equal(inGame.level.startX, inGame.player.locX, 0);
		Assert.Equal(inGame.level.startY, inGame.player.locY, 0);
	}

	private static string Sprite(string inName)
	{
		GameObject tObj = GameObject.Find(inName);
		return tObj == null ? null : tObj.GetComponent<SpriteRenderer>().sprite.name;
	}

	[Fact]
	public void Level11StartsAtItsStartWithHealthAndKillsShown()
	{
		using (GameRun run = GameRun.WithPlayers())
		{
			run.main.mainMenu.StartLoadLevel(0, 0); run.WaitForPlay();
			Game tGame = run.main.game;
			Assert.Equal("1-1_hoodlum", run.main.devLevelName);
			Assert.Contains("LoadLevel", run.pages);
			AssertAtStart(tGame);
			// The level layer follows the camera.
			Assert.Equal(-tGame.camX, run.main.gfx.levelSprite.transform.localPosition.x, 0);
			// Normal: five health pieces, all full; no kills yet; no second player's corner.
			for (int i = 0; i < 5; i++)
			{
				Assert.Equal("Hud_67", Sprite("Hud1Health" + i));
			}
			Assert.Null(Sprite("Hud1Health5"));
			Assert.Equal("Hud_0", Sprite("Hud1Kills0"));
			Assert.Equal("Hud_0", Sprite("Hud1Kills1"));
			Assert.Null(Sprite("Hud2Health0"));
		}
	}

	// Player 2's kill count reads left to right, as player 1's does.
	[Fact]
	public void PlayerTwosKillsReadLeftToRight()
	{
		using (GameRun run = GameRun.StartLevel("1-1_hoodlum", 2))
		{
			run.main.game.AddKill(2);
			Assert.Equal("Hud_0", Sprite("Hud2Kills0"));
			Assert.Equal("Hud_1", Sprite("Hud2Kills1"));
			Assert.True(GameObject.Find("Hud2Kills0").transform.position.x < GameObject.Find("Hud2Kills1").transform.position.x);
		}
	}

	[Fact]
	public void DevLevelListLoadsTheChosenLevel()
	{
		using (GameRun run = GameRun.WithPlayers())
		{
			run.main.devLevelList = new DevLevelList(run.main);
			run.main.GetFade().FadeIn("DevLevelListStart", 10);
			run.WaitForPage("DevLevelList", 60);
			// Three names a row, sorted: alpha_test1 is the 27th (row 9, column 3).
			for (int i = 0; i < 8; i++)
			{
				run.Tap(KeyCode.DownArrow);
			}
			run.Tap(KeyCode.RightArrow);
			run.Tap(KeyCode.RightArrow);
			run.Tap(KeyCode.Return); run.WaitForPlay();
			Assert.Equal("alpha_test1", run.main.devLevelName);
			Assert.Equal(120, run.main.game.level.tileLengthX);
			AssertAtStart(run.main.game);
		}
	}

	[Fact]
	public void RestartFromThePauseMenuLoadsTheLevelAgainFromItsStart()
	{
		using (GameRun run = GameRun.WithPlayers())
		{
			run.main.mainMenu.StartLoadLevel(0, 0); run.WaitForPlay();
			Game tGame = run.main.game;
			Engine.Press(KeyCode.RightArrow);
			run.Frames(60);
			Engine.Release(KeyCode.RightArrow);
			Assert.True(tGame.player.locX > tGame.level.startX + 32);
			run.Tap(KeyCode.Escape);
			Assert.Equal("PauseMenu", run.Page);
			run.Choose(4);
			Assert.Equal("QuestionMenu", run.Page);
			run.pages.Clear();
			run.Choose(0); run.WaitForPlay();
			Assert.Equal(new[] { null, "LoadLevel", null }, run.pages.ToArray());
			Assert.Same(tGame, run.main.game);
			AssertAtStart(tGame);
		}
	}

	[Fact]
	public void GoingToTheBossLoadsTheBossPartOfTheLevel()
	{
		using (GameRun run = GameRun.StartLevel("alpha_test1"))
		{
			run.main.gameValues.SetBossVersion("UnholyGoalie");
			run.main.game.GoToBoss(); run.WaitForPlay();
			Assert.Equal("2-5a_misconducts", run.main.devLevelName);
			Assert.True(run.main.gameValues.GetIsBossLevel());
			Assert.Equal(40, run.main.game.level.tileLengthX);
		}
	}
}
