using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserSignedOut : MenuPage
{
	public UserSignedOut()
	{
		throw new NotImplementedException();
	}
}
