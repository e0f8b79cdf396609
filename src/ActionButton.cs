using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionButton
{
	public bool buttonOn;
	public bool generalOn;
	public bool interactOn;

	public ActionButton(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void Click()
	{
		throw new NotImplementedException();
	}

	public void Click2()
	{
		throw new NotImplementedException();
	}

	public void ClickOff()
	{
		throw new NotImplementedException();
	}

	public void ClickOff2()
	{
		throw new NotImplementedException();
	}

	public void EndGeneralObject(int a0)
	{
		throw new NotImplementedException();
	}

	public void GetPickup(Pickup a0, int a1)
	{
		throw new NotImplementedException();
	}

	public void StartGeneralObject(IObjectInteract a0, int a1)
	{
		throw new NotImplementedException();
	}

	public void StartLevel()
	{
		throw new NotImplementedException();
	}

	public void UpdatePlayers()
	{
		throw new NotImplementedException();
	}
}
