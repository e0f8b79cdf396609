using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadLevel : MenuPage
{
	public LoadLevel()
	{
		throw new NotImplementedException();
	}
}
