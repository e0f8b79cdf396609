using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThrowableObject
{
	public List<GeneralObject> targetsHit;

	public int[] GetBulletHurtArray(int dir, float left, float right, float top, float bottom, bool a5, int minDistance)
	{
		throw new NotImplementedException();
	}
}
