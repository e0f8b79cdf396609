using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BladeRunner : GeneralObject
{
	public BladeRunner(Main inMain)
	{
		throw new NotImplementedException();
	}
}
