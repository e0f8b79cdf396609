using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MisconductsIntro : GeneralObject
{
	public MisconductsIntro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
