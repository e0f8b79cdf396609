using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Avatar
{
	public bool initiated;

	public void EndSwapWeapon()
	{
		throw new NotImplementedException();
	}

	public int GetLayerNr()
	{
		throw new NotImplementedException();
	}

	public float GetPlayerTopY()
	{
		throw new NotImplementedException();
	}

	public void InitTiles(int i)
	{
		throw new NotImplementedException();
	}

	public void SetLayerNr(int a0)
	{
		throw new NotImplementedException();
	}

	public void SetWeapon(string inVer)
	{
		throw new NotImplementedException();
	}

	public void StartSwapWeapon(Sprite[] a0, int tSortingOrder)
	{
		throw new NotImplementedException();
	}
}
