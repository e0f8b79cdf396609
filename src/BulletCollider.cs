using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletCollider
{
	public bool crate;
	public float hitBottom;
	public float hitLeft;
	public float hitRight;
	public int hitTop;
	public int minDistance;

	public void reactionAction(int[] array)
	{
		throw new NotImplementedException();
	}
}
