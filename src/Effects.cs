using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effects
{
	public Dictionary<string, Sprite[]> effectFrames;

	public Effects(Main inMain, Game a1)
	{
		throw new NotImplementedException();
	}

	public void AddEffect(string effectName, int frameTime, float inX, float inY, float forceX, float forceY, int inDir, GameObject parent = null, string inLayer = null, int inSortingNr = 0, int a10 = 0, object a11 = null, int inStartTime = 0, float a13 = 0, float a14 = 0)
	{
		throw new NotImplementedException();
	}

	public void AddEffect(Sprite[] frames, int frameTime, float inX, float inY, float forceX, float forceY, int inDir, GameObject parent = null, string inLayer = null, int inSortingNr = 0, int a10 = 0, object a11 = null, int inStartTime = 0, float a13 = 0, float a14 = 0)
	{
		throw new NotImplementedException();
	}

	public void AddRichochet(int a0, int a1, int a2)
	{
		throw new NotImplementedException();
	}

	public void AddTileEffect(int a0, int a1, int a2)
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public void GetFire(int a0, int a1, int inSource, int a3, int a4, bool tBurntState, int inLength, int tLineEndVer)
	{
		throw new NotImplementedException();
	}

	public void Reset()
	{
		throw new NotImplementedException();
	}

	public void ReturnFire(Fire a0)
	{
		throw new NotImplementedException();
	}
}
