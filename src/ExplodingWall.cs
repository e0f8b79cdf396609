/*
 * Plays a one-off wall explosion as a timed script once StartExplosion registers the object with
 * the game's per-frame updates. FrameEvent counts ticks and fires events at ticks 1, 5, 7, 8 and
 * 14: big explosions, two waves of four prebuilt WallStone pieces, and bursts of small and large
 * debris. Every stone and debris piece starts at its own random point inside explodeRect, and dir
 * sets the horizontal sense. The stones, debris and explosions come from the game's shared
 * systems. FrameEvent returns the inherited isOK flag rather than ending itself after the last
 * event.
 */
using UnityEngine;

public class ExplodingWall : PlayObject
{
	private Game game;

	private Gfx gfx;

	private Sprite[] frames;

	private int time;

	private Rect explodeRect;

	private int dir;

	private int groundY;

	private WallStone[] wallStones;

	public ExplodingWall(Main inMain, Sprite[] inFrames, Rect inRect, int inDir, int inGroundY)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		frames = inFrames;
		explodeRect = inRect;
		dir = inDir;
		groundY = inGroundY;
		// Stones 0, 2, 4 and 6 get frames 3–5 and stones 1, 3, 5 and 7 get frames 0–2. Together
		// with the debris sprites at 6 and 7, frames must hold at least eight sprites.
		wallStones = new WallStone[8];
		for (int i = 0; i < 4; i++)
		{
			wallStones[i * 2] = new WallStone(main, i * 2, new Sprite[3]
			{
				frames[3],
				frames[4],
				frames[5]
			});
			wallStones[i * 2 + 1] = new WallStone(main, i * 2 + 1, new Sprite[3]
			{
				frames[0],
				frames[1],
				frames[2]
			});
		}
	}

	public void StartExplosion()
	{
		game.ActivatePlayObject(this);
	}

	private float GetWallX()
	{
		// Unity's float Random.Range includes both ends. Each call draws anew, so a piece's x and
		// y are independent.
		return Random.Range(explodeRect.x, explodeRect.xMax);
	}

	private float GetWallY()
	{
		return Random.Range(explodeRect.y, explodeRect.yMax);
	}

	public override bool FrameEvent()
	{
		// time starts at 0 and is never reset, so the first call sees 1 and the script runs once
		// per instance.
		time++;
		if (time == 1)
		{
			wallStones[5].Start(GetWallX(), GetWallY(), groundY, dir, 4f, -2f);
			wallStones[4].Start(GetWallX(), GetWallY(), groundY, dir, 6f, -2f);
			wallStones[1].Start(GetWallX(), GetWallY(), groundY, dir, 5.7f, -2f);
			wallStones[0].Start(GetWallX(), GetWallY(), groundY, dir, 4.5f, -2f);
			game.StartBigExplosion(explodeRect.center.x, explodeRect.center.y, 1, dir, 0f, "Effects", true, 90 * dir, 0, 1f, true);
			Sprite[] debrissprite = new Sprite[1] { frames[6] };
			Sprite[] debrissprite2 = new Sprite[1] { frames[7] };
			for (int i = 0; i < 8; i++)
			{
				// Each of the 8 passes adds one small and two large pieces, so 24 in all. A small
				// piece gets horizontal speed dir × [3, 11) and vertical speed in (−5, −2].
				game.flyingObjects.StartDebris(Random.Range(4, 7), GetWallX(), GetWallY(), (float)dir * (3f + Random.value * 8f), -2f - Random.value * 3f, 0, 0, 480);
				game.flyingObjects.StartLargeDebris(debrissprite, GetWallX(), GetWallY(), 0f - Random.Range(3f, 8f), Random.Range(-4f, -1f), dir, 3, 12, 12, 0.5f).SetRotation(10, dir);
				game.flyingObjects.StartLargeDebris(debrissprite2, GetWallX(), GetWallY(), 0f - Random.Range(3f, 8f), Random.Range(-4f, -1f), dir, 3, 6, 6, 0.5f).SetRotation(10, dir);
			}
		}
		if (time == 5)
		{
			game.StartBigExplosion(explodeRect.center.x + 20f, explodeRect.center.y - 10f, 1, dir, 0f, "Effects", false, 90 * dir, 0, 1f, true);
		}
		if (time == 7)
		{
			game.StartBigExplosion(explodeRect.center.x + 20f, explodeRect.center.y + 10f, 1, dir, 0f, "Effects", false, 90 * dir, 0, 1f, true);
		}
		if (time == 8)
		{
			// This explosion uses fixed level coordinates, not a position taken from explodeRect.
			game.StartBigExplosion(780f, 1666f, 0, dir, 0f, "Effects", false, 90 * dir, 0, 1f, true);
			wallStones[2].Start(GetWallX(), GetWallY(), groundY, dir, 3f, -3f);
			wallStones[3].Start(GetWallX(), GetWallY(), groundY, dir, 3f, -1.5f);
			wallStones[6].Start(GetWallX(), GetWallY(), groundY, dir, 5.5f, -3f);
			wallStones[7].Start(GetWallX(), GetWallY(), groundY, dir, 7f, -1.5f);
			for (int j = 0; j < 8; j++)
			{
				// The second wave's horizontal speed range is narrower than the first: dir × [3,
				// 9).
				game.flyingObjects.StartDebris(Random.Range(4, 7), GetWallX(), GetWallY(), (float)dir * (3f + Random.value * 6f), -2f - Random.value * 3f, 0, 0, 480);
			}
		}
		if (time == 14)
		{
			game.StartBigExplosion(explodeRect.center.x - 16f, explodeRect.center.y + 14f, 1, dir, 0f, "Effects", false, 90 * dir, 0, 1f, true);
		}
		return isOK;
	}

	public override void Kill()
	{
		// Only the sprite array is released. Stones and debris already launched are left to their
		// own systems.
		frames = null;
	}
}
