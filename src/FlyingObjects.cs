using System.Collections.Generic;
using UnityEngine;

// The small things that fly about in the level: debris of hit walls and broken crates, shells,
// blood and gore, bullet holes, large debris and rain. Each is a FlyingObject (or a LargeDebris)
// from a pool; Game runs FrameEvent each step. Sprites come from the effect sheet.
public class FlyingObjects
{
	private const int MaxItems = 160;
	private const int MaxHoles = 40;
	private const int DebrisFrame = 300;	// 4 frames per debris kind from here
	private const int HoleFrame = 390;		// one frame per bullet hole kind

	private Main main;
	private Game game;
	private Gfx gfx;
	private List<Item> items = new List<Item>();
	private List<FlyingObject> pool = new List<FlyingObject>();
	private List<FlyingObject> holes = new List<FlyingObject>();
	private List<LargeDebris> largeDebris = new List<LargeDebris>();
	private List<FlyingObject> rain = new List<FlyingObject>();
	private bool checkInWater;

	// A flying object and its run: waits inWait steps, flies under gravity, lies, and goes after life.
	private class Item
	{
		public FlyingObject obj;
		public int wait;
		public int life;
		public float gravity;
		public bool stick;
		public bool resting;
	}

	public FlyingObjects(Main inMain, Game inGame)
	{
		main = inMain;
		game = inGame;
		gfx = main.gfx;
	}

	// Every level of every area starts with nothing flying.
	public void StartLevel(int inArea)
	{
		Reset();
	}

	public void Reset()
	{
		foreach (Item tItem in items)
		{
			Park(tItem.obj);
		}
		items.Clear();
		foreach (FlyingObject tHole in holes)
		{
			Park(tHole);
		}
		holes.Clear();
		foreach (LargeDebris tDebris in largeDebris)
		{
			tDebris.Clear();
		}
		foreach (FlyingObject tDrop in rain)
		{
			Park(tDrop);
		}
		rain.Clear();
	}

	public void SetCheckInWater(bool inVal)
	{
		checkInWater = inVal;
	}

	private FlyingObject GetObject()
	{
		FlyingObject tObj;
		if (pool.Count > 0)
		{
			tObj = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
		}
		else if (items.Count >= MaxItems)
		{
			// Full: the oldest piece makes room.
			tObj = items[0].obj;
			items.RemoveAt(0);
		}
		else
		{
			tObj = new FlyingObject(main);
			tObj.obj.transform.SetParent(gfx.levelSprite.transform, false);
		}
		tObj.SetAlpha(1f);
		return tObj;
	}

	private void Park(FlyingObject inObj)
	{
		inObj.obj.SetActive(false);
		pool.Add(inObj);
	}

	private Item AddItem(Sprite inSprite, int inVersion, float inX, float inY, float inSpeedX, float inSpeedY, int inWait, int inLife, float inGravity, string inLayer = "Effects")
	{
		Item tItem = new Item();
		tItem.obj = GetObject();
		tItem.obj.StartItem(inSprite, inVersion, inX, inY, inSpeedX, inSpeedY, inLayer);
		// Under the level layer, which is scaled already.
		tItem.obj.obj.transform.localScale = Vector3.one;
		tItem.obj.obj.SetActive(inWait <= 0);
		tItem.obj.time = 0;
		tItem.wait = inWait;
		tItem.life = (inLife > 0) ? inLife : 480;
		tItem.gravity = inGravity;
		items.Add(tItem);
		return tItem;
	}

	private Sprite DebrisSprite(int inVersion)
	{
		return gfx.GetEffectFrame(DebrisFrame + inVersion * 4 + Random.Range(0, 4));
	}

	// Debris of kind inVersion (wood, glass, stone...); inWait steps before it shows, inLife steps
	// it lasts (inFade, when set, shortens it).
	public void StartDebris(int inVersion, float inX, float inY, float inSpeedX, float inSpeedY, int inFade, int inWait, int inLife)
	{
		AddItem(DebrisSprite(inVersion), inVersion, inX, inY, inSpeedX, inSpeedY, inWait, (inFade > 0) ? Mathf.Min(inFade, inLife) : inLife, 0.2f);
	}

	// inCount pieces from the box inX1..inX2, inY1..inY2, thrown towards inDir (0 both ways) with
	// inPowerX, inPowerY; inSmoke adds a puff.
	public void StartDebrisExplosion(int inVersion, float inX1, float inX2, float inY1, float inY2, int inCount, int inDir, bool inSmoke, float inPowerX, float inPowerY)
	{
		for (int i = 0; i < inCount; i++)
		{
			int tDir = (inDir == 0) ? ((Random.value < 0.5f) ? -1 : 1) : inDir;
			StartDebris(inVersion, Random.Range(inX1, inX2), Random.Range(inY1, inY2), tDir * Random.Range(0.5f, 3f) * inPowerX, -Random.Range(1f, 4f) * inPowerY, 0, 0, 480);
		}
		if (inSmoke)
		{
			game.effects.AddEffect("smoke1", 4, (inX1 + inX2) / 2f, (inY1 + inY2) / 2f, 0f, -0.5f, 1);
		}
	}

	public LargeDebris StartLargeDebris(Sprite[] frames, float x, float y, float speedX, float speedY, int inDir, int inBounces, int inHeight, int inLift, float inGravity)
	{
		LargeDebris tDebris = null;
		foreach (LargeDebris tFree in largeDebris)
		{
			if (!tFree.isOK)
			{
				tDebris = tFree;
				break;
			}
		}
		if (tDebris == null)
		{
			tDebris = new LargeDebris(main);
			largeDebris.Add(tDebris);
		}
		tDebris.Start(frames, x, y, speedX, speedY, inDir, inBounces, inHeight, inLift, inGravity);
		return tDebris;
	}

	public void StartShell(int inVersion, float inX, float inY, float inSpeedX, float inSpeedY)
	{
		AddItem(DebrisSprite(13 + inVersion), 13 + inVersion, inX, inY, inSpeedX, inSpeedY, 0, 240, 0.25f);
	}

	// A drop of blood from the frames inFrom..inTo of the effect sheet.
	public void StartFlyingBlood(float inX, float inY, float inSpeedX, float inSpeedY, int inFrom, int inTo)
	{
		AddItem(gfx.GetEffectFrame(Random.Range(inFrom, inTo + 1)), 100, inX, inY, inSpeedX, inSpeedY, 0, 120, 0.15f);
	}

	// Blood on a wall inDistance tiles away, shown a little later.
	public void StartBloodSplash(Sprite inSprite, int inX, int inY, int inDistance)
	{
		Item tItem = AddItem(inSprite, 101, inX, inY, 0f, 0f, inDistance * 2, 900, 0f, "Level");
		tItem.stick = true;
	}

	// Blood running down a wall, starting after inWait steps.
	public void StartBloodFlow(int inX, int inY, int inDistance, int inWait)
	{
		Item tItem = AddItem(gfx.GetEffectFrame(188), 102, inX, inY, 0f, 0.1f, inDistance * 2 + inWait, 300, 0f, "Level");
		tItem.stick = true;
	}

	public void StartSmallBloodLine(float inX, float inY, int inWidth, int inDir)
	{
		Item tItem = AddItem(gfx.GetEffectFrame(189), 103, inX + inDir * inWidth / 2f, inY, 0f, 0f, 0, 900, 0f, "Level");
		tItem.stick = true;
	}

	// A line of blood on the ground ("hline") or down its edge ("vline").
	public void StartBloodLine(string inVer, float inX, float inY, int inTime, int inWidth, int inDir)
	{
		Item tItem = AddItem(gfx.GetEffectFrame((inVer == "vline") ? 191 : 190), 104, inX + inDir * inWidth / 2f, inY, 0f, (inVer == "vline") ? 0.05f : 0f, 0, Mathf.Max(inTime, 1) * 10, 0f, "Level");
		tItem.stick = true;
	}

	public void AddGore(float inX, float inY, float inForceX, float inForceY)
	{
		for (int i = 0; i < 6; i++)
		{
			AddItem(DebrisSprite(15), 15, inX, inY - 10f, inForceX + Random.Range(-2f, 2f), inForceY - Random.Range(1f, 4f), 0, 480, 0.2f);
		}
	}

	// A bullet hole of kind inVersion in a wall; the oldest goes when there are too many.
	public void AddBulletHole(int inVersion, float inX, float inY)
	{
		FlyingObject tHole;
		if (holes.Count >= MaxHoles)
		{
			tHole = holes[0];
			holes.RemoveAt(0);
		}
		else
		{
			tHole = GetObject();
		}
		tHole.StartItem(gfx.GetEffectFrame(HoleFrame + inVersion), inVersion, inX, inY, 0f, 0f, "Level");
		tHole.obj.transform.localScale = Vector3.one;
		holes.Add(tHole);
	}

	// An animation of the effect sheet named by number (10001: the mechanical gore).
	public void PlayEffectFromAnim(int inId, float inX, float inY, bool inFlipX, bool inOnTop)
	{
		game.effects.AddEffect((inId == 10001) ? "smoke3" : "smoke1", 4, inX, inY, 0f, -0.3f, inFlipX ? -1 : 1, null, inOnTop ? "Effects" : "Level");
	}

	// inCount drops that fall over the screen for the rest of the level.
	public void StartRainPool(int inCount)
	{
		for (int i = 0; i < inCount; i++)
		{
			FlyingObject tDrop = GetObject();
			tDrop.StartRain(gfx.GetEffectFrame(192), game.camX / gfx.myRes + Random.value * game.camWidth, game.camY + Random.value * game.camHeight, -0.5f);
			tDrop.obj.transform.localScale = Vector3.one;
			tDrop.speedY = 6f + Random.value * 2f;
			rain.Add(tDrop);
		}
	}

	public void FrameEvent()
	{
		for (int i = 0; i < items.Count; i++)
		{
			Item tItem = items[i];
			if (!RunItem(tItem))
			{
				Park(tItem.obj);
				items.RemoveAt(i);
				i--;
			}
		}
		foreach (LargeDebris tDebris in largeDebris)
		{
			if (tDebris.isOK)
			{
				tDebris.FrameEvent();
			}
		}
		float tLeft = game.camX / gfx.myRes;
		foreach (FlyingObject tDrop in rain)
		{
			tDrop.x += tDrop.speedX;
			tDrop.y += tDrop.speedY;
			if (tDrop.y > game.camY + game.camHeight || game.IsLocGround((int)tDrop.x, (int)tDrop.y))
			{
				tDrop.x = tLeft + Random.value * game.camWidth;
				tDrop.y = game.camY - Random.value * 20f;
			}
			tDrop.UpdatePos();
		}
	}

	private bool RunItem(Item inItem)
	{
		FlyingObject tObj = inItem.obj;
		if (inItem.wait > 0)
		{
			inItem.wait--;
			if (inItem.wait == 0)
			{
				tObj.obj.SetActive(true);
			}
			return true;
		}
		tObj.time++;
		if (tObj.time > inItem.life)
		{
			return false;
		}
		if (inItem.life - tObj.time < 30)
		{
			tObj.SetAlpha((inItem.life - tObj.time) / 30f);
		}
		if (inItem.stick || inItem.resting)
		{
			tObj.y += tObj.speedY;
			tObj.UpdatePos();
			return true;
		}
		tObj.speedY += inItem.gravity;
		tObj.x += tObj.speedX;
		if (game.IsLocWall(tObj.x, tObj.y))
		{
			tObj.x -= tObj.speedX;
			tObj.speedX = -tObj.speedX * 0.4f;
		}
		tObj.y += tObj.speedY;
		if (checkInWater && game.IsLocWater(tObj.x, tObj.y))
		{
			return false;
		}
		if (tObj.speedY > 0f && game.IsLocGround((int)tObj.x, (int)tObj.y))
		{
			tObj.y = (int)(tObj.y / game.tileSize) * game.tileSize;
			if (tObj.speedY > 1.5f)
			{
				tObj.speedY = -tObj.speedY * 0.3f;
				tObj.speedX *= 0.5f;
			}
			else
			{
				tObj.speedY = 0f;
				tObj.speedX = 0f;
				inItem.resting = true;
			}
		}
		if (tObj.y > gfx.levelHeight + 50)
		{
			return false;
		}
		tObj.UpdatePos();
		return true;
	}
}
