using UnityEngine;

// A car crash on the street of 3-1: when a player first gets past x 1400, a car speeds in from
// the right behind the action and crashes ahead of the player with an explosion and a shake; the
// wreck stays. It is scenery and hurts no one.
public class CarCrush : GeneralObject
{
	private const float StartX = 1400f;
	private const float CarSpeed = 9f;
	private string status = "wait";
	private float crashX;
	private GameObject car;

	public CarCrush(Main inMain)
	{
		SetGeneralVars(inMain, (int)StartX, (int)inMain.game.level.startY);
		keepActive = true;
	}

	public override void DoFrameEvent()
	{
		if (status == "wait")
		{
			Player tP = game.GetClosestPlayer(x, y);
			if (tP.InPlay() && tP.locX >= StartX)
			{
				status = "drive";
				crashX = tP.locX + 200f;
				x = game.camX / myRes + game.camWidth + 64f;
				car = gfx.MakeGameObject("CrashCar", null, (int)x, (int)y, gfx.levelSprite.transform, "Walls", -10);
				gfx.SetSprite(car, gfx.GetLevelGfxFrame("LevelObjects/CrashCar", 0));
				snd.PlayGameSound("CarSkid");
			}
			return;
		}
		if (status == "drive")
		{
			x = Mathf.Max(x - CarSpeed, crashX);
			gfx.SetPosX(car, x);
			if (x == crashX)
			{
				status = "wreck";
				gfx.SetSprite(car, gfx.GetLevelGfxFrame("LevelObjects/CrashCar", 1));
				game.StartBigExplosion(x, y - 16f, 0);
				game.camBoingY.Start(5f);
			}
		}
	}

	public override void Kill()
	{
		isOK = false;
		if (car != null)
		{
			UnityEngine.Object.Destroy(car);
		}
	}
}
