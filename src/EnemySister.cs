using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySister
{
	public Emoticon emoticon;
	public float emoX;
	public float emoY;
	public SpriteObject enemy;
	public int health;
	public bool keepActive;
	public string status;
	public float x;
	public float y;

	public EnemySister(Main inMain, int a1, int a2, int a3, EnemySisters a4)
	{
		throw new NotImplementedException();
	}

	public void ActivateObject()
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public int GetStartHealth()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void SetStartHealth(int health)
	{
		throw new NotImplementedException();
	}

	public void StartPlayWait(int a0)
	{
		throw new NotImplementedException();
	}

	public void StartRage()
	{
		throw new NotImplementedException();
	}
}
