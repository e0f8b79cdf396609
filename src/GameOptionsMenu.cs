using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOptionsMenu : MenuPage
{
	public GameOptionsMenu()
	{
		throw new NotImplementedException();
	}
}
