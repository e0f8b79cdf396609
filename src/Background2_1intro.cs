using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background2_1intro : PlayObject
{
	public Background2_1intro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
