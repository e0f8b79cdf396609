using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StillObjects : GeneralObject
{
	public StillObjects(Main inMain)
	{
		throw new NotImplementedException();
	}
}
