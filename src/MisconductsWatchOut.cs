using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MisconductsWatchOut : GeneralObject
{
	public MisconductsWatchOut(Main inMain)
	{
		throw new NotImplementedException();
	}
}
