using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocalStorage
{
	public LocalStorage(Main inMain, GameData a1)
	{
		throw new NotImplementedException();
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
