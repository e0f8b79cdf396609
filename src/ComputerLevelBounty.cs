using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComputerLevelBounty
{
	public float camX;
	public float camY;
	public string levelState;

	public ComputerLevelBounty(Main inMain, ComputerMap a1, Transform a2, int a3, int a4, int a5, int a6, Sprite[] a7, int a8)
	{
		throw new NotImplementedException();
	}

	public void Animate()
	{
		throw new NotImplementedException();
	}

	public void EndFlash()
	{
		throw new NotImplementedException();
	}

	public bool Fade()
	{
		throw new NotImplementedException();
	}

	public Sprite[] GetPhotos()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void RemoveIcon()
	{
		throw new NotImplementedException();
	}

	public void Select()
	{
		throw new NotImplementedException();
	}

	public void SetHidden()
	{
		throw new NotImplementedException();
	}

	public void SetOpenState()
	{
		throw new NotImplementedException();
	}

	public void StartFlash()
	{
		throw new NotImplementedException();
	}

	public void StartIconFlash()
	{
		throw new NotImplementedException();
	}

	public void StartShow()
	{
		throw new NotImplementedException();
	}

	public void UnSelect()
	{
		throw new NotImplementedException();
	}
}
