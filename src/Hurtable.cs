using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hurtable : GeneralObject
{
	public BulletCollider bulletCollider;
	public float hitBottom;
	public float hitLeft;
	public float hitRight;
	public float hitTop;
	public int killSource;
	public bool neutralMeleeHitable;
	public float xOffset;
	public float yOffset;

	protected virtual int CheckHitMelee(Hurt.Melee inHurt)
	{
		throw new NotImplementedException();
	}

	protected virtual bool CheckHurtBomb(Hurt.Bomb inHurt)
	{
		throw new NotImplementedException();
	}

	protected virtual bool CheckHurtFlame(Hurt.Flame inHurt)
	{
		throw new NotImplementedException();
	}

	protected virtual bool CheckHurtLaser(Hurt.Laser inHurt)
	{
		throw new NotImplementedException();
	}

	protected virtual bool CheckHurtStandard(Hurt.Standard inHurt)
	{
		throw new NotImplementedException();
	}

	protected virtual bool CheckHurtThrowableAsBullet(Hurt.Throwable inHurt)
	{
		throw new NotImplementedException();
	}

	public virtual bool CheckIfHurtable()
	{
		throw new NotImplementedException();
	}

	public bool CheckIfShootable()
	{
		throw new NotImplementedException();
	}

	protected virtual bool CheckShot()
	{
		throw new NotImplementedException();
	}

	protected virtual bool CheckStandardHit(float inX, float inY)
	{
		throw new NotImplementedException();
	}

	public void DoBurning()
	{
		throw new NotImplementedException();
	}

	protected virtual bool DoGetHurt(string inVer, int inVal = 0, int inDir = 0)
	{
		throw new NotImplementedException();
	}

	protected virtual bool DoHurtBomb(Hurt.Bomb inHurt, float inPower, float inRange = 0f)
	{
		throw new NotImplementedException();
	}

	public void DoHurtFlame(Hurt.Flame inHurt)
	{
		throw new NotImplementedException();
	}

	protected virtual bool DoHurtLaser(Hurt.Laser inHurt)
	{
		throw new NotImplementedException();
	}

	protected virtual bool DoHurtMelee(Hurt.Melee inHurt, int inDir)
	{
		throw new NotImplementedException();
	}

	protected virtual void DoHurtShot(int[] inHurtArray)
	{
		throw new NotImplementedException();
	}

	protected virtual void FlameEffect()
	{
		throw new NotImplementedException();
	}

	public virtual bool Interact(int inPlayerNr)
	{
		throw new NotImplementedException();
	}

	public void SetCanBeHurt(bool a0)
	{
		throw new NotImplementedException();
	}

	public void SetHitSize(int a0, int a1, int a2, int a3, bool a4)
	{
		throw new NotImplementedException();
	}

	protected virtual void StartBzz(int inVer = 0)
	{
		throw new NotImplementedException();
	}

	protected virtual void StopBurning()
	{
		throw new NotImplementedException();
	}

	public virtual void UpdateSigns()
	{
		throw new NotImplementedException();
	}
}
