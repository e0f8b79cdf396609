/*
 * Lists save slots so a game can be started, loaded or deleted. Init shows a delete hint and
 * starts an asynchronous load of slot info. CompletedLoadInfo then builds three Slot rows, one for
 * each slot id 0 to 2, each holding either a saved game or a new-game entry; when no saves exist
 * it goes straight to the difficulty menu instead. Starting a saved row loads it, and
 * CompletedLoadSlot then opens character selection or the intro. Deleting goes through a yes/no
 * question, AnswerQuestion and a rebuild in CompleteSaveInfo, with status holding waitAsync while
 * a load or delete is pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Slot select menu
/// </summary>
public class SlotMenu : MenuPage {
	/// <summary>
	/// Rows rebuilt by CompletedLoadInfo, always three when saves exist; a row's list position
	/// equals its slot id, so selection indexes this list directly.
	/// </summary>
	private List<Slot> menuChoices = new List<Slot>();
	/// <summary>
	/// Player count handed to each Slot for layout; re-read from game data in Init and
	/// ChangedPlayerNumber.
	/// </summary>
	private int players;
	
	/// <summary>
	/// Hint label naming the button that deletes the selected slot; UpdateDeleteButton rebuilds its
	/// text when controls or language change.
	/// </summary>
	public SpriteObject deleteButton;
	
    /// <summary>
    /// Initialize
    /// </summary>
    /// <param name='inMain'>
    /// Main
    /// </param>
    public override void Init(Main inMain) {
        menuId = "SlotMenu";
        headlineString = inMain.gameText.GetString("selectSlot");
        base.Init(inMain);
        // Set after base.Init, and it stays waitAsync until CompletedLoadInfo switches it to show.
        status = "waitAsync";
		players = main.gameData.players;
		
		//Delete button
        deleteButton = new SpriteObject(
          main,
          "DeleteButton",
          null,
          0,
          -gfx.screenHeight / (gfx.maxRes * 2) + 10,
          mainMenu.go.transform,
          "Menu",
          80,
          1.0f,
          1.0f,
          false);
		
		UpdateDeleteButton();
		
		//Start loading saveslots
		main.GetFade().InstantFadeIn();
		// The rows are only created in CompletedLoadInfo once this load reports back, so
		// menuChoices is empty until then.
		main.gameData.StartLoadInfo();

    }
	
	private void UpdateDeleteButton() {
		string textString = "";
		if (main.gamepad.GetUsesIconography(1)) {
			// The #0# placeholder becomes the throw button: a gamepad icon code when iconography
			// is in use for player index 1, otherwise the name of the player 0 throw key.
			textString = main.gameText.GetString("deleteSlot").Replace("#0#", mainMenu.StringToButtonCode(main.gamepad.GetAssignedThrowButton(true, true)));
		} else {
			textString = main.gameText.GetString("deleteSlot").Replace("#0#", mainMenu.KeyCodeToString(main.gamepad.ThrowKey_p0));
		}
		int[] deleteSize =
            gfx.GetSmallTextSize(textString, 4);
		deleteButton.SetSprite(gfx.GetSmallTextSprite(
            textString,
            4,
            deleteSize));
        // The x position is set on every rebuild, 10 units in from half of screenWidth over
        // maxRes, mirroring how Init places the y position.
        deleteButton.SetPosX(-gfx.screenWidth / (gfx.maxRes * 2) + 10);	
	}

    /// <summary>
    /// Adjust position to fit slots
    /// </summary>
    public override void AdjustPosition() {
        // containerHeight is enlarged only for the base layout call and then restored, so repeated
        // calls do not add up. With three rows it grows by 27 + 3 * 56 - 17 = 178.
        int tempH = containerHeight;
        if (menuChoices.Count > 0) {
            containerHeight += 27 + menuChoices.Count * 56 - 17;
        }
        base.AdjustPosition();
        containerHeight = tempH;
    }

    /// <summary>
    /// Press start
    /// </summary>
	public override bool ClickStart(int player, int button) {
		if (InputDenied(player))
			return false;
		
		// Button 0 starts or loads a game, but only while GetSaveActive reports no save in
		// progress.
		if (button == 0 && !mainMenu.GetSaveActive()) {
            main.gameData.SetCleanProgress();
            // A slotIndex of -1 marks a new-game slot. A new save takes the list position selection as
            // its id and goes through the difficulty menu first.
            if (menuChoices[selection].slotIndex != -1) {
                // Loading passes slotIndex, the save's position in gameData.saveSlots, and resets
                // time; CompletedLoadSlot continues once the load finishes.
                status = "waitAsync";
                time = 0;
                main.gameData.StartLoadSlot(menuChoices[selection].slotIndex);
            } else {
                //New Save
                main.gameData.slotId = selection;
                main.gameData.slotIndex = -1;
                mainMenu.StartDifficultyMenu();
            }
			return true;
		} else if (button == 2 && menuChoices[selection].slotId != -1) {
			main.snd.PlayMenuSound(mainMenu.startSound, 1.0f);
			mainMenu.DisplayQuestion("DeleteSlot",main.gameText.GetString("deleteSlotMessage"),new string[]{main.gameText.GetString("lostProgressMessage"), main.gameText.GetString("areYouSureMessage")},1);
			deleteButton.SetActive(false);
			return true;
		}
		return false;
	}


    /// <summary>
    /// Back
    /// </summary>
	public override bool ClickBack(int player) {
		if (InputDenied(player))
			return false;
		mainMenu.StartStartMenu();
		return true;
	}

    /// <summary>
    /// Select slot with mouse
    /// </summary>
    /// <param name='inX'>
    /// X position
    /// </param>
    /// <param name='inY'>
    /// Y position
    /// </param>
	public override bool HowerPosition(float inX, float inY) {
		if (menuChoices == null)
			return false;
		
		int foundItem = -1;
		// Each row is hit-tested against its background renderer bounds on both axes; when several
		// match, the last one wins.
		for (int i = 0; i < menuChoices.Count; i++) {
			if (Mathf.Abs(menuChoices[i].background.renderer.bounds.center.x - inX) < menuChoices[i].background.renderer.bounds.extents.x) {
				if (Mathf.Abs(menuChoices[i].background.renderer.bounds.center.y - inY) < menuChoices[i].background.renderer.bounds.extents.y) {
					foundItem = i;
				}
			}
		}
		// Returns false when the pointer is over no row or over the row already selected, so the
		// list is redrawn only on a change.
		if (foundItem == -1 || selection == foundItem)
			return false;
		selection = foundItem;
		UpdateList();
		return true;
	}
	
	/// <summary>
    /// Change player number
    /// </summary>
	public override bool ChangedPlayerNumber () {
		// Re-reads the player count so every row lays out its p2 label, avatar and text offset
		// again; always returns false.
		players = main.gameData.players;
		UpdateList();
		mainMenu.PromptPlayerTwo(true);
		return false;
	}

    /// <summary>
    /// Put the slots into a list
    /// </summary>
	public override void UpdateList() {
		for (int i = 0; i < menuChoices.Count; i++) {
			menuChoices[i].SetSelected(i == selection, players);
		}
		
		// The count check comes first so that selection is never used as an index into an empty list.
		deleteButton.SetActive(menuChoices.Count > 0 && menuChoices[selection].slotId != -1);
		
		// The shared selector graphic is hidden on this page; the selection is shown through each
		// row's selected sprites.
		if (mainMenu.selectorSkull != null)
			mainMenu.selectorSkull.SetActive(false);

    }
	
	public override void AnswerQuestion (string inCallback, bool inAnswer) {
		// Only a yes answer to the DeleteSlot question acts. Deletion goes by slotId, while
		// loading goes by slotIndex.
		if (inCallback == "DeleteSlot" && inAnswer) {
			status = "waitAsync";
			time = 0;
			main.gameData.StartDeleteSlot(menuChoices[selection].slotId);
		}
	}

    /// <summary>
    /// Kill this instance.
    /// </summary>
    public override void Kill()
    {
		foreach(Slot slot in menuChoices)
			slot.Kill();
		menuChoices.Clear();
		
		// The hint is released and its field nulled before base.Kill.
		deleteButton.Kill();
        deleteButton = null;
		
        base.Kill();
    }
	
	public override void CompletedLoadInfo (bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {
		//Hide the loading
		main.GetFade().FadeOut(null, 10);
		
		//Delete old list
		foreach(Slot slot in menuChoices)
			slot.Kill();
		// Old rows are destroyed first, so a rebuild after a delete leaves no earlier sprites
		// behind.
		menuChoices.Clear();
		
		// With no saves at all, no rows are built and a clean game goes straight to the difficulty
		// menu.
		if (main.gameData.saveSlots.Count <= 0) {
			//No saveslots? Start new game
			main.gameData.SetCleanProgress();
			mainMenu.StartDifficultyMenu();
		} else {
			//Create new list
			for (int i = 0; i < 3; i++) {
				bool hasSave = false;
				// For slot id i, the save with that id is looked up, and its position a in
				// saveSlots becomes the row's slotIndex. Example: saves with ids 2 and 0, in that
				// order, give row 0 with index 1, row 1 as new game, and row 2 with index 0.
				for (int a = 0; a < main.gameData.saveSlots.Count; a++) {
					if (main.gameData.saveSlots[a].id == i) {
						//Add this saveslot at this position
						menuChoices.Add(new Slot(main, main.gameData.saveSlots[a],a));
						hasSave = true;
						break;
					}
				}
				//No slot at this position? Add new game!
				if (!hasSave) {
					// A new-game row keeps slotId and slotIndex at -1.
					menuChoices.Add(new Slot(main));
				}
			}
			
			//Create SpriteObjects
			for (int i = 0; i < menuChoices.Count; i++) {
				menuChoices[i].background.SetParent(content.transform, false);
				// Rows are stacked 56 units apart from -17, so rows 0 to 2 sit at y -17, 39 and
				// 95, matching the height added in AdjustPosition.
				menuChoices[i].background.SetPos(-154.0f, (i * 56) - 17);
                
                menuChoices[i].SetSelected(i == selection, players);
			}
			
			//Sync for rest of the menu
	        menuLength = menuChoices.Count;
	        status = "show";
			UpdateList();
			// AdjustPosition runs after menuLength and the rows are set, because it sizes the
			// container from menuChoices.Count.
			AdjustPosition();
		}
	}
	
	public override void CompletedLoadSlot (bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {
		if (!success) {
			// A failed load returns to the start menu without touching the rows.
			Debug.LogWarning("Failed to load slot");
			mainMenu.StartStartMenu();
			return;
		}
		
		//Does player need to choose character?
		if (menuChoices[selection].player1 == Character.None || (menuChoices[selection].player2 == Character.None && main.gameData.players == 2)) {
			// Character choice is needed when player 1 has no saved character, or when player 2
			// has none in a two-player game; otherwise the car intro starts.
			mainMenu.StartChoosePlayerMenu(menuId);
		} else {
			mainMenu.StartCarIntro(null);
		}
	}
	
	/// <summary>
	/// Rebuilds the rows from the current gameData.saveSlots by rerunning CompletedLoadInfo.
	/// </summary>
	public override void CompleteSaveInfo (bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {
		//A save has been overwritten, restart saveslot list
		CompletedLoadInfo(true);
	}
	
	public override void IconographyUpdated(int inPlayer) {
		// Only player index 1 or lower matters, because the hint text is built from the
		// iconography setting queried for 1 and from the player 0 throw key.
		if (inPlayer <= 1) {
			UpdateDeleteButton();
		}
	}
	
	public override void LanguageUpdated() {
		UpdateDeleteButton();
	}
	
	/// <summary>
    /// Slot
    /// </summary>
	private class Slot {
		/// <summary>
		/// One row of the list. The first constructor shows a saved game and the second a new-game
		/// entry; BaseInit adds the p1 and p2 labels that both kinds share.
		/// </summary>
		Main main;
		public SaveSlot slot;
		
		public DateTime lastPlay;
		public int difficulty;
		
		/// <summary>
		/// The save's id, which equals the row's list position, or -1 for a new-game row.
		/// </summary>
		public int slotId = -1;
		/// <summary>
		/// Position of the save in gameData.saveSlots, passed to StartLoadSlot; -1 for a new-game
		/// row.
		/// </summary>
		public int slotIndex = -1;
		
		public Character player1 = Character.None;
		public Character player2 = Character.None;
		
		//Sprites values and pointers
		public Sprite[] timeSprites;
		/// <summary>
		/// Each two-element array holds the unselected look at 0 and the selected look at 1.
		/// playerSprites holds the p1 pair at 0 and 1 and the p2 pair at 2 and 3.
		/// </summary>
		public Sprite[] levelSprites;
		public Sprite[] difficultySprites;
		public Sprite[] playerSprites;
		
		/// <summary>
		/// Root of the row: every other SpriteObject in the row is parented to its transform, and
		/// CompletedLoadInfo moves it under the menu content.
		/// </summary>
		public SpriteObject background;
		public SpriteObject areaPicture;
		public SpriteObject difficultyOverlay;

		public SpriteObject levelText;
		public SpriteObject timeText;
		public SpriteObject difficultyText;
		public SpriteObject p1;
		public SpriteObject p2;
		public SpriteObject player1Avatar;
		public SpriteObject player2Avatar;
		
		public SpriteObject player2Red;
        public Slot(Main inMain, SaveSlot inSlot, int index) {
			main = inMain;
			
			slot = inSlot;
			slotId = slot.id;
			slotIndex = index;
			
			lastPlay = slot.lastPlay;
			difficulty = slot.difficulty;
			player1 = slot.player1Character;
			player2 = slot.player2Character;
			
			//Background
			background = new SpriteObject(
                    main,
                    "SlotBackground",
                    null,
                    0,
                    0,
                    main.mainMenu.go.transform,
                    "Menu",
                    40,
                    1.0f,
                    1.0f,
                    true);
            // Its sprite is chosen in SetSelected and is shown only while the row is selected.
            areaPicture = new SpriteObject(
                    main,
                    "AreaPicture",
                    null,
                    161,
                   	3,
                    background.GetTransform(),
                    "Menu",
                    41,
                    1.0f,
                    1.0f,
                    true);
            difficultyOverlay = new SpriteObject(
                    main,
                    "DifficultyOverlay",
                    null,
                    0,
                    0,
                    background.GetTransform(),
                    "Menu",
                    42,
                    1.0f,
                    1.0f,
                    true);

			
			//Level text
			levelSprites = new Sprite[2];
			string textString;
			switch (slot.area) {
				case 1: textString = "the hoodlum dolls: "; break;
				case 2: textString = "the misconducts: "; break;
				case 3: textString = "the heatseekers: ";break;
				case 4: textString = "the no.1 suspects: "; break;
				case 5: textString = "the warlords: "; break;
				default: textString = "the unassigned area: "; break;
			}
			// Appends area-level and the completion percent after the area name; area 2, level 3
			// and completion 40 give 2-3  40%.
			textString += slot.area+"-"+slot.level+"  "+slot.completion+"%";
			main.gfx.GetTextSize(textString);
			levelSprites[0] = main.gfx.GetTextSprite(
				textString,
				0);
			levelSprites[1] = main.gfx.GetTextSprite(
				textString,
				1);
			levelText = new SpriteObject(
				main,
				"SlotLevel",
				null,
				0,
				12,
				background.GetTransform(),
				"Menu",
				43,
				1.0f,
				1.0f,
				true);
			
			//Time text
			timeSprites = new Sprite[2];
			textString = lastPlay.ToString("d/M/yyyy, HH:mm").Replace('I','i').ToLower();
			main.gfx.GetSmallTextSize(textString);
			timeSprites[0] = main.gfx.GetSmallTextSprite(
				textString,
				0);
			timeSprites[1] = main.gfx.GetSmallTextSprite(
				textString,
				1);
			timeText = new SpriteObject(
				main,
				"SlotTime",
				null,
				0,
				24,
				background.GetTransform(),
				"Menu",
				43,
				1.0f,
				1.0f,
				true);
			
			//Difficulty text
			difficultySprites = new Sprite[2];
			// Localized name for this difficulty number, followed by the localized difficulty
			// word.
			textString = main.gameText.GetString("difficulty"+difficulty)+" "+main.gameText.GetString("difficulty");
			main.gfx.GetSmallTextSize(textString);
			difficultySprites[0] = main.gfx.GetSmallTextSprite(
				textString,
				0);
			difficultySprites[1] = main.gfx.GetSmallTextSprite(
				textString,
				1);
			difficultyText = new SpriteObject(
				main,
				"SlotDifficulty",
				null,
				0,
				34,
				background.GetTransform(),
				"Menu",
				44,
				1.0f,
				1.0f,
				true);
			
			//Avatars
			player1Avatar = new SpriteObject(
				main,
				"player1avatar",
				null,
				4,
				4,
				background.GetTransform(),
				"Menu",
				44,
				1.0f,
				1.0f,
				true);
			player2Avatar = new SpriteObject(
				main,
				"player2avatar",
				null,
				50,
				4,
				background.GetTransform(),
				"Menu",
				44,
				1.0f,
				1.0f,
				true);
			
            // BaseInit runs after background exists because its labels are parented to it.
            BaseInit();
		}
		
		//New game slot
		public Slot(Main inMain) {
			// A new-game row creates only background and level text. Area picture, overlay, time,
			// difficulty and avatars stay null, which is why SetSelected and Kill test them for
			// null.
			main = inMain;
			
			difficulty = 0;
			player1 = Character.None;
			player2 = Character.None;
			
			//Background
			background = new SpriteObject(
				main,
				"SlotBackground",
				null,
				0,
				0,
				main.mainMenu.go.transform,
				"Menu",
				40,
				1.0f,
				1.0f,
				true);
			
			//Level text
			levelSprites = new Sprite[2];
			string textString = main.gameText.GetString("newGame");
			main.gfx.GetTextSize(textString);
			levelSprites[0] = main.gfx.GetTextSprite(
				textString,
				0);
			levelSprites[1] = main.gfx.GetTextSprite(
				textString,
				1);
			levelText = new SpriteObject(
				main,
				"NewGameSlot",
				null,
				0,
				12,
				background.GetTransform(),
				"Menu",
				41,
				1.0f,
				1.0f,
				true);
			
            BaseInit();
		}
        
        public void BaseInit() {
            //Player 1 and 2 text
			playerSprites = new Sprite[4];
			string textString = "p1";
			main.gfx.GetTextSize(textString);
			playerSprites[0] = main.gfx.GetTextSprite(
				textString,
				0);
			playerSprites[1] = main.gfx.GetTextSprite(
				textString,
				1);
			textString = "p2";
			main.gfx.GetTextSize(textString);
			playerSprites[2] = main.gfx.GetTextSprite(
				textString,
				0);
			playerSprites[3] = main.gfx.GetTextSprite(
				textString,
				1);

			p1 = new SpriteObject(
				main,
				"Pl1",
				null,
				6,
				6,
				background.GetTransform(),
				"Menu",
				45,
				1.0f,
				1.0f,
				true);
			p2 = new SpriteObject(
				main,
				"Pl2",
				null,
				52,
				6,
				background.GetTransform(),
				"Menu",
				45,
				1.0f,
				1.0f,
				true);
			// Created for both kinds of row; SetSelected activates it only in two-player mode.
			player2Red = new SpriteObject(
				main,
				"player2Red",
				null,
				49,
				55,
				background.GetTransform(),
				"Menu",
				43,
				1.0f,
				1.0f,
				false);
        }
		
		public void SetSelected (bool inSelected, int inPlayers) {
			// Indices into mainMenu.sprites come in pairs: background 57 selected and 56 not, p2
			// marker 63 and 62, and avatars 64/65, 67/68 and 70/71 per character, with the lower
			// index when selected.
			background.SetSprite(main.mainMenu.sprites[inSelected ? 57 : 56]);
			if (areaPicture != null)
				areaPicture.SetSprite(inSelected ? main.mainMenu.sprites[72 + slot.area] : null);

			if (difficultyOverlay != null)
				difficultyOverlay.SetSprite(difficulty > 1 ? main.mainMenu.sprites[(inSelected ? 59 : 58) + (difficulty - 2) * 2] : null);

			if (timeText != null)
				timeText.SetSprite(timeSprites[inSelected ? 1 : 0]);

			if (difficultyText != null)
				difficultyText.SetSprite(difficultySprites[inSelected ? 1 : 0]);

			levelText.SetSprite(levelSprites[inSelected ? 1 : 0]);

			if (player1Avatar != null) {
				if (player1 == Character.Mamba)
					player1Avatar.SetSprite(main.mainMenu.sprites[inSelected ? 64 : 65]);
				if (player1 == Character.SawJaw)
					player1Avatar.SetSprite(main.mainMenu.sprites[inSelected ? 67 : 68]);
				if (player1 == Character.MowMan)
					player1Avatar.SetSprite(main.mainMenu.sprites[inSelected ? 70 : 71]);
			}

			// Text moves right 46 units per player to clear the avatars, giving x 59 with one
			// player and 105 with two.
			levelText.SetPosX(13 + inPlayers * 46);

			if (player2Red != null) {
				player2Red.SetActive(inPlayers == 2);
				player2Red.SetSprite(inSelected ? main.mainMenu.sprites[63] : main.mainMenu.sprites[62]);
			}

			if (timeText != null)
				timeText.SetPosX(13 + inPlayers * 46);

			if (difficultyText != null)
				difficultyText.SetPosX(13 + inPlayers * 46);

			p1.SetSprite(playerSprites[inSelected ? 1 : 0]);
			// The p2 label shows only with two players.
			p2.SetSprite(inPlayers == 2 ? playerSprites[inSelected ? 3 : 2] : null);

			if (player2Avatar != null) {
				if (inPlayers == 2) {
					if (player2 == Character.Mamba)
						player2Avatar.SetSprite(main.mainMenu.sprites[inSelected ? 64 : 65]);
					if (player2 == Character.SawJaw)
						player2Avatar.SetSprite(main.mainMenu.sprites[inSelected ? 67 : 68]);
					if (player2 == Character.MowMan)
						player2Avatar.SetSprite(main.mainMenu.sprites[inSelected ? 70 : 71]);

				} else
					player2Avatar.SetSprite(null);
			}
		}
		
		/// <summary>
		/// Each object is checked for null because new-game rows never create several of them.
		/// </summary>
		public void Kill() {
			//Sprites
			timeSprites = null;
			levelSprites = null;
			difficultySprites = null;
			playerSprites = null;
			
			if (levelText != null) {
				levelText.Kill();
				levelText = null;
			}
			if (timeText != null) {
				timeText.Kill();
				timeText = null;
			}
			if (difficultyText != null) {
				difficultyText.Kill();
				difficultyText = null;
			}
			if (background != null) {
				background.Kill();
				background = null;
			}
			if (difficultyOverlay != null) {
				difficultyOverlay.Kill();
				difficultyOverlay = null;
			}
			if (areaPicture != null) {
				areaPicture.Kill();
				areaPicture = null;
			}
			if (player1Avatar != null) {
				player1Avatar.Kill();
				player1Avatar = null;
			}
			if (player2Avatar != null) {
				player2Avatar.Kill();
				player2Avatar = null;
			}
			if (player2Red != null) {
				player2Red.Kill();
				player2Red = null;
			}
			if (p1 != null) {
				p1.Kill();
				p1 = null;
			}
			if (p2 != null) {
				p2.Kill();
				p2 = null;
			}
		}
	}
}
