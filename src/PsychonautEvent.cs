using UnityEngine;

// The bounty of 1-4 announces itself: when a player first gets past x 2700, the ground shakes
// with a rumble and the Psychonaut's craft flies over the sky from right to left, once.
public class PsychonautEvent : GeneralObject
{
	private const float StartX = 2700f;
	private const float FlySpeed = 6f;
	private bool started;
	private GameObject craft;

	public PsychonautEvent(Main inMain)
	{
		SetGeneralVars(inMain, (int)StartX, 560);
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
				game.camBoingY.Start(6f);
				snd.PlayGameSound("Rumble");
				x = game.camX / myRes + game.camWidth + 64f;
				y = game.camY + 40f;
				craft = gfx.MakeGameObject("PsychonautCraft", null, (int)x, (int)y, gfx.levelSprite.transform, "Walls", -20);
				gfx.SetSprite(craft, gfx.GetLevelGfxFrame("LevelObjects/PsychonautCraft", 0));
			}
			return;
		}
		x -= FlySpeed;
		gfx.SetPosX(craft, x);
		if (x < game.camX / myRes - 128f)
		{
			Kill();
		}
	}

	public override void Kill()
	{
		isOK = false;
		if (craft != null)
		{
			UnityEngine.Object.Destroy(craft);
		}
	}
}
