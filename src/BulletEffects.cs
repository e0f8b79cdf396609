using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletEffects
{
	public BulletEffects(Main inMain, Game a1, Effects a2)
	{
		throw new NotImplementedException();
	}

	public bool CheckBullet(Bullet tObj, int tMaterial)
	{
		throw new NotImplementedException();
	}

	public void Update()
	{
		throw new NotImplementedException();
	}
}
