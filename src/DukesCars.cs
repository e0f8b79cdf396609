using UnityEngine;

// Two cars racing past behind the action of 3-3, one after the other, when a player first gets
// past x 2400. They are scenery.
public class DukesCars : GeneralObject
{
	private const float StartX = 2400f;
	private const float CarSpeed = 8f;
	private bool started;
	private int time;
	private float fromX;
	private GameObject[] cars = new GameObject[2];

	public DukesCars(Main inMain)
	{
		SetGeneralVars(inMain, (int)StartX, (int)inMain.game.level.startY);
		keepActive = true;
	}

	public override void DoFrameEvent()
	{
		if (!started)
		{
			Player tP = game.GetClosestPlayer(x, y);
			if (tP.InPlay() && tP.locX >= StartX)
			{
				started = true;
				fromX = game.camX / myRes - 96f;
				for (int i = 0; i < 2; i++)
				{
					cars[i] = gfx.MakeGameObject("DukesCar", null, (int)fromX, (int)y, gfx.levelSprite.transform, "Walls", -10);
					gfx.SetSprite(cars[i], gfx.GetLevelGfxFrame("LevelObjects/DukesCar", i));
				}
				snd.PlayGameSound("CarHorn");
			}
			return;
		}
		// The second car follows 40 steps behind.
		time++;
		for (int i = 0; i < 2; i++)
		{
			gfx.SetPosX(cars[i], fromX + Mathf.Max(0, time - i * 40) * CarSpeed);
		}
		if (fromX + (time - 40) * CarSpeed > game.camX / myRes + game.camWidth + 96f)
		{
			Kill();
		}
	}

	public override void Kill()
	{
		isOK = false;
		foreach (GameObject tCar in cars)
		{
			if (tCar != null)
			{
				UnityEngine.Object.Destroy(tCar);
			}
		}
	}
}
