using UnityEngine;

// A level object. Game keeps it in the idle list until it comes into screen range (IdleEvent
// activates it), then in the active list, where FrameEvent runs DoFrameEvent each step until it
// leaves the range again (back to the idle list, unless keepInactive is off) or isOK is false.
// keepActive objects never leave the active list.
public class GeneralObject
{
	public bool appear;
	public Game game;
	public Gfx gfx;
	public int health;
	public Rect hitRect;
	public bool isHostile;
	public bool isOK = true;
	public bool keepActive;
	public bool keepInactive = true;
	public Main main;
	public string moveVersion;
	public int myRes;
	public bool noAim;
	public Snd snd;
	public float x;
	public float y;

	protected int objNr;
	// Activation point and margins: the object wakes when this point, or the point it reports
	// (GetX, GetY), is in screen range. Without SetTrigger the point follows x, y.
	private bool useTrigger;
	private int triggerX;
	private int triggerY;
	private int marginX;
	private int marginY;

	public GeneralObject()
	{
	}

	public void SetGeneralVars(Main inMain, int inX, int inY)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		snd = main.snd;
		myRes = gfx.myRes;
		x = inX;
		y = inY;
	}

	public void SetMargins(int inMarginX, int inMarginY)
	{
		marginX = inMarginX;
		marginY = inMarginY;
	}

	public void SetTrigger(int inTriggerX, int inTriggerY)
	{
		useTrigger = true;
		triggerX = inTriggerX;
		triggerY = inTriggerY;
	}

	public void SetObjNr(int inNr)
	{
		objNr = inNr;
	}

	private float TriggerX()
	{
		return useTrigger ? triggerX : x;
	}

	private float TriggerY()
	{
		return useTrigger ? triggerY : y;
	}

	// Idle list: false takes the object off it, because it was activated or is no longer OK.
	public virtual bool IdleEvent()
	{
		if (!isOK)
		{
			return false;
		}
		if (keepActive || game.IsObjectInScreenRange(TriggerX(), TriggerY(), marginX, marginY) || game.IsObjectInScreenRange(GetX(), GetY(), marginX, marginY))
		{
			ActivateObject();
			game.ActivateObject(this);
			return false;
		}
		return true;
	}

	// Active list: false takes the object off it; out of range it goes back to the idle list.
	public virtual bool FrameEvent()
	{
		if (!isOK)
		{
			return false;
		}
		if (!keepActive && !game.IsActiveObjectInScreenRange(TriggerX(), TriggerY(), marginX, marginY) && !game.IsActiveObjectInScreenRange(GetX(), GetY(), marginX, marginY))
		{
			InactivateObject();
			if (keepInactive)
			{
				game.InactivateObject(this);
			}
			return false;
		}
		DoFrameEvent();
		return isOK;
	}

	public virtual void DoFrameEvent()
	{
	}

	public virtual void ActivateObject()
	{
	}

	public virtual void InactivateObject()
	{
	}

	public virtual void Kill()
	{
		isOK = false;
	}

	public virtual bool EventCall(string inVer, params float[] inVal)
	{
		return false;
	}

	public virtual void ChangedPlayerNumber(int inCount)
	{
	}

	public virtual bool CheckBeHurt(Hurt.Standard inHurt)
	{
		return false;
	}

	public virtual void CheckMoveObject(float inTempX, float inTempY, float inX, float inY, Player inPlayer)
	{
	}

	public virtual void PlayerSlideToCover(Player inPlayer, float inX, float inY)
	{
	}

	// 0: nothing to aim at (see Game.CheckAimAtObject for the other answers).
	public virtual int GetAim(int inDir, float inX, float inY, bool inNotClose = false)
	{
		return 0;
	}

	public virtual bool InteractOff()
	{
		return false;
	}

	public virtual float GetX()
	{
		return x;
	}

	public virtual float GetY()
	{
		return y;
	}

	public virtual int GetDir()
	{
		return 1;
	}

	public virtual void StartFromCheckpoint()
	{
	}

	public virtual void StartFromAnim(string enemyId)
	{
	}

	public virtual void StopHuntMode()
	{
	}

	public virtual void PlayersDead()
	{
	}
}
