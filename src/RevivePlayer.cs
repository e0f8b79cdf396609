using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RevivePlayer
{
	public Player deadPlayer;
	public bool isOK;
	public int playerNr;
	public int reviveTime;
	public float x;
	public float y;

	public RevivePlayer(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void Pause()
	{
		throw new NotImplementedException();
	}

	public void ReGenerateText()
	{
		throw new NotImplementedException();
	}

	public void Reset()
	{
		throw new NotImplementedException();
	}

	public void Start(Player playerB)
	{
		throw new NotImplementedException();
	}

	public void Unpause()
	{
		throw new NotImplementedException();
	}
}
