using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallStone
{
	public WallStone(Main inMain, int a1, Sprite[] a2)
	{
		throw new NotImplementedException();
	}

	public void Start(float a0, float a1, int groundY, int dir, float a4, float a5)
	{
		throw new NotImplementedException();
	}
}
