/*
 * Wraps one SpriteRenderer GameObject together with position and speed fields that other code
 * moves. The object never moves itself. Each Start variant sets the sprite, sorting layer, scale
 * and start position, then shows the object. UpdatePos copies x and y into the transform with y
 * negated. Kill destroys the GameObject and nulls the references.
 */
using UnityEngine;

public class FlyingObject
{
	private Main main;

	private Gfx gfx;

	public int time;

	public int version;

	public int animNr;

	public float speedX;

	public float speedY;

	public float x;

	public float y;

	public float r;

	public Vector3 objPos;

	public GameObject obj;

	public SpriteRenderer objRenderer;

	public FlyingObject(Main inMain)
	{
		main = inMain;
		gfx = main.gfx;
		obj = new GameObject();
		objRenderer = obj.AddComponent<SpriteRenderer>();
		obj.name = "Flying";
		obj.SetActive(value: false);
	}

	public void StartAsh(Sprite inSprite, int inTime, int inAnimNr, float inSpeedX, float inSpeedY, float inScale)
	{
		time = inTime;
		animNr = inAnimNr;
		speedX = inSpeedX;
		speedY = inSpeedY;
		objRenderer.sprite = inSprite;
		objRenderer.sortingLayerName = "Enemies3";
		obj.transform.localScale = new Vector3(inScale, inScale, 1f);
		// Copying the current localPosition keeps its z, because UpdatePos overwrites only x and
		// y.
		objPos = obj.transform.localPosition;
		obj.SetActive(value: true);
		// A random whole-pixel position inside the screen size.
		x = Mathf.Floor(Random.value * (float)gfx.screenWidth);
		y = Mathf.Floor(Random.value * (float)gfx.screenHeight);
		UpdatePos();
	}

	public void StartRain(Sprite inSprite, float inX, float inY, float inSpeedX, bool inUseRainAreas = false, float inAlpha = 1f)
	{
		string sortingLayerName = "Effects";
		// With rain areas enabled, drops draw on Enemies3 instead of Effects.
		if (inUseRainAreas)
		{
			sortingLayerName = "Enemies3";
		}
		objRenderer.sprite = inSprite;
		objRenderer.sortingLayerName = sortingLayerName;
		obj.transform.localScale = gfx.myResVector;
		objPos = obj.transform.localPosition;
		obj.SetActive(value: true);
		// An alpha of 1 leaves whatever alpha the renderer already has.
		if (inAlpha != 1f)
		{
			Color color = objRenderer.color;
			color.a = inAlpha;
			objRenderer.color = color;
		}
		x = inX;
		y = inY;
		speedX = inSpeedX;
		UpdatePos();
	}

	public void StartItem(Sprite inSprite, int inVersion, float inX, float inY, float inSpeedX, float inSpeedY, string inSortingLayer)
	{
		version = inVersion;
		objRenderer.sprite = inSprite;
		objRenderer.sortingLayerName = inSortingLayer;
		obj.transform.localScale = gfx.myResVector;
		objPos = obj.transform.localPosition;
		obj.SetActive(value: true);
		x = inX;
		y = inY;
		speedX = inSpeedX;
		speedY = inSpeedY;
		UpdatePos();
	}

	public void SetScale(float inScaleX = 1f, float inScaleY = 1f)
	{
		// Vector3 is a struct, so this changes a copy and gfx.myResVector stays the same. For
		// example, SetScale(2) doubles only the x scale.
		Vector3 myResVector = gfx.myResVector;
		myResVector.x *= inScaleX;
		myResVector.y *= inScaleY;
		obj.transform.localScale = myResVector;
	}

	public void SetAlpha(float inAlpha)
	{
		// Color is a struct, so the changed copy must be assigned back to the renderer.
		Color color = objRenderer.color;
		color.a = inAlpha;
		objRenderer.color = color;
	}

	public void SetColor(float inR, float inG, float inB, float inAlpha = 1f)
	{
		Color color = objRenderer.color;
		color.r = inR;
		color.g = inG;
		color.b = inB;
		color.a = inAlpha;
		objRenderer.color = color;
	}

	public void Kill()
	{
		obj.SetActive(value: false);
		main.game.DestroyGameObject(obj);
		main = null;
		gfx = null;
		obj = null;
		objRenderer = null;
	}

	public void UpdatePos()
	{
		// Game y grows downward and Unity y upward, hence the negation.
		objPos.x = x;
		objPos.y = 0f - y;
		obj.transform.localPosition = objPos;
	}

	public void SetSprite(Sprite inSprite)
	{
		objRenderer.sprite = inSprite;
	}
}
