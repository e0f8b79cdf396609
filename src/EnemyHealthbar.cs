using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealthbar
{
	public bool armorOn;

	public EnemyHealthbar(Main inMain, int a1, int a2)
	{
		throw new NotImplementedException();
	}

	public void BossFrameEvent()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void SetAlpha(float a0)
	{
		throw new NotImplementedException();
	}

	public void SetBossBarTop(bool a0)
	{
		throw new NotImplementedException();
	}

	public void SetHealth(float a0, bool a1 = default)
	{
		throw new NotImplementedException();
	}

	public void SetPart(float a0, int a1 = default, bool a2 = default)
	{
		throw new NotImplementedException();
	}

	public void Show(int a0, float x, float a2, bool a3)
	{
		throw new NotImplementedException();
	}

	public void StartBossBar(bool a0)
	{
		throw new NotImplementedException();
	}
}
