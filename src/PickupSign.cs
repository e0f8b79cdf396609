using UnityEngine;

// The ammo count over a weapon or throwable on the ground, faded in while a player stands by it.
public class PickupSign
{
	private const float FadeStep = 0.1f;

	private Gfx gfx;
	private GameObject obj;
	private SpriteRenderer renderer;
	private float alpha;
	private float width;

	public PickupSign(Main inMain)
	{
		gfx = inMain.gfx;
		obj = new GameObject("PickupSign");
		renderer = obj.AddComponent<SpriteRenderer>();
		renderer.sortingLayerName = "Effects";
		renderer.sortingOrder = 400;
		obj.SetActive(false);
	}

	// inAmmo below 0 (the main gun's) shows no number; inVer is the text colour.
	public void Start(int inAmmo, int inVer)
	{
		if (obj.transform.parent == null && gfx.levelSprite != null)
		{
			obj.transform.SetParent(gfx.levelSprite.transform, false);
		}
		renderer.sprite = (inAmmo >= 0) ? gfx.GetSmallTextSprite(inAmmo.ToString(), inVer) : null;
		width = (renderer.sprite != null) ? renderer.sprite.rect.width : 0f;
		alpha = 0f;
		gfx.SetAlpha(renderer, alpha);
		obj.SetActive(true);
	}

	// The sign's bottom centre.
	public void SetPos(float inX, float inY)
	{
		float tHeight = (renderer.sprite != null) ? renderer.sprite.rect.height : 0f;
		obj.transform.localPosition = new Vector3((int)(inX - width / 2f), -(int)(inY - tHeight), 0f);
	}

	public void DoSign(bool inPlayerClose)
	{
		alpha = Mathf.Clamp01(alpha + (inPlayerClose ? FadeStep : -FadeStep));
		gfx.SetAlpha(renderer, alpha);
	}

	public void HideSign()
	{
		alpha = 0f;
		gfx.SetAlpha(renderer, alpha);
	}

	public void InactivateObject()
	{
		HideSign();
		obj.SetActive(false);
	}
}
