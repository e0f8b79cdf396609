using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet
{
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

	public void ChangeToSprite()
	{
		throw new NotImplementedException();
	}

	public void End()
	{
		throw new NotImplementedException();
	}

	public void SetBullet(int bulletVer)
	{
		throw new NotImplementedException();
	}

	public void SetBulletAlt(int bulletVer)
	{
		throw new NotImplementedException();
	}

	public void SetLiveOffScreen()
	{
		throw new NotImplementedException();
	}

	public void SetSprite(Sprite sprite)
	{
		throw new NotImplementedException();
	}

	public void Start(int inBulletId, float inX, float inY, float inSpeedX, float inSpeedY, int inDir, int a6, int inHurt, Player inOwner, int inWeaponId, int a10, int inHitMaterialVersion, int a12, int a13, bool inShow)
	{
		throw new NotImplementedException();
	}

	public void UpdatePos()
	{
		throw new NotImplementedException();
	}
}
