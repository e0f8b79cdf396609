using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyRandy : GeneralObject
{
	public EnemyRandy(Main inMain)
	{
		throw new NotImplementedException();
	}
}
