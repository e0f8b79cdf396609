using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background3_2 : PlayObject
{
	public Background3_2(Main inMain, bool a1)
	{
		throw new NotImplementedException();
	}
}
