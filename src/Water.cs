using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Water : GeneralObject
{
	public Water(Main inMain, int a1, int a2, int a3, int a4, bool a5)
	{
		throw new NotImplementedException();
	}
}
