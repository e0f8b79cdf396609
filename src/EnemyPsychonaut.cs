using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPsychonaut : GeneralObject
{
	public EnemyPsychonaut(Main inMain)
	{
		throw new NotImplementedException();
	}
}
