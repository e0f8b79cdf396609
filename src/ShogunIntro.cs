using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShogunIntro : GeneralObject
{
	public ShogunIntro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
