using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyStand : GeneralObject
{
	public EnemyStand(Main inMain, int a1, int a2, int a3, int a4, string a5, int a6)
	{
		throw new NotImplementedException();
	}

	public void StartEnemy()
	{
		throw new NotImplementedException();
	}

	public void StartEnemyDying(int a0, int a1, string a2, bool a3)
	{
		throw new NotImplementedException();
	}

	public void StartEnemyGored(int a0, int a1)
	{
		throw new NotImplementedException();
	}
}
