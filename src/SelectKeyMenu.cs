using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectKeyMenu : MenuPage
{
	public SelectKeyMenu(HotkeysMenu a0, string a1)
	{
		throw new NotImplementedException();
	}
}
