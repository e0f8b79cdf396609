using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrabIntro : GeneralObject
{
	public CrabIntro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
