using UnityEngine;

// A light object that runs every step while in Game's play list (ActivatePlayObject); FrameEvent
// returning false takes it off. Objects that push players register with AddMovePlayObject.
public class PlayObject
{
	public bool isOK = true;
	public Main main;

	public virtual void CheckMoveObject(float inTempX, float inTempY, float inLocX, float inLocY, Player inPlayer)
	{
	}

	public virtual bool EventCall(string inVer, params float[] inVal)
	{
		return false;
	}

	public virtual bool FrameEvent()
	{
		return isOK;
	}

	// Still running in the game's play list (a voice mark shows while its line plays).
	public bool IsPlaying()
	{
		return main != null && main.game != null && main.game.IsPlayObjectActive(this);
	}

	public virtual void Kill()
	{
		isOK = false;
	}
}
