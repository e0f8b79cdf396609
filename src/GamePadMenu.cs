/*
 * Builds and runs one player's gamepad settings page. The page shows a two-column grid of action
 * rows, each with a text label and a separately drawn button glyph, followed by one column holding
 * rumble, reset to defaults, assign gamepad and back. Init fills menuEntries before calling
 * base.Init, and only after that positions selectionObjects and creates the glyph objects. Picking
 * an action row opens SelectButtonMenu with this page, and AssignButton writes the binding to
 * main.gamepad and redraws the affected rows. Any binding change or reset sets changed, which
 * makes Kill ask Gfx to regenerate signs.
 */
using UnityEngine;

public class GamePadMenu : MenuPage
{
	/// <summary>
	/// Set by a reset to defaults or by AssignButton; Kill checks it to decide whether signs are
	/// regenerated.
	/// </summary>
	private bool changed;

	private int player;

	private int startSelectedNumber;

	protected string[] buttonStrings;

	protected Sprite[] buttonSprites;

	protected SpriteObject[] buttonObjects;

	/// <summary>
	/// Column last chosen with left or right; ClickUp and ClickDown use it to pick the target row
	/// when moving between the grid and the lower list.
	/// </summary>
	private bool leftSide = true;

	private bool additionalButtons;

	private int buttonCount;

	/// <summary>
	/// Controller button style captured at Init; Update compares it with the current style every
	/// frame.
	/// </summary>
	private string buttonsVersion;

	private string rumbleTerminology = "vibration";

	public GamePadMenu(int inPlayer, int inStartSelectedNr = 0)
	{
		player = inPlayer;
		startSelectedNumber = inStartSelectedNr;
	}

	public override void Init(Main inMain)
	{
		menuId = "GamePadMenu";
		headlineString = inMain.gameText.GetString("gamepadSettings");
		subheading = new string[1] { inMain.gameText.GetString("player") + " " + player + " " + inMain.gameText.GetString("gamepad") };
		outlineEnabled = true;
		menuWidth = 2;
		menuSeperationWidth = 140;
		menuSubSeperation = 9;
		menuSelectionSeperation = 0;
		menuMinWidth = 302;
		menuMinHeight = 191;
		subheadingVer = 2;
		// Start and back rows are added only when gfx reports "ButtonsUnknown". With 7 rows, (7 -
		// 5) / 2 * 18 adds 18 pixels of height; with 5 rows it adds none.
		additionalButtons = inMain.gfx.controllerButtonsVersion == "ButtonsUnknown";
		buttonCount = (additionalButtons ? 7 : 5);
		menuMinHeight += (buttonCount - 5) / 2 * 18;
		// Indices 0 to buttonCount - 1 are action rows; the last four are rumble, defaults, assign
		// gamepad and back, and every handler finds them by offset from Length.
		menuEntries = new string[buttonCount + 4];
		menuEntries[menuEntries.Length - 4] = inMain.gameText.GetString(rumbleTerminology) + ": " + inMain.gamepad.GetRumbleString(player);
		for (int i = 0; i < buttonCount; i++)
		{
			menuEntries[i] = "";
		}
		menuEntries[menuEntries.Length - 3] = inMain.gameText.GetString("setToDefault");
		menuEntries[menuEntries.Length - 2] = inMain.gameText.GetString("assignGamepad");
		menuEntries[menuEntries.Length - 1] = inMain.gameText.GetString("back");
		base.Init(inMain);
		buttonStrings = new string[buttonCount];
		// Two sprites per row, matching selectionSprites: normal at i * 2, highlighted at i * 2 +
		// 1.
		buttonSprites = new Sprite[buttonCount * 2];
		buttonObjects = new SpriteObject[buttonCount];
		// Rows pair into columns by i / 2, so rows 0 and 1 share y -2, rows 2 and 3 share y 16,
		// and row 4 sits alone at y 34.
		for (int i = 0; i < buttonObjects.Length; i++)
		{
			selectionObjects[i].SetPos(0f, -2 + i / 2 * 18);
			buttonObjects[i] = new SpriteObject(main, "MenuButton" + i, null, 0, -2 + i / 2 * 18, content.transform, "Menu", 40 + orderOffset, 1f, 1f, true);
		}
		// The first argument of every gamepad call on this page is true only for player 1.
		if (player == 1)
		{
			SetButton(0, inMain.gamepad.GetAssignedJumpButton(true, false));
			SetButton(1, inMain.gamepad.GetAssignedFireButton(true, false));
			SetButton(2, inMain.gamepad.GetAssignedActionButton(true, false));
			SetButton(3, inMain.gamepad.GetAssignedThrowButton(true, false));
			SetButton(4, inMain.gamepad.GetAssignedDashButton(true, false));
			if (additionalButtons)
			{
				SetButton(5, inMain.gamepad.GetAssignedStartButton(true, false));
				SetButton(6, inMain.gamepad.GetAssignedBackButton(true, false));
			}
		}
		else
		{
			SetButton(0, inMain.gamepad.GetAssignedJumpButton(false, false));
			SetButton(1, inMain.gamepad.GetAssignedFireButton(false, false));
			SetButton(2, inMain.gamepad.GetAssignedActionButton(false, false));
			SetButton(3, inMain.gamepad.GetAssignedThrowButton(false, false));
			SetButton(4, inMain.gamepad.GetAssignedDashButton(false, false));
			if (additionalButtons)
			{
				SetButton(5, inMain.gamepad.GetAssignedStartButton(false, false));
				SetButton(6, inMain.gamepad.GetAssignedBackButton(false, false));
			}
		}
		// Lower entries are centred and spaced 20 apart below the grid. With 5 rows, defaults
		// (index 6) lands at 54 + 0 + 20 = 74.
		for (int j = buttonObjects.Length; j < menuEntries.Length; j++)
		{
			selectionObjects[j].SetPos((0f - selectionSprites[j * 2].bounds.size.x) / 2f, 54 + (buttonCount - 5) / 2 * 18 + (j - buttonObjects.Length) * 20);
		}
		selectedNumber = startSelectedNumber;
		if (player == 2)
		{
			controller = 0;
		}
		buttonsVersion = gfx.controllerButtonsVersion;
		UpdateList();
	}

	public override void Update(bool inUpdateControls = true)
	{
		// The replacement page gets no start index, so its selection starts at row 0.
		if (buttonsVersion != gfx.controllerButtonsVersion)
		{
			mainMenu.AddSubMenu(new GamePadMenu(player), true);
			Resume();
		}
		else
		{
			base.Update(inUpdateControls);
		}
	}

	/// <summary>
	/// Passes the step to the gamepad, stores the resulting value under "rumble" plus the player
	/// number, then re-centres the changed label and moves the skull onto it.
	/// </summary>
	private void ChangeRumble(int inVal)
	{
		main.gamepad.ChangeRumble(player, inVal);
		preferences.SetInt("rumble" + player, main.gamepad.GetRumble(player));
		menuEntries[menuEntries.Length - 4] = main.gameText.GetString(rumbleTerminology) + ": " + main.gamepad.GetRumbleString(player);
		UpdateSelection(menuEntries.Length - 4);
		selectionObjects[selectedNumber].SetPosX((0f - selectionSprites[selectedNumber * 2].bounds.size.x) / 2f);
		mainMenu.SetSkullPosition((int)selectionObjects[selectedNumber].x - 8, (int)selectionObjects[selectedNumber].y - 3, content.transform);
	}

	public override bool ClickStart(int inPlayer, int button)
	{
		if (InputDenied(inPlayer))
		{
			return false;
		}
		if (button != 0)
		{
			return false;
		}
		// Confirm on the rumble row passes 0, while left and right pass -1 and +1.
		if (selectedNumber == menuEntries.Length - 4)
		{
			ChangeRumble(0);
			return true;
		}
		// Sets rumble to 100 and restores the default assignment, then reopens a rebuilt page at
		// the same index so the cursor stays on this entry.
		if (selectedNumber == menuEntries.Length - 3)
		{
			main.gamepad.SetRumble(player, 100);
			preferences.SetInt("rumble" + player, main.gamepad.GetRumble(player));
			if (player == 1)
			{
				main.gamepad.SetDefaultAssign(true, true);
			}
			else
			{
				main.gamepad.SetDefaultAssign(false, true);
			}
			changed = true;
			mainMenu.AddSubMenu(new GamePadMenu(player, selectedNumber), true);
			Resume();
			return true;
		}
		if (selectedNumber == menuEntries.Length - 2)
		{
			if (player == 1)
			{
				mainMenu.AddSubMenu(new ConnectController(false), true);
			}
			else
			{
				mainMenu.AddSubMenu(new ConnectController2(false), true);
			}
			return true;
		}
		if (selectedNumber == menuEntries.Length - 1)
		{
			Resume();
			return true;
		}
		// Any remaining index is an action row. It opens only when the input comes from player 1
		// or GetPlayerHasController(1) is true, and the skull is hidden first.
		if (inPlayer == 1 || main.gamepad.GetPlayerHasController(1))
		{
			if (mainMenu.selectorSkull != null)
			{
				mainMenu.selectorSkull.SetActive(false);
			}
			mainMenu.AddSubMenu(new SelectButtonMenu(this, menuEntries[selectedNumber], player), true);
			return true;
		}
		return false;
	}

	public override bool ClickBack(int inPlayer)
	{
		if (InputDenied(inPlayer))
		{
			return false;
		}
		Resume();
		return true;
	}

	public void AssignButton(string inButton)
	{
		AssignButton(selectedNumber, inButton);
	}

	public void AssignButton(int inIndex, string inButton)
	{
		// Without initialized preferences nothing is assigned, no label changes and changed stays
		// false.
		if (!preferences.prefrencesInitialized)
		{
			return;
		}
		string oldButton = "";
		int swappedIndex = -1;
		GamePad gamepad = main.gamepad;
		switch (inIndex)
		{
		case 0:
			oldButton = gamepad.GetAssignedJumpButton(player == 1, false);
			break;
		case 1:
			oldButton = gamepad.GetAssignedFireButton(player == 1, false);
			break;
		case 2:
			oldButton = gamepad.GetAssignedActionButton(player == 1, false);
			break;
		case 3:
			oldButton = gamepad.GetAssignedThrowButton(player == 1, false);
			break;
		case 4:
			oldButton = gamepad.GetAssignedDashButton(player == 1, false);
			break;
		case 5:
			oldButton = gamepad.GetAssignedStartButton(player == 1, false);
			break;
		case 6:
			oldButton = gamepad.GetAssignedBackButton(player == 1, false);
			break;
		}
		// A swap is asked for only when the slot held a different, non-empty button; otherwise
		// swappedIndex stays -1 and only this slot is written.
		if (!string.IsNullOrEmpty(oldButton) && oldButton != inButton)
		{
			swappedIndex = gamepad.ReplaceButton(player == 1, inButton, oldButton, true);
		}
		switch (inIndex)
		{
		case 0:
			gamepad.AssignJumpButton(player == 1, inButton, true);
			break;
		case 1:
			gamepad.AssignFireButton(player == 1, inButton, true);
			break;
		case 2:
			gamepad.AssignActionButton(player == 1, inButton, true);
			break;
		case 3:
			gamepad.AssignThrowButton(player == 1, inButton, true);
			break;
		case 4:
			gamepad.AssignDashButton(player == 1, inButton, true);
			break;
		case 5:
			gamepad.AssignStartButton(player == 1, inButton, true);
			break;
		case 6:
			gamepad.AssignBackButton(player == 1, inButton, true);
			break;
		}
		SetButton(inIndex, inButton);
		// The swapped slot's label is refreshed too when the page lists it (a known pad's page has
		// no start or back row), so both entries show the result of the swap.
		if (swappedIndex >= 0 && swappedIndex < buttonCount)
		{
			SetButton(swappedIndex, oldButton);
		}
		UpdateList();
		changed = true;
	}

	/// <summary>
	/// Rebuilds the row's label, converts the key into the code that is drawn as the glyph, and
	/// redraws both through UpdateSelection.
	/// </summary>
	public void SetButton(int inIndex, string inKey)
	{
		switch (inIndex)
		{
		case 0:
			menuEntries[0] = main.gameText.GetString("jump");
			break;
		case 1:
			menuEntries[1] = main.gameText.GetString("shoot");
			break;
		case 2:
			menuEntries[2] = main.gameText.GetString("action");
			break;
		case 3:
			menuEntries[3] = main.gameText.GetString("throw");
			break;
		case 4:
			menuEntries[4] = main.gameText.GetString("dash");
			break;
		case 5:
			menuEntries[5] = main.gameText.GetString("start");
			break;
		case 6:
			menuEntries[6] = main.gameText.GetString("back");
			break;
		}
		buttonStrings[inIndex] = main.mainMenu.StringToButtonCode(inKey);
		UpdateSelection(inIndex);
	}

	public override void UpdateList()
	{
		base.UpdateList();
		// The guard covers any call that comes before Init has built buttonObjects after
		// base.Init.
		if (buttonObjects == null)
		{
			return;
		}
		for (int i = 0; i < buttonObjects.Length; i++)
		{
			// The selected row gets the highlighted glyph sprite; every other row gets the normal
			// one.
			buttonObjects[i].SetSprite(buttonSprites[i * 2 + ((selectedNumber == i) ? 1 : 0)]);
		}
		// For action rows the skull sits 8 pixels left of the glyph, at the label row's height.
		if (selectedNumber < buttonObjects.Length)
		{
			mainMenu.SetSkullPosition((int)buttonObjects[selectedNumber].x - 8, (int)selectionObjects[selectedNumber].y - 3, content.transform);
		}
	}

	protected override void UpdateSelection(int inIndex)
	{
		// Action rows are drawn here instead of by the base. Example: row 1 (odd) puts its label
		// at x 53, and a glyph 12 pixels wide is right-aligned to end at 45, so it starts at x 33.
		if (inIndex < buttonCount)
		{
			int[] smallTextSize = gfx.GetSmallTextSize(menuEntries[inIndex], 0, true);
			selectionSprites[inIndex * 2] = gfx.GetSmallTextSprite(menuEntries[inIndex], 0, smallTextSize, true);
			selectionSprites[inIndex * 2 + 1] = gfx.GetSmallTextSprite(menuEntries[inIndex], 1, smallTextSize, true);
			selectionObjects[inIndex].SetPosX((inIndex % 2 == 0) ? (-76) : 53);
			smallTextSize = gfx.GetSmallTextSize(buttonStrings[inIndex], 0, true);
			buttonSprites[inIndex * 2] = gfx.GetSmallTextSprite(buttonStrings[inIndex], 0, smallTextSize, true);
			buttonSprites[inIndex * 2 + 1] = gfx.GetSmallTextSprite(buttonStrings[inIndex], 1, smallTextSize, true);
			buttonObjects[inIndex].SetPosX(((inIndex % 2 == 0) ? (-84) : 45) - smallTextSize[0]);
		}
		else
		{
			base.UpdateSelection(inIndex);
			if (inIndex == menuEntries.Length - 4)
			{
				// The rumble label's width changes with its value, so it is re-centred after every
				// redraw.
				selectionObjects[inIndex].SetPosX((0f - selectionSprites[inIndex * 2].bounds.size.x) / 2f);
			}
		}
	}

	public override void SetVisible(bool inVisible)
	{
		base.SetVisible(inVisible);
		if (buttonObjects == null)
		{
			return;
		}
		for (int i = 0; i < buttonObjects.Length; i++)
		{
			buttonObjects[i].SetVisible(inVisible);
		}
	}

	public override bool ClickUp(int inPlayer)
	{
		if (InputDenied(inPlayer))
		{
			return false;
		}
		// Up from row 0 is a single step back.
		if (selectedNumber == 0 && MoveSelection(-1))
		{
			snd.PlayMenuSound(mainMenu.selectSound, 1f);
			return true;
		}
		// From the first lower entry the target depends on leftSide. With 5 rows, rumble (5) goes
		// to 4 with -1, the lone left row, or to 3 with -2, the right column's last row.
		if (selectedNumber == buttonCount && !leftSide && MoveSelection(-2))
		{
			snd.PlayMenuSound(mainMenu.selectSound, 1f);
			return true;
		}
		if (selectedNumber >= buttonCount && MoveSelection(-1))
		{
			snd.PlayMenuSound(mainMenu.selectSound, 1f);
			return true;
		}
		return base.ClickUp(inPlayer);
	}

	public override bool ClickDown(int inPlayer)
	{
		if (InputDenied(inPlayer))
		{
			return false;
		}
		// From back, the step is 1 or 2 depending on leftSide.
		if (selectedNumber == menuEntries.Length - 1 && MoveSelection(leftSide ? 1 : 2))
		{
			snd.PlayMenuSound(mainMenu.selectSound, 1f);
			return true;
		}
		// From the last action row and from the lower list, down moves one entry at a time.
		if (selectedNumber >= buttonCount - 1 && MoveSelection(1))
		{
			snd.PlayMenuSound(mainMenu.selectSound, 1f);
			return true;
		}
		return base.ClickDown(inPlayer);
	}

	/// <summary>
	/// Unlike the other handlers, left and right do not check InputDenied.
	/// </summary>
	public override bool ClickLeft(int inPlayer)
	{
		if (selectedNumber == menuEntries.Length - 4)
		{
			ChangeRumble(-1);
			return true;
		}
		// leftSide is recorded even when the move below is refused.
		leftSide = true;
		// The last action row and the lower entries each sit in a single column, so sideways moves
		// are refused there.
		if (selectedNumber >= buttonCount - 1)
		{
			return false;
		}
		return base.ClickLeft(inPlayer);
	}

	public override bool ClickRight(int inPlayer)
	{
		if (selectedNumber == menuEntries.Length - 4)
		{
			ChangeRumble(1);
			return true;
		}
		leftSide = false;
		if (selectedNumber >= buttonCount - 1)
		{
			return false;
		}
		return base.ClickRight(inPlayer);
	}

	public override void Kill()
	{
		buttonStrings = null;
		buttonSprites = null;
		if (buttonObjects != null)
		{
			for (int i = 0; i < buttonObjects.Length; i++)
			{
				buttonObjects[i].Kill();
			}
			buttonObjects = null;
		}
		// gfx is kept in a local so it can still be used after base.Kill.
		Gfx tmpG = gfx;
		base.Kill();
		if (changed)
		{
			tmpG.ReGenerateSigns();
		}
	}
}
