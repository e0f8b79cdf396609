using UnityEngine;

// The opening of a level on a fresh start (MisconductsIntro, HeatseekersIntro, No1Intro): on the
// first step of play the game pauses behind black bars while the camera
// looks inLookX world units ahead and comes back; then play goes on and the first player says
// inClip. The skip button cuts it short (CineMaticBase: a fade, then the same end). Started from
// a checkpoint it does nothing.
public class AreaIntro : CineMaticBase
{
	private const int MoveTime = 90;
	private const int HoldTime = 60;
	private int lookX;
	private string clip;
	private float startCamX;

	public AreaIntro(Main inMain, int inLookX, string inClip) : base(inMain)
	{
		lookX = inLookX;
		clip = inClip;
		status = "start";
	}

	public override bool FrameEvent()
	{
		if (!isOK)
		{
			return false;
		}
		if (status == "start")
		{
			if (game.checkpointId != -1)
			{
				game.hud.skipButton.Disable();
				Kill();
				return false;
			}
			game.PauseGame(this);
			main.GetBlackbars().ShowBars();
			game.objectMoveCam = true;
			startCamX = game.camX;
			float tToX = Mathf.Min(startCamX + lookX * myRes, game.camLimitX * myRes);
			camEaseX = new Easing(startCamX);
			camEaseX.Start(startCamX, tToX, MoveTime, true);
			status = "look";
		}
		base.FrameEvent();
		if (!isOK || skip)
		{
			return isOK;
		}
		time++;
		game.camX = camEaseX.FrameEvent();
		if (status == "look" && time == MoveTime + HoldTime)
		{
			camEaseX.Start(game.camX, startCamX, MoveTime, true);
			status = "back";
		}
		else if (status == "back" && camEaseX.IsDone())
		{
			StartOutro();
			Finish();
		}
		return isOK;
	}

	public override void Finish()
	{
		base.Finish();
		game.hud.skipButton.Disable();
		game.objectMoveCam = false;
		main.GetBlackbars().HideBars();
		Player tPlayer = game.playerOnA ? game.player : game.playerB;
		snd.PlayPlayerLevelClip(tPlayer, clip, true, true, true);
		Kill();
	}
}
