/*
 * Drives the on-screen arrow, back and enter key sprites of the computer map. Each
 * Clicked/Released pair sets a public pressed flag, swaps the key's sprite and plays a button
 * sound only while that key is active. SetActiveKeys records which keys are active and shows or
 * hides the keys and the map's interact buttons. A key held down stays visible even when
 * deactivated, and its Released call hides it afterwards. Down and enter are never hidden here;
 * they switch to an inactive sprite instead.
 */
using UnityEngine;

public class ComputerKeys
{
	private Main main;
	private Gfx gfx;
	private Snd snd;
	private ComputerMap computerMap;

	public SpriteObject leftKey;
	public SpriteObject rightKey;
	public SpriteObject upKey;
	public SpriteObject downKey;

	public SpriteObject backKey;
	public SpriteObject enterKey;
		
	private Sprite[] sprites;
	
	/// <summary>
	/// Active flags are set only by SetActiveKeys and gate the sounds and the visibility applied on
	/// release.
	/// </summary>
	private bool leftActive;
	private bool rightActive;
	private bool backActive;
	
	private bool upActive;
	private bool downActive;
	private bool enterActive;
	
	/// <summary>
	/// Pressed flags are true between a Clicked and its Released; SetActiveKeys reads them so that
	/// a held key is not hidden mid-press.
	/// </summary>
	public bool leftPressed;
	public bool rightPressed;
	public bool upPressed;
	public bool downPressed;
	
	public bool backPressed;
	public bool enterPressed;

	public ComputerKeys(Main inMain, ComputerMap inComputerMap)
	{
		main = inMain;
		gfx = main.gfx;
		snd = main.snd;
		computerMap = inComputerMap;

		sprites = computerMap.sprites;

		Transform holder = computerMap.scene.transform;

		leftKey = new SpriteObject (main, "leftKey", sprites [4], 502, 246, holder, "Menu", 63, 1, 1, false);
		rightKey = new SpriteObject (main, "rightKey", sprites [5], 546, 246, holder, "Menu", 61, 1, 1, false);
		upKey = new SpriteObject (main, "upKey", sprites [181], 522, 234, holder, "Menu", 60, 1, 1, false);
		downKey = new SpriteObject (main, "downKey", sprites [186],524, 246, holder, "Menu", 62, 1, 1, true);
		backKey = new SpriteObject (main, "backKey", sprites [12], 563, 234, holder, "Menu", 59, 1, 1, false);
		enterKey = new SpriteObject (main, "enterKey", sprites [3], 567, 246, holder, "Menu", 60, 1, 1, true);
	}

	/// <summary>
	/// Destroys all six key sprites and drops every reference, so no other method may be called
	/// afterwards.
	/// </summary>
	public void Kill()
	{
		leftKey.Kill ();
		leftKey = null;
		rightKey.Kill ();
		rightKey = null;
		upKey.Kill ();
		upKey = null;
		downKey.Kill ();
		downKey = null;

		backKey.Kill ();
		backKey = null;
		enterKey.Kill ();
		enterKey = null;

		main = null;
		gfx = null;
		snd = null;
		computerMap = null;
	}

	private void PlayButtonDown()
	{
		snd.PlayMenuSound ("button-down", 1f);
	}

	private void PlayButtonUp()
	{
		snd.PlayMenuSound ("button-up", 1f);
	}

	/// <summary>
	/// The pressed sprite is shown whether or not the key is active; only the sound depends on
	/// leftActive.
	/// </summary>
	public void LeftClicked()
	{
		leftPressed = true;
		leftKey.SetSprite (sprites [8]);

		if (leftActive) {
			PlayButtonDown ();}
	}

	public void LeftReleased()
	{
		leftPressed = false;
		leftKey.SetSprite (sprites [4]);

		if (leftActive) {
			PlayButtonUp ();}
		
		// Hides the key if it was deactivated while held, because SetActiveKeys kept it visible
		// during the press.
		leftKey.SetActive (leftActive);
	}

	public void RightClicked()
	{
		rightPressed = true;
		rightKey.SetSprite (sprites [9]);

		if (rightActive) {
			PlayButtonDown ();}
	}

	public void RightReleased()
	{
		rightPressed = false;
		rightKey.SetSprite (sprites [5]);	

		if (rightActive) {
			PlayButtonUp ();}
		
		rightKey.SetActive (rightActive);
	}

	public void UpClicked()
	{
		upPressed = true;
		upKey.SetSprite (sprites [182]);

		if (upActive) {
			PlayButtonDown ();}
	}

	public void UpReleased()
	{
		upPressed = false;
		upKey.SetSprite (sprites [181]);	

		if (upActive) {
			PlayButtonUp ();}

		upKey.SetActive (upActive);
	}

	/// <summary>
	/// An inactive press shows sprite 186, the same one SetActiveKeys uses for an inactive down
	/// key, so nothing visibly changes.
	/// </summary>
	public void DownClicked()
	{
		downPressed = true;

		if (downActive) {
			PlayButtonDown ();
			downKey.SetSprite (sprites [184]);
		} else {
			downKey.SetSprite (sprites [186]);}
	}

	public void DownReleased()
	{
		downPressed = false;

		// Only a press showing the active pressed sprite is reverted. For example, a press made
		// while inactive leaves sprite 186 unchanged on release.
		if(downKey.GetSprite() == sprites[184])
		{
			if (downActive) {
				PlayButtonUp ();
				downKey.SetSprite (sprites [183]);
			} else {
				downKey.SetSprite (sprites [186]);}
		}
	}

	public void BackClicked()
	{
		backPressed = true;
		backKey.SetSprite (sprites [16]);

		backKey.SetSprite (sprites [16]);

		if (backActive) {
			PlayButtonDown ();}
	}

	public void BackReleased()
	{
		backPressed = false;
		backKey.SetSprite (sprites [12]);

		if (backActive) {
			PlayButtonUp ();}
		
		backKey.SetActive (backActive);
	}

	public void EnterClicked()
	{
		enterPressed = true;
		if (enterActive) {
			PlayButtonDown ();
			enterKey.SetSprite (sprites [7]);
		} else {
			enterKey.SetSprite (sprites [187]);}
	}

	public void EnterReleased()
	{
		enterPressed = false;
		// Same rule as the down key: sprite 7 marks a press taken while active, and anything else
		// is left as is.
		if(enterKey.GetSprite() == sprites[7])
		{
			if (enterActive) {
				PlayButtonUp ();
				enterKey.SetSprite (sprites [3]);
			} else {
				enterKey.SetSprite (sprites [187]);}
		}
	}

	public void SetExitButton(bool inVal)
	{
		// Restores the back key's idle sprite and applies the stored backActive to its visibility.
		BackReleased ();
	}

	public void InActivateKeys()
	{
		// Held keys stay visible until their Released call hides them.
		SetActiveKeys (false, false, false, false, false, false);
	}

	public void SetActiveKeys(bool inLeft = true, bool inRight = true, bool inBack = true, bool inEnter = true
		, bool inUp = false, bool inDown = false)
	{
		// While the brief is showing or opening, the back and enter interact buttons stay hidden
		// whatever the key states are.
		bool briefShowing = (computerMap.GetStatus () == "brief" || computerMap.GetStatus () == "toBrief");

		leftActive = inLeft;
		if(leftPressed)
		{
			leftKey.SetActive (true);
		}
		else
		{
			leftKey.SetActive (inLeft);
		}

		rightActive = inRight;
		if(rightPressed)
		{
			rightKey.SetActive (true);
		}
		else
		{
			rightKey.SetActive (inRight);
		}

		upActive = inUp;
		if(upPressed)
		{
			upKey.SetActive (true);}
		else
		{
			upKey.SetActive (inUp);
		}

		downActive = inDown;
		// Active down shows 184 when held and 183 otherwise. Inactive shows 186, but a held key
		// keeps its sprite until DownReleased.
		if(downActive)
		{
			if(downPressed)
				downKey.SetSprite (sprites[184]);
			else
				downKey.SetSprite (sprites[183]);
		}
		else
		{
			if(!downPressed)
				downKey.SetSprite (sprites[186]);
		}

		backActive = inBack;
		// interactButtons[0] follows the back key, [1] follows enter and [2] is always hidden
		// here.
		computerMap.interactButtons [0].SetActive (backActive && !briefShowing);
		
		if(backPressed)
		{
			backKey.SetActive (true);
		}
		else
		{
			backKey.SetActive (inBack);
		}

		enterActive = inEnter;
		computerMap.interactButtons [1].SetActive (inEnter && !briefShowing);
		computerMap.interactButtons [2].SetActive (false);

		if(enterActive)
		{
			// Keeps the pressed look if enter is held while being reactivated, so EnterReleased
			// can still revert it.
			enterKey.SetSprite (sprites [enterPressed ? 7 : 3]);
		}
		else
		{
			if(!enterPressed)
				enterKey.SetSprite (sprites [187]);
		} 
	}
}
