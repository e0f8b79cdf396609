using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player
{
	public string animCurrent;
	public bool autoControl;
	public Avatar avatar;
	public Character character;
	public bool dontRevive;
	public int flashing;
	public string gameStatus;
	public bool goShoot;
	public bool goThrow;
	public int health;
	public int hideVal;
	public bool holdRemote;
	public bool kickOnly;
	public float locX;
	public float locY;
	public int noHurt;
	public int playerDir;
	public int playerNr;
	public int playerShootTime;
	public float speedX;
	public int startHealth;
	public float startX;
	public float startY;
	public int swapWeaponAmmo;
	public int swapWeaponId;
	public float tempX;
	public float tempY;
	public int throwAmmo;
	public int throwId;
	public bool throwManualShot;
	public int weaponAmmo;
	public bool weaponAutomatic;
	public int weaponId;
	public int weaponReloadTime;

	public Player(Main inMain, int a1)
	{
		throw new NotImplementedException();
	}

	public void AddHealth(int a0, bool a1)
	{
		throw new NotImplementedException();
	}

	public void AnimPlayer()
	{
		throw new NotImplementedException();
	}

	public void ApplyEffectBzz(int a0, int a1)
	{
		throw new NotImplementedException();
	}

	public float CameraDir()
	{
		throw new NotImplementedException();
	}

	public void CancelSpecialWeaponFire()
	{
		throw new NotImplementedException();
	}

	public bool CheckBeHurt(Hurt.Standard inHurt)
	{
		throw new NotImplementedException();
	}

	public float GetCamY(float a0)
	{
		throw new NotImplementedException();
	}

	public int GetMeleeHitEnemy()
	{
		throw new NotImplementedException();
	}

	public float GetToCamX(int playerCenterX, int inUsePlayerDir)
	{
		throw new NotImplementedException();
	}

	public void GoPlayer(int goX, int goJump, int playerALimitX, int goDuck, bool goDash)
	{
		throw new NotImplementedException();
	}

	public void InitLevel(float inX, float inY, bool inRevived = default, bool a3 = default)
	{
		throw new NotImplementedException();
	}

	public bool InPlay(bool a0 = default, bool a1 = default)
	{
		throw new NotImplementedException();
	}

	public bool IsDashing(bool a0)
	{
		throw new NotImplementedException();
	}

	public bool IsDucking()
	{
		throw new NotImplementedException();
	}

	public bool IsReviving()
	{
		throw new NotImplementedException();
	}

	public bool IsSliding()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void MovePausedPlayerToPoint(float a0, float a1, int a2)
	{
		throw new NotImplementedException();
	}

	public void MovePlayer(float inX, float inY, float a2 = default, float a3 = default, string a4 = default)
	{
		throw new NotImplementedException();
	}

	public void MoveToPoint(float x, float y, int dir)
	{
		throw new NotImplementedException();
	}

	public void Pause()
	{
		throw new NotImplementedException();
	}

	public bool PlayerInCover()
	{
		throw new NotImplementedException();
	}

	public void ReleaseShootKey()
	{
		throw new NotImplementedException();
	}

	public void ResetGame()
	{
		throw new NotImplementedException();
	}

	public void SetFullHealth(bool a0)
	{
		throw new NotImplementedException();
	}

	public void SetHealth(int a0)
	{
		throw new NotImplementedException();
	}

	public void SetHit(int inDir, float inSpeedX, float inSpeedY, int inHurt, bool inAlwaysHurt, int inHurtSource = default, bool a6 = default)
	{
		throw new NotImplementedException();
	}

	public void SetMainThrowable()
	{
		throw new NotImplementedException();
	}

	public void SetPlayerDir(int inDir, bool a1)
	{
		throw new NotImplementedException();
	}

	public void SetReloading(int a0)
	{
		throw new NotImplementedException();
	}

	public void SetThrowable(int tThrowId, int inThrowAmmo, int inCoolDown)
	{
		throw new NotImplementedException();
	}

	public void SetWeapon(int tWeaponId, int inAmmo, int a2, bool a3, int a4, int a5, int a6, bool a7)
	{
		throw new NotImplementedException();
	}

	public void Shoot(int goDuck)
	{
		throw new NotImplementedException();
	}

	public void ShowPickup()
	{
		throw new NotImplementedException();
	}

	public void ShowPickupContinue()
	{
		throw new NotImplementedException();
	}

	public void StartVoiceDelayed(string a0, string a1, int a2, bool a3, float a4, float a5)
	{
		throw new NotImplementedException();
	}

	public void StartWaitSurgeryVehicle(float a0, float y)
	{
		throw new NotImplementedException();
	}

	public void StopAutoFire()
	{
		throw new NotImplementedException();
	}

	public void StopFlash()
	{
		throw new NotImplementedException();
	}

	public bool Throw()
	{
		throw new NotImplementedException();
	}

	public void TriggerRemote(bool a0)
	{
		throw new NotImplementedException();
	}

	public void TryStartVictoryAnim()
	{
		throw new NotImplementedException();
	}

	public void UnPause()
	{
		throw new NotImplementedException();
	}
}
