using UnityEngine;

// 1-3: an airliner on its way to the airport of 1-4. When the spot halfway through the level comes
// on screen, it flies in from the right edge, high over the rooftops, with its roar, and is gone
// past the left edge.
public class Plane1_4 : GeneralObject
{
	private const float Speed = 3f;
	private SpriteObject plane;

	public Plane1_4(Main inMain)
	{
		SetGeneralVars(inMain, 2400, (int)inMain.game.level.startY);
	}

	public override void ActivateObject()
	{
		if (plane != null)
		{
			return;
		}
		// Once flying it no longer waits for its spot.
		keepActive = true;
		x = game.camX / myRes + game.camWidth;
		y = game.camY + 30;
		plane = new SpriteObject(main, "Plane1_4", gfx.GetLevelGfxFrame("LevelObjects/Anims/Plane1_4", 0), (int)x, (int)y, null, "Mid", 13);
		snd.PlayGameSound("Plane");
	}

	public override void DoFrameEvent()
	{
		x -= Speed;
		plane.SetPos(x, y);
		if (x < game.camX / myRes - plane.GetSprite().rect.width)
		{
			Kill();
		}
	}

	public override void Kill()
	{
		isOK = false;
		if (plane != null)
		{
			plane.Kill();
			plane = null;
		}
	}
}
