using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GasTrap : GeneralObject
{
	public GasTrap(Main inMain, int a1, int a2, int a3, int a4, int a5, int a6, int a7)
	{
		throw new NotImplementedException();
	}
}
