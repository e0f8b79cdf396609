using System;
using UnityEngine;

//One sprite on its own GameObject. x and y are game pixels local to the parent, y pointing down.
//The parent chain carries the scale to the screen (menu branches are scaled by maxRes, the level by
//myRes). Without a parent the sprite goes into the level, or with no level to the root, where it is
//scaled by myRes itself. The other public fields are plain state kept for the callers.
public class SpriteObject
{
	public GameObject sprite;				//The object holding the renderer
	public SpriteRenderer renderer;
	public float x;
	public float y;
	public bool isActive;
	public int direction = 1;				//1, or -1 for mirrored on x
	public float width;
	public string status;
	public int time;
	public int version;
	public int animNr;
	public float speedX;
	public float speedY;
	private Main main;
	private float scaleX;
	private float scaleY;
	private bool shiftFlip;				//Mirrored sprites move right by their width, see SetDir

	//inTop is the starting active state: false objects are made hidden and shown later by SetActive.
	public SpriteObject(Main inMain, string inName, Sprite inSprite = null, int inX = 0, int inY = 0, Transform inParent = null, string inLayerName = "Default", int inOrder = 0, float inScaleX = 1f, float inScaleY = 1f, bool inTop = true)
	{
		main = inMain;
		sprite = new GameObject(inName);
		renderer = sprite.AddComponent<SpriteRenderer>();
		renderer.sprite = inSprite;
		renderer.sortingLayerName = inLayerName;
		renderer.sortingOrder = inOrder;
		if (inParent == null && main.gfx.levelSprite != null) {
			inParent = main.gfx.levelSprite.transform;
		}
		if (inParent != null) {
			sprite.transform.SetParent(inParent, false);
		}
		scaleX = inScaleX;
		scaleY = inScaleY;
		ApplyScale();
		SetPos(inX, inY);
		SetActive(inTop);
	}

	//Local units per game pixel: 1 under a parent, myRes at the root.
	private float Unit()
	{
		return sprite.transform.parent == null ? main.gfx.myRes : 1f;
	}

	//Game pixels a mirrored sprite is moved right by (see SetDir).
	private float FlipShift()
	{
		if (!shiftFlip || direction > 0 || renderer.sprite == null) {
			return 0f;
		}
		return renderer.sprite.rect.width / renderer.sprite.pixelsPerUnit * Mathf.Abs(scaleX);
	}

	private void ApplyPos()
	{
		float u = Unit();
		Vector3 pos = sprite.transform.localPosition;
		sprite.transform.localPosition = new Vector3((x + FlipShift()) * u, -y * u, pos.z);
	}

	private void ApplyScale()
	{
		float u = Unit();
		sprite.transform.localScale = new Vector3(scaleX * direction * u, scaleY * u, 1f);
	}

	public Transform GetTransform()
	{
		return sprite.transform;
	}

	public Sprite GetSprite()
	{
		return renderer.sprite;
	}

	public void SetSprite(Sprite inSprite)
	{
		renderer.sprite = inSprite;
		if (shiftFlip && direction < 0) {
			ApplyPos();
		}
	}

	public void SetPos(float inX, float inY)
	{
		x = inX;
		y = inY;
		ApplyPos();
	}

	public void SetPosX(float inX)
	{
		SetPos(inX, y);
	}

	public void SetPosY(float inY)
	{
		SetPos(x, inY);
	}

	public void SetScale(float inScale)
	{
		scaleX = inScale;
		scaleY = inScale;
		ApplyScale();
	}

	public void SetScaleX(float inScale)
	{
		scaleX = inScale;
		ApplyScale();
	}

	public void SetScaleY(float inScale)
	{
		scaleY = inScale;
		ApplyScale();
	}

	//Mirrors on x for -1. The sprite flips around its pivot; with inShift it moves right by its width
	//so it keeps covering the same pixels.
	public void SetDir(int inDir, bool inShift = false)
	{
		direction = inDir < 0 ? -1 : 1;
		shiftFlip = inShift;
		ApplyScale();
		ApplyPos();
	}

	public void SetRotation(int inDegrees)
	{
		sprite.transform.localRotation = Quaternion.Euler(0f, 0f, inDegrees);
	}

	public void SetLayer(string inLayerName)
	{
		renderer.sortingLayerName = inLayerName;
	}

	public void SetSortingOrder(int inOrder)
	{
		renderer.sortingOrder = inOrder;
	}

	public void SetAlpha(float inAlpha)
	{
		main.gfx.SetAlpha(renderer, inAlpha);
	}

	//Hides the renderer only; the object stays active.
	public void SetVisible(bool inVisible)
	{
		renderer.enabled = inVisible;
	}

	public void SetActive(bool inActive)
	{
		isActive = inActive;
		sprite.SetActive(inActive);
	}

	//With inWorldStays the sprite keeps its place on screen and x, y and scale are read back in the
	//new parent's units; otherwise it keeps x, y and scale in game pixels under the new parent.
	public void SetParent(Transform inParent, bool inWorldStays)
	{
		sprite.transform.SetParent(inParent, inWorldStays);
		float u = Unit();
		if (inWorldStays) {
			Vector3 pos = sprite.transform.localPosition;
			Vector3 scale = sprite.transform.localScale;
			scaleX = Mathf.Abs(scale.x) / u;
			scaleY = scale.y / u;
			x = pos.x / u - FlipShift();
			y = -pos.y / u;
		}
		ApplyScale();
		ApplyPos();
	}

	public void Kill()
	{
		if (sprite != null) {
			UnityEngine.Object.Destroy(sprite);
		}
		sprite = null;
		renderer = null;
		isActive = false;
	}

	//Sets the sprite up again in one call: place, speed, version, layer and order, animation state,
	//active state, scale and width. inFrameTime is not kept: nothing animates the sprite itself.
	public void Start(int inX, int inY, float inSpeedX, float inSpeedY, int inVersion, string inLayerName, int inOrder, int inAnimNr, int inTime, int inFrameTime, bool inActive, float inScaleX, float inScaleY, int inWidth)
	{
		speedX = inSpeedX;
		speedY = inSpeedY;
		version = inVersion;
		animNr = inAnimNr;
		time = inTime;
		width = inWidth;
		renderer.sortingLayerName = inLayerName;
		renderer.sortingOrder = inOrder;
		scaleX = inScaleX;
		scaleY = inScaleY;
		ApplyScale();
		SetPos(inX, inY);
		SetActive(inActive);
	}
}
