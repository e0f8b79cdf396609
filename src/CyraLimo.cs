using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CyraLimo : PlayObject
{
	public CyraLimo(Main inMain)
	{
		throw new NotImplementedException();
	}
}
