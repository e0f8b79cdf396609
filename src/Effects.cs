using System.Collections.Generic;
using UnityEngine;

// Short animations in the level (smoke, hits, sparks, blood) from the effect sheet, run each step by
// Game, and the pool of fires (GetFire / ReturnFire) that molotovs and burning barrels start: fire
// hurts, so the pool is kept here beside the effects.
public class Effects
{
	// Frames of each named effect in the effect sheet (Gfx.GetEffectFrames).
	private static readonly Dictionary<string, int[]> effectIds = new Dictionary<string, int[]>
	{
		{ "smoke1", Ids(46, 8) },
		{ "smoke2", Ids(54, 6) },
		{ "smoke3", Ids(60, 8) },
		{ "smoke4", Ids(68, 4) },
		{ "hitconcrete", Ids(72, 4) },
		{ "hitflash", Ids(76, 2) },
		{ "land", Ids(78, 5) },
		{ "slide", Ids(83, 4) },
		{ "flame", Ids(93, 8) },
		{ "muzzle", Ids(101, 2) },
		{ "ricochet", Ids(103, 4) },
		{ "blood1", Ids(107, 6) },
		{ "blood2", Ids(113, 6) },
		{ "oil1", Ids(119, 6) },
		{ "oil2", Ids(125, 6) },
		{ "goreexplode", Ids(131, 8) },
		{ "explodespine", Ids(139, 8) },
		{ "mowmanspine", Ids(147, 8) },
		{ "bigsparkle", Ids(155, 6) },
		{ "blueSmoke", Ids(161, 6) },
		{ "greenSmoke", Ids(167, 6) },
		{ "greenimpact", Ids(173, 4) },
		{ "greenBzz", Ids(177, 4) },
		{ "gunfire2", Ids(181, 3) },
		{ "blasterCharge", Ids(184, 4) },
		{ "blasterCharged", Ids(194, 4) },
		{ "appear3", Ids(198, 8) },
		{ "appear3shd", Ids(206, 8) },
		{ "explosion", Ids(225, 12) },
		{ "tileburn", Ids(241, 4) },
		{ "shotgun", Ids(245, 8) },
		{ "sawedoff", Ids(253, 8) }
	};

	public Dictionary<string, Sprite[]> effectFrames = new Dictionary<string, Sprite[]>();

	private Main main;
	private Game game;
	private Gfx gfx;
	private List<Effect> active = new List<Effect>();
	private List<Effect> pool = new List<Effect>();
	private List<Fire> fires = new List<Fire>();
	private List<Fire> firePool = new List<Fire>();

	private class Effect
	{
		public GameObject obj;
		public SpriteRenderer renderer;
		public Sprite[] frames;
		public int frameTime;
		public int frameNr;
		public int time;
		public int wait;
		public float x;
		public float y;
		public float forceX;
		public float forceY;
	}

	private static int[] Ids(int inStart, int inCount)
	{
		int[] tIds = new int[inCount];
		for (int i = 0; i < inCount; i++)
		{
			tIds[i] = inStart + i;
		}
		return tIds;
	}

	public Effects(Main inMain, Game inGame)
	{
		main = inMain;
		game = inGame;
		gfx = main.gfx;
		foreach (KeyValuePair<string, int[]> tPair in effectIds)
		{
			effectFrames[tPair.Key] = gfx.GetEffectFrames(tPair.Value);
		}
	}

	// An effect by name (unknown names show smoke) moving by inForce each step; inParent makes the
	// place relative to that object. inStartTime waits before showing, inScale sizes it (0 is 1) and
	// inFlipY -1 mirrors it upside down.
	public void AddEffect(string effectName, int frameTime, float inX, float inY, float forceX, float forceY, int inDir, GameObject parent = null, string inLayer = null, int inSortingNr = 0, int inRotation = 0, object inTag = null, int inStartTime = 0, float inScale = 0, float inFlipY = 0)
	{
		Sprite[] tFrames;
		if (!effectFrames.TryGetValue(effectName, out tFrames))
		{
			tFrames = effectFrames["smoke2"];
		}
		AddEffect(tFrames, frameTime, inX, inY, forceX, forceY, inDir, parent, inLayer, inSortingNr, inRotation, inTag, inStartTime, inScale, inFlipY);
	}

	public void AddEffect(Sprite[] frames, int frameTime, float inX, float inY, float forceX, float forceY, int inDir, GameObject parent = null, string inLayer = null, int inSortingNr = 0, int inRotation = 0, object inTag = null, int inStartTime = 0, float inScale = 0, float inFlipY = 0)
	{
		if (frames == null || frames.Length == 0)
		{
			return;
		}
		Effect tEffect = GetEffect();
		tEffect.frames = frames;
		tEffect.frameTime = Mathf.Max(1, frameTime);
		tEffect.frameNr = 0;
		tEffect.time = 0;
		tEffect.wait = inStartTime;
		tEffect.x = inX;
		tEffect.y = inY;
		tEffect.forceX = forceX;
		tEffect.forceY = forceY;
		Transform tParent = (parent != null) ? parent.transform : gfx.levelSprite.transform;
		tEffect.obj.transform.SetParent(tParent, false);
		float tScale = (inScale == 0f) ? 1f : inScale;
		tEffect.obj.transform.localScale = new Vector3(tScale * ((inDir < 0) ? -1 : 1), tScale * ((inFlipY < 0f) ? -1 : 1), 1f);
		tEffect.obj.transform.rotation = Quaternion.Euler(0f, 0f, inRotation);
		tEffect.renderer.sortingLayerName = inLayer ?? "Effects";
		tEffect.renderer.sortingOrder = inSortingNr;
		tEffect.renderer.sprite = frames[0];
		SetPos(tEffect);
		tEffect.obj.SetActive(inStartTime <= 0);
		active.Add(tEffect);
	}

	private Effect GetEffect()
	{
		if (pool.Count > 0)
		{
			Effect tPooled = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
			return tPooled;
		}
		Effect tEffect = new Effect();
		tEffect.obj = new GameObject("Effect");
		tEffect.renderer = tEffect.obj.AddComponent<SpriteRenderer>();
		return tEffect;
	}

	private void SetPos(Effect inEffect)
	{
		inEffect.obj.transform.localPosition = new Vector3(inEffect.x, -inEffect.y, 0f);
	}

	// A spark flying off a hard surface, back against inDir.
	public void AddRichochet(int inX, int inY, int inDir)
	{
		AddEffect("ricochet", 3, inX, inY, inDir * 2f, -1f, inDir, null, "Effects");
	}

	// A tile (in tile units) scorched for about inTime frames.
	public void AddTileEffect(int inTileX, int inTileY, int inTime)
	{
		int tSize = game.tileSize;
		AddEffect("tileburn", inTime / 4, inTileX * tSize + tSize / 2, inTileY * tSize + tSize / 2, 0f, 0f, 1, null, "Level", 700);
	}

	public void FrameEvent()
	{
		for (int i = 0; i < active.Count; i++)
		{
			Effect tEffect = active[i];
			// Gone with the object it was put on.
			if (!tEffect.obj)
			{
				active.RemoveAt(i);
				i--;
				continue;
			}
			if (tEffect.wait > 0)
			{
				tEffect.wait--;
				if (tEffect.wait == 0)
				{
					tEffect.obj.SetActive(true);
				}
				continue;
			}
			tEffect.time++;
			if (tEffect.time % tEffect.frameTime == 0)
			{
				tEffect.frameNr++;
				if (tEffect.frameNr >= tEffect.frames.Length)
				{
					EndEffect(tEffect);
					active.RemoveAt(i);
					i--;
					continue;
				}
				tEffect.renderer.sprite = tEffect.frames[tEffect.frameNr];
			}
			tEffect.x += tEffect.forceX;
			tEffect.y += tEffect.forceY;
			SetPos(tEffect);
		}
	}

	private void EndEffect(Effect inEffect)
	{
		inEffect.obj.SetActive(false);
		inEffect.obj.transform.SetParent(gfx.levelSprite.transform, false);
		pool.Add(inEffect);
	}

	// A fire from the pool (see Fire.Start for the values).
	public void GetFire(int inX, int inY, int inSource, int inIdle, int inToX, bool inOnTop, int inLength, int inVersion)
	{
		Fire tFire;
		if (firePool.Count > 0)
		{
			tFire = firePool[firePool.Count - 1];
			firePool.RemoveAt(firePool.Count - 1);
		}
		else
		{
			tFire = new Fire(main);
		}
		fires.Add(tFire);
		tFire.Start(inX, inY, inSource, inIdle, inToX, inOnTop, inLength, inVersion);
	}

	public void ReturnFire(Fire inFire)
	{
		inFire.Clear();
		fires.Remove(inFire);
		if (!firePool.Contains(inFire))
		{
			firePool.Add(inFire);
		}
	}

	// Ends every effect and fire (the level is reset).
	public void Reset()
	{
		foreach (Effect tEffect in active)
		{
			if (tEffect.obj)
			{
				EndEffect(tEffect);
			}
		}
		active.Clear();
		foreach (Fire tFire in fires.ToArray())
		{
			tFire.Kill();
		}
	}
}
