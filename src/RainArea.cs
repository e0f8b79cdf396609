using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainArea : GeneralObject
{
	public RainArea(Main inMain, Rect a1, int a2)
	{
		throw new NotImplementedException();
	}
}
