/*
 * Animates one pooled fire that hurts whatever it overlaps. Start either begins at once or waits
 * idleTime ticks in "wait". It registers with the game only when isIdle shows it is not already
 * running. FrameEvent then moves through "startUp", "run" and "fadeOut". In startUp the fire grows
 * horizontally over 10 ticks and plays intro frames. In run it loops frames and calls DoCheckHurt
 * every tick until fireLength ticks pass. ReturnFire hands it back to game.effects and marks it
 * "killed", and the next FrameEvent returns false. It also spawns small "flame" effects at random
 * intervals.
 */
using UnityEngine;

public class Fire : PlayObject
{
	/// <summary>
	/// Two sets of 18 effect-frame indices, chosen by framePos 0 or 18. Offsets 0–3 are the intro,
	/// 3–11 the run loop and 14–17 the fade-out.
	/// </summary>
	private int[] frames = new int[36]
	{
		34, 35, 219, 220, 36, 37, 38, 39, 40, 41,
		42, 43, 44, 45, 221, 222, 223, 224, 34, 35,
		668, 669, 658, 659, 660, 661, 662, 663, 664, 665,
		666, 667, 670, 671, 672, 673
	};

	private Gfx gfx;

	private Game game;

	private string status;

	private int time;

	private float x;

	private float y;

	private int myRes;

	private GameObject fire;

	private SpriteRenderer renderer;

	private Vector3 fireScale;

	private Vector3 firePos;

	private bool movingX;

	private float toX;

	private float speedX;

	private bool scaling;

	private bool onTop;

	private Color fadeColor = new Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// Starts true so the first Start registers with game.ActivatePlayObject. Restarting a fire
	/// that is still running does not register it twice.
	/// </summary>
	private bool isIdle = true;

	private int idleTime;

	private int hurtTime;

	private int fireTime;

	/// <summary>
	/// A value of 1000 means the fire never fades. DoRun only resets fireTime for it.
	/// </summary>
	private int fireLength = 100;

	private int version;

	private int framePos;

	private int source;

	private int flameTime;

	public Fire(Main inMain)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		myRes = gfx.myRes;
		fire = new GameObject("fire");
		fire.transform.parent = gfx.levelSprite.transform;
		fireScale = new Vector3(0.01f, 1f, 1f);
		firePos = new Vector3(1f, 1f, 1f);
		renderer = fire.AddComponent<SpriteRenderer>();
		fire.transform.localScale = fireScale;
		fire.SetActive(value: false);
	}

	public override void Kill()
	{
		Clear();
		ReturnFire();
		isIdle = true;
	}

	public void Start(float inX, float inY, int inSource, int inIdle = 0, float inToX = 0f, bool inTop = false, int inFireLength = 380, int inVersion = 0)
	{
		x = inX;
		y = inY;
		version = inVersion;
		framePos = 0;
		if (inVersion > 0)
		{
			// Any version above 0 selects the second frame set, version 2 included.
			framePos = 18;
		}
		source = inSource;
		onTop = inTop;
		toX = inToX;
		time = 0;
		speedX = 0f;
		fireLength = inFireLength;
		flameTime = Random.Range(10, 20);
		hurtTime = 0;
		if (toX != 0f)
		{
			// The fire slides to toX in the 10 growth ticks. For example, x 100 and toX 150 give 5
			// per tick, reaching 150 at tick 10. A toX of 0 means no slide.
			speedX = (toX - x) * 1f / 10f;
		}
		if (inIdle > 0)
		{
			idleTime = inIdle;
			// time counts from 0 in FrameEvent, so DoStart runs on the tick where time reaches
			// idleTime.
			status = "wait";
		}
		else
		{
			DoStart();
		}
		if (isIdle)
		{
			isIdle = false;
			game.ActivatePlayObject(this);
		}
	}

	private void DoStart()
	{
		game = main.game;
		if (!onTop)
		{
			renderer.sortingLayerName = "Level";
			renderer.sortingOrder = 600;
		}
		else
		{
			renderer.sortingLayerName = "Effects";
			renderer.sortingOrder = 10;
		}
		SetFrame(frames[framePos]);
		fireScale.x = 0.1f;
		fire.transform.localScale = fireScale;
		// Game y grows downward and Unity y upward, hence the negation.
		firePos.y = 0f - y;
		UpdatePos();
		SetFade(1f);
		fire.SetActive(value: true);
		scaling = true;
		time = 0;
		fireTime = 0;
		status = "startUp";
	}

	public void Clear()
	{
		fire.SetActive(value: false);
	}

	public override bool FrameEvent()
	{
		time++;
		if (status == "startUp" || status == "run")
		{
			flameTime--;
			if (flameTime < 1)
			{
				flameTime = Random.Range(20, 50);
				// Next effect in 20–49 ticks. Version 2 shifts the effect 32 left.
				game.effects.AddEffect("flame", 3, x + Random.Range(0, 16) - ((version == 2) ? 32 : 0), y - Random.Range(-1f, 2f), 0f, Random.Range(-0.2f, 0f), (Random.Range(0, 2) != 1) ? 1 : (-1));
			}
		}
		if (status == "startUp")
		{
			DoStartUp();
		}
		else if (status == "run")
		{
			DoRun();
		}
		else if (status == "fadeOut")
		{
			DoFadeOut();
		}
		else if (status == "wait")
		{
			DoWait();
			// Returns early so a waiting fire skips UpdatePos.
			return true;
		}
		else if (status == "killed")
		{
			isIdle = true;
			return false;
		}
		if (scaling)
		{
			UpdatePos();
		}
		return true;
	}

	private void DoWait()
	{
		if (time >= idleTime)
		{
			DoStart();
		}
	}

	private void DoFadeOut()
	{
		if (time == 1)
		{
			SetFrame(frames[framePos + 14]);
		}
		else if (time == 8)
		{
			SetFrame(frames[framePos + 15]);
		}
		else if (time == 15)
		{
			SetFrame(frames[framePos + 16]);
		}
		else if (time == 22)
		{
			SetFrame(frames[framePos + 17]);
		}
		else if (time == 29)
		{
			ReturnFire();
		}
	}

	private void DoStartUp()
	{
		if (time < 11)
		{
			// Width scales 0.1, 0.2 … 1.0 over ticks 1–10.
			fireScale.x = time / 10f;
			fire.transform.localScale = fireScale;
			if (speedX != 0f)
			{
				x += speedX;
				firePos.y = 0f - y;
				UpdatePos();
			}
		}
		else if (time == 11)
		{
			// Version 2 is mirrored with a negative x scale, and x moves 16 right. DoCheckHurt and
			// the flame effect subtract that offset again.
			fireScale.x = ((version == 2) ? (-1) : 1);
			if (version == 2)
			{
				x += 16f;
			}
			fire.transform.localScale = fireScale;
			SetFrame(frames[framePos + 1]);
			UpdatePos();
		}
		else if (time == 16)
		{
			SetFrame(frames[framePos + 2]);
		}
		else if (time == 21)
		{
			SetFrame(frames[framePos + 3]);
		}
		else if (time == 26)
		{
			time = 0;
			scaling = false;
			status = "run";
			// Starts the run loop at a random frame 0–8 and sets time to match. For example,
			// loopFrame 4 gives time 20, and DoRun shows loop frame 5 at time 25.
			int loopFrame = (int)(Random.value * 9f);
			time = loopFrame * 5;
			SetFrame(frames[framePos + 3 + loopFrame]);
		}
		DoCheckHurt();
	}

	private void SetFade(float inVal)
	{
		fadeColor.a = inVal;
		renderer.color = fadeColor;
	}

	private void DoCheckHurt()
	{
		hurtTime++;
		// Hurts every tick with a last argument of 1, and every tenth tick also with 2.
		if (hurtTime >= 10)
		{
			hurtTime = 0;
			game.DoBeHurt(x - ((version == 2) ? 16 : 0), y, "fire", source, 2);
		}
		game.DoBeHurt(x - ((version == 2) ? 16 : 0), y, "fire", source, 1);
	}

	private void ReturnFire()
	{
		// The guard keeps the fire from being returned to game.effects twice, for example when
		// Kill follows the fade-out.
		if (status != "killed")
		{
			game.effects.ReturnFire(this);
			status = "killed";
		}
	}

	private void DoRun()
	{
		if (time % 5 == 0)
		{
			int loopFrame = time / 5;
			// Nine loop frames of 5 ticks each. At time 45 the loop wraps to frame 0.
			if (loopFrame > 8)
			{
				loopFrame = 0;
				time = 0;
			}
			SetFrame(frames[framePos + 3 + loopFrame]);
		}
		DoCheckHurt();
		fireTime++;
		if (fireTime >= fireLength)
		{
			fireTime = 0;
			if (fireLength != 1000)
			{
				status = "fadeOut";
				time = 0;
			}
		}
	}

	private void SetFrame(int i)
	{
		renderer.sprite = gfx.GetEffectFrame(i);
	}

	private void UpdatePos()
	{
		// Shifts left by half the renderer's bounds width divided by myRes, so x marks the
		// horizontal centre.
		firePos.x = x - renderer.bounds.size.x / 2f / myRes;
		fire.transform.localPosition = firePos;
	}
}
