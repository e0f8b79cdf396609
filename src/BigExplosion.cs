using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigExplosion
{
	public BigExplosion(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void Clear()
	{
		throw new NotImplementedException();
	}

	public void Start(float inX, float inY, int inVer, float inSpeedX, float inSpeedY, string inLayer, bool inDebris, bool inSound, int inRotation, int inWaitTime, float inBouncePower)
	{
		throw new NotImplementedException();
	}
}
