using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Credits : MenuPage
{
	public Credits(string a0)
	{
		throw new NotImplementedException();
	}
}
