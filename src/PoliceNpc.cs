using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoliceNpc : GeneralObject
{
	public Emoticon voice;

	public PoliceNpc(Main inMain, string a1, int a2, int a3, int a4, string a5, string a6, int a7)
	{
		throw new NotImplementedException();
	}
}
