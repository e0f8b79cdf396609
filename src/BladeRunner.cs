using UnityEngine;

// A flying police car crossing the night sky of 4-4 now and then, high over the players, from
// left to right or right to left. It is scenery.
public class BladeRunner : GeneralObject
{
	private const float FlySpeed = 4f;
	private int wait = 200;
	private int dir;
	private GameObject car;

	public BladeRunner(Main inMain)
	{
		SetGeneralVars(inMain, 0, 0);
		keepActive = true;
		car = gfx.MakeGameObject("BladeRunner", null, 0, 0, gfx.levelSprite.transform, "Walls", -40);
		gfx.SetSprite(car, gfx.GetLevelGfxFrame("LevelObjects/BladeRunner", 0));
		car.SetActive(false);
	}

	public override void DoFrameEvent()
	{
		float tLeft = game.camX / myRes;
		if (dir == 0)
		{
			if (--wait <= 0)
			{
				dir = Random.value < 0.5f ? 1 : -1;
				x = dir > 0 ? tLeft - 96f : tLeft + game.camWidth + 96f;
				y = game.camY + 30f + Random.value * 40f;
				gfx.SetPos(car, x, y);
				gfx.SetDirX(car, dir);
				car.SetActive(true);
			}
			return;
		}
		x += dir * FlySpeed;
		gfx.SetPosX(car, x);
		if (x < tLeft - 128f || x > tLeft + game.camWidth + 128f)
		{
			dir = 0;
			car.SetActive(false);
			wait = Random.Range(300, 600);
		}
	}

	public override void Kill()
	{
		isOK = false;
		UnityEngine.Object.Destroy(car);
	}
}
