using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeneralObject
{
	public bool appear;
	public Game game;
	public Gfx gfx;
	public int health;
	public Rect hitRect;
	public bool isHostile;
	public bool isOK;
	public bool keepActive;
	public bool keepInactive;
	public Main main;
	public string moveVersion;
	public int myRes;
	public bool noAim;
	public Snd snd;
	public float x;
	public float y;

	public GeneralObject()
	{
		throw new NotImplementedException();
	}

	public virtual void ActivateObject()
	{
		throw new NotImplementedException();
	}

	public virtual void ChangedPlayerNumber(int inCount)
	{
		throw new NotImplementedException();
	}

	public virtual bool CheckBeHurt(Hurt.Standard inHurt)
	{
		throw new NotImplementedException();
	}

	public virtual void CheckMoveObject(float inTempX, float inTempY, float inX, float inY, Player inPlayer)
	{
		throw new NotImplementedException();
	}

	public virtual void DoFrameEvent()
	{
		throw new NotImplementedException();
	}

	public virtual bool EventCall(string inVer, params float[] inVal)
	{
		throw new NotImplementedException();
	}

	public virtual bool FrameEvent()
	{
		throw new NotImplementedException();
	}

	public virtual int GetAim(int inDir, float inX, float inY, bool inNotClose = false)
	{
		throw new NotImplementedException();
	}

	public int GetDir()
	{
		throw new NotImplementedException();
	}

	public virtual float GetX()
	{
		throw new NotImplementedException();
	}

	public virtual float GetY()
	{
		throw new NotImplementedException();
	}

	public virtual bool IdleEvent()
	{
		throw new NotImplementedException();
	}

	public virtual void InactivateObject()
	{
		throw new NotImplementedException();
	}

	public virtual bool InteractOff()
	{
		throw new NotImplementedException();
	}

	public virtual void Kill()
	{
		throw new NotImplementedException();
	}

	public void PlayersDead()
	{
		throw new NotImplementedException();
	}

	public virtual void PlayerSlideToCover(Player inPlayer, float inX, float inY)
	{
		throw new NotImplementedException();
	}

	public void SetGeneralVars(Main inMain, int inX, int inY)
	{
		throw new NotImplementedException();
	}

	public void SetMargins(int a0, int a1)
	{
		throw new NotImplementedException();
	}

	public void SetObjNr(int idleObjectLength)
	{
		throw new NotImplementedException();
	}

	public void SetTrigger(int inTriggerX, int inTriggerY)
	{
		throw new NotImplementedException();
	}

	public void StartFromAnim(string enemyId)
	{
		throw new NotImplementedException();
	}

	public virtual void StartFromCheckpoint()
	{
		throw new NotImplementedException();
	}

	public void StopHuntMode()
	{
		throw new NotImplementedException();
	}
}
