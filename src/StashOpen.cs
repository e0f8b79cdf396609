using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StashOpen
{
	public StashOpen(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void Reset()
	{
		throw new NotImplementedException();
	}

	public void Show(float x, float y, Sprite[] gfxArray)
	{
		throw new NotImplementedException();
	}
}
