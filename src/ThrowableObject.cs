using System.Collections.Generic;
using UnityEngine;

// A thrown weapon on its way (Player.Throw). Blades (knife, shuriken, tomahawk, boomerang) fly
// straight and hit what they meet like a bullet (Hurt.Throwable, GetBulletHurtArray); the boomerang
// turns back to its thrower. Grenades and clusters bounce and go off after a fuse, the C4 sticks
// where it lands until the thrower sets it off, the molotov starts a fire where it breaks, and the
// sentry gun lands and fires along the ground for a while.
public class ThrowableObject : PlayObject
{
	private const int Fuse = 80;
	private const int SentryTime = 400;

	public List<GeneralObject> targetsHit = new List<GeneralObject>();

	private Game game;
	private Gfx gfx;
	private Player owner;
	private string version;
	private int throwId;
	private GameObject sprite;
	private SpriteRenderer renderer;
	private Sprite[] frames;
	private Vector3 pos = new Vector3(0f, 0f, 0f);
	private float x;
	private float y;
	private float speedX;
	private float speedY;
	private int dir;
	private int time;
	private bool landed;
	private bool returning;

	public ThrowableObject(Main inMain, Player inOwner, string inVersion)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		owner = inOwner;
		version = inVersion;
		throwId = game.GetThrowId(inVersion);
		frames = gfx.GetLevelGfxFrames("Pickups/" + inVersion, (inVersion == "molotov") ? new int[] { 10, 11, 12, 13, 14, 15, 16, 17 } : new int[] { 0, 1, 2, 3, 4, 5, 6, 7 });
		sprite = new GameObject("Throwable");
		renderer = sprite.AddComponent<SpriteRenderer>();
		renderer.sortingLayerName = "Effects";
		sprite.transform.parent = gfx.levelSprite.transform;
		sprite.transform.localScale = gfx.resetVector;
	}

	public void Start(float inX, float inY, int inDir, bool inLow)
	{
		x = inX;
		y = inY;
		dir = inDir;
		if (IsBlade())
		{
			speedX = dir * ((throwId == 2) ? 8f : 7f);
			speedY = 0f;
		}
		else
		{
			speedX = dir * (inLow ? 2.5f : 3.5f);
			speedY = inLow ? -2f : -4f;
		}
		renderer.sprite = frames[0];
		gfx.SetDirX(sprite, dir);
		UpdatePos();
		game.ActivatePlayObject(this);
	}

	private bool IsBlade()
	{
		return throwId == 2 || throwId == 6 || throwId == 7 || throwId == 8;
	}

	public override bool FrameEvent()
	{
		if (!isOK)
		{
			return false;
		}
		time++;
		if (!landed && time % 3 == 0)
		{
			renderer.sprite = frames[(time / 3) % frames.Length];
		}
		if (IsBlade())
		{
			DoBlade();
		}
		else if (throwId == 3 && landed)
		{
			DoSentry();
		}
		else
		{
			DoArc();
		}
		if (isOK)
		{
			UpdatePos();
		}
		return isOK;
	}

	private void DoBlade()
	{
		if (throwId == 6 && !returning && time > 30)
		{
			returning = true;
			targetsHit.Clear();
		}
		if (returning)
		{
			// The boomerang homes back on its thrower and is caught there.
			Player tOwner = game.GetPlayerFromNr(owner.playerNr);
			if (tOwner == null || tOwner.gameStatus == "dead")
			{
				End();
				return;
			}
			float tToY = tOwner.locY - 24f;
			speedX = game.LimitVal(speedX + ((tOwner.locX < x) ? -0.5f : 0.5f), -7f, 7f);
			y += game.LimitVal(tToY - y, -2f, 2f);
			if (Mathf.Abs(tOwner.locX - x) < 12f && Mathf.Abs(tToY - y) < 20f)
			{
				End();
				return;
			}
		}
		else if (throwId == 7 || throwId == 8)
		{
			speedY += 0.04f;
		}
		x += speedX;
		y += speedY;
		if (game.IsLocHitWall(x, y))
		{
			game.effects.AddRichochet((int)x, (int)y, -dir);
			main.snd.PlayHitConcrete(x - game.GetPlayerCenterX());
			if (throwId == 6 && !returning)
			{
				returning = true;
				x -= speedX;
				return;
			}
			End();
			return;
		}
		if (throwId == 8)
		{
			// The tomahawk splits what it meets when the object takes it (Crate.EventCall).
			GeneralObject tObj = game.GetCheckHitObject(x, y);
			if (tObj != null && !targetsHit.Contains(tObj) && tObj.EventCall("Tomahawk" + owner.playerNr))
			{
				End();
				return;
			}
		}
		// Targets already hit are passed over (the hurt's ignore list).
		Hurt.Throwable tHurt = new Hurt.Throwable(this, x, y, time, 2, owner.playerNr);
		tHurt.ignoreTargets = targetsHit;
		if (game.DoBeHurt(tHurt))
		{
			// The shuriken and the boomerang cut on through; the others stick.
			if (throwId != 2 && throwId != 6)
			{
				End();
				return;
			}
		}
		if (!game.IsInsideScreen(x, y) && throwId != 6)
		{
			End();
		}
	}

	private void DoArc()
	{
		if (landed)
		{
			// A C4 waits for its remote, a grenade for its fuse.
			if (throwId != 4 && time >= Fuse)
			{
				Explode();
			}
			return;
		}
		speedY = Mathf.Min(speedY + 0.25f, 7f);
		float tX = x + speedX;
		if (game.IsLocWall(tX, y))
		{
			speedX = -speedX * 0.5f;
			tX = x;
		}
		x = tX;
		float tY = y + speedY;
		if (speedY < 0f && game.IsLocWall(x, tY))
		{
			speedY = -speedY;
			tY = y;
		}
		Rect tRect = (speedY > 0f) ? game.GetMoveObjectRect(x, tY) : game.nullRect;
		if (speedY > 0f && (tRect != game.nullRect || game.IsLocGround((int)x, (int)tY)))
		{
			int tGround = (int)(tY / game.tileSize) * game.tileSize;
			// The ground tile it breaks on: on an object, the one the object stands on.
			float tFireY = tGround + 1;
			if (tRect != game.nullRect)
			{
				tGround = (int)tRect.y;
				tFireY = tRect.yMax - 1f;
			}
			if (throwId == 5)
			{
				game.StartMolotovFire(x, tFireY, owner.playerNr, (speedX > 0f) ? 1 : -1);
				main.snd.PlayHitGlass(x - game.GetPlayerCenterX());
				End();
				return;
			}
			y = tGround;
			if (throwId == 4 || throwId == 3 || speedY < 1.5f)
			{
				landed = true;
				speedX = 0f;
				speedY = 0f;
				if (throwId == 3)
				{
					time = 0;
				}
				return;
			}
			// Grenades bounce, losing speed.
			speedY = -speedY * 0.4f;
			speedX *= 0.6f;
			return;
		}
		y = tY;
		if (throwId != 4 && time >= Fuse)
		{
			Explode();
		}
		else if (y > gfx.levelHeight + 40)
		{
			End();
		}
	}

	// The sentry gun fires a shot along the ground every 15 frames, then packs up.
	private void DoSentry()
	{
		if (time % 15 == 0)
		{
			Bullet tBullet = gfx.GetBullet();
			tBullet.Start(1, x + dir * 10, y - 10f, dir * 9f, 0f, dir, 0, 10, owner, 0, 60, 1, 0, 0, true);
			game.bulletArray.Add(tBullet);
			game.bulletLength++;
			main.snd.PlayLevelGameSound("P" + owner.playerNr + "_Shot", x - game.GetPlayerCenterX());
		}
		if (time >= SentryTime)
		{
			game.effects.AddEffect("smoke1", 4, x, y - 8f, 0f, -0.5f, 1, null, "Effects");
			End();
		}
	}

	// C4 set off by its thrower's remote.
	public void Detonate()
	{
		if (isOK)
		{
			Explode();
		}
	}

	private void Explode()
	{
		int tPower = (throwId == 4) ? main.gameValues.GetPlayerWeaponPower("c4") : -1;
		game.StartBigExplosion(new Hurt.Bomb(x, y - 8f, (throwId == 4) ? 110 : 90, owner.playerNr, 0, tPower, false), 1);
		if (throwId == 9)
		{
			game.StartBigExplosion(new Hurt.Bomb(x - 40f, y - 8f, 60, owner.playerNr, 0, -1f, false), 2, 0f, 0f, "Effects", false);
			game.StartBigExplosion(new Hurt.Bomb(x + 40f, y - 8f, 60, owner.playerNr, 0, -1f, false), 2, 0f, 0f, "Effects", false);
		}
		End();
	}

	// The hit record of Game.CheckGotShot when the blade is in the box, else null; inMinDistance is
	// the flight time below which it passes.
	public int[] GetBulletHurtArray(int inVer, float inLeft, float inRight, float inTop, float inBottom, bool inKill, int inMinDistance)
	{
		if (!isOK || !IsBlade() || x < inLeft || x > inRight || y < inTop || y > inBottom || time < inMinDistance)
		{
			return null;
		}
		int tPower = main.gameValues.GetPlayerWeaponPower(version, time);
		int tKnockBack = main.gameValues.GetPlayerWeaponKnockBack(version, time);
		return new int[] { tPower, (speedX < 0f) ? -1 : 1, (int)x, (int)y, -1, time, 100 + throwId, 0, owner.playerNr, tKnockBack, 0 };
	}

	private void End()
	{
		if (owner.holdRemote && throwId == 4)
		{
			owner.holdRemote = false;
		}
		Kill();
	}

	public override void Kill()
	{
		isOK = false;
		if (sprite != null)
		{
			game.DestroyGameObject(sprite);
			sprite = null;
		}
	}

	private void UpdatePos()
	{
		pos.x = x;
		pos.y = -y;
		sprite.transform.localPosition = pos;
	}
}
