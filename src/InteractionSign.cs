using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractionSign
{
	public bool interactOn;
	public bool interactOn2;

	public InteractionSign(Main inMain, float a1, float a2)
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void UpdateSignSprite()
	{
		throw new NotImplementedException();
	}
}
