using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickupSign
{
	public PickupSign(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void DoSign(bool playerClose)
	{
		throw new NotImplementedException();
	}

	public void HideSign()
	{
		throw new NotImplementedException();
	}

	public void InactivateObject()
	{
		throw new NotImplementedException();
	}

	public void SetPos(float x, float a1)
	{
		throw new NotImplementedException();
	}

	public void Start(int ammo, int a1)
	{
		throw new NotImplementedException();
	}
}
