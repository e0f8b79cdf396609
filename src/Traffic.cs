using UnityEngine;

// The traffic of the street behind the action (3-1): every few seconds a car drives past behind
// the players, from the right of the screen to the left. It is scenery and hurts no one.
public class Traffic : GeneralObject
{
	private const float CarSpeed = 5f;
	private int wait = 120;
	private bool driving;
	private GameObject car;

	public Traffic(Main inMain)
	{
		SetGeneralVars(inMain, 0, (int)inMain.game.level.startY);
		keepActive = true;
		car = gfx.MakeGameObject("TrafficCar", null, 0, (int)y, gfx.levelSprite.transform, "Walls", -30);
		car.SetActive(false);
	}

	public override void DoFrameEvent()
	{
		if (!driving)
		{
			if (--wait <= 0)
			{
				driving = true;
				x = game.camX / myRes + game.camWidth + 64f;
				gfx.SetSprite(car, gfx.GetLevelGfxFrame("LevelObjects/TrafficCar", Random.Range(0, 3)));
				car.SetActive(true);
			}
			return;
		}
		x -= CarSpeed;
		gfx.SetPosX(car, x);
		if (x < game.camX / myRes - 128f)
		{
			driving = false;
			car.SetActive(false);
			wait = Random.Range(150, 300);
		}
	}

	public override void Kill()
	{
		isOK = false;
		UnityEngine.Object.Destroy(car);
	}
}
