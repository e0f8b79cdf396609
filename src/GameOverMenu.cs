using UnityEngine;

/// <summary>
/// The older game-over page (MainMenu.StartGameOver; a game over now fades straight into the
/// restart, Game.CheckGameOver). Over the first hunter's game-over backdrop it offers a retry from
/// the last checkpoint (or the level start) and the way back to the title.
/// </summary>
public class GameOverMenu : MenuPage
{
	private GameObject background;

	public override void Init(Main inMain)
	{
		menuId = "GameOverMenu";
		headlineString = inMain.gameText.GetString("gameOver");
		selectionStrings = new string[] { inMain.gameText.GetString("retry"), inMain.gameText.GetString("exitToMenu") };
		base.Init(inMain);
		background = gfx.MakeMenuObject("GameOverBackground", "Menu/GameOver" + main.gameData.player1Character, gfx.screenWidth / 2, gfx.screenHeight / 2, main.go.transform, "Menu", 99);
	}

	public override bool ClickStart(int player, int button)
	{
		if (InputDenied(player) || button != 0)
		{
			return false;
		}
		Main tMain = main;
		if (selection == 0)
		{
			Resume();
			tMain.game.restartFromCheckpoint = true;
			tMain.game.ResetGame("gameover");
		}
		else
		{
			tMain.StartMainMenu();
		}
		return true;
	}

	public override void Kill()
	{
		UnityEngine.Object.Destroy(background);
		base.Kill();
	}
}
