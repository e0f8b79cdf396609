using UnityEngine;

// Scenery far behind a level (Background1_1 and the others): one frame of a sheet under
// "LevelObjects/Backgrounds/", drawn behind the level's tiles. It moves with the camera at a part
// of its speed (parallax 0.25: a quarter; parallaxY up and down), so it seems far off: its top left
// is at anchorX, anchorY in the level while the camera's centre is there, and lags behind as the
// camera moves off. inY is taken from the ground where the level starts (negative is up). A
// repeated strip is laid side by side across the screen; speedX lets it drift.
public class BackgroundLayer : PlayObject
{
	protected Game game;
	protected Gfx gfx;
	protected float anchorY;
	protected float speedX;
	protected float parallaxY;
	private float anchorX;
	private SpriteObject[] parts;
	private float parallax;
	private float width;
	private bool repeat;

	public BackgroundLayer(Main inMain, string inSheet, int inFrame, float inParallax, int inX, int inY, bool inRepeat, int inOrder = 10)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		parallax = inParallax;
		parallaxY = inParallax;
		anchorX = inX;
		anchorY = game.level.startY + inY;
		repeat = inRepeat;
		Sprite tSprite = gfx.GetLevelGfxFrame("LevelObjects/Backgrounds/" + inSheet, inFrame);
		width = tSprite.rect.width / tSprite.pixelsPerUnit;
		// A strip needs copies enough to cover the screen wherever its seam falls.
		parts = new SpriteObject[repeat ? Mathf.CeilToInt(game.camWidth / width) + 1 : 1];
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i] = new SpriteObject(main, inSheet, tSprite, 0, 0, null, "Mid", inOrder);
		}
		Place();
	}

	public override bool FrameEvent()
	{
		if (!isOK)
		{
			return false;
		}
		anchorX += speedX;
		Place();
		return true;
	}

	// Laid out from the camera; the left edge of the screen in world units is camX / myRes.
	protected void Place()
	{
		float tCenterX = game.camX / gfx.myRes + game.camWidth / 2f;
		float tCenterY = game.camY + game.camHeight / 2f;
		float tX = tCenterX + (anchorX - tCenterX) * parallax;
		float tY = tCenterY + (anchorY - tCenterY) * parallaxY;
		if (repeat)
		{
			float tLeft = tCenterX - game.camWidth / 2f;
			tX = tLeft + Mathf.Repeat(tX - tLeft, width) - width;
		}
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i].SetPos(tX + i * width, tY);
		}
	}

	public override void Kill()
	{
		isOK = false;
		if (parts != null)
		{
			foreach (SpriteObject tPart in parts)
			{
				tPart.Kill();
			}
			parts = null;
		}
	}
}
