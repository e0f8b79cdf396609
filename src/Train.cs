using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Train : GeneralObject
{
	public Train(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void AddAction(string a0, Rect a1, float a2, int a3, float a4, float a5, int a6, string a7, int a8, string a9 = default)
	{
		throw new NotImplementedException();
	}
}
