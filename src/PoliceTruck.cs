using UnityEngine;

// The police truck parked at the tutorial's road block (1-1), its lights flashing.
public class PoliceTruck : GeneralObject
{
	private int time;
	private GameObject truck;

	public PoliceTruck(Main inMain)
	{
		SetGeneralVars(inMain, 1100, 432);
		SetMargins(64, 0);
		truck = gfx.MakeGameObject("PoliceTruck", null, (int)x, (int)y, gfx.levelSprite.transform, "Walls", 2);
		gfx.SetSprite(truck, gfx.GetLevelGfxFrame("LevelObjects/PoliceTruck", 0));
		truck.SetActive(false);
	}

	public override void ActivateObject()
	{
		truck.SetActive(true);
	}

	public override void InactivateObject()
	{
		truck.SetActive(false);
	}

	public override void DoFrameEvent()
	{
		// The lights change every 20 steps.
		if (++time % 20 == 0)
		{
			gfx.SetSprite(truck, gfx.GetLevelGfxFrame("LevelObjects/PoliceTruck", time / 20 % 2));
		}
	}

	public override void Kill()
	{
		isOK = false;
		UnityEngine.Object.Destroy(truck);
	}
}
