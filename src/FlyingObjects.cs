using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingObjects
{
	public FlyingObjects(Main inMain, Game a1)
	{
		throw new NotImplementedException();
	}

	public void AddBulletHole(int a0, float tEffectX, float tEffectY)
	{
		throw new NotImplementedException();
	}

	public void AddGore(float inX, float inY, float inForceX, float inForceY)
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public void PlayEffectFromAnim(int a0, float a1, float a2, bool a3, bool a4)
	{
		throw new NotImplementedException();
	}

	public void Reset()
	{
		throw new NotImplementedException();
	}

	public void SetCheckInWater(bool a0)
	{
		throw new NotImplementedException();
	}

	public void StartBloodFlow(int a0, int a1, int i, int a3)
	{
		throw new NotImplementedException();
	}

	public void StartBloodLine(string a0, float inX, float inY, int a3, int downWidth, int a5)
	{
		throw new NotImplementedException();
	}

	public void StartBloodSplash(Sprite a0, int movX, int movY, int i)
	{
		throw new NotImplementedException();
	}

	public void StartDebris(int a0, float tEffectX, float tEffectY, float a3, float a4, int a5, int a6, int a7)
	{
		throw new NotImplementedException();
	}

	public void StartDebrisExplosion(int a0, float x, float a2, float a3, float y, int a5, int inDir, bool a7, float a8, float a9)
	{
		throw new NotImplementedException();
	}

	public void StartFlyingBlood(float inX, float a1, float a2, float a3, int a4, int a5)
	{
		throw new NotImplementedException();
	}

	public LargeDebris StartLargeDebris(Sprite[] frames, float x, float y, float speedX, float speedY, int inDir, int a6, int a7, int a8, float a9)
	{
		throw new NotImplementedException();
	}

	public void StartLevel(int a0)
	{
		throw new NotImplementedException();
	}

	public void StartRainPool(int a0)
	{
		throw new NotImplementedException();
	}

	public void StartShell(int a0, float a1, float a2, float a3, float a4)
	{
		throw new NotImplementedException();
	}

	public void StartSmallBloodLine(float inX, float inY, int tWidth, int inDir)
	{
		throw new NotImplementedException();
	}
}
