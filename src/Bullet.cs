using UnityEngine;

// One bullet, pooled by Gfx.GetBullet. Game moves it and tests it against tiles and targets
// (Game.GoBullets, Game.CheckGotShot); End hands it back. bulletVer is the kind, which is also its
// sprite in the bullet sheet: 2, 13 rockets and 3 grenades explode, 19 goes through targets, 14, 17
// and 18 are the green and blue energy shots. owner is the player who fired, null for the level.
public class Bullet
{
	private Gfx gfx;
	private GameObject sprite;
	private SpriteRenderer renderer;
	private Sprite[] frames;
	private Vector3 pos = new Vector3(0f, 0f, 0f);
	private Sprite changeSprite;

	public bool bulletAlt;
	public int bulletVer;
	public int changeTime;
	public int damage;
	public int direction;
	public bool duckShoot;
	public int hitMaterialVersion;
	public bool hitWall;
	public bool liveOffScreen;
	public int maxTime;
	public int overCrate;
	public Player owner;
	public bool skipWall;
	public float speedX;
	public float speedY;
	public float startY;
	public int time;
	public int weaponId;
	public float x;
	public float y;

	public Bullet(Main inMain)
	{
		gfx = inMain.gfx;
		frames = gfx.GetGameGfx("Bullets");
		sprite = new GameObject("Bullet");
		renderer = sprite.AddComponent<SpriteRenderer>();
		renderer.sortingLayerName = "Effects";
		sprite.transform.parent = gfx.levelSprite.transform;
		sprite.transform.localScale = gfx.resetVector;
		sprite.SetActive(false);
	}

	// inDuck 1: shot while ducking (reaches targets at once). inChangeTime: the age at which the bullet
	// turns to its second sprite (inChangeVer). inAlt 1 flickers between the sprite and its alternate.
	public void Start(int inBulletId, float inX, float inY, float inSpeedX, float inSpeedY, int inDir, int inDuck, int inHurt, Player inOwner, int inWeaponId, int inMaxTime, int inHitMaterialVersion, int inChangeTime, int inAlt, bool inShow)
	{
		bulletVer = inBulletId;
		x = inX;
		y = inY;
		startY = inY;
		speedX = inSpeedX;
		speedY = inSpeedY;
		direction = inDir;
		duckShoot = inDuck == 1;
		damage = inHurt;
		owner = inOwner;
		weaponId = inWeaponId;
		maxTime = inMaxTime;
		hitMaterialVersion = inHitMaterialVersion;
		changeTime = inChangeTime;
		changeSprite = (inChangeTime > 0) ? GetFrame(inBulletId + 1) : null;
		bulletAlt = inAlt == 1;
		time = 0;
		overCrate = 0;
		skipWall = false;
		hitWall = false;
		liveOffScreen = false;
		SetBullet(inBulletId);
		gfx.SetDirX(sprite, inDir);
		UpdatePos();
		sprite.SetActive(inShow);
	}

	// Back to the pool. Its values stay readable until the next Start (Game.CheckGotShot reads
	// them after End).
	public void End()
	{
		sprite.SetActive(false);
		gfx.ReturnBullet(this);
	}

	public void UpdatePos()
	{
		pos.x = x;
		pos.y = -y;
		sprite.transform.localPosition = pos;
	}

	public void SetBullet(int inVer)
	{
		renderer.sprite = GetFrame(inVer);
	}

	// The alternate sprite of a kind lies 20 frames further on.
	public void SetBulletAlt(int inVer)
	{
		renderer.sprite = GetFrame(inVer + 20);
	}

	public void SetSprite(Sprite inSprite)
	{
		renderer.sprite = inSprite;
	}

	public void ChangeToSprite()
	{
		changeTime = 0;
		if (changeSprite != null)
		{
			renderer.sprite = changeSprite;
		}
	}

	// Lives on until it leaves the screen on its way out.
	public void SetLiveOffScreen()
	{
		liveOffScreen = true;
	}

	private Sprite GetFrame(int inNr)
	{
		if (inNr < 0 || inNr >= frames.Length)
		{
			return null;
		}
		return frames[inNr];
	}
}
