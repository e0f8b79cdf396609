using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RetryMessageMenu : MenuPage
{
	public RetryMessageMenu(AsyncActionCode a0, string a1)
	{
		throw new NotImplementedException();
	}
}
