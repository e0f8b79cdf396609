using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DemoSelect
{
	public void StartMenu()
	{
		throw new NotImplementedException();
	}
}
