using UnityEngine;

/// <summary>
/// Static over the computer screen while it changes pictures: a small grey noise texture, drawn 4
/// times larger, gets new random pixels every second FrameEvent. Start also plays the interference
/// sound.
/// </summary>
public class ComputerNoise
{
	private Snd snd;

	private SpriteObject sprite;
	private Texture2D tex;
	private Color[] pixels;

	private bool isOK;
	private int time;

	public ComputerNoise(Main inMain, ComputerMap inComputerMap)
	{
		snd = inMain.snd;

		// 80 by 43 pixels at scale 4 covers the 320 by 169 screen, like ComputerFlash.
		tex = new Texture2D(80, 43, TextureFormat.RGBA32, false);
		tex.filterMode = FilterMode.Point;
		pixels = new Color[tex.width * tex.height];

		sprite = new SpriteObject(inMain, "ComputerNoise", null, 0, 0, inComputerMap.screen.transform, "Menu", 48, 4f, 4f, false);
		sprite.renderer.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 1), 1f);
	}

	public void Start()
	{
		isOK = true;
		time = 0;
		Draw();
		sprite.SetActive(true);
		snd.PlayMenuSound("InterferenceShort");
	}

	public void FrameEvent()
	{
		if (!isOK) {
			return;
		}
		time++;
		if (time % 2 == 0) {
			Draw();
		}
	}

	private void Draw()
	{
		for (int i = 0; i < pixels.Length; i++) {
			float tGrey = Random.Range(0f, 1f);
			pixels[i] = new Color(tGrey, tGrey, tGrey, 0.9f);
		}
		tex.SetPixels(pixels);
		tex.Apply();
	}

	public void Stop()
	{
		isOK = false;
		sprite.SetActive(false);
	}

	public void Kill()
	{
		sprite.Kill();
		sprite = null;
		tex = null;
		pixels = null;
		snd = null;
	}
}
