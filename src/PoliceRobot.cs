using UnityEngine;

// The police robot on guard beside the officers of the tutorial (1-1): it turns to face the
// nearest player.
public class PoliceRobot : GeneralObject
{
	private GameObject body;

	public PoliceRobot(Main inMain)
	{
		SetGeneralVars(inMain, 1460, 432);
		body = gfx.MakeGameObject("PoliceRobot", null, (int)x, (int)y, gfx.levelSprite.transform, "Enemies", -1);
		gfx.SetSprite(body, gfx.GetLevelGfxFrame("LevelObjects/PoliceRobot", 0));
		body.SetActive(false);
	}

	public override void ActivateObject()
	{
		body.SetActive(true);
	}

	public override void InactivateObject()
	{
		body.SetActive(false);
	}

	public override void DoFrameEvent()
	{
		gfx.SetDirX(body, game.GetClosestPlayer(x, y).locX < x ? -1 : 1);
	}

	public override void Kill()
	{
		isOK = false;
		UnityEngine.Object.Destroy(body);
	}
}
