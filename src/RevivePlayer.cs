using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fallen partner waiting to be revived (co-op): playerNr and deadPlayer while isOK, the steps
/// left in reviveTime, the body at x, y. Reset ends any revive; Pause holds it during cutscenes.
/// </summary>
public class RevivePlayer
{
	public Player deadPlayer;
	public bool isOK;
	public int playerNr;
	public int reviveTime;
	public float x;
	public float y;
	public bool paused;
	private Main main;

	public RevivePlayer(Main inMain)
	{
		main = inMain;
		Reset();
	}

	public void Kill()
	{
		Reset();
	}

	public void Pause()
	{
		paused = true;
	}

	public void ReGenerateText()
	{
		throw new NotImplementedException();
	}

	public void Reset()
	{
		isOK = false;
		playerNr = 0;
		deadPlayer = null;
		reviveTime = 0;
		paused = false;
	}

	public void Start(Player playerB)
	{
		throw new NotImplementedException();
	}

	public void Unpause()
	{
		paused = false;
	}
}
