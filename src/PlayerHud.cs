using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHud
{
	public bool fadeOn;

	public PlayerHud(Main inMain, Hud a1, int a2)
	{
		throw new NotImplementedException();
	}

	public void ClearPortrait()
	{
		throw new NotImplementedException();
	}

	public void DefaultThrowableGfx(string inThrow)
	{
		throw new NotImplementedException();
	}

	public void FlashAddHealth()
	{
		throw new NotImplementedException();
	}

	public void FlashAddKill()
	{
		throw new NotImplementedException();
	}

	public void FlashCritical()
	{
		throw new NotImplementedException();
	}

	public void FlashHurt()
	{
		throw new NotImplementedException();
	}

	public void FlashThrowable()
	{
		throw new NotImplementedException();
	}

	public void FlashWeapon()
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public void ResetHud(bool inAvatar = true)
	{
		throw new NotImplementedException();
	}

	public void SetCharachter(string inCharachter)
	{
		throw new NotImplementedException();
	}

	public void SetCoolDown(float inVal)
	{
		throw new NotImplementedException();
	}

	public void SetHudFade(float inFade)
	{
		throw new NotImplementedException();
	}

	public void SetThrowableGfx(Sprite inGfx)
	{
		throw new NotImplementedException();
	}

	public void ShowAmmo(int inAmmo)
	{
		throw new NotImplementedException();
	}

	public void ShowHealth(int inVal)
	{
		throw new NotImplementedException();
	}

	public void ShowKills(int a0, int a1)
	{
		throw new NotImplementedException();
	}

	public void ShowPortrait(Sprite inSprite, int inTime)
	{
		throw new NotImplementedException();
	}

	public void ShowThrowable(string inThrow, int inThrowAmmo)
	{
		throw new NotImplementedException();
	}

	public void ShowThrowAmmo(int inThrowAmmo)
	{
		throw new NotImplementedException();
	}

	public void ShowWeapon(string inWeapon, int inAmmo)
	{
		throw new NotImplementedException();
	}

	public void StartFade(int inTo, int inTime)
	{
		throw new NotImplementedException();
	}

	public void StartHealth(int screenWidth, int a1)
	{
		throw new NotImplementedException();
	}

	public void StopFlash()
	{
		throw new NotImplementedException();
	}

	public void UpdateMaxHealth()
	{
		throw new NotImplementedException();
	}
}
