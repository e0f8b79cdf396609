using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocalStorage
{
	private Main main;
	private GameData gameData;

	public LocalStorage(Main inMain, GameData inGameData)
	{
		main = inMain;
		gameData = inGameData;
	}

	public void StartDeleteSlot(int inSlotId)
	{
		throw new NotImplementedException();
	}

	public void StartLoadInfo()
	{
		throw new NotImplementedException();
	}

	public void StartLoadSlot()
	{
		throw new NotImplementedException();
	}

	public void StartSaveInfo(bool a0)
	{
		throw new NotImplementedException();
	}

	public void StartSaveSlot()
	{
		throw new NotImplementedException();
	}
}
