using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorRight : GeneralObject
{
	public DoorRight(Main inMain, int a1, int a2, int a3, string a4)
	{
		throw new NotImplementedException();
	}

	public void SetHiddenArea(Rect a0)
	{
		throw new NotImplementedException();
	}
}
