using UnityEngine;

// Short messages in the middle of the screen ("BountyFound", "StashCollected",
// "ContinueCollected": keys of the game text). Show waits inDelay steps, then the message stays 120
// steps and fades over the last 20; a new one replaces it. Game runs FrameEvent while
// showMessageOn.
public class ShowMessage
{
	private const int ShowTime = 120;
	private Main main;
	private Gfx gfx;
	private GameObject message;
	private SpriteRenderer messageR;
	private string key;
	private int time;

	public ShowMessage(Main inMain)
	{
		main = inMain;
		gfx = main.gfx;
	}

	// Built over the first steps of the game (Game.ShowMessageInit); false when done.
	public bool Init(int i)
	{
		if (i == 0)
		{
			message = new GameObject("Message");
			messageR = message.AddComponent<SpriteRenderer>();
			messageR.sortingLayerName = "GUI";
			messageR.sortingOrder = 30;
			message.transform.localScale = gfx.myResVector;
			message.SetActive(false);
		}
		return false;
	}

	public void Show(string inKey, int inDelay)
	{
		key = inKey;
		time = -inDelay;
		RenderMessages();
		message.SetActive(false);
		main.game.showMessageOn = true;
	}

	// Draws the message again, e.g. after the language changed.
	public void RenderMessages()
	{
		if (key == null)
		{
			return;
		}
		string tText = main.gameText.GetString(key);
		int[] tSize = gfx.GetTextSize(tText);
		messageR.sprite = gfx.GetTextSprite(tText, 0, tSize);
		gfx.SetPos(message, (gfx.screenWidth - tSize[0] * gfx.myRes) / 2, gfx.screenHeight / 3);
	}

	public void FrameEvent()
	{
		time++;
		if (time <= 0)
		{
			return;
		}
		if (time == 1)
		{
			message.SetActive(true);
		}
		gfx.SetAlpha(messageR, Mathf.Clamp01((ShowTime - time) / 20f));
		if (time >= ShowTime)
		{
			Reset();
		}
	}

	public void Reset()
	{
		key = null;
		time = 0;
		if (message != null)
		{
			message.SetActive(false);
		}
		main.game.showMessageOn = false;
	}
}
