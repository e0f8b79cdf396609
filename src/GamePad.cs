/*
 * Turns Rewired input for two local players into the action flags of a Game object and the menu
 * queries made of it. Each frame GetInput copies both players' axes and remapped buttons into
 * per-player arrays. GoGameControls, or SetGameControls, then turns those arrays into Game key
 * flags, using lastKeys so that a flag is raised on a press and cleared on release. Button
 * mappings are action-name strings kept in fields and persisted through main.preferences.
 * Controller connect and disconnect events refresh the cached joystick list, and
 * SearchForPlayerController binds whichever pad pressed a button to a player. Player indexing
 * varies by method: 0/1, 1/2, or a playerOne bool.
 */
using System;
using Rewired;
using UnityEngine;

public class GamePad
{
	/// <summary>
	/// Until this is called, game is null. The connect handler tolerates that, but GoGameControls,
	/// SetGameControls and Vibrate dereference game, so this must run before any of them.
	/// </summary>
	public void SetGame(Game inGame)
	{
		this.game = inGame;
	}

	/// <summary>
	/// Binds Rewired players 0 and 1, subscribes to controller events and loads saved keyboard
	/// bindings. Each KeyCode field keeps its default unless its preference key exists. A stored
	/// string that is not a KeyCode name makes Enum.Parse throw, which aborts construction.
	/// </summary>
	public GamePad(Main inMain)
	{
		this.main = inMain;
		this.player0 = ReInput.players.GetPlayer(0);
		this.player1 = ReInput.players.GetPlayer(1);
		// Snapshot of the connected joysticks, used by SearchForPlayerController and
		// AvailableController and replaced in both controller event handlers.
		this.joysticks = ReInput.controllers.GetJoysticks();
		ReInput.ControllerConnectedEvent += this.OnControllerConnected;
		ReInput.ControllerDisconnectedEvent += this.OnControllerDisconnected;
		if (this.main.preferences.HasKey("UpKey_p0"))
		{
			this.UpKey_p0 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("UpKey_p0"));
		}
		if (this.main.preferences.HasKey("DownKey_p0"))
		{
			this.DownKey_p0 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("DownKey_p0"));
		}
		if (this.main.preferences.HasKey("LeftKey_p0"))
		{
			this.LeftKey_p0 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("LeftKey_p0"));
		}
		if (this.main.preferences.HasKey("RightKey_p0"))
		{
			this.RightKey_p0 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("RightKey_p0"));
		}
		if (this.main.preferences.HasKey("JumpKey_p0"))
		{
			this.JumpKey_p0 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("JumpKey_p0"));
		}
		if (this.main.preferences.HasKey("ShootKey_p0"))
		{
			this.ShootKey_p0 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("ShootKey_p0"));
		}
		if (this.main.preferences.HasKey("ThrowKey_p0"))
		{
			this.ThrowKey_p0 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("ThrowKey_p0"));
		}
		if (this.main.preferences.HasKey("ActionKey_p0"))
		{
			this.ActionKey_p0 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("ActionKey_p0"));
		}
		if (this.main.preferences.HasKey("DashKey_p0"))
		{
			this.DashKey_p0 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("DashKey_p0"));
		}
		if (this.main.preferences.HasKey("UpKey_p1"))
		{
			this.UpKey_p1 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("UpKey_p1"));
		}
		if (this.main.preferences.HasKey("DownKey_p1"))
		{
			this.DownKey_p1 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("DownKey_p1"));
		}
		if (this.main.preferences.HasKey("LeftKey_p1"))
		{
			this.LeftKey_p1 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("LeftKey_p1"));
		}
		if (this.main.preferences.HasKey("RightKey_p1"))
		{
			this.RightKey_p1 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("RightKey_p1"));
		}
		if (this.main.preferences.HasKey("JumpKey_p1"))
		{
			this.JumpKey_p1 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("JumpKey_p1"));
		}
		if (this.main.preferences.HasKey("ShootKey_p1"))
		{
			this.ShootKey_p1 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("ShootKey_p1"));
		}
		if (this.main.preferences.HasKey("ThrowKey_p1"))
		{
			this.ThrowKey_p1 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("ThrowKey_p1"));
		}
		if (this.main.preferences.HasKey("ActionKey_p1"))
		{
			this.ActionKey_p1 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("ActionKey_p1"));
		}
		if (this.main.preferences.HasKey("DashKey_p1"))
		{
			this.DashKey_p1 = (KeyCode)Enum.Parse(typeof(KeyCode), this.main.preferences.GetString("DashKey_p1"));
		}
	}

	/// <summary>
	/// Uses 1-based numbering: 1 selects the first player's flag, and any other value selects the
	/// second's.
	/// </summary>
	public bool GetUsesIconography(int inPlayer = 1)
	{
		if (inPlayer == 1)
		{
			return this.p0_gamepadIconography;
		}
		return this.p1_gamepadIconography;
	}

	/// <summary>
	/// The menu and sign graphics are refreshed only when the value actually flips. GetInput calls
	/// this on every button press, so repeated presses cost nothing after the first: with p0
	/// already true, a call with (1, true) leaves changed false and skips both calls.
	/// </summary>
	public void SetUsesIconography(int inPlayer, bool inValue)
	{
		bool changed = false;
		if (inPlayer == 1)
		{
			changed = (this.p0_gamepadIconography != inValue);
			this.p0_gamepadIconography = inValue;
		}
		else
		{
			changed = (this.p1_gamepadIconography != inValue);
			this.p1_gamepadIconography = inValue;
		}
		if (changed)
		{
			this.main.mainMenu.IconographyUpdated(inPlayer);
			this.main.gfx.ReGenerateSigns();
		}
	}

	public void Reset()
	{
		this.ResetPlayer(1);
		this.ResetPlayer(2);
	}

	/// <summary>
	/// Converts the 1-based player number to an array index, so 1 becomes 0 and 2 becomes 1, and
	/// any other value throws. It clears movement and the five action buttons but leaves start,
	/// back and lastKeys untouched.
	/// </summary>
	public void ResetPlayer(int inPlayer = 1)
	{
		inPlayer--;
		this.jump[inPlayer] = (this.fire[inPlayer] = (this.fire2[inPlayer] = (this.action[inPlayer] = (this.dash[inPlayer] = false))));
		this.moveHorizontal[inPlayer] = 0f;
		this.moveVertical[inPlayer] = 0f;
	}

	/// <summary>
	/// Strength is a percentage stored as a multiplier: 100 becomes 1.0 and 150 becomes 1.5. Zero
	/// also turns the rumble flag off, so Vibrate then skips that player entirely.
	/// </summary>
	public void SetRumble(int inPlayerNr, int inStrength)
	{
		if (inPlayerNr == 1)
		{
			this.rumble1Strength = inStrength / 100f;
			this.rumble1 = (inStrength > 0);
			return;
		}
		this.rumble2Strength = inStrength / 100f;
		this.rumble2 = (inStrength > 0);
	}

	/// <summary>
	/// Works in whole percent, stepping by 10 and clamping to 0..200. A positive inVal raises the
	/// strength while it is below 200, and a negative one lowers it. Zero toggles: any nonzero
	/// strength becomes 0, and 0 becomes 100. For example, stored 1.0 reads as 100; inVal = 1 gives
	/// 110, which SetRumble stores as 1.1.
	/// </summary>
	public void ChangeRumble(int inPlayerNr, int inVal)
	{
		int strength = (int)(((inPlayerNr == 1) ? this.rumble1Strength : this.rumble2Strength) * 100f);
		int previousStrength = strength;
		if (inVal > 0)
		{
			if (strength < 200)
			{
				strength += 10;
			}
			else if (inVal == 0)
			{
				strength = 0;
			}
		}
		else if (inVal < 0)
		{
			strength -= 10;
		}
		else if (strength > 0)
		{
			strength = 0;
		}
		else
		{
			strength = 100;
		}
		// A toggle (inVal 0) never plays the menu sound; only an up or down step that changed the
		// value does.
		if (strength != previousStrength && inVal != 0)
		{
			this.main.snd.PlayMenuSound(this.main.mainMenu.selectSound, 1f);
		}
		this.SetRumble(inPlayerNr, Mathf.Clamp(strength, 0, 200));
	}

	/// <summary>
	/// Multiplying by 10, truncating and multiplying by 10 again rounds down to a multiple of ten,
	/// so 0.57 becomes 5, which becomes 50.
	/// </summary>
	public int GetRumble(int inPlayerNr)
	{
		return (int)(((inPlayerNr == 1) ? this.rumble1Strength : this.rumble2Strength) * 10f) * 10;
	}

	/// <summary>
	/// Zero is shown as the localized "off" text; any other value is shown as a number followed by
	/// a percent sign, such as "120%".
	/// </summary>
	public string GetRumbleString(int inPlayerNr)
	{
		if (this.GetRumble(inPlayerNr) == 0)
		{
			return this.main.gameText.GetString("off");
		}
		return this.GetRumble(inPlayerNr) + "%";
	}

	/// <summary>
	/// Menu-direction test against the axis cached by GetInput, with a 0.4 dead zone.
	/// GoGameControls uses 0.5 vertically and 0.25 horizontally instead, so menu and gameplay
	/// sensitivity differ.
	/// </summary>
	public bool DoLeft(bool playerOne = true)
	{
		if (playerOne)
		{
			return this.moveHorizontal[0] < -0.4f;
		}
		return this.moveHorizontal[1] < -0.4f;
	}

	public bool DoRight(bool playerOne = true)
	{
		if (playerOne)
		{
			return this.moveHorizontal[0] > 0.4f;
		}
		return this.moveHorizontal[1] > 0.4f;
	}

	public bool DoUp(bool playerOne = true)
	{
		if (playerOne)
		{
			return this.moveVertical[0] > 0.4f;
		}
		return this.moveVertical[1] > 0.4f;
	}

	public bool DoDown(bool playerOne = true)
	{
		if (playerOne)
		{
			return this.moveVertical[0] < -0.4f;
		}
		return this.moveVertical[1] < -0.4f;
	}

	/// <summary>
	/// Restores the default action names for one player and, if save is set, writes them under the
	/// same keys the Assign methods use. Dash defaults to "B9", not to the DASH constant "Dash".
	/// </summary>
	public void SetDefaultAssign(bool playerOne, bool save = false)
	{
		if (playerOne)
		{
			this.FIRE_p0 = "Fire";
			this.ACTION_p0 = "Fire2";
			this.JUMP_p0 = "Jump";
			this.THROW_p0 = "Action";
			this.DASH_p0 = "B9";
			this.START_p0 = "Start";
			this.BACK_p0 = "Back";
			if (save)
			{
				this.main.preferences.SetString("JUMP_p0", "Jump");
				this.main.preferences.SetString("FIRE_p0", "Fire");
				this.main.preferences.SetString("ACTION_p0", "Fire2");
				this.main.preferences.SetString("THROW_p0", "Action");
				this.main.preferences.SetString("DASH_p0", this.DASH_p0);
				this.main.preferences.SetString("START_p0", "Start");
				this.main.preferences.SetString("BACK_p0", "Back");
				return;
			}
		}
		else
		{
			this.FIRE_p1 = "Fire";
			this.ACTION_p1 = "Fire2";
			this.JUMP_p1 = "Jump";
			this.THROW_p1 = "Action";
			this.DASH_p1 = "B9";
			this.START_p1 = "Start";
			this.BACK_p1 = "Back";
			if (save)
			{
				this.main.preferences.SetString("JUMP_p1", "Jump");
				this.main.preferences.SetString("FIRE_p1", "Fire");
				this.main.preferences.SetString("ACTION_p1", "Fire2");
				this.main.preferences.SetString("THROW_p1", "Action");
				this.main.preferences.SetString("DASH_p1", this.DASH_p1);
				this.main.preferences.SetString("START_p1", "Start");
				this.main.preferences.SetString("BACK_p1", "Back");
			}
		}
	}

	/// <summary>
	/// Picks a button-sprite set by case-sensitive substring tests on the controller name. Order
	/// matters: a name containing both "Sony" and "Xbox" yields the PS4 set. Callers treat
	/// "ButtonsUnknown" as meaning remapped buttons are in use.
	/// </summary>
	public static string GetJoystickButtons(string inName)
	{
		if (inName.Contains("Sony"))
		{
			return "ButtonsPS4";
		}
		if (inName.Contains("XInput") || inName.Contains("Xbox"))
		{
			return "ButtonsXboxOne";
		}
		if (inName.Contains("Joy-Con"))
		{
			return "ButtonsSwitch";
		}
		return "ButtonsUnknown";
	}

	/// <summary>
	/// Finds the first action whose current mapping equals inTarget, checking jump, fire, action,
	/// throw, dash, start and back in that order. It remaps only that action and returns its
	/// position 0..6, or -1 when none matches. Passing inMenu false ensures real mappings are
	/// compared, not menu display names. If two actions share the target, only the first is
	/// changed.
	/// </summary>
	public int ReplaceButton(bool playerOne, string inTarget, string inReplacement, bool save = true)
	{
		if (this.GetAssignedJumpButton(playerOne, false) == inTarget)
		{
			this.AssignJumpButton(playerOne, inReplacement, save);
			return 0;
		}
		if (this.GetAssignedFireButton(playerOne, false) == inTarget)
		{
			this.AssignFireButton(playerOne, inReplacement, save);
			return 1;
		}
		if (this.GetAssignedActionButton(playerOne, false) == inTarget)
		{
			this.AssignActionButton(playerOne, inReplacement, save);
			return 2;
		}
		if (this.GetAssignedThrowButton(playerOne, false) == inTarget)
		{
			this.AssignThrowButton(playerOne, inReplacement, save);
			return 3;
		}
		if (this.GetAssignedDashButton(playerOne, false) == inTarget)
		{
			this.AssignDashButton(playerOne, inReplacement, save);
			return 4;
		}
		if (this.GetAssignedStartButton(playerOne, false) == inTarget)
		{
			this.AssignStartButton(playerOne, inReplacement, save);
			return 5;
		}
		if (this.GetAssignedBackButton(playerOne, false) == inTarget)
		{
			this.AssignBackButton(playerOne, inReplacement, save);
			return 6;
		}
		return -1;
	}

	/// <summary>
	/// Sets the player's mapping and, when save is true, persists it under a key such as "FIRE_p0".
	/// The early return inside the save branch exits where the method would end anyway. The other
	/// Assign methods below follow the same pattern with their own keys.
	/// </summary>
	public void AssignFireButton(bool playerOne, string inButton, bool save = false)
	{
		if (playerOne)
		{
			this.FIRE_p0 = inButton;
			if (save)
			{
				this.main.preferences.SetString("FIRE_p0", inButton);
				return;
			}
		}
		else
		{
			this.FIRE_p1 = inButton;
			if (save)
			{
				this.main.preferences.SetString("FIRE_p1", inButton);
			}
		}
	}

	public void AssignActionButton(bool playerOne, string inButton, bool save = false)
	{
		if (playerOne)
		{
			this.ACTION_p0 = inButton;
			if (save)
			{
				this.main.preferences.SetString("ACTION_p0", inButton);
				return;
			}
		}
		else
		{
			this.ACTION_p1 = inButton;
			if (save)
			{
				this.main.preferences.SetString("ACTION_p1", inButton);
			}
		}
	}

	public void AssignJumpButton(bool playerOne, string inButton, bool save = false)
	{
		if (playerOne)
		{
			this.JUMP_p0 = inButton;
			if (save)
			{
				this.main.preferences.SetString("JUMP_p0", inButton);
				return;
			}
		}
		else
		{
			this.JUMP_p1 = inButton;
			if (save)
			{
				this.main.preferences.SetString("JUMP_p1", inButton);
			}
		}
	}

	public void AssignThrowButton(bool playerOne, string inButton, bool save = false)
	{
		if (playerOne)
		{
			this.THROW_p0 = inButton;
			if (save)
			{
				this.main.preferences.SetString("THROW_p0", inButton);
				return;
			}
		}
		else
		{
			this.THROW_p1 = inButton;
			if (save)
			{
				this.main.preferences.SetString("THROW_p1", inButton);
			}
		}
	}

	/// <summary>
	/// Holds whatever name the caller passes. DoCheckButtons can report "B8", "B9" or "B10", which
	/// is how non-default names such as the "B9" dash default get here.
	/// </summary>
	public void AssignDashButton(bool playerOne, string inButton, bool save = false)
	{
		if (playerOne)
		{
			this.DASH_p0 = inButton;
			if (save)
			{
				this.main.preferences.SetString("DASH_p0", inButton);
				return;
			}
		}
		else
		{
			this.DASH_p1 = inButton;
			if (save)
			{
				this.main.preferences.SetString("DASH_p1", inButton);
			}
		}
	}

	public void AssignStartButton(bool playerOne, string inButton, bool save = false)
	{
		if (playerOne)
		{
			this.START_p0 = inButton;
			if (save)
			{
				this.main.preferences.SetString("START_p0", inButton);
				return;
			}
		}
		else
		{
			this.START_p1 = inButton;
			if (save)
			{
				this.main.preferences.SetString("START_p1", inButton);
			}
		}
	}

	public void AssignBackButton(bool playerOne, string inButton, bool save = false)
	{
		if (playerOne)
		{
			this.BACK_p0 = inButton;
			if (save)
			{
				this.main.preferences.SetString("BACK_p0", inButton);
				return;
			}
		}
		else
		{
			this.BACK_p1 = inButton;
			if (save)
			{
				this.main.preferences.SetString("BACK_p1", inButton);
			}
		}
	}

	/// <summary>
	/// In menus with a recognized controller layout, this returns the fixed action name so prompts
	/// show the standard button whatever the remapping. Otherwise it returns the player's mapped
	/// name.
	/// </summary>
	public string GetAssignedFireButton(bool playerOne = true, bool inMenu = false)
	{
		if (inMenu && this.main.gfx.controllerButtonsVersion != "ButtonsUnknown")
		{
			return "Fire";
		}
		if (playerOne)
		{
			return this.FIRE_p0;
		}
		return this.FIRE_p1;
	}

	/// <summary>
	/// The ACTION slot's fixed name is "Fire2"; the THROW slot's below is "Action". The constant
	/// names and their values cross over.
	/// </summary>
	public string GetAssignedActionButton(bool playerOne = true, bool inMenu = false)
	{
		if (inMenu && this.main.gfx.controllerButtonsVersion != "ButtonsUnknown")
		{
			return "Fire2";
		}
		if (playerOne)
		{
			return this.ACTION_p0;
		}
		return this.ACTION_p1;
	}

	public string GetAssignedJumpButton(bool playerOne = true, bool inMenu = false)
	{
		if (inMenu && this.main.gfx.controllerButtonsVersion != "ButtonsUnknown")
		{
			return "Jump";
		}
		if (playerOne)
		{
			return this.JUMP_p0;
		}
		return this.JUMP_p1;
	}

	public string GetAssignedThrowButton(bool playerOne = true, bool inMenu = false)
	{
		if (inMenu && this.main.gfx.controllerButtonsVersion != "ButtonsUnknown")
		{
			return "Action";
		}
		if (playerOne)
		{
			return this.THROW_p0;
		}
		return this.THROW_p1;
	}

	public string GetAssignedDashButton(bool playerOne = true, bool inMenu = false)
	{
		if (inMenu && this.main.gfx.controllerButtonsVersion != "ButtonsUnknown")
		{
			return "Dash";
		}
		if (playerOne)
		{
			return this.DASH_p0;
		}
		return this.DASH_p1;
	}

	public string GetAssignedStartButton(bool playerOne = true, bool inMenu = false)
	{
		if (inMenu && this.main.gfx.controllerButtonsVersion != "ButtonsUnknown")
		{
			return "Start";
		}
		if (playerOne)
		{
			return this.START_p0;
		}
		return this.START_p1;
	}

	public string GetAssignedBackButton(bool playerOne = true, bool inMenu = false)
	{
		if (inMenu && this.main.gfx.controllerButtonsVersion != "ButtonsUnknown")
		{
			return "Back";
		}
		if (playerOne)
		{
			return this.BACK_p0;
		}
		return this.BACK_p1;
	}

	/// <summary>
	/// Menu confirm. With an unrecognized layout, it reads the held jump state built by GetInput
	/// from the remapped jump button. Otherwise it polls the fixed Rewired action "Jump" directly,
	/// ignoring the remapping. Both report held, not newly pressed.
	/// </summary>
	public bool DoStart(bool playerOne = true)
	{
		if (this.main.gfx.controllerButtonsVersion == "ButtonsUnknown")
		{
			return this.jump[playerOne ? 0 : 1];
		}
		if (playerOne)
		{
			return this.GetButton(0, "Jump");
		}
		return this.GetButton(1, "Jump");
	}

	/// <summary>
	/// The same split as DoStart: the remapped fire state, or the fixed "Fire" action.
	/// </summary>
	public bool DoAction1(bool playerOne = true)
	{
		if (this.main.gfx.controllerButtonsVersion == "ButtonsUnknown")
		{
			return this.fire[playerOne ? 0 : 1];
		}
		if (playerOne)
		{
			return this.GetButton(0, "Fire");
		}
		return this.GetButton(1, "Fire");
	}

	/// <summary>
	/// fire2 is filled from the THROW mapping, which matches the fixed "Action" action on known
	/// layouts.
	/// </summary>
	public bool DoAction2(bool playerOne = true)
	{
		if (this.main.gfx.controllerButtonsVersion == "ButtonsUnknown")
		{
			return this.fire2[playerOne ? 0 : 1];
		}
		if (playerOne)
		{
			return this.GetButton(0, "Action");
		}
		return this.GetButton(1, "Action");
	}

	/// <summary>
	/// The action array comes from the ACTION mapping, whose default is "Fire2", so back in menus
	/// uses that button.
	/// </summary>
	public bool DoBack(bool playerOne = true)
	{
		if (this.main.gfx.controllerButtonsVersion == "ButtonsUnknown")
		{
			return this.action[playerOne ? 0 : 1];
		}
		if (playerOne)
		{
			return this.GetButton(0, "Fire2");
		}
		return this.GetButton(1, "Fire2");
	}

	/// <summary>
	/// The remapped start state, or the fixed "Start" action.
	/// </summary>
	public bool DoEnter(bool playerOne = true)
	{
		if (this.main.gfx.controllerButtonsVersion == "ButtonsUnknown")
		{
			return this.start[playerOne ? 0 : 1];
		}
		if (playerOne)
		{
			return this.GetButton(0, "Start");
		}
		return this.GetButton(1, "Start");
	}

	/// <summary>
	/// The remapped back state, or the fixed "Back" action.
	/// </summary>
	public bool DoExit(bool playerOne = true)
	{
		if (this.main.gfx.controllerButtonsVersion == "ButtonsUnknown")
		{
			return this.back[playerOne ? 0 : 1];
		}
		if (playerOne)
		{
			return this.GetButton(0, "Back");
		}
		return this.GetButton(1, "Back");
	}

	/// <summary>
	/// A release-only pass: it never raises a Game flag, but it does clear one when a tracked
	/// button has been released. Buttons still held are marked in lastKeys, so after switching to
	/// GoGameControls, holding jump does not raise jumpKey until the button is released and pressed
	/// again.
	/// </summary>
	public void SetGameControls()
	{
		for (int i = 0; i < 2; i++)
		{
			bool isPlayerOne = i == 0;
			if (this.jump[i])
			{
				this.lastKeys[i][4] = true;
			}
			else if (this.lastKeys[i][4])
			{
				this.lastKeys[i][4] = false;
				if (isPlayerOne)
				{
					this.game.jumpKey = false;
				}
				else
				{
					this.game.jumpKeyB = false;
				}
			}
			if (this.fire[i])
			{
				this.lastKeys[i][5] = true;
			}
			else if (this.lastKeys[i][5])
			{
				this.lastKeys[i][5] = false;
				if (isPlayerOne)
				{
					this.game.shootKey = false;
				}
				else
				{
					this.game.shootKeyB = false;
				}
			}
			if (this.fire2[i])
			{
				this.lastKeys[i][6] = true;
			}
			else if (this.lastKeys[i][6])
			{
				this.lastKeys[i][6] = false;
				if (isPlayerOne)
				{
					this.game.throwKey = false;
				}
				else
				{
					this.game.throwKeyB = false;
				}
			}
			if (this.action[i])
			{
				this.lastKeys[i][7] = true;
			}
			else if (this.lastKeys[i][7])
			{
				this.lastKeys[i][7] = false;
				if (isPlayerOne)
				{
					this.game.actionKey = false;
				}
				else
				{
					this.game.actionKeyB = false;
				}
			}
			if (this.dash[i])
			{
				this.lastKeys[i][10] = true;
			}
			else if (this.lastKeys[i][10])
			{
				this.lastKeys[i][10] = false;
				if (isPlayerOne)
				{
					this.game.dashKey = false;
				}
				else
				{
					this.game.dashKeyB = false;
				}
			}
			// Back and start are copied as-is. If start is held when GoGameControls takes over,
			// lastKeys[9] is already true and PauseGame does not fire straight away.
			this.lastKeys[i][8] = this.back[i];
			this.lastKeys[i][9] = this.start[i];
		}
	}

	/// <summary>
	/// Main per-frame translation, indexing lastKeys with the id constants (0 up through 10 dash).
	/// Directions are set while the stick is past a threshold and cleared in the dead zone or when
	/// the opposite direction is taken. Buttons raise their flag only on the press transition and
	/// clear it on release. Start or back calls PauseGame once per press.
	/// </summary>
	public void GoGameControls()
	{
		for (int i = 0; i < 2; i++)
		{
			bool isPlayerOne = i == 0;
			// Down past -0.5 means duck, and it releases any cover flag this pad had set, so both
			// are never held together.
			if (this.moveVertical[i] < -0.5f)
			{
				if (isPlayerOne)
				{
					this.game.duckKey = true;
				}
				else
				{
					this.game.duckKeyB = true;
				}
				this.lastKeys[i][1] = true;
				if (this.lastKeys[i][0])
				{
					if (isPlayerOne)
					{
						this.game.coverKey = false;
					}
					else
					{
						this.game.coverKeyB = false;
					}
					this.lastKeys[i][0] = false;
				}
			}
			else if (this.moveVertical[i] > 0.5)
			{
				// Up only counts as cover when it is strong (above 0.7) or nearly straight
				// (horizontal under 0.5). For example, vertical 0.6 with horizontal 0.6 sets
				// neither flag. Because 0.6 is also outside the dead zone below, any existing duck
				// or cover state is kept.
				if (this.moveVertical[i] > 0.7 || Mathf.Abs(this.moveHorizontal[i]) < 0.5f)
				{
					if (isPlayerOne)
					{
						this.game.coverKey = true;
					}
					else
					{
						this.game.coverKeyB = true;
					}
					this.lastKeys[i][0] = true;
					if (this.lastKeys[i][1])
					{
						if (isPlayerOne)
						{
							this.game.duckKey = false;
						}
						else
						{
							this.game.duckKeyB = false;
						}
						this.lastKeys[i][1] = false;
					}
				}
			}
			// Releases only flags this pad set, tracked via lastKeys, so it does not clear flags
			// set by other input sources. Exactly ±0.5 falls in no branch and changes nothing.
			if (this.moveVertical[i] > -0.5 && this.moveVertical[i] < 0.5)
			{
				if (this.lastKeys[i][1])
				{
					if (isPlayerOne)
					{
						this.game.duckKey = false;
					}
					else
					{
						this.game.duckKeyB = false;
					}
					this.lastKeys[i][1] = false;
				}
				if (this.lastKeys[i][0])
				{
					if (isPlayerOne)
					{
						this.game.coverKey = false;
					}
					else
					{
						this.game.coverKeyB = false;
					}
					this.lastKeys[i][0] = false;
				}
			}
			// Horizontal uses a smaller 0.25 threshold. Each direction clears the opposite one, as
			// with duck and cover.
			if (this.moveHorizontal[i] > 0.25)
			{
				if (isPlayerOne)
				{
					this.game.rightKey = true;
				}
				else
				{
					this.game.rightKeyB = true;
				}
				this.lastKeys[i][3] = true;
				if (this.lastKeys[i][2])
				{
					if (isPlayerOne)
					{
						this.game.leftKey = false;
					}
					else
					{
						this.game.leftKeyB = false;
					}
					this.lastKeys[i][2] = false;
				}
			}
			else if (this.moveHorizontal[i] < -0.25)
			{
				if (isPlayerOne)
				{
					this.game.leftKey = true;
				}
				else
				{
					this.game.leftKeyB = true;
				}
				this.lastKeys[i][2] = true;
				if (this.lastKeys[i][3])
				{
					if (isPlayerOne)
					{
						this.game.rightKey = false;
					}
					else
					{
						this.game.rightKeyB = false;
					}
					this.lastKeys[i][3] = false;
				}
			}
			if (this.moveHorizontal[i] > -0.25 && this.moveHorizontal[i] < 0.25)
			{
				if (this.lastKeys[i][3])
				{
					if (isPlayerOne)
					{
						this.game.rightKey = false;
					}
					else
					{
						this.game.rightKeyB = false;
					}
					this.lastKeys[i][3] = false;
				}
				if (this.lastKeys[i][2])
				{
					if (isPlayerOne)
					{
						this.game.leftKey = false;
					}
					else
					{
						this.game.leftKeyB = false;
					}
					this.lastKeys[i][2] = false;
				}
			}
			// Setting the flag only on the transition means holding the button does not set it
			// again each frame.
			if (this.jump[i])
			{
				if (!this.lastKeys[i][4])
				{
					this.lastKeys[i][4] = true;
					if (isPlayerOne)
					{
						this.game.jumpKey = true;
					}
					else
					{
						this.game.jumpKeyB = true;
					}
				}
			}
			else if (this.lastKeys[i][4])
			{
				this.lastKeys[i][4] = false;
				if (isPlayerOne)
				{
					this.game.jumpKey = false;
				}
				else
				{
					this.game.jumpKeyB = false;
				}
			}
			if (this.fire[i])
			{
				if (!this.lastKeys[i][5])
				{
					this.lastKeys[i][5] = true;
					if (isPlayerOne)
					{
						this.game.shootKey = true;
					}
					else
					{
						this.game.shootKeyB = true;
					}
				}
			}
			else if (this.lastKeys[i][5])
			{
				this.lastKeys[i][5] = false;
				if (isPlayerOne)
				{
					this.game.shootKey = false;
				}
				else
				{
					this.game.shootKeyB = false;
				}
			}
			if (this.fire2[i])
			{
				if (!this.lastKeys[i][6])
				{
					this.lastKeys[i][6] = true;
					if (isPlayerOne)
					{
						this.game.throwKey = true;
					}
					else
					{
						this.game.throwKeyB = true;
					}
				}
			}
			else if (this.lastKeys[i][6])
			{
				this.lastKeys[i][6] = false;
				if (isPlayerOne)
				{
					this.game.throwKey = false;
				}
				else
				{
					this.game.throwKeyB = false;
				}
			}
			if (this.action[i])
			{
				if (!this.lastKeys[i][7])
				{
					this.lastKeys[i][7] = true;
					if (isPlayerOne)
					{
						this.game.actionKey = true;
					}
					else
					{
						this.game.actionKeyB = true;
					}
				}
			}
			else if (this.lastKeys[i][7])
			{
				this.lastKeys[i][7] = false;
				if (isPlayerOne)
				{
					this.game.actionKey = false;
				}
				else
				{
					this.game.actionKeyB = false;
				}
			}
			if (this.dash[i])
			{
				if (!this.lastKeys[i][10])
				{
					this.lastKeys[i][10] = true;
					if (isPlayerOne)
					{
						this.game.dashKey = true;
					}
					else
					{
						this.game.dashKeyB = true;
					}
				}
			}
			else if (this.lastKeys[i][10])
			{
				this.lastKeys[i][10] = false;
				if (isPlayerOne)
				{
					this.game.dashKey = false;
				}
				else
				{
					this.game.dashKeyB = false;
				}
			}
			// Both back and start pause. The lastKeys slot stops a held button from calling
			// PauseGame every frame.
			if (this.back[i])
			{
				if (!this.lastKeys[i][8])
				{
					this.lastKeys[i][8] = true;
					this.game.PauseGame(false);
				}
			}
			else
			{
				this.lastKeys[i][8] = false;
			}
			if (this.start[i])
			{
				if (!this.lastKeys[i][9])
				{
					this.game.PauseGame(false);
					this.lastKeys[i][9] = true;
				}
			}
			else
			{
				this.lastKeys[i][9] = false;
			}
		}
	}

	/// <summary>
	/// Returns the name of the first button released this frame, testing a fixed order that
	/// includes the spare names B8 to B10; it returns "" when none was released. Using GetButtonUp
	/// means a button reports once, on release.
	/// </summary>
	public string DoCheckButtons(bool playerOne = true)
	{
		if (playerOne)
		{
			if (this.GetButtonUp(0, "Jump"))
			{
				return "Jump";
			}
			if (this.GetButtonUp(0, "Fire"))
			{
				return "Fire";
			}
			if (this.GetButtonUp(0, "Action"))
			{
				return "Action";
			}
			if (this.GetButtonUp(0, "Fire2"))
			{
				return "Fire2";
			}
			if (this.GetButtonUp(0, "Dash"))
			{
				return "Dash";
			}
			if (this.GetButtonUp(0, "Start"))
			{
				return "Start";
			}
			if (this.GetButtonUp(0, "Back"))
			{
				return "Back";
			}
			if (this.GetButtonUp(0, "B8"))
			{
				return "B8";
			}
			if (this.GetButtonUp(0, "B9"))
			{
				return "B9";
			}
			if (this.GetButtonUp(0, "B10"))
			{
				return "B10";
			}
		}
		else
		{
			if (this.GetButtonUp(1, "Jump"))
			{
				return "Jump";
			}
			if (this.GetButtonUp(1, "Fire"))
			{
				return "Fire";
			}
			if (this.GetButtonUp(1, "Action"))
			{
				return "Action";
			}
			if (this.GetButtonUp(1, "Fire2"))
			{
				return "Fire2";
			}
			if (this.GetButtonUp(1, "Dash"))
			{
				return "Dash";
			}
			if (this.GetButtonUp(1, "Start"))
			{
				return "Start";
			}
			if (this.GetButtonUp(1, "Back"))
			{
				return "Back";
			}
			if (this.GetButtonUp(1, "B8"))
			{
				return "B8";
			}
			if (this.GetButtonUp(1, "B9"))
			{
				return "B9";
			}
			if (this.GetButtonUp(1, "B10"))
			{
				return "B10";
			}
		}
		return "";
	}

	/// <summary>
	/// Leaves every array unchanged while Rewired is not ready. Otherwise, for each player, it
	/// reads both axes and updates each held flag from its remapped button. Down is tested before
	/// up, so a press and release in the same frame ends false. Only the five gameplay buttons flag
	/// iconography for player i+1; start and back do not.
	/// </summary>
	public void GetInput()
	{
		if (!ReInput.isReady)
		{
			return;
		}
		for (int i = 0; i < 2; i++)
		{
			this.moveHorizontal[i] = this.GetAxis(i, "Move Horizontal");
			this.moveVertical[i] = this.GetAxis(i, "Move Vertical");
			if (this.GetButtonDown(i, (i == 0) ? this.JUMP_p0 : this.JUMP_p1))
			{
				this.jump[i] = true;
				this.SetUsesIconography(i + 1, true);
			}
			if (this.GetButtonUp(i, (i == 0) ? this.JUMP_p0 : this.JUMP_p1))
			{
				this.jump[i] = false;
			}
			if (this.GetButtonDown(i, (i == 0) ? this.FIRE_p0 : this.FIRE_p1))
			{
				this.fire[i] = true;
				this.SetUsesIconography(i + 1, true);
			}
			if (this.GetButtonUp(i, (i == 0) ? this.FIRE_p0 : this.FIRE_p1))
			{
				this.fire[i] = false;
			}
			if (this.GetButtonDown(i, (i == 0) ? this.THROW_p0 : this.THROW_p1))
			{
				// The THROW mapping feeds fire2 and the ACTION mapping feeds action, which
				// GoGameControls turns into throwKey and actionKey.
				this.fire2[i] = true;
				this.SetUsesIconography(i + 1, true);
			}
			if (this.GetButtonUp(i, (i == 0) ? this.THROW_p0 : this.THROW_p1))
			{
				this.fire2[i] = false;
			}
			if (this.GetButtonDown(i, (i == 0) ? this.ACTION_p0 : this.ACTION_p1))
			{
				this.action[i] = true;
				this.SetUsesIconography(i + 1, true);
			}
			if (this.GetButtonUp(i, (i == 0) ? this.ACTION_p0 : this.ACTION_p1))
			{
				this.action[i] = false;
			}
			if (this.GetButtonDown(i, (i == 0) ? this.DASH_p0 : this.DASH_p1))
			{
				this.dash[i] = true;
				this.SetUsesIconography(i + 1, true);
			}
			if (this.GetButtonUp(i, (i == 0) ? this.DASH_p0 : this.DASH_p1))
			{
				this.dash[i] = false;
			}
			if (this.GetButtonDown(i, (i == 0) ? this.START_p0 : this.START_p1))
			{
				this.start[i] = true;
			}
			if (this.GetButtonUp(i, (i == 0) ? this.START_p0 : this.START_p1))
			{
				this.start[i] = false;
			}
			if (this.GetButtonDown(i, (i == 0) ? this.BACK_p0 : this.BACK_p1))
			{
				this.back[i] = true;
			}
			if (this.GetButtonUp(i, (i == 0) ? this.BACK_p0 : this.BACK_p1))
			{
				this.back[i] = false;
			}
		}
	}

	/// <summary>
	/// Logs the event even when args is null, then refreshes the joystick snapshot. Once a game is
	/// set, it switches touch buttons off.
	/// </summary>
	private void OnControllerConnected(ControllerStatusChangedEventArgs args)
	{
		if (args == null)
		{
			Debug.LogError("A controller was connected! with no arguments");
		}
		else
		{
			string name = string.IsNullOrEmpty(args.name) ? "undefined" : args.name;
			int controllerId = args.controllerId;
			Debug.Log("A controller was connected! Name = " + name + " Id = " + controllerId + " Type = " + args.controllerType.ToString());
		}
		this.joysticks = ReInput.controllers.GetJoysticks();
		if (this.game == null)
		{
			return;
		}
		this.game.SetTouchButtons(false);
	}

	/// <summary>
	/// For each player left with no joystick, iconography is switched off and held input cleared,
	/// so no action stays stuck down. GetPlayerHasController is 0-based while ResetPlayer and
	/// SetUsesIconography are 1-based.
	/// </summary>
	private void OnControllerDisconnected(ControllerStatusChangedEventArgs args)
	{
		if (args == null)
		{
			Debug.LogError("A controller was disconnected! with no arguments!");
		}
		else
		{
			string name = string.IsNullOrEmpty(args.name) ? "undefined" : args.name;
			int controllerId = args.controllerId;
			Debug.Log("A controller was disconnected! Name = " + name + " Id = " + controllerId + " Type = " + args.controllerType.ToString());
			if (!this.GetPlayerHasController(0))
			{
				this.SetUsesIconography(1, false);
				this.ResetPlayer(1);
			}
			if (!this.GetPlayerHasController(1))
			{
				this.SetUsesIconography(2, false);
				this.ResetPlayer(2);
			}
		}
		this.joysticks = ReInput.controllers.GetJoysticks();
		// Touch buttons are switched back on only when no joystick at all remains.
		if (!this.HasJoystick() && this.main.game != null)
		{
			this.game.SetTouchButtons(true);
		}
	}

	/// <summary>
	/// Queries Rewired live rather than the cached snapshot. It returns false while Rewired is not
	/// ready or the list is null.
	/// </summary>
	public bool HasJoystick()
	{
		if (!ReInput.isReady)
		{
			return false;
		}
		Joystick[] joysticks = ReInput.controllers.GetJoysticks();
		if (joysticks != null)
		{
			return joysticks.Length != 0;
		}
		return false;
	}

	/// <summary>
	/// 0 selects the first player; any other value selects the second.
	/// </summary>
	public bool GetPlayerHasController(int inPlayer = 0)
	{
		if (inPlayer == 0)
		{
			return this.player0.controllers.joystickCount > 0;
		}
		return this.player1.controllers.joystickCount > 0;
	}

	/// <summary>
	/// Scans the cached snapshot for the first joystick with a button pressed this frame that is
	/// unassigned, or any such joystick when inSteal is set. It then makes that joystick the
	/// requested player's only controller and returns true; it returns false if none qualifies.
	/// </summary>
	public bool SearchForPlayerController(int inPlayer = 0, bool inSteal = false)
	{
		if (this.joysticks == null)
		{
			return false;
		}
		for (int i = 0; i < this.joysticks.Length; i++)
		{
			if (this.joysticks[i].GetAnyButtonDown() && (inSteal || !ReInput.controllers.IsControllerAssigned(this.joysticks[i].type, this.joysticks[i])))
			{
				if (inPlayer == 0)
				{
					// Only the other player's first joystick is compared. If it is this pad, the
					// other player loses all controllers, so one pad never drives both players.
					if (this.player1.controllers.joystickCount > 0 && this.player1.controllers.Joysticks[0] == this.joysticks[i])
					{
						this.player1.controllers.ClearAllControllers();
					}
					this.player0.controllers.ClearAllControllers();
					this.player0.controllers.AddController(this.joysticks[i], true);
					string joystickButtons = GamePad.GetJoystickButtons(this.joysticks[i].name);
					this.main.gfx.ChangeControllerButtonsSprite(joystickButtons);
					// On recognized layouts, Start and Back must map to their fixed names. For
					// example, with START_p0 = "B8" and FIRE_p0 = "Start", ReplaceButton moves
					// fire to "B8", then start is set to "Start", so the two actions swap.
					if (joystickButtons != "ButtonsUnknown")
					{
						if (this.GetAssignedStartButton(true, false) != "Start")
						{
							this.ReplaceButton(true, "Start", this.GetAssignedStartButton(true, false), true);
							this.AssignStartButton(true, "Start", true);
						}
						if (this.GetAssignedBackButton(true, false) != "Back")
						{
							this.ReplaceButton(true, "Back", this.GetAssignedBackButton(true, false), true);
							this.AssignBackButton(true, "Back", true);
						}
					}
				}
				else
				{
					if (this.player0.controllers.joystickCount > 0 && this.player0.controllers.Joysticks[0] == this.joysticks[i])
					{
						this.player0.controllers.ClearAllControllers();
					}
					this.player1.controllers.ClearAllControllers();
					this.player1.controllers.AddController(this.joysticks[i], true);
					if (GamePad.GetJoystickButtons(this.joysticks[i].name) != "ButtonsUnknown")
					{
						if (this.GetAssignedStartButton(false, false) != "Start")
						{
							this.ReplaceButton(false, "Start", this.GetAssignedStartButton(false, false), true);
							this.AssignStartButton(false, "Start", true);
						}
						if (this.GetAssignedBackButton(false, false) != "Back")
						{
							this.ReplaceButton(false, "Back", this.GetAssignedBackButton(false, false), true);
							this.AssignBackButton(false, "Back", true);
						}
					}
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true exactly when the snapshot exists and is non-empty; the loop body returns on its
	/// first element.
	/// </summary>
	public bool AvailableController()
	{
		if (this.joysticks == null)
		{
			return false;
		}
		for (int i = 0; i < this.joysticks.Length; i++)
		{
			return true;
		}
		return false;
	}

	public void ClearAssignedControllers()
	{
		this.player0.controllers.ClearAllControllers();
		this.player1.controllers.ClearAllControllers();
	}

	/// <summary>
	/// Clearing the second player also resets that player's Game keys, when a game is set; clearing
	/// the first player does not.
	/// </summary>
	public void ClearAssignedController(int inPlayer = 0)
	{
		if (inPlayer == 0)
		{
			this.player0.controllers.ClearAllControllers();
			return;
		}
		if (this.game != null)
		{
			this.game.ResetPlayerKeys(2);
		}
		this.player1.controllers.ClearAllControllers();
	}

	/// <summary>
	/// inPlayer 0 vibrates both players, 1 the first and 2 the second. Strength is scaled by the
	/// player's rumble setting and capped at 1, so 0.8 × 2.0 = 1.6 becomes 1. Both motors, 0 and 1,
	/// get the same value. This needs SetGame to have been called.
	/// </summary>
	public void Vibrate(int inPlayer = 1, float inStrength = 1f, float inDuration = 0.01f)
	{
		if (inPlayer == 1 || inPlayer == 0)
		{
			if (this.rumble1 && this.game.playerOnA)
			{
				this.player0.SetVibration(0, Mathf.Min(inStrength * this.rumble1Strength, 1f), inDuration, false);
				this.player0.SetVibration(1, Mathf.Min(inStrength * this.rumble1Strength, 1f), inDuration, false);
			}
		}
		if (inPlayer == 2 || inPlayer == 0)
		{
			// Returning here skips only the second player; the first player's vibration has
			// already been sent.
			if (!this.rumble2)
			{
				return;
			}
			if (this.game.playerOnB)
			{
				this.player1.SetVibration(0, Mathf.Min(inStrength * this.rumble2Strength, 1f), inDuration, false);
				this.player1.SetVibration(1, Mathf.Min(inStrength * this.rumble2Strength, 1f), inDuration, false);
			}
		}
	}

	/// <summary>
	/// These wrappers use 0-based players: 0 selects the first Rewired player, and any other value
	/// selects the second.
	/// </summary>
	public bool GetAnyButton(int inPlayer = 0)
	{
		if (inPlayer == 0)
		{
			return this.player0.GetAnyButton();
		}
		return this.player1.GetAnyButton();
	}

	public bool GetButton(int inPlayer = 0, string inButton = "")
	{
		if (inPlayer == 0)
		{
			return this.player0.GetButton(inButton);
		}
		return this.player1.GetButton(inButton);
	}

	public bool GetButtonUp(int inPlayer = 0, string inButton = "")
	{
		if (inPlayer == 0)
		{
			return this.player0.GetButtonUp(inButton);
		}
		return this.player1.GetButtonUp(inButton);
	}

	public bool GetButtonDown(int inPlayer = 0, string inButton = "")
	{
		if (inPlayer == 0)
		{
			return this.player0.GetButtonDown(inButton);
		}
		return this.player1.GetButtonDown(inButton);
	}

	public float GetAxis(int inPlayer = 0, string inButton = "")
	{
		if (inPlayer == 0)
		{
			return this.player0.GetAxis(inButton);
		}
		return this.player1.GetAxis(inButton);
	}

	public void PrintAssignedJoystick(RenderInfo ri)
	{
	}

	public void PrintJoysticks(RenderInfo ri)
	{
	}

	private Main main;

	private Game game;

	private Rewired.Player player0;

	private Rewired.Player player1;

	private Joystick[] joysticks;

	/// <summary>
	/// Belongs to the first player (1-based 1); p1_ belongs to the second.
	/// </summary>
	public bool p0_gamepadIconography;

	public bool p1_gamepadIconography;

	/// <summary>
	/// The id constants index each player's lastKeys array and must stay within its 11 slots.
	/// </summary>
	private const int idUp = 0;

	private const int idDown = 1;

	private const int idLeft = 2;

	private const int idRight = 3;

	private const int idJump = 4;

	private const int idFire1 = 5;

	private const int idFire2 = 6;

	private const int idAction = 7;

	private const int idBack = 8;

	private const int idStart = 9;

	private const int idDash = 10;

	/// <summary>
	/// Rewired action names. ACTION is "Fire2" and THROW is "Action", so these constants differ
	/// from the Game flag names.
	/// </summary>
	public const string START = "Start";

	public const string BACK = "Back";

	public const string FIRE = "Fire";

	public const string ACTION = "Fire2";

	public const string JUMP = "Jump";

	public const string THROW = "Action";

	public const string DASH = "Dash";

	public const string BUTTON8 = "B8";

	public const string BUTTON9 = "B9";

	public const string BUTTON10 = "B10";

	public const string MOVEX = "Move Horizontal";

	public const string MOVEY = "Move Vertical";

	public bool rumble1 = true;

	public bool rumble2 = true;

	/// <summary>
	/// A multiplier where 1.0 means 100%, kept between 0 and 2 by ChangeRumble.
	/// </summary>
	public float rumble1Strength = 1f;

	public float rumble2Strength = 1f;

	/// <summary>
	/// Per-player state indexed 0/1, written by GetInput and read by the Do* methods and the
	/// control passes.
	/// </summary>
	private float[] moveHorizontal = new float[2];

	private float[] moveVertical = new float[2];

	private bool[] jump = new bool[2];

	private bool[] fire = new bool[2];

	private bool[] fire2 = new bool[2];

	private bool[] action = new bool[2];

	private bool[] dash = new bool[2];

	private bool[] start = new bool[2];

	private bool[] back = new bool[2];

	/// <summary>
	/// Holds the previous frame's state for each player, one slot per id constant, so flags change
	/// only on transitions.
	/// </summary>
	private bool[][] lastKeys = new bool[][]
	{
		new bool[11],
		new bool[11]
	};

	/// <summary>
	/// Current action names per player, loaded from code defaults and changed by the Assign
	/// methods. The dash default "B9" differs from the DASH constant.
	/// </summary>
	private string FIRE_p0 = "Fire";

	private string ACTION_p0 = "Fire2";

	private string JUMP_p0 = "Jump";

	private string THROW_p0 = "Action";

	private string DASH_p0 = "B9";

	private string START_p0 = "Start";

	private string BACK_p0 = "Back";

	private string FIRE_p1 = "Fire";

	private string ACTION_p1 = "Fire2";

	private string JUMP_p1 = "Jump";

	private string THROW_p1 = "Action";

	private string DASH_p1 = "B9";

	private string START_p1 = "Start";

	private string BACK_p1 = "Back";

	/// <summary>
	/// Keyboard defaults, which the constructor overrides from saved preferences.
	/// </summary>
	public KeyCode UpKey_p0 = KeyCode.UpArrow;

	public KeyCode DownKey_p0 = KeyCode.DownArrow;

	public KeyCode LeftKey_p0 = KeyCode.LeftArrow;

	public KeyCode RightKey_p0 = KeyCode.RightArrow;

	public KeyCode JumpKey_p0 = KeyCode.V;

	public KeyCode ShootKey_p0 = KeyCode.C;

	public KeyCode ThrowKey_p0 = KeyCode.Z;

	public KeyCode ActionKey_p0 = KeyCode.X;

	public KeyCode DashKey_p0 = KeyCode.B;

	public KeyCode UpKey_p1 = KeyCode.I;

	public KeyCode DownKey_p1 = KeyCode.K;

	public KeyCode LeftKey_p1 = KeyCode.J;

	public KeyCode RightKey_p1 = KeyCode.L;

	public KeyCode JumpKey_p1 = KeyCode.R;

	public KeyCode ShootKey_p1 = KeyCode.E;

	public KeyCode ThrowKey_p1 = KeyCode.Q;

	public KeyCode ActionKey_p1 = KeyCode.W;

	public KeyCode DashKey_p1 = KeyCode.F;
}
