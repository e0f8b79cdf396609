using UnityEngine;

// 4-5: the end of the level, as RingoMapIntro is 3-5's. When a player comes within 320 of the end,
// play stops behind black bars, the camera looks ahead to the Shogun in his mech and the player
// says their line on him; then the screen fades to his fight (4-5a: boss version "No1_Suspects").
// The skip button goes straight to the fade.
public class ShogunIntro : GeneralObject
{
	private const int EndMargin = 320;
	private const int ShowTime = 240;
	private const int FadeTime = 60;
	private SpriteObject shogun;
	private Easing camEaseX;
	private bool fade;
	// The frames of the show, then of the fade after it.
	private int time;

	public ShogunIntro(Main inMain)
	{
		SetGeneralVars(inMain, 0, 0);
		x = gfx.levelWidth - EndMargin;
		keepActive = true;
		// Frame 0 of the mech's sheet.
		shogun = new SpriteObject(main, "Shogun", gfx.GetLevelGfxFrame("Enemies/EnemyShogunMech", 0), (int)x + 240, 0, gfx.levelSprite.transform, "Enemies2", 0, 1f, 1f, false);
	}

	public override bool FrameEvent()
	{
		// No camera run yet: waiting for a player at the end.
		Player tPlayer = game.GetFurthestPlayer(0f, 0f);
		if (camEaseX == null)
		{
			if (!tPlayer.InPlay() || tPlayer.locX < x)
			{
				return isOK;
			}
			game.PauseGame(this);
			shogun.SetPosY(tPlayer.locY);
			shogun.SetActive(true);
			game.objectMoveCam = true;
			camEaseX = new Easing(game.camX);
			camEaseX.Start(game.camX, game.camX + 200 * myRes, 90, true);
			main.GetBlackbars().ShowBars();
			game.hud.skipButton.Enable();
			snd.PlayPlayerLevelClip(tPlayer, "IntroShogun", true, true, true);
		}
		time++;
		if (!fade)
		{
			game.camX = camEaseX.FrameEvent();
			if (time >= ShowTime || game.hud.skipButton.FrameEvent())
			{
				game.hud.skipButton.Disable();
				main.GetFade().FadeIn(null, FadeTime);
				fade = true;
				time = 0;
			}
		}
		else if (time == FadeTime + 2)
		{
			game.gameValues.SetBossVersion("No1_Suspects");
			game.GoToBoss();
		}
		return isOK;
	}

	public override void Kill()
	{
		isOK = false;
		if (camEaseX != null && !fade)
		{
			game.hud.skipButton.Disable();
		}
		shogun.Kill();
	}
}
