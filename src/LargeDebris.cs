using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LargeDebris
{
	public LargeDebris SetAnimation(int anim, bool a1, bool a2, bool a3 = false)
	{
		throw new NotImplementedException();
	}

	public LargeDebris SetBounceEffect(string effect)
	{
		throw new NotImplementedException();
	}

	public LargeDebris SetLayer(string layerName)
	{
		throw new NotImplementedException();
	}

	public LargeDebris SetRotation(int a0, int dir)
	{
		throw new NotImplementedException();
	}

	public LargeDebris SetSortingOrder(int order)
	{
		throw new NotImplementedException();
	}
}
