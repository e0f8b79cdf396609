using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnholyCrowd
{
	public UnholyCrowd(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void Cheer()
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public Transform GetFrontCrowdTransform()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void SetCrowd2Anim(string a0)
	{
		throw new NotImplementedException();
	}

	public void StartChant()
	{
		throw new NotImplementedException();
	}

	public void StopChant()
	{
		throw new NotImplementedException();
	}
}
