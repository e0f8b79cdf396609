using UnityEngine;

// The "skip" prompt of cutscenes, bottom right. While it is enabled, FrameEvent is true on the
// step player 1 presses jump or Return, or a pad's start.
public class SkipButton
{
	private Main main;
	private GameObject sign;
	private bool enabled;

	public SkipButton(Main inMain)
	{
		main = inMain;
		Gfx tGfx = main.gfx;
		string tText = main.gameText.GetString("skip");
		int[] tSize = tGfx.GetSmallTextSize(tText);
		sign = new GameObject("SkipButton");
		SpriteRenderer tRenderer = sign.AddComponent<SpriteRenderer>();
		tRenderer.sprite = tGfx.GetSmallTextSprite(tText, 0, tSize);
		tRenderer.sortingLayerName = "GUI";
		tRenderer.sortingOrder = 20;
		sign.transform.localScale = tGfx.myResVector;
		tGfx.SetPos(sign, tGfx.screenWidth - (tSize[0] + 8) * tGfx.myRes, tGfx.screenHeight - (tSize[1] + 8) * tGfx.myRes);
		sign.SetActive(false);
	}

	public void Enable()
	{
		enabled = true;
		sign.SetActive(true);
	}

	public void Disable()
	{
		enabled = false;
		sign.SetActive(false);
	}

	public bool GetEnabled()
	{
		return enabled;
	}

	public bool FrameEvent()
	{
		if (!enabled)
		{
			return false;
		}
		return Input.GetKeyDown(main.gamepad.JumpKey_p0) || Input.GetKeyDown(KeyCode.Return) || main.gamepad.GetButtonDown(0, "Start");
	}
}
