using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StashIntro1_2 : GeneralObject
{
	public StashIntro1_2(Main inMain)
	{
		throw new NotImplementedException();
	}
}
