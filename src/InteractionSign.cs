using UnityEngine;

// The sign over a passage that can be kicked open: the info sign with the action key (or button)
// of the player in reach. The passage sets interactOn (player one) and interactOn2 (player two);
// FrameEvent fades the sign in while either is on.
public class InteractionSign
{
	public bool interactOn;
	public bool interactOn2;

	private const float FadeStep = 0.1f;

	private Main main;
	private Gfx gfx;
	private GameObject sign;
	private SpriteRenderer signRenderer;
	private SpriteRenderer keyRenderer;
	private Sprite[] keySprites;
	private float alpha;
	private int time;
	private float x;
	private float y;

	public InteractionSign(Main inMain, float inX, float inY)
	{
		main = inMain;
		gfx = main.gfx;
		x = inX;
		y = inY;
		sign = new GameObject("InteractionSign");
		sign.transform.SetParent(gfx.levelSprite.transform, false);
		signRenderer = sign.AddComponent<SpriteRenderer>();
		signRenderer.sprite = gfx.GetGameGfxFrame("InfoSign", 5);
		signRenderer.sortingLayerName = "Effects";
		signRenderer.sortingOrder = 500;
		GameObject tKey = new GameObject("Key");
		tKey.transform.SetParent(sign.transform, false);
		tKey.transform.localPosition = new Vector3(10f, -8f, 0f);
		keyRenderer = tKey.AddComponent<SpriteRenderer>();
		keyRenderer.sortingLayerName = "Effects";
		keyRenderer.sortingOrder = 501;
		UpdateSignSprite();
		SetAlpha();
	}

	// The action key of each player, redrawn when keys or pads change.
	public void UpdateSignSprite()
	{
		keySprites = new Sprite[2];
		for (int i = 0; i < 2; i++)
		{
			bool tOne = i == 0;
			string tKey = main.gamepad.GetUsesIconography(i + 1) ? main.mainMenu.StringToButtonCode(main.gamepad.GetAssignedActionButton(tOne, false)) : main.mainMenu.KeyCodeToString(tOne ? main.gamepad.ActionKey_p0 : main.gamepad.ActionKey_p1);
			keySprites[i] = gfx.GetSmallTextSprite(tKey, 0, null, true);
		}
		keyRenderer.sprite = keySprites[(interactOn || !interactOn2) ? 0 : 1];
	}

	public void FrameEvent()
	{
		time++;
		bool tOn = interactOn || interactOn2;
		alpha = Mathf.Clamp01(alpha + (tOn ? FadeStep : -FadeStep));
		keyRenderer.sprite = keySprites[(interactOn || !interactOn2) ? 0 : 1];
		// Bobs two pixels up and down.
		sign.transform.localPosition = new Vector3(x - 16f, -(y - 2f * Mathf.Sin(time * 0.1f)), 0f);
		SetAlpha();
	}

	private void SetAlpha()
	{
		gfx.SetAlpha(signRenderer, alpha);
		gfx.SetAlpha(keyRenderer, alpha);
		sign.SetActive(alpha > 0f);
	}

	public void Kill()
	{
		if (sign)
		{
			main.game.DestroyGameObject(sign);
			sign = null;
		}
	}
}
