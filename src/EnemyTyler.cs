using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTyler : GeneralObject
{
	public EnemyTyler(Main inMain)
	{
		throw new NotImplementedException();
	}
}
