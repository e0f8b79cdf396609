using UnityEngine;

// A big piece of debris (FlyingObjects.StartLargeDebris): it falls, bounces on the ground a number
// of times and lies still; LieFrames after its start it is gone (sooner when FlyingObjects
// resets). The setters return the piece, so a caller can chain them.
public class LargeDebris
{
	private const int LieFrames = 600;

	public bool isOK;

	private Game game;
	private Gfx gfx;
	private GameObject obj;
	private SpriteRenderer renderer;
	private Sprite[] frames;
	private float x;
	private float y;
	private float speedX;
	private float speedY;
	private float gravity;
	private int bounces;
	private int halfHeight;
	private int frameNr;
	private int animTime;
	private int animFrames;
	private bool animLoop;
	private bool animInAir;
	private bool animStopOnGround;
	private int rotation;
	private int rotationSpeed;
	private string bounceEffect;
	private bool resting;
	private int time;

	public LargeDebris(Main inMain)
	{
		game = inMain.game;
		gfx = inMain.gfx;
		obj = new GameObject("LargeDebris");
		renderer = obj.AddComponent<SpriteRenderer>();
		obj.transform.parent = gfx.levelSprite.transform;
		obj.SetActive(false);
	}

	// inBounces on the ground before it lies still; inHalfHeight lifts its rest point off the ground;
	// inGravity per step.
	public void Start(Sprite[] inFrames, float inX, float inY, float inSpeedX, float inSpeedY, int inDir, int inBounces, int inHalfHeight, int inLift, float inGravity)
	{
		frames = inFrames;
		x = inX;
		y = inY;
		speedX = inSpeedX;
		speedY = inSpeedY;
		bounces = inBounces;
		halfHeight = inHalfHeight / 2 + inLift;
		gravity = inGravity;
		frameNr = 0;
		animFrames = 0;
		rotation = 0;
		rotationSpeed = 0;
		bounceEffect = null;
		resting = false;
		time = 0;
		isOK = true;
		renderer.sprite = (frames.Length > 0) ? frames[0] : null;
		renderer.sortingLayerName = "Effects";
		renderer.sortingOrder = 0;
		obj.transform.localScale = new Vector3((inDir < 0) ? -1f : 1f, 1f, 1f);
		obj.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		obj.SetActive(true);
		UpdatePos();
	}

	// Steps through the frames every inFrames steps, looping or stopping on the last; inInAir only
	// while flying, inStopOnGround holds the first frame once it rests.
	public LargeDebris SetAnimation(int inFrames, bool inLoop, bool inInAir, bool inStopOnGround = false)
	{
		animFrames = inFrames;
		animLoop = inLoop;
		animInAir = inInAir;
		animStopOnGround = inStopOnGround;
		animTime = 0;
		return this;
	}

	public LargeDebris SetSortingOrder(int inOrder)
	{
		renderer.sortingOrder = inOrder;
		return this;
	}

	public LargeDebris SetLayer(string inLayerName)
	{
		renderer.sortingLayerName = inLayerName;
		return this;
	}

	// Turns inSpeed degrees a step in inDir while flying.
	public LargeDebris SetRotation(int inSpeed, int inDir)
	{
		rotationSpeed = inSpeed * ((inDir < 0) ? -1 : 1);
		return this;
	}

	// An effect shown at each bounce.
	public LargeDebris SetBounceEffect(string inEffect)
	{
		bounceEffect = inEffect;
		return this;
	}

	public void FrameEvent()
	{
		time++;
		if (!resting)
		{
			speedY += gravity;
			x += speedX;
			if (game.IsLocWall(x, y))
			{
				x -= speedX;
				speedX = -speedX * 0.5f;
			}
			y += speedY;
			if (speedY > 0f && game.IsLocGround((int)x, (int)y + halfHeight))
			{
				y = (int)((y + halfHeight) / game.tileSize) * game.tileSize - halfHeight;
				if (bounceEffect != null)
				{
					game.effects.AddEffect(bounceEffect, 4, x, y + halfHeight, 0f, 0f, 1);
				}
				if (bounces > 0 && speedY > 1f)
				{
					bounces--;
					speedY = -speedY * 0.4f;
					speedX *= 0.6f;
				}
				else
				{
					resting = true;
					rotation = 0;
					if (animStopOnGround && frames.Length > 0)
					{
						renderer.sprite = frames[0];
					}
				}
			}
			rotation += rotationSpeed;
			obj.transform.rotation = Quaternion.Euler(0f, 0f, rotation);
			if (y > gfx.levelHeight + 100)
			{
				Clear();
				return;
			}
		}
		if (animFrames > 0 && frames.Length > 1 && (!resting || !animInAir))
		{
			animTime++;
			if (animTime % animFrames == 0 && (animLoop || frameNr < frames.Length - 1))
			{
				frameNr = (frameNr + 1) % frames.Length;
				renderer.sprite = frames[frameNr];
			}
		}
		UpdatePos();
		if (resting && time > LieFrames)
		{
			Clear();
		}
	}

	public void Clear()
	{
		isOK = false;
		obj.SetActive(false);
	}

	private void UpdatePos()
	{
		obj.transform.localPosition = new Vector3(x, -y, 0f);
	}
}
