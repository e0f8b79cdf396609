using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBob : GeneralObject
{
	public EnemyBob(Main inMain)
	{
		throw new NotImplementedException();
	}
}
