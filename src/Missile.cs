using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Missile
{
	public Missile(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void DoPlay(bool paused)
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void Start(int a0, int a1)
	{
		throw new NotImplementedException();
	}
}
