using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeatseekersIntro : GeneralObject
{
	public HeatseekersIntro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
