using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOverMenu : MenuPage
{
	public GameOverMenu()
	{
		throw new NotImplementedException();
	}
}
