using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheatMenu : MenuPage
{
	public CheatMenu()
	{
		throw new NotImplementedException();
	}
}
