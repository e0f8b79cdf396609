using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectButtonMenu : MenuPage
{
	public SelectButtonMenu(GamePadMenu a0, string a1, int a2)
	{
		throw new NotImplementedException();
	}
}
