/// <summary>
/// Loads the level named by main.devLevelName (MainMenu.StartLoadLevel): makes the Game on first
/// use (main.game, Game.Init) or restarts the one there, waits until the game, its players and the
/// dev loader's objects are ready, starts play and closes. One step a frame, as
/// RestartFromCheckpoint does. Both openers set main.devMode, so the level always comes through the
/// dev loader.
/// </summary>
public class LoadLevel : MenuPage
{
	public override void Init(Main inMain)
	{
		menuId = "LoadLevel";
		requestController = false;
		base.Init(inMain);
		time = 0;
	}

	public override void Update(bool inUpdateControls)
	{
		time++;
		Game tGame = main.game;
		if (time == 1)
		{
			snd.InitGameSound(true);
			if (tGame == null)
			{
				tGame = main.go.AddComponent<Game>();
				main.game = tGame;
				main.StartDevLoader();
				tGame.Init(main);
			}
			else
			{
				main.StartDevLoader();
				tGame.RestartGame(true);
			}
		}
		else if (time == 2)
		{
			// Repeats until ready, then drops the loader.
			if (!tGame.IsGameReady(true) || !tGame.levelObjectsLoaded)
			{
				time--;
			}
			else
			{
				main.devLoader.Kill();
			}
		}
		else if (time == 3)
		{
			main.loadManager.StartLoadLevelClipBundles();
			main.gamepad.Reset();
			tGame.StartPlayGame();
			snd.ContinueMusic();
			mainMenu.Resume();
		}
	}
}
