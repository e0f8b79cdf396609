using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTeddy : GeneralObject
{
	public EnemyTeddy(Main inMain)
	{
		throw new NotImplementedException();
	}
}
