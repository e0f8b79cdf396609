/*
 * Shows a flat tinted overlay over the computer screen for one frame. Start makes it visible at
 * the given alpha, and the next FrameEvent hides it and returns true. Calls made before the next
 * Start return false.
 */
using UnityEngine;

public class ComputerFlash
{
	private Main main;
	private Gfx gfx;
	private Snd snd;

	private SpriteObject sprite;
	private SpriteRenderer sr;

	private Texture2D tex;
	private Color color;

	private bool isOK;

	public ComputerFlash(Main inMain, ComputerMap inComputerMap)
	{
		main = inMain;
		gfx = main.gfx;
		snd = main.snd;

		tex = new Texture2D (320, 169, TextureFormat.RGBA32, false);
		tex.SetPixels (gfx.GetClearPixels (tex.width, tex.height, new Color (255f / 255f, 133f / 255f, 43f / 255f))); 
		tex.Apply ();

		sprite = new SpriteObject (main, "ComputerFlash", null, 0, 0, inComputerMap.screen.transform, "Menu", 49, 1f, 1f, false);
		sr = sprite.renderer;
		// A pivot of (0,1) anchors the overlay at its top-left corner, and 1 pixel per unit keeps
		// it at its texture size.
		sr.sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0, 1), 1f);
	}

	public void Start(float alpha = 0.66f)
	{
		sprite.SetAlpha (alpha);
		sprite.SetActive (true);
		isOK = true;
	}

	public bool FrameEvent()
	{
		if (!isOK) {
			return false;}

		sprite.SetActive (false);
		isOK = false;
		return true;
	}
		
	public void Stop()
	{
		isOK = false;
		sprite.SetActive (false);
	}

	public void Kill()
	{
		tex = null;
		sprite.Kill ();
		sprite = null;
		sr = null;
	}
}
