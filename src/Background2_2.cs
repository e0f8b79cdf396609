using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background2_2 : PlayObject
{
	public Background2_2(Main inMain)
	{
		throw new NotImplementedException();
	}
}
