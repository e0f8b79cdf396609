using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DebugMenu : MenuPage
{
	public DebugMenu()
	{
		throw new NotImplementedException();
	}
}
