using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Clouds : PlayObject
{
	public Clouds(Main inMain, int a1, int a2, bool a3, int[] a4)
	{
		throw new NotImplementedException();
	}
}
