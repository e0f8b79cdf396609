using UnityEngine;

// 3-5a: the controller of Ringo's road rage fight (as UnholySystem is of 2-5a), and the cutscene
// pause object of its intro. It makes RingoRoadRage and its intro (RingoIntro; coming from 3-5 the
// whole intro, after a death the short one), runs the intro, then the fight. The cart on the
// road behind the players blows up when the fight starts and closes the way back
// (ExplodeCart: 1 with the blast, 2 already wrecked).
public class RingoSystem : GeneralObject
{
	private const int CartX = 2584;
	private const int CartY = 256;
	public RingoRoadRage ringoRoadRage;
	private RingoIntro intro;
	private SpriteObject cart;
	private Sprite[] cartFrames;
	private string status;
	private bool cartExploded;

	public RingoSystem(Main inMain)
	{
		SetGeneralVars(inMain, 0, 0);
		keepActive = true;
		ringoRoadRage = new RingoRoadRage(main, this);
		cartFrames = gfx.GetLevelGfx("LevelObjects/CarCrate");
		cart = new SpriteObject(main, "RingoCart", cartFrames[0], CartX, CartY, gfx.levelSprite.transform, "Walls", 2, 1f, 1f, true);
		// The game timer stays off until the intro turns it back on.
		game.timerActive = false;
		// The pending intro flag (set by the end of 3-5) is used once, so a restart after a death
		// takes the short path.
		if (game.gameValues.playBossIntro)
		{
			game.gameValues.playBossIntro = false;
			StartIntro(false);
		}
		else
		{
			StartIntro(true);
		}
	}

	private void StartIntro(bool inContinue)
	{
		status = "intro";
		game.hud.ShowGameTime(false);
		intro = new RingoIntro(main, this, inContinue);
	}

	public void EndIntro()
	{
		if (!cartExploded)
		{
			ExplodeCart(1);
		}
		if (intro != null)
		{
			intro.Kill();
			intro = null;
		}
		status = "play";
	}

	public void ExplodeCart(int inVer)
	{
		cartExploded = true;
		cart.SetSprite(cartFrames[14]);
		if (inVer == 1)
		{
			game.StartBigExplosion(CartX, CartY - 16, 1);
			game.BounceCam(4f, 12f);
			for (int i = 0; i < 6; i++)
			{
				game.flyingObjects.StartDebris(Random.Range(4, 7), CartX, CartY - 16, Random.Range(-3f, 3f), -Random.Range(2f, 6f), 0, 0, 480);
			}
		}
	}

	public override void ChangedPlayerNumber(int inCount)
	{
		ringoRoadRage.ChangedPlayerNumber(inCount);
	}

	// The intro only animates the boss; the fight runs RingoRoadRage.
	public override bool FrameEvent()
	{
		if (status == "play")
		{
			ringoRoadRage.FrameEvent();
		}
		else if (status == "intro")
		{
			intro.FrameEvent();
			if (intro != null)
			{
				ringoRoadRage.UpdateAnim();
			}
		}
		return isOK;
	}

	public override void Kill()
	{
		if (intro != null)
		{
			intro.Kill();
			intro = null;
		}
		if (ringoRoadRage != null)
		{
			ringoRoadRage.Kill();
			ringoRoadRage = null;
		}
		cart.Kill();
		status = "killed";
		isOK = false;
	}
}
