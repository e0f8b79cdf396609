/*
 * Shows and edits one player's nine keyboard bindings, with a set-to-default row and a back row
 * below them. Init reads the current keys from main.gamepad into arrays indexed by row: actions
 * holds the row labels, buttonStrings the key names, and buttonSprites and buttonObjects the
 * images of those names. Choosing a binding row pushes a SelectKeyMenu that is given this page.
 * AssignKey then stores a key in the gamepad field and in the preferences under the matching name,
 * after clearing that key from every slot of both players. Up, down, left and right are overridden
 * to move across a two-column grid whose ninth row sits alone on the right.
 */
using System;
using Rewired;
using UnityEngine;

public class HotkeysMenu : MenuPage
{
	/// <summary>
	/// inPlayer is 1 or 2. Any value other than 1 takes the _p1 bindings in most branches, but the
	/// mouse filter and the controller reset test for 2 exactly. inStartSelectedNr is the row
	/// selected once Init runs.
	/// </summary>
	public HotkeysMenu(int inPlayer, int inStartSelectedNr = 0)
	{
		this.player = inPlayer;
		this.startSelectedNumber = inStartSelectedNr;
	}

	public override void Init(Main inMain)
	{
		this.menuId = "HotkeysMenu";
		this.headlineString = inMain.gameText.GetString("keyboardSettings");
		this.subheading = new string[]
		{
			"player " + this.player + " " + inMain.gameText.GetString("keyboard")
		};
		this.outlineEnabled = true;
		this.menuWidth = 2;
		this.menuSeperationWidth = 140;
		this.menuSubSeperation = 9;
		this.menuSelectionSeperation = 0;
		this.menuMinWidth = 302;
		this.menuMinHeight = 208;
		this.subheadingVer = 2;
		// Rows 0 to 8 start blank and are filled with their labels by SetKey below. The count of
		// 11 fixes the default row at Length - 2 = 9 and the back row at Length - 1 = 10.
		this.actions = new string[]
		{
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			inMain.gameText.GetString("setToDefault"),
			inMain.gameText.GetString("back")
		};
		base.Init(inMain);
		// These arrays are created after base.Init, so base.Init builds blank sprites for rows 0
		// to 8 and SetKey's UpdateSelection replaces them. buttonSprites holds two images per row:
		// normal at 2i and highlighted at 2i+1.
		this.buttonStrings = new string[9];
		this.buttonSprites = new Sprite[18];
		this.buttonObjects = new SpriteObject[9];
		for (int i = 0; i < this.buttonObjects.Length; i++)
		{
			// Rows are placed two to a line, 18 apart, because i / 2 is integer division. Rows 0
			// and 1 sit at y -2, rows 2 and 3 at 16, and row 8 alone at 70; UpdateSelection sets
			// each row's x.
			this.selectionObjects[i].SetPos(0f, (float)(-2 + i / 2 * 18));
			this.buttonObjects[i] = new SpriteObject(this.main, "MenuButton" + i, null, 0, -2 + i / 2 * 18, this.content.transform, "Menu", 40 + this.orderOffset, 1f, 1f, true);
		}
		// Row order is left, shoot, right, throw, cover, action, duck, jump, dash, and it must
		// match the index switches in AssignKey, RemoveKeycode and SetKey.
		if (this.player == 1)
		{
			this.SetKey(0, inMain.gamepad.LeftKey_p0);
			this.SetKey(1, inMain.gamepad.ShootKey_p0);
			this.SetKey(2, inMain.gamepad.RightKey_p0);
			this.SetKey(3, inMain.gamepad.ThrowKey_p0);
			this.SetKey(4, inMain.gamepad.UpKey_p0);
			this.SetKey(5, inMain.gamepad.ActionKey_p0);
			this.SetKey(6, inMain.gamepad.DownKey_p0);
			this.SetKey(7, inMain.gamepad.JumpKey_p0);
			this.SetKey(8, inMain.gamepad.DashKey_p0);
		}
		else
		{
			this.SetKey(0, inMain.gamepad.LeftKey_p1);
			this.SetKey(1, inMain.gamepad.ShootKey_p1);
			this.SetKey(2, inMain.gamepad.RightKey_p1);
			this.SetKey(3, inMain.gamepad.ThrowKey_p1);
			this.SetKey(4, inMain.gamepad.UpKey_p1);
			this.SetKey(5, inMain.gamepad.ActionKey_p1);
			this.SetKey(6, inMain.gamepad.DownKey_p1);
			this.SetKey(7, inMain.gamepad.JumpKey_p1);
			this.SetKey(8, inMain.gamepad.DashKey_p1);
		}
		this.selection = this.startSelectedNumber;
		// The default and back rows are centred by half the width of their normal sprite, at y 91
		// and 111, below the grid.
		this.selectionObjects[this.actions.Length - 2].SetPos(-this.selectionSprites[(this.actions.Length - 2) * 2].bounds.size.x / 2f, 91f);
		this.selectionObjects[this.actions.Length - 1].SetPos(-this.selectionSprites[(this.actions.Length - 1) * 2].bounds.size.x / 2f, 111f);
		if (this.player == 2)
		{
			this.controller = 0;
		}
		this.UpdateList();
	}

	/// <summary>
	/// Only button 0 acts. The default row rebinds every slot, the back row leaves, and any binding
	/// row opens SelectKeyMenu labelled with that row's action.
	/// </summary>
	public override bool ClickStart(int inPayer, int button)
	{
		if (this.InputDenied(inPayer) || button != 0)
		{
			return false;
		}
		if (this.selection == this.actions.Length - 2)
		{
			// Defaults go through AssignKey, so its filters and duplicate clearing apply. For
			// example, resetting player 2 unbinds any of J, E, L, Q, I, W, K, R or F that player 1
			// held.
			if (this.player == 1)
			{
				this.AssignKey(KeyCode.LeftArrow, 0);
				this.AssignKey(KeyCode.C, 1);
				this.AssignKey(KeyCode.RightArrow, 2);
				this.AssignKey(KeyCode.Z, 3);
				this.AssignKey(KeyCode.UpArrow, 4);
				this.AssignKey(KeyCode.X, 5);
				this.AssignKey(KeyCode.DownArrow, 6);
				this.AssignKey(KeyCode.V, 7);
				this.AssignKey(KeyCode.B, 8);
			}
			else
			{
				this.AssignKey(KeyCode.J, 0);
				this.AssignKey(KeyCode.E, 1);
				this.AssignKey(KeyCode.L, 2);
				this.AssignKey(KeyCode.Q, 3);
				this.AssignKey(KeyCode.I, 4);
				this.AssignKey(KeyCode.W, 5);
				this.AssignKey(KeyCode.K, 6);
				this.AssignKey(KeyCode.R, 7);
				this.AssignKey(KeyCode.F, 8);
			}
			// mainMenu is read before Resume leaves this page. A fresh HotkeysMenu is then pushed
			// with the current selection, so every row is rebuilt from the new bindings and the
			// cursor stays on the default row.
			MainMenu mainMenu = this.mainMenu;
			this.Resume();
			mainMenu.AddSubMenu(new HotkeysMenu(this.player, this.selection), true);
			return true;
		}
		if (this.selection == this.actions.Length - 1)
		{
			this.Resume();
			return true;
		}
		// The skull is hidden while the key prompt is open.
		if (this.mainMenu.selectorSkull != null)
		{
			this.mainMenu.selectorSkull.SetActive(false);
		}
		this.mainMenu.AddSubMenu(new SelectKeyMenu(this, this.actions[this.selection]), true);
		return true;
	}

	public override bool ClickBack(int inPayer)
	{
		if (this.InputDenied(inPayer))
		{
			return false;
		}
		this.Resume();
		return true;
	}

	/// <summary>
	/// Binds the key to the currently selected row.
	/// </summary>
	public void AssignKey(KeyCode inKey)
	{
		this.AssignKey(inKey, this.selection);
	}

	/// <summary>
	/// A refused key is ignored without notice. Otherwise the key lands on slot inIndex, is saved
	/// under its KeyCode name (KeyCode.C is saved as "C"), and the row is redrawn. inIndex must be
	/// 0 to 8, the range that SetKey's arrays hold.
	/// </summary>
	public void AssignKey(KeyCode inKey, int inIndex)
	{
		// Each arrow key is accepted only on its own direction row: LeftArrow on 0, RightArrow on
		// 2, UpArrow on 4 and DownArrow on 6.
		if (inKey == KeyCode.LeftArrow && inIndex != 0)
		{
			return;
		}
		if (inKey == KeyCode.RightArrow && inIndex != 2)
		{
			return;
		}
		if (inKey == KeyCode.UpArrow && inIndex != 4)
		{
			return;
		}
		if (inKey == KeyCode.DownArrow && inIndex != 6)
		{
			return;
		}
		// Escape, Backspace and Return can never be bound here.
		if (inKey == KeyCode.Escape || inKey == KeyCode.Backspace || inKey == KeyCode.Return)
		{
			return;
		}
		// Rejects JoystickButton0 to JoystickButton19 by building each KeyCode name and parsing
		// it.
		for (int i = 0; i < 20; i++)
		{
			if (inKey == (KeyCode)Enum.Parse(typeof(KeyCode), "JoystickButton" + i))
			{
				return;
			}
		}
		// Mouse0 to Mouse6 are rejected only for player 2; player 1 may bind mouse buttons.
		if (this.player == 2)
		{
			for (int j = 0; j < 7; j++)
			{
				if (inKey == (KeyCode)Enum.Parse(typeof(KeyCode), "Mouse" + j))
				{
					return;
				}
			}
		}
		// Clearing before storing keeps each key on at most one slot across both players. If the
		// clearing ran after the store, it would wipe the new binding too.
		this.RemoveKeycode(inKey);
		if (this.player == 1)
		{
			switch (inIndex)
			{
			case 0:
				this.main.gamepad.LeftKey_p0 = inKey;
				this.preferences.SetString("LeftKey_p0", inKey.ToString());
				break;
			case 1:
				this.main.gamepad.ShootKey_p0 = inKey;
				this.preferences.SetString("ShootKey_p0", inKey.ToString());
				break;
			case 2:
				this.main.gamepad.RightKey_p0 = inKey;
				this.preferences.SetString("RightKey_p0", inKey.ToString());
				break;
			case 3:
				this.main.gamepad.ThrowKey_p0 = inKey;
				this.preferences.SetString("ThrowKey_p0", inKey.ToString());
				break;
			case 4:
				this.main.gamepad.UpKey_p0 = inKey;
				this.preferences.SetString("UpKey_p0", inKey.ToString());
				break;
			case 5:
				this.main.gamepad.ActionKey_p0 = inKey;
				this.preferences.SetString("ActionKey_p0", inKey.ToString());
				break;
			case 6:
				this.main.gamepad.DownKey_p0 = inKey;
				this.preferences.SetString("DownKey_p0", inKey.ToString());
				break;
			case 7:
				this.main.gamepad.JumpKey_p0 = inKey;
				this.preferences.SetString("JumpKey_p0", inKey.ToString());
				break;
			case 8:
				this.main.gamepad.DashKey_p0 = inKey;
				this.preferences.SetString("DashKey_p0", inKey.ToString());
				break;
			}
		}
		else
		{
			switch (inIndex)
			{
			case 0:
				this.main.gamepad.LeftKey_p1 = inKey;
				this.preferences.SetString("LeftKey_p1", inKey.ToString());
				break;
			case 1:
				this.main.gamepad.ShootKey_p1 = inKey;
				this.preferences.SetString("ShootKey_p1", inKey.ToString());
				break;
			case 2:
				this.main.gamepad.RightKey_p1 = inKey;
				this.preferences.SetString("RightKey_p1", inKey.ToString());
				break;
			case 3:
				this.main.gamepad.ThrowKey_p1 = inKey;
				this.preferences.SetString("ThrowKey_p1", inKey.ToString());
				break;
			case 4:
				this.main.gamepad.UpKey_p1 = inKey;
				this.preferences.SetString("UpKey_p1", inKey.ToString());
				break;
			case 5:
				this.main.gamepad.ActionKey_p1 = inKey;
				this.preferences.SetString("ActionKey_p1", inKey.ToString());
				break;
			case 6:
				this.main.gamepad.DownKey_p1 = inKey;
				this.preferences.SetString("DownKey_p1", inKey.ToString());
				break;
			case 7:
				this.main.gamepad.JumpKey_p1 = inKey;
				this.preferences.SetString("JumpKey_p1", inKey.ToString());
				break;
			case 8:
				this.main.gamepad.DashKey_p1 = inKey;
				this.preferences.SetString("DashKey_p1", inKey.ToString());
				break;
			}
		}
		// The row's label and key images are refreshed, then the highlight. Setting changed makes
		// Kill regenerate signs when the page closes.
		this.SetKey(inIndex, inKey);
		this.UpdateList();
		this.changed = true;
	}

	/// <summary>
	/// Sets every slot of either player that holds inKey to KeyCode.None and saves "None" for it.
	/// Several slots may match.
	/// </summary>
	public void RemoveKeycode(KeyCode inKey)
	{
		if (this.main.gamepad.LeftKey_p0 == inKey)
		{
			this.main.gamepad.LeftKey_p0 = KeyCode.None;
			this.preferences.SetString("LeftKey_p0", KeyCode.None.ToString());
			// The SetKey index here updates this page's row only when the cleared slot belongs to
			// this page's player.
			if (this.player == 1) this.SetKey(0, KeyCode.None);
		}
		if (this.main.gamepad.ShootKey_p0 == inKey)
		{
			this.main.gamepad.ShootKey_p0 = KeyCode.None;
			this.preferences.SetString("ShootKey_p0", KeyCode.None.ToString());
			if (this.player == 1) this.SetKey(1, KeyCode.None);
		}
		if (this.main.gamepad.RightKey_p0 == inKey)
		{
			this.main.gamepad.RightKey_p0 = KeyCode.None;
			this.preferences.SetString("RightKey_p0", KeyCode.None.ToString());
			if (this.player == 1) this.SetKey(2, KeyCode.None);
		}
		if (this.main.gamepad.ThrowKey_p0 == inKey)
		{
			this.main.gamepad.ThrowKey_p0 = KeyCode.None;
			this.preferences.SetString("ThrowKey_p0", KeyCode.None.ToString());
			if (this.player == 1) this.SetKey(3, KeyCode.None);
		}
		if (this.main.gamepad.UpKey_p0 == inKey)
		{
			this.main.gamepad.UpKey_p0 = KeyCode.None;
			this.preferences.SetString("UpKey_p0", KeyCode.None.ToString());
			if (this.player == 1) this.SetKey(4, KeyCode.None);
		}
		if (this.main.gamepad.ActionKey_p0 == inKey)
		{
			this.main.gamepad.ActionKey_p0 = KeyCode.None;
			this.preferences.SetString("ActionKey_p0", KeyCode.None.ToString());
			if (this.player == 1) this.SetKey(5, KeyCode.None);
		}
		if (this.main.gamepad.DownKey_p0 == inKey)
		{
			this.main.gamepad.DownKey_p0 = KeyCode.None;
			this.preferences.SetString("DownKey_p0", KeyCode.None.ToString());
			if (this.player == 1) this.SetKey(6, KeyCode.None);
		}
		if (this.main.gamepad.JumpKey_p0 == inKey)
		{
			this.main.gamepad.JumpKey_p0 = KeyCode.None;
			this.preferences.SetString("JumpKey_p0", KeyCode.None.ToString());
			if (this.player == 1) this.SetKey(7, KeyCode.None);
		}
		if (this.main.gamepad.DashKey_p0 == inKey)
		{
			this.main.gamepad.DashKey_p0 = KeyCode.None;
			this.preferences.SetString("DashKey_p0", KeyCode.None.ToString());
			if (this.player == 1) this.SetKey(8, KeyCode.None);
		}
		if (this.main.gamepad.LeftKey_p1 == inKey)
		{
			this.main.gamepad.LeftKey_p1 = KeyCode.None;
			this.preferences.SetString("LeftKey_p1", KeyCode.None.ToString());
			if (this.player == 2) this.SetKey(0, KeyCode.None);
		}
		if (this.main.gamepad.ShootKey_p1 == inKey)
		{
			this.main.gamepad.ShootKey_p1 = KeyCode.None;
			this.preferences.SetString("ShootKey_p1", KeyCode.None.ToString());
			if (this.player == 2) this.SetKey(1, KeyCode.None);
		}
		if (this.main.gamepad.RightKey_p1 == inKey)
		{
			this.main.gamepad.RightKey_p1 = KeyCode.None;
			this.preferences.SetString("RightKey_p1", KeyCode.None.ToString());
			if (this.player == 2) this.SetKey(2, KeyCode.None);
		}
		if (this.main.gamepad.ThrowKey_p1 == inKey)
		{
			this.main.gamepad.ThrowKey_p1 = KeyCode.None;
			this.preferences.SetString("ThrowKey_p1", KeyCode.None.ToString());
			if (this.player == 2) this.SetKey(3, KeyCode.None);
		}
		if (this.main.gamepad.UpKey_p1 == inKey)
		{
			this.main.gamepad.UpKey_p1 = KeyCode.None;
			this.preferences.SetString("UpKey_p1", KeyCode.None.ToString());
			if (this.player == 2) this.SetKey(4, KeyCode.None);
		}
		if (this.main.gamepad.ActionKey_p1 == inKey)
		{
			this.main.gamepad.ActionKey_p1 = KeyCode.None;
			this.preferences.SetString("ActionKey_p1", KeyCode.None.ToString());
			if (this.player == 2) this.SetKey(5, KeyCode.None);
		}
		if (this.main.gamepad.DownKey_p1 == inKey)
		{
			this.main.gamepad.DownKey_p1 = KeyCode.None;
			this.preferences.SetString("DownKey_p1", KeyCode.None.ToString());
			if (this.player == 2) this.SetKey(6, KeyCode.None);
		}
		if (this.main.gamepad.JumpKey_p1 == inKey)
		{
			this.main.gamepad.JumpKey_p1 = KeyCode.None;
			this.preferences.SetString("JumpKey_p1", KeyCode.None.ToString());
			if (this.player == 2) this.SetKey(7, KeyCode.None);
		}
		if (this.main.gamepad.DashKey_p1 == inKey)
		{
			this.main.gamepad.DashKey_p1 = KeyCode.None;
			this.preferences.SetString("DashKey_p1", KeyCode.None.ToString());
			if (this.player == 2) this.SetKey(8, KeyCode.None);
		}
	}

	/// <summary>
	/// Sets the row's localized label and its key's display name from mainMenu.KeyCodeToString,
	/// then rebuilds both sprites through UpdateSelection. number must be 0 to 8.
	/// </summary>
	public void SetKey(int number, KeyCode inKey)
	{
		switch (number)
		{
		case 0:
			this.actions[number] = this.main.gameText.GetString("left");
			break;
		case 1:
			this.actions[number] = this.main.gameText.GetString("shoot");
			break;
		case 2:
			this.actions[number] = this.main.gameText.GetString("right");
			break;
		case 3:
			this.actions[number] = this.main.gameText.GetString("throw");
			break;
		case 4:
			this.actions[number] = this.main.gameText.GetString("cover");
			break;
		case 5:
			this.actions[number] = this.main.gameText.GetString("action");
			break;
		case 6:
			this.actions[number] = this.main.gameText.GetString("duck");
			break;
		case 7:
			this.actions[number] = this.main.gameText.GetString("jump");
			break;
		case 8:
			this.actions[number] = this.main.gameText.GetString("dash");
			break;
		}
		this.buttonStrings[number] = this.mainMenu.KeyCodeToString(inKey);
		this.UpdateSelection(number);
	}

	/// <summary>
	/// For each key image, picks the highlighted sprite (2i+1) when its row is selected and the
	/// normal one (2i) otherwise. buttonObjects is null before Init creates it and after Kill, so
	/// this part is skipped then.
	/// </summary>
	public override void UpdateList()
	{
		base.UpdateList();
		if (this.buttonObjects == null)
		{
			return;
		}
		for (int i = 0; i < this.buttonObjects.Length; i++)
		{
			this.buttonObjects[i].SetSprite(this.buttonSprites[i * 2 + ((this.selection != i) ? 0 : 1)]);
		}
		// The skull is placed only on binding rows, 8 units left of the key text and 3 above the
		// row.
		if (this.selection < this.buttonObjects.Length)
		{
			this.mainMenu.SetSkullPosition((int)this.buttonObjects[this.selection].x - 8, (int)this.selectionObjects[this.selection].y - 3, this.content.transform);
		}
	}

	/// <summary>
	/// Rows 0 to 8 each get two text sprites for the label and two for the key: style 0 is normal
	/// and style 1 highlighted. Even rows form the left column; odd rows and row 8 form the right.
	/// Labels start at x -76 or 53, and key text ends 8 units before them, at -84 or 45, by
	/// shifting left by its own width. For example, a key name 20 wide on row 3 starts at 45 - 20 =
	/// 25.
	/// </summary>
	protected override void UpdateSelection(int inIndex)
	{
		if (inIndex < 9)
		{
			int[] smallTextSize = this.gfx.GetSmallTextSize(this.actions[inIndex], 0, true);
			this.selectionSprites[inIndex * 2] = this.gfx.GetSmallTextSprite(this.actions[inIndex], 0, smallTextSize, true);
			this.selectionSprites[inIndex * 2 + 1] = this.gfx.GetSmallTextSprite(this.actions[inIndex], 1, smallTextSize, true);
			this.selectionObjects[inIndex].SetPosX((float)((inIndex % 2 != 0 || inIndex == 8) ? 53 : -76));
			smallTextSize = this.gfx.GetSmallTextSize(this.buttonStrings[inIndex], 0, true);
			this.buttonSprites[inIndex * 2] = this.gfx.GetSmallTextSprite(this.buttonStrings[inIndex], 0, smallTextSize, true);
			this.buttonSprites[inIndex * 2 + 1] = this.gfx.GetSmallTextSprite(this.buttonStrings[inIndex], 1, smallTextSize, true);
			this.buttonObjects[inIndex].SetPosX((float)((inIndex % 2 != 0 || inIndex == 8) ? 45 : -84) - (float)smallTextSize[0]);
		}
		else
		{
			base.UpdateSelection(inIndex);
		}
	}

	public override void SetVisible(bool inVisible)
	{
		base.SetVisible(inVisible);
		if (this.buttonObjects != null)
		{
			for (int i = 0; i < this.buttonObjects.Length; i++)
			{
				this.buttonObjects[i].SetVisible(inVisible);
			}
		}
	}

	/// <summary>
	/// Moves within the two-column grid, playing the select sound on each accepted move. Rows 0 and
	/// 8 step by -1, so 8 goes to 7, the row above it on the right. Row 9 goes to 6 when the left
	/// column was last used; rows 9 and 10 otherwise go to 8 and 9. base.ClickUp handles the other
	/// rows.
	/// </summary>
	public override bool ClickUp(int player)
	{
		if (this.InputDenied(player))
		{
			return false;
		}
		if (this.selection == 0 && base.MoveSelection(-1))
		{
			this.snd.PlayMenuSound(this.mainMenu.selectSound, 1f);
			return true;
		}
		if (this.selection == 8 && base.MoveSelection(-1))
		{
			this.snd.PlayMenuSound(this.mainMenu.selectSound, 1f);
			return true;
		}
		if (this.selection == 9 && this.leftSide && base.MoveSelection(-3))
		{
			this.snd.PlayMenuSound(this.mainMenu.selectSound, 1f);
			return true;
		}
		if (this.selection >= 9 && base.MoveSelection(-1))
		{
			this.snd.PlayMenuSound(this.mainMenu.selectSound, 1f);
			return true;
		}
		return base.ClickUp(player);
	}

	/// <summary>
	/// From the back row the step is 1 when the left column was last used and 2 otherwise, and
	/// MoveSelection decides where a step past the end lands. Row 6, at the bottom of the left
	/// column, jumps 3 to the default row. Rows 7 to 9 step by one, and base.ClickDown handles rows
	/// 0 to 5.
	/// </summary>
	public override bool ClickDown(int player)
	{
		if (this.InputDenied(player))
		{
			return false;
		}
		if (this.selection == this.actions.Length - 1)
		{
			if (base.MoveSelection((!this.leftSide) ? 2 : 1))
			{
				this.snd.PlayMenuSound(this.mainMenu.selectSound, 1f);
				return true;
			}
		}
		if (this.selection == 6 && base.MoveSelection(3))
		{
			this.snd.PlayMenuSound(this.mainMenu.selectSound, 1f);
			return true;
		}
		if (this.selection >= 7 && base.MoveSelection(1))
		{
			this.snd.PlayMenuSound(this.mainMenu.selectSound, 1f);
			return true;
		}
		return base.ClickDown(player);
	}

	/// <summary>
	/// leftSide records the last horizontal press even when nothing moves. Only rows 0 to 7 switch
	/// columns, so row 8 and the two bottom rows return false.
	/// </summary>
	public override bool ClickLeft(int player)
	{
		this.leftSide = true;
		return this.selection < 8 && base.ClickLeft(player);
	}

	public override bool ClickRight(int player)
	{
		this.leftSide = false;
		return this.selection < 8 && base.ClickRight(player);
	}

	/// <summary>
	/// Signs are regenerated once on close, and only if some key was assigned. The key objects are
	/// then killed and the arrays dropped before the base page is killed.
	/// </summary>
	public override void Kill()
	{
		if (this.changed)
		{
			this.gfx.ReGenerateSigns();
		}
		this.buttonStrings = null;
		this.buttonSprites = null;
		if (this.buttonObjects != null)
		{
			for (int i = 0; i < this.buttonObjects.Length; i++)
			{
				this.buttonObjects[i].Kill();
			}
			this.buttonObjects = null;
		}
		base.Kill();
	}

	/// <summary>
	/// Set by every AssignKey call that gets past the filters.
	/// </summary>
	private bool changed;

	private int player;

	private int startSelectedNumber;

	/// <summary>
	/// Starts on the left and is read by ClickUp and ClickDown for the rows below the grid.
	/// </summary>
	private bool leftSide = true;

	protected string[] buttonStrings;

	protected Sprite[] buttonSprites;

	protected SpriteObject[] buttonObjects;
}
