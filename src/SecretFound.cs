using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecretFound : GeneralObject
{
	public SecretFound(Main inMain, Rect a1)
	{
		throw new NotImplementedException();
	}
}
