/*
 * One pooled flame whose public fields Flames reads and changes every tick. The flame itself only
 * starts, positions, hides and destroys its sprite. Start resets the state and sets inUse. Clear
 * hides the flame and frees the slot. Kill destroys the GameObject and nulls every reference,
 * after which the flame cannot be started again.
 */
using UnityEngine;

public class Flame : PlayObject
{
	private Gfx gfx;

	private Game game;

	public string status;

	public float x;

	public float y;

	public float speedX;

	public float speedY;

	public int dir;

	public int angle;

	public int source;

	public int target;

	public int playerNr;

	public bool hurt;

	public GameObject sprite;

	public SpriteRenderer renderer;

	public Vector3 pos;

	public int frameNr;

	public int time;

	public int tileSize;

	public bool inUse;

	public int hurtTime;

	public Flame(Main inMain)
	{
		main = inMain;
		gfx = main.gfx;
		game = main.game;
		tileSize = game.tileSize;
		sprite = new GameObject("Flame");
		renderer = sprite.AddComponent<SpriteRenderer>();
		sprite.transform.parent = gfx.levelSprite.transform;
		sprite.transform.localScale = gfx.resetVector;
		renderer.sortingLayerName = "Effects";
		pos = new Vector3(1f, 1f, 1f);
		sprite.SetActive(value: false);
	}

	public void Start(float inX, float inY, int inDir, float inSpeedX, float inSpeedY, Sprite inSprite, int inSortingOrder, int inSource, int inTarget = 0, int inStartTime = 0, int inAngle = 0, bool inHurt = true)
	{
		x = inX;
		y = inY;
		hurtTime = 0;
		speedX = inSpeedX;
		speedY = inSpeedY;
		hurt = inHurt;
		if (inDir != dir)
		{
			dir = inDir;
			// SetDirX runs only when the direction changes, because the sprite keeps its last
			// facing. dir starts at 0, so any nonzero first direction applies.
			gfx.SetDirX(sprite, dir);
		}
		source = inSource;
		target = inTarget;
		// Sources 1 and 2 tie the flame to that player. Flames then carries it along with the
		// player's movement.
		if (source == 1 || source == 2)
		{
			playerNr = inSource;
		}
		else
		{
			playerNr = 0;
		}
		renderer.sprite = inSprite;
		angle = inAngle;
		sprite.transform.rotation = Quaternion.Euler(0f, 0f, inAngle);
		UpdatePos();
		renderer.sortingOrder = inSortingOrder;
		frameNr = 0;
		time = inStartTime;
		// Shown at once only if inStartTime is above 1. Otherwise RunFlame shows it when time
		// reaches 2.
		if (time > 1)
		{
			sprite.SetActive(value: true);
		}
		status = "air";
		inUse = true;
	}

	public void Clear()
	{
		inUse = false;
		sprite.SetActive(value: false);
	}

	public override void Kill()
	{
		sprite.SetActive(value: false);
		game.DestroyGameObject(sprite);
		sprite = null;
		renderer = null;
		main = null;
		game = null;
		gfx = null;
		status = "killed";
		inUse = false;
	}

	public void UpdatePos()
	{
		pos.x = x;
		// Game y grows downward and Unity y upward, hence the negation.
		pos.y = 0f - y;
		sprite.transform.localPosition = pos;
	}
}
