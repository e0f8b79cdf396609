using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainGround : GeneralObject
{
	public RainGround(Main inMain, int a1, int a2, int a3)
	{
		throw new NotImplementedException();
	}
}
