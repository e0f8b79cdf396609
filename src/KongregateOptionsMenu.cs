using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KongregateOptionsMenu : MenuPage
{
	public KongregateOptionsMenu()
	{
		throw new NotImplementedException();
	}
}
