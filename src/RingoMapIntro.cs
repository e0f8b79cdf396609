using UnityEngine;

// 3-5: the end of the highway. When a player comes within 560 of the end of the level, play stops
// behind black bars, the camera looks ahead and Ringo's truck roars past with his horn; then the
// screen fades to his fight (3-5a: boss version "Heatseekers", with its whole intro). The skip
// button goes straight to the fade.
public class RingoMapIntro : GeneralObject
{
	private const int EndMargin = 560;
	private const int ShowTime = 180;
	private const int FadeTime = 60;
	private string status = "wait";
	private int time;
	private float endX;
	private SpriteObject truck;
	private AudioSource engineSource;
	private Easing camEaseX;

	public RingoMapIntro(Main inMain)
	{
		SetGeneralVars(inMain, 0, 0);
		keepActive = true;
		endX = gfx.levelWidth - EndMargin;
		snd.AddLevelClip("RingoHonk", "Audio/Enemies/RingoRoadRage/Horn");
		snd.AddLevelClip("Effects/Effects/RingoEngines", "Audio/Effects/Effects/RingoEngines");
		// Frame 9 of Ringo's sheet: his cabin.
		truck = new SpriteObject(main, "RingoTruck", gfx.GetLevelGfxFrame("Enemies/EnemyRingo", 9), 0, 0, gfx.levelSprite.transform, "Enemies2", 0, 1f, 1f, false);
	}

	public override bool FrameEvent()
	{
		if (status == "wait")
		{
			Player tPlayer = game.GetFurthestPlayer(0f, 0f);
			if (tPlayer.InPlay() && tPlayer.locX >= endX)
			{
				StartShow(tPlayer);
			}
		}
		else if (status == "show")
		{
			DoShow();
		}
		else if (status == "fade")
		{
			time++;
			if (time == FadeTime + 2)
			{
				game.gameValues.SetBossVersion("Heatseekers");
				game.gameValues.playBossIntro = true;
				game.GoToBoss();
			}
		}
		return isOK;
	}

	private void StartShow(Player inPlayer)
	{
		status = "show";
		time = 0;
		game.PauseGame(this);
		game.StopEnemiesHuntMode();
		game.timerActive = false;
		main.GetBlackbars().ShowBars();
		game.hud.skipButton.Enable();
		game.objectMoveCam = true;
		camEaseX = new Easing(game.camX);
		camEaseX.Start(game.camX, game.camX + 160 * myRes, 90, true);
		truck.SetPos(inPlayer.locX + 480f, inPlayer.locY);
		truck.SetActive(true);
		engineSource = snd.StartEnemyLoop("Effects/Effects/RingoEngines", 1f, "level", 0f, null);
	}

	private void DoShow()
	{
		time++;
		game.camX = camEaseX.FrameEvent();
		truck.SetPosX(truck.x - 6f);
		if (time == 60)
		{
			snd.PlayLevelGameSound("RingoHonk", 0f, 1f);
		}
		if (time >= ShowTime || game.hud.skipButton.FrameEvent())
		{
			game.hud.skipButton.Disable();
			main.GetFade().FadeIn(null, FadeTime);
			status = "fade";
			time = 0;
		}
	}

	public override void Kill()
	{
		isOK = false;
		if (status == "show")
		{
			game.hud.skipButton.Disable();
		}
		snd.ReturnEnemyLoop(engineSource, true);
		engineSource = null;
		truck.Kill();
	}
}
