using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TroySystem : GeneralObject
{
	public TroySystem(Main inMain)
	{
		throw new NotImplementedException();
	}
}
