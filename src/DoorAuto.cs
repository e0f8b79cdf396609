using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorAuto : GeneralObject
{
	public DoorAuto(Main inMain, int a1, int a2, int a3)
	{
		throw new NotImplementedException();
	}
}
