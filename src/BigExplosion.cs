/*
 * Plays one reusable explosion. Start sets it up and adds it to the game's active objects once. Go
 * shows it and sets off the shake, the optional sound and debris, and the smoke. FrameEvent first
 * waits out any delay, then moves to a new frame every FrameTime steps while drifting, and clears
 * itself at the end.
 */
using UnityEngine;

// The picture and noise of an explosion (Game keeps a pool of 8; the damage is Game's
// StartBigExplosion with a Hurt.Bomb). inVer sizes it: 0 huge, 1 big, 2 small, 3 on the ground.
public class BigExplosion : PlayObject
{
	/// <summary>
	/// With n frames, the picture lasts 3n steps after Go, because time/3 passes the last frame at
	/// time 3n.
	/// </summary>
	private const int FrameTime = 3;

	private Game game;
	private Gfx gfx;
	private GameObject obj;
	private SpriteRenderer renderer;
	private Sprite[] frames;
	/// <summary>
	/// Start checks this flag, so an explosion that is restarted while running is not added to the
	/// active list twice.
	/// </summary>
	private bool running;
	private int wait;
	private int time;
	private float x;
	private float y;
	private float speedX;
	private float speedY;
	private int version;
	private bool debris;
	private bool sound;
	private float bouncePower;

	public BigExplosion(Main inMain)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		frames = game.effects.effectFrames["explosion"];
		obj = new GameObject("BigExplosion");
		renderer = obj.AddComponent<SpriteRenderer>();
		obj.transform.parent = gfx.levelSprite.transform;
		obj.SetActive(false);
	}

	public void Start(float inX, float inY, int inVer, float inSpeedX, float inSpeedY, string inLayer, bool inDebris, bool inSound, int inRotation, int inWaitTime, float inBouncePower)
	{
		x = inX;
		y = inY;
		version = inVer;
		speedX = inSpeedX;
		speedY = inSpeedY;
		debris = inDebris;
		sound = inSound;
		bouncePower = inBouncePower;
		wait = inWaitTime;
		time = 0;
		// Version 0 draws at 1.5 scale, version 2 at 0.6, and every other version at full size.
		float tScale = (inVer == 0) ? 1.5f : ((inVer == 2) ? 0.6f : 1f);
		obj.transform.localScale = new Vector3(tScale, tScale, 1f);
		obj.transform.rotation = Quaternion.Euler(0f, 0f, inRotation);
		renderer.sortingLayerName = inLayer;
		renderer.sortingOrder = 100;
		renderer.sprite = frames[0];
		UpdatePos();
		if (wait <= 0)
		{
			Go();
		}
		if (!running)
		{
			running = true;
			game.ActivatePlayObject(this);
		}
	}

	private void Go()
	{
		obj.SetActive(true);
		// The shake is 3 for the small version and 6 otherwise, times bouncePower; version 1 with
		// power 0.5 shakes by 3.
		float tShake = (version == 2) ? 3f : 6f;
		game.BounceCam(0f, tShake * bouncePower);
		if (sound)
		{
			main.snd.PlayGameSound((version == 2) ? "ExplosionSmall" : "Explosion", x - game.GetPlayerCenterX());
		}
		if (debris)
		{
			game.flyingObjects.StartDebrisExplosion(6, x - 12f, x + 12f, y - 12f, y + 4f, (version == 2) ? 3 : 6, 0, false, 1.5f, 1.5f);
		}
		game.effects.AddEffect("smoke1", 5, x, y - 10f, 0f, -0.6f, 1, null, "Effects", 0, 0, null, 8);
	}

	public override bool FrameEvent()
	{
		if (!running)
		{
			return false;
		}
		if (wait > 0)
		{
			wait--;
			// The step on which the countdown reaches zero only runs Go, so frames start on the
			// next step.
			if (wait == 0)
			{
				Go();
			}
			return true;
		}
		time++;
		int tFrame = time / FrameTime;
		// Past the last frame it hides and drops out; with an 8-frame sheet that happens at time
		// 24.
		if (tFrame >= frames.Length)
		{
			Clear();
			return false;
		}
		renderer.sprite = frames[tFrame];
		x += speedX;
		y += speedY;
		UpdatePos();
		return true;
	}

	private void UpdatePos()
	{
		// Level y grows downward, so it is negated for the transform.
		obj.transform.localPosition = new Vector3(x, -y, 0f);
	}

	public void Clear()
	{
		running = false;
		obj.SetActive(false);
	}

	public override void Kill()
	{
		Clear();
	}
}
