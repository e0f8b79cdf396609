using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Intro : MenuPage
{
	public Intro()
	{
		throw new NotImplementedException();
	}
}
