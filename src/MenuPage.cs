using System.Linq;
using System;
using UnityEngine.UI;
using UnityEngine;

//All other menu systems are derived from this class. 
//Contains a bunch of functions that child classes can overwrite to get extra functionality.
public class MenuPage
{
	protected Main main;					//General reference
	protected Gfx gfx;						//Graphics reference
	protected Snd snd;						//Sound reference
	protected MainMenu mainMenu;			//The menu system controller
	protected Preferences preferences;		//Reference to save/load preferences
	protected GameObject content;			//Container object
	protected bool outlineEnabled;			//Does container have outline?
	protected int headlineVer = -1;			//Which font should the headline use? -1 uses the title font
	protected string headlineString = "";	//Headline text
	protected int[] headlineSize;			//Size of the headline as an optimization
	protected SpriteObject headline;		//Headline
	protected int subheadingVer;			//Which font should the subheading use?
	protected bool subheadingBig = true;	//Should the subheading use the big text?
	protected string[] subheading;			//Array of subheading strings
	protected SpriteObject[] subheadingObjects;//Array of subheading objects
	public int orderOffset;					//How many tiers should we offset all elements with?
	protected Color[] clearPixels;			//An array of empty pixels as a optimization
	protected int maxRes;					//A copy of the max res
	protected int containerWidth;			//The container/outline width, automatically decided
	protected int containerHeight;			//The container/outline height, automatically decided

	//SELECTION HANDLING
	public int controller = 1;				//What player number is allowed to control this menu?
	protected string[] selectionStrings;	//An array of available selection strings
	protected int menuLength;				//The length of the above array
	protected int selection;				//Currently selected option
	//Other names that some pages use for selectionStrings and selection
	protected string[] actions { get { return selectionStrings; } set { selectionStrings = value; } }
	protected string[] menuEntries { get { return selectionStrings; } set { selectionStrings = value; } }
	protected int selectedNumber { get { return selection; } set { selection = value; } }
	protected int defaultSelection { get { return selection; } set { selection = value; } }
	protected SpriteObject[] selectionObjects;//An array of sprite-objects mapped to each menu item
	protected Sprite[] selectionSprites;	//An array of sprites associated with each objects
	protected int menuWidth = 1;			//How many items should be rendered in each line?
	protected int menuSeperationWidth = 100;//How broad should the distance be between each item?	
	protected int menuSubSeperation = 18;	//How much distance should there be between a subheading and the selection-array?
	protected int menuSelectionSeperation = 18;//how much distance should there be between the selection-array and the previous?
	protected int menuMinWidth = 130; 		//Do we need a minimum width for the outline?
	protected int menuMinHeight = 69;		//Do we need a minimum height for the outline?

	//OUTLINE HANDLING
	protected int containerY = -32;			//Vertical start position for selection
	protected SpriteObject[] menuFrames;	//An array of sprite-objects containing all parts of the containers outline as well as background
	protected string status = "show";		//Current status of the menu-system
	protected bool focus = true;			//Does the menu have focus? Should application-specific actions be able to steal focus
	protected int time;                     //A generic time variable for when the menu does something cinematic.

	//INFORMATION
	public string menuId = "undefined";		//Temporary identification variable, mainly used for debugging
	public bool requestController = true;   //By default, we want each page to request controllers. Some, like MessageMenus, shouldn't however.

	//Getters and setters
	public bool GetOutlineEnabled() {
		return outlineEnabled;
	}
	public string GetStatus() {
		return status;
	}

	//On init, we are given a reference to our main game GO containing everything in the game.
	public virtual void Init(Main inMain) {
		main = inMain;
		gfx = main.gfx;
		snd = main.snd;
		mainMenu = main.mainMenu;
		preferences = main.preferences;
		maxRes = gfx.maxRes;
		// content is borrowed from mainMenu and handed back in Kill through ReturnBranch, so every
		// element below is parented to it.
		content = mainMenu.GetBranch();

		//We almost always want to disable selector skull when entering a submenu, except in the case of the pause menu
		if(mainMenu.selectorSkull != null) {
			mainMenu.selectorSkull.SetActive(false);
		}

		//totalY is a variable that keeps track of where stuff should be placed.
		int totalY = 0;

		//If we have a headline, let's create it.
		if(headlineString != "") {
			int headHeight = 0;
			//Headlines use a custom font if headlineVer is -1. Different size-mapping and cache.
			if(headlineVer == -1) {
				headlineSize = gfx.GetTitleSize(headlineString);
				headHeight = 22;
				// headlineSize[3] shifts the title sprite up by its extra height, so titles with
				// that value set still sit above the same baseline at -headHeight - 32.
				headline = new SpriteObject(main, "Headline", gfx.GetTitleSprite(headlineString, headlineSize), -(int)(headlineSize[0] / 2), -(headHeight + headlineSize[3]) - 32, content.transform, "Menu", 50 + orderOffset);
			} else {
				headlineSize = gfx.GetTextSize(headlineString, headlineVer);
				headHeight = headlineSize[1];
				headline = new SpriteObject(main, "Headline", gfx.GetTextSprite(headlineString, headlineVer, headlineSize), -(int)(headlineSize[0] / 2), -(headlineSize[1]) - 32, content.transform, "Menu", 50 + orderOffset);
			}
			//Adjust size.
			if(headlineSize[0] > containerWidth) {
				containerWidth = headlineSize[0];
			}
			containerHeight += headHeight;
			// Later selection rows are placed from totalY, but the frame starts at containerY, so
			// both must be set from the same headHeight.
			containerY = -headHeight - 32;
		}

		//Create subheading objects
		if(subheading != null) {
			subheadingObjects = new SpriteObject[subheading.Length];

			//If we have a headline, let's add some distance between it and the subheading.
			if(headlineString != "") {
				containerHeight += menuSubSeperation;
				totalY += menuSubSeperation;
			}

			//For each subheading in our subheading array, create a sprite according to the size-map. 
			//Then we must adjust container height based upon total
			for(int i = 0; i < subheadingObjects.Length; i ++) {
				int tY = totalY - 32;
				int[] size;
				if(subheadingBig) {
					size = gfx.GetTextSize(subheading[i], subheadingVer);
					subheadingObjects[i] = new SpriteObject(main, "MenuSubheading" + i, gfx.GetTextSprite(subheading[i], subheadingVer, size), -(int)(size[0] / 2), tY, content.transform, "Menu", 40 + orderOffset);
				} else {
					size = gfx.GetSmallTextSize(subheading[i], subheadingVer);
					subheadingObjects[i] = new SpriteObject(main, "MenuSubheading" + i, gfx.GetSmallTextSprite(subheading[i], subheadingVer, size), -(int)(size[0] / 2), tY, content.transform, "Menu", 40 + orderOffset);
				}
				if(size[0] > containerWidth) {
					containerWidth = size[0];
				}
				// Only the last subheading adds its real height; the earlier ones step by a fixed
				// 14, so a three-line block of 12-high text adds 14 + 14 + 12 = 40.
				if(i == (subheadingObjects.Length - 1)) {
					containerHeight += size[1];
					totalY += size[1];
				} else {
					containerHeight += 14;
					totalY += 14;
				}
			}
		}

		//We need to check if we can make menu selection options. Essentially check if we are instantiated from a menu orientated class or not.
		if(selectionStrings != null) {
			selectionObjects = new SpriteObject[selectionStrings.Length];
			// Two sprites per option: index i*2 is the normal font 0 sprite and i*2+1 is the
			// highlighted font 1 sprite, both built with the same size so they swap without
			// moving.
			selectionSprites = new Sprite[selectionStrings.Length * 2];
			containerHeight += menuSelectionSeperation;

			//For each option in our selection array, create a new GameObject with an apropriate sprite and actionscript for it.
			//We want to keep track of objects and sprites in separate arrays to use callbacks appropriately when updating.
			for(int i = 0; i < selectionObjects.Length; i ++) {
				int[] stextSize = gfx.GetTextSize(selectionStrings[i], 0);
				// Columns are centred on zero. With menuWidth 3 and separation 100 the offsets are
				// -100, 0, 100; with menuWidth 1 it is always 0.
				int xOffset = menuSeperationWidth * (i % menuWidth) - ((menuSeperationWidth * (menuWidth - 1)) / 2);
				// Integer division already floors i / menuWidth, so every menuWidth items start a
				// new row 20 units lower.
				int overYOffset = (totalY) + ((Mathf.FloorToInt(i / menuWidth)) * 20) + menuSelectionSeperation - 32;
				selectionSprites[(i * 2)] = gfx.GetTextSprite(selectionStrings[i], 0, stextSize);
				selectionSprites[(i * 2) + 1] = gfx.GetTextSprite(selectionStrings[i], 1, stextSize);
				selectionObjects[i] = new SpriteObject(main, "MenuOption" + i, null, xOffset - (int)(stextSize[0] / 2), overYOffset, content.transform, "Menu", 40 + orderOffset);
				// The width is mirrored around the centre, so the outermost column needs twice its
				// offset plus its text and 10 of margin. For example, offset 100 and text 40 give
				// 250.
				if((Mathf.Abs(xOffset) * 2 + stextSize[0] + 10) > containerWidth) {
					containerWidth = Mathf.Abs(xOffset) * 2 + stextSize[0] + 10;
				}
				if(i == (selectionObjects.Length - 1)) {
					containerHeight += stextSize[1];
				} else if(i % menuWidth == menuWidth - 1) {
					containerHeight += 20;
				}
			}
			menuLength = selectionStrings.Length;

			//After everything has been created, make sure we are using the right sprites.
			UpdateList();
		}

		//If we have an outline enabled, let's fire up the frame system.
		if(outlineEnabled && mainMenu.hudSprites != null) {
			containerY -= 14;
			containerHeight += 35;
			if(containerHeight < menuMinHeight) {
				containerHeight = menuMinHeight;
			}
			containerWidth += 24;
			if(containerWidth < menuMinWidth) {
				containerWidth = menuMinWidth;
			}

			// The background sprite covers about 137 units and each repeat adds 8. Width 161 gives
			// ceil(24/8) = 3 repeats; narrower menus give none.
			int xRepeats = Mathf.CeilToInt((containerWidth - 137) / 8.0f);
			if(xRepeats < 0) {
				xRepeats = 0;
			}
			// The black fill is added only when the padded height passes 81, so for example height
			// 80 gives 88 > 81 and one extra frame.
			int isExtendedAlpha = (int)(containerHeight + 8 > 81 ? 1.0f : 0);
			int repeatbandWidth = Mathf.CeilToInt(containerWidth / 8.0f);
			int repeatbandHeight = Mathf.CeilToInt(containerHeight / 8.0f);

			// The array size must match each block filled below: 6 fixed parts, xRepeats, the
			// optional fill, one top tile per 8 units of width, and two side tiles per 8 units of
			// height.
			menuFrames = new SpriteObject[6 + xRepeats + isExtendedAlpha + repeatbandWidth + repeatbandHeight * 2];
			menuFrames[0] = new SpriteObject(main, "MenuOutlineTopLeft", mainMenu.hudSprites[57], -(int)(containerWidth / 2), containerY, content.transform, "Menu", 30 + orderOffset);
			menuFrames[1] = new SpriteObject(main, "MenuOutlineTopRight", mainMenu.hudSprites[59], (int)(containerWidth / 2), containerY, content.transform, "Menu", 30 + orderOffset);
			menuFrames[2] = new SpriteObject(main, "MenuOutlineBottomLeft", mainMenu.hudSprites[61], -(int)(containerWidth / 2), (containerY + containerHeight), content.transform, "Menu", 30 + orderOffset);
			menuFrames[3] = new SpriteObject(main, "MenuOutlineBottomRight", mainMenu.hudSprites[63], (int)(containerWidth / 2), (containerY + containerHeight), content.transform, "Menu", 30 + orderOffset);
			menuFrames[4] = new SpriteObject(main, "MenuOutlineBottom", mainMenu.hudSprites[62], 0, (containerY + containerHeight), content.transform, "Menu", 29 + orderOffset, repeatbandWidth, 1);
			menuFrames[5] = new SpriteObject(main, "MenuOutlineBackground", mainMenu.hudSprites[70], -(int)(containerWidth / 2) - 2, containerY - 4, content.transform, "Menu", 28 + orderOffset);
			int frameIndex = 6;
			if(xRepeats > 0) {
				for(int i = 0; i < xRepeats; i ++) {
					// Repeats are parented to the background, so their x of 140 + i*8 is measured
					// from its left edge, not from the content centre.
					menuFrames[frameIndex + i] = new SpriteObject(main, "MenuOutlineBackgroundRepeat", mainMenu.hudSprites[69], 140 + i * 8, 0, menuFrames[5].GetTransform(), "Menu", 28 + orderOffset);
				}
				frameIndex += xRepeats;
			}
			if(isExtendedAlpha > 0) {
				// Scale is divided by 7, which assumes the black sprite is 7 units wide. The fill
				// starts at y 81 inside the background and covers the remaining height.
				menuFrames[frameIndex] = new SpriteObject(main, "MenuOutlineBackgroundBlack", mainMenu.hudSprites[65], 0, 81, menuFrames[5].GetTransform(), "Menu", 27 + orderOffset, (containerWidth + 4) / 7.0f, (containerHeight + 8 - 81) / 7.0f);
				frameIndex += isExtendedAlpha;
			}
			for(int i = 0; i < repeatbandWidth; i ++) {
				menuFrames[frameIndex + i] = new SpriteObject(main, "MenuOutlineTop", mainMenu.hudSprites[58], -(int)(containerWidth / 2) + i * 8, containerY, content.transform, "Menu", 29 + orderOffset);
			}
			frameIndex += repeatbandWidth;
			for(int i = 0; i < repeatbandHeight; i ++) {
				// Left and right tiles are interleaved at even and odd slots, which is why this
				// block uses twice repeatbandHeight.
				menuFrames[frameIndex + i * 2] = new SpriteObject(main, "MenuOutlineLeft", mainMenu.hudSprites[60], -(int)(containerWidth / 2), containerY + i * 8, content.transform, "Menu", 29 + orderOffset);
				menuFrames[frameIndex + i * 2 + 1] = new SpriteObject(main, "MenuOutlineRight", mainMenu.hudSprites[64], (int)(containerWidth / 2), containerY + i * 8, content.transform, "Menu", 29 + orderOffset);
			}
		}

		//Adjust the position in which we should render the menu to keep it above the fold
		AdjustPosition();
	}

	//This function is called post init to gauge whether the size of the menu and it's position keeps it above the fold. 
	//If not, we need to adjust it.
	public virtual void AdjustPosition() {
		// screenHeight / (maxRes*2) is half the screen in menu units. If the bottom plus a 60
		// margin goes past it, the whole content is shifted so the frame is centred vertically.
		if(((containerY + containerHeight + 60) > (gfx.screenHeight / (gfx.maxRes * 2)))) {
			int lowerBy = Mathf.FloorToInt(-containerHeight * 0.5f - containerY);
			gfx.SetPosY(content, lowerBy);
		} else {
			gfx.SetPosY(content, 0);
		}
	}

	//The following three functions specifies what actions the menu should do at specified stages.
	//Update is called each frame. It is fully controlled by the main-menu handler.
	public virtual void Update(bool inUpdateControls) {

	}
	//This function is overwritten whenever something in the display/selection array requires an update.
	public virtual void UpdateList() {
		if (selectionObjects != null) {
			for (int i = 0; i < menuLength; i++) {
				// The highlighted sprite is chosen only for selection; every other option gets its normal
				// sprite.
				selectionObjects [i].SetSprite (selectionSprites [i * 2 + (selection == i ? 1 : 0)]);
			}
			// This reads selectionObjects[selection], so selection must stay within menuLength before calling.
			mainMenu.SetSkullPosition ((int)selectionObjects [selection].x - 8, (int)selectionObjects [selection].y - 3, content.transform);
		}
	}
	//This function is called whenever a resume is called upon this menu. It should be reset to it's initial state.
	public virtual void SetVisible(bool inVisible) {
		if(headline != null) {
			headline.SetVisible(inVisible);
		}
		if(subheadingObjects != null) {
			for(int i = 0; i < subheadingObjects.Length; i ++) {
				subheadingObjects[i].SetVisible(inVisible);
			}
		}
		if(selectionObjects != null) {
			for (int i = 0; i < selectionObjects.Length; i++) {
				selectionObjects[i].SetVisible(inVisible);
			}
		}
		if(menuFrames != null) {
			for(int i = 0; i < menuFrames.Length; i ++) {
				menuFrames[i].SetVisible(inVisible);
			}
		}
	}

	//Move the selection cursor by specified value (-1 or 1).
	public virtual bool MoveSelection(int inVal) {
		if (menuLength == 0) {
			return false;
		} else {
			// Adding menuLength keeps the value non-negative before the modulo, so moving -1 from
			// 0 wraps to the last item. Steps of menuWidth only wrap correctly when inVal is no
			// larger than menuLength.
			selection = (menuLength + selection + inVal) % menuLength;
			UpdateList ();
		}
		return true;
	}

	public virtual void SetSelection(int inVal) {
		// Clamps to the valid range; with menuLength 0 the range becomes 0..-1.
		selection = Mathf.Clamp(inVal, 0, menuLength - 1);
		UpdateList();
	}

	//Is our controller allowed to activate this control set?
	protected virtual bool InputDenied(int player) {
		// Controller 0 accepts every player. Input is also refused while status is anything other
		// than "show", such as during a fade or after Kill.
		return (status != "show" || (player != controller && controller != 0));
	}

	//Child classes overwrite these functions to do something when keys are pressed.
	//They all mean the same thing, they just have different bindings based upon the player.
	public virtual bool ClickAnykey() {
		return false;
	}
	public virtual bool ClickBack(int player) {
		return false;
	}
	public virtual bool ClickGamepadStart(int player) {
		if (InputDenied (player)) {
			return false;
		} else {
			return mainMenu.UnpauseResume ();
		}
	}
	public virtual bool ClickGamepadBack(int player) {
		return false;
	}
	public virtual bool ClickExit(int player) {
		return ClickBack(player);
	}
	public virtual bool ClickStart(int player, int button = 0) {
		return false;
	}
	public virtual bool ClickUp(int player) {
		if (!InputDenied (player) && menuLength > 1) {
			if (MoveSelection (-menuWidth)) {
				snd.PlayMenuSound (mainMenu.selectSound);
				return true;
			}
		}
		return false;
	}
	public virtual bool ClickDown(int player) {
		if (!InputDenied (player) && menuLength > 1) {
			if (MoveSelection (menuWidth)) {
				snd.PlayMenuSound (mainMenu.selectSound);
				return true;
			}
		}
		return false;
	}
	public virtual bool ClickLeft(int player) {
		// Left and right stop at row edges instead of wrapping into the neighbouring row; up and
		// down wrap through the whole list.
		if (!InputDenied (player) && selection % menuWidth != 0) {
			if (MoveSelection (-1)) {
				snd.PlayMenuSound (mainMenu.selectSound);
				return true;
			}
		}
		return false;
	}
	public virtual bool ClickRight(int player) {
		if (!InputDenied (player) && (selection % menuWidth != menuWidth - 1)) {
			if (MoveSelection (1)) {
				snd.PlayMenuSound (mainMenu.selectSound);
				return true;
			}
		}
		return false;
	}
	public virtual bool ClickUpRelease(int player) {
		return false;
	}
	public virtual bool ClickDownRelease(int player) {
		return false;
	}
	public virtual bool ClickLeftRelease(int player) {
		return false;
	}
	public virtual bool ClickRightRelease(int player) {
		return false;
	}
	public virtual bool ClickBackRelease(int player) {
		return false;
	}
	public virtual bool ClickGamepadStartRelease(int player) {
		return false;
	}
	public virtual bool ClickGamepadBackRelease(int player) {
		return false;
	}
	public virtual bool ClickExitRelease(int player) {
		return ClickBackRelease(player);
	}
	public virtual bool ClickStartRelease(int player, int button = 0) {
		return false;
	}

	//Game got paused/resumed by a third party application.
	public virtual void Paused() {
		focus = false;
	}
	public virtual void Resumed() {
		focus = true;
	}
	/// <summary>
	/// A click acts as player 1 pressing button 0. The release is skipped if the press killed the
	/// page, because Kill clears the references the handlers use.
	/// </summary>
	public virtual void ClickPosition(float inX, float inY) {
		ClickStart(1, 0);
		if(status != "kill") {
			ClickStartRelease(1, 0);
		}
	}
	//Handlng touch.
	public virtual bool HowerPosition(float inX, float inY) {
		if(selectionObjects == null) {
			return false;
		}
		int index = -1;
		for(int i = 0; i < selectionObjects.Length; i ++) {
			// Hit boxes are each renderer's bounds padded by maxRes*5 on every side. If boxes
			// overlap, the last matching option wins.
			if((Mathf.Abs(selectionObjects[i].renderer.bounds.center.x - inX) < (selectionObjects[i].renderer.bounds.extents.x + gfx.maxRes * 5))) {
				if((Mathf.Abs(selectionObjects[i].renderer.bounds.center.y - inY) < (selectionObjects[i].renderer.bounds.extents.y + gfx.maxRes * 5))) {
					index = i;
				}
			}
		}
		// Returns false when nothing is hit or the hovered item is already selected, so callers
		// can skip feedback.
		if(index == -1 || selection == index) {
			return false;
		}
		selection = index;
		UpdateList();
		return true;
	}

	public virtual void Swipe(float inWidth, float inHeight) {
		// Equal magnitudes count as horizontal. Vertical swipes send no release events.
		if(Mathf.Abs(inWidth) >= Mathf.Abs(inHeight)) {
			if(inWidth > 0) {
				ClickRight(1);
				if(status != "kill") {
					ClickRightRelease(1);
				}
			} else {
				ClickLeft(1);
				if(status != "kill") {
					ClickLeftRelease(1);
				}
			}
		} else {
			if(inHeight >= 0) {
				ClickUp(1);
			} else {
				ClickDown(1);
			}
		}
	}


	//This function is called from main if a player has inputed data signalising a change in players.
	//It requires to return a bool on whether the event was accepted and thus should be activated.
	public virtual bool ChangedPlayerNumber() {
		return false;
	}

	//Event handling functions from main
	public virtual void UserSignIn(bool success) {

	}
	public virtual void StorageInitiated(bool success) {

	}
	public virtual void CompletedLoadInfo(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {

	}
	public virtual void CompletedLoadSlot(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {

	}
	public virtual void CompleteSaveInfo(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {

	}
	public virtual void CompleteSaveSlot(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {

	}
	public virtual void CompleteDeleteSlot(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {

	}
	public virtual void AnswerQuestion(string inCallback, bool inAnswer) {

	}
	public virtual void IconographyUpdated(int inPlayer) {

	}
	public virtual void LanguageUpdated() {

	}
	protected virtual void UpdateSelection(int inIndex) {
		// Call this after changing selectionStrings[inIndex], for example on a language change. Only x is
		// recomputed, so the row and the container size stay the same.
		int[] stextSize = gfx.GetTextSize(selectionStrings[inIndex], 0);
		selectionSprites[(inIndex * 2)] = gfx.GetTextSprite(selectionStrings[inIndex], 0, stextSize);
		selectionSprites[(inIndex * 2) + 1] = gfx.GetTextSprite(selectionStrings[inIndex], 1, stextSize);
		int xOffset = menuSeperationWidth * (inIndex % menuWidth) - ((menuSeperationWidth * (menuWidth - 1)) / 2);
		selectionObjects[inIndex].SetPosX(xOffset - (int)(stextSize[0] / 2));
		UpdateList();
	}

	//Common function for removing a menu from view. Should not be AnyKey overwritable.
	public void Resume() {
		mainMenu.Resume(this);
	}
	//Function activated when the menu system is killed. All menus must implement this function.
	public virtual void Kill() {
		// save preferences to ensure that language is saved from pause menu
		preferences.SaveCheck();
		// Setting status to "kill" first makes InputDenied refuse input and lets ClickPosition and
		// Swipe skip release calls.
		status = "kill";
		if(headline != null) {
			headline.Kill();
			headline = null;
		}
		clearPixels = null;
		if(selectionObjects != null) {
			for(int i = 0; i < selectionObjects.Length; i ++ ) {
				selectionObjects[i].Kill();
			}
			selectionObjects = null;
			selectionSprites = null;
		}
		if(subheadingObjects != null) {
			for(int i = 0; i < subheadingObjects.Length; i ++) {
				subheadingObjects[i].Kill();
			}
			subheadingObjects = null;
		}
		if(menuFrames != null) {
			for(int i = 0; i < menuFrames.Length; i++) {
				menuFrames[i].Kill();
			}
			menuFrames = null;
		}
		mainMenu.ReturnBranch(content);
		preferences = null;
		mainMenu = null;
		main = null;
		gfx = null;
		snd = null;
	}
}
