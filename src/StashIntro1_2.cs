using UnityEngine;

// 1-2: the first stash (a hidden continue, on the platform at 1564, 256). When it comes on screen
// the game pauses, the camera moves over to it while a message says what a stash is, and comes
// back; then play goes on.
public class StashIntro1_2 : GeneralObject
{
	private const int MoveTime = 60;
	private const int HoldTime = 120;
	private Easing camEase;
	private float startCamX;
	private int time;

	public StashIntro1_2(Main inMain)
	{
		SetGeneralVars(inMain, 1564, 256);
	}

	public override void ActivateObject()
	{
		if (camEase != null)
		{
			return;
		}
		keepActive = true;
		game.PauseGame(this);
		game.objectMoveCam = true;
		startCamX = game.camX;
		float tToX = Mathf.Clamp((x - game.camWidth / 2) * myRes, game.camLimitLeftX, game.camLimitX * myRes);
		camEase = new Easing(startCamX);
		camEase.Start(startCamX, tToX, MoveTime, true);
		game.showMessage.Show("stashIntro", MoveTime);
	}

	// Run as the pause object while the game is paused.
	public override bool FrameEvent()
	{
		if (!isOK)
		{
			return false;
		}
		time++;
		game.camX = camEase.FrameEvent();
		if (time == MoveTime + HoldTime)
		{
			camEase.Start(game.camX, startCamX, MoveTime, true);
		}
		else if (time == MoveTime * 2 + HoldTime)
		{
			game.objectMoveCam = false;
			game.UnPauseGame();
			Kill();
		}
		return isOK;
	}
}
