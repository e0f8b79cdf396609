using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySistersTrap
{
	public EnemySistersTrap(Main inMain, EnemySisters a1)
	{
		throw new NotImplementedException();
	}

	public void ActivateObject()
	{
		throw new NotImplementedException();
	}

	public bool CheckSentryAim(float a0, float a1, int a2)
	{
		throw new NotImplementedException();
	}

	public bool CheckSentryTurn(float a0, float a1, int a2)
	{
		throw new NotImplementedException();
	}

	public void DoFrameEvent()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void StartArrows()
	{
		throw new NotImplementedException();
	}

	public void StartTraps()
	{
		throw new NotImplementedException();
	}
}
