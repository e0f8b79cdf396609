using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RingoMapIntro : GeneralObject
{
	public RingoMapIntro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
