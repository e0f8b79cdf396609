using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMurdoch : GeneralObject
{
	public EnemyMurdoch(Main inMain, int a1, int a2)
	{
		throw new NotImplementedException();
	}
}
