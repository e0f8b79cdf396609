/*
 * Runs the game's menu layer as a stack of MenuPage objects: the top page sits in active, pages
 * opened over it wait in paused, and AddSubMenu, Resume and ClearSession push, pop and discard
 * them. Each update pass moves the fade overlay, cycles sprite animations and times out stalled
 * storage events. It then turns two players' keyboard and gamepad state into Click calls on the
 * active page, or, when no page is open during play, watches for pause and join presses. Most
 * Start methods replace the whole stack with a new page, and Load and Unload bring the hud
 * sprites, fade overlay and background objects in and out. Storage and sign-in results arrive
 * through the Completed and Complete methods, which clear the pending event, forward the result to
 * every page and stack error pages.
 */
using UnityEngine;
using System.Collections.Generic;
using Rewired;

/// <summary>
/// A Unity component, so Unity calls Update on it; Init must run first because nearly every other
/// method reaches main, gfx or gamepad through the fields Init sets.
/// </summary>
public class MainMenu : MonoBehaviour {

    private Main main;
    private Gfx gfx;
    private GamePad gamepad;

    /// <summary>
    /// Page that receives input and Update calls; null while gameplay runs without a menu, which is
    /// what lets UpdateMenu hand over to RunDuringGame.
    /// </summary>
    public MenuPage active;
    /// <summary>
    /// Pages covered by active, oldest first; Resume pops the last entry back into active, and
    /// broadcasts such as AnswerQuestion reach every entry.
    /// </summary>
    public List<MenuPage> paused = new List<MenuPage>();

    /// <summary>
    /// Frames from Menu/MainMenu, loaded by StartBackground(1) and cleared by Unload; index 0 is
    /// the background, and two seven-frame runs feed the manholes in UpdateMenu.
    /// </summary>
    public Sprite[] sprites;
    public Sprite[] hudSprites;
    /// <summary>
    /// Loaded on first use by SetSkullPosition and SetAsyncEventActive; a non-null value is also
    /// what switches on that animation in UpdateMenu.
    /// </summary>
    public Sprite[] skullSprites;
    public Sprite[] saveSprites;

    public GameObject go;
    public GameObject background;
    public GameObject manhole1;
    public GameObject manhole2;

    public SpriteObject selectorSkull;
    /// <summary>
    /// Spare branch objects handed out by GetBranch and taken back by ReturnBranch.
    /// </summary>
    private List<GameObject> branch = new List<GameObject>();

    public SpriteObject saveIcon;
    public SpriteObject joinButton;
    public SpriteObject fade;

    public string startSound = "Proceed";
    public string selectSound = "Select";

    /// <summary>
    /// Menu audio source that can be handed between pages; UpdateMenu destroys it once it stops
    /// playing.
    /// </summary>
    private AudioSource transferableSource;
    /// <summary>
    /// Count of update passes with a page active; each sprite cycle picks its frame by dividing
    /// this count by its own step.
    /// </summary>
    public int animTime;

    /// <summary>
    /// Pending asynchronous storage operations; the save icon stays up while this list is
    /// non-empty.
    /// </summary>
    private List<AsyncEvent> asyncEvents = new List<AsyncEvent>();

    /// <summary>
    /// Guards Load so the hud sprites and fade are built only once until Unload resets it.
    /// </summary>
    private bool loaded;
    /// <summary>
    /// Direction of the fade overlay: true steps alpha up toward 0.7, false steps it down toward 0,
    /// a little on each update pass.
    /// </summary>
    private bool fadeActive;
    private float fadeAlpha;
    /// <summary>
    /// Game status saved when the pause page takes over the game, and put back by Resume when the
    /// last page closes.
    /// </summary>
    public string storedGameStatus = "play";
    /// <summary>
    /// When set, the Resume that closes the last page re-enables the in-game skip button and then
    /// clears this flag.
    /// </summary>
    public bool activateSkipOnResume;

    /// <summary>
    /// Time.time of the latest SetAsyncEventActive call; all pending events time out together 15
    /// seconds after it.
    /// </summary>
    private float asyncStart;

    /// <summary>
    /// Column indices into gamepadPressed; the ten values match the array's second dimension.
    /// </summary>
    private class GamepadButton {
        public const int Up = 0;
        public const int Down = 1;
        public const int Right = 2;
        public const int Left = 3;
        public const int Start = 4;
        public const int Action1 = 5;
        public const int Action2 = 6;
        public const int Back = 7;
        public const int Enter = 8;
        public const int Exit = 9;
    }
    /// <summary>
    /// Last seen state per player (row = player - 1) and button, so InteractGamepad fires a press
    /// or a release only when a state changes.
    /// </summary>
    private bool[,] gamepadPressed = new bool[2, 10];

    /// <summary>
    /// Gate for joining player two from gameplay in RunDuringGame; loading a level sets it to
    /// false.
    /// </summary>
    public bool canChangePlayers = true;

    /// <summary>
    /// Set when the last page closes; while player two's Start is still held afterwards,
    /// RunDuringGame skips its checks so that same press cannot pause the game again.
    /// </summary>
    private bool p2ButtonUpBeforeDownFix;

    /// <summary>
    /// Remembers whether the last prompt asked for the leave text, so icon and language refreshes
    /// rebuild the same kind of prompt.
    /// </summary>
    private bool showRemovePrompt;

    /*	Function Init
	 *	Initializes the main menu.
	 */
    public void Init(Main inMain, bool inStart = true) {
		// Caches the shared systems that every later method uses.
		main = inMain;
		gfx = main.gfx;
		gamepad = main.gamepad;
		gamepad.Reset();
        
		// Root object of all menu graphics, scaled by maxRes and centred on screen; offsets such
		// as screenWidth / (maxRes * 2) elsewhere measure from this centre in the root's scaled
		// units.
		go = new GameObject("Menu");
		gfx.SetScale(go, gfx.maxRes, gfx.maxRes);
		gfx.SetPos(go, main.gfx.screenWidth / 2, main.gfx.screenHeight / 2);

        // Settings load before the logo page is built below, so that page starts with them in
        // place.
        main.preferences.LoadSettings();

		// With inStart false only the root exists; a later Load and Start call must bring up a
		// page.
		if(inStart) {
			Load();
			StartLogoMenu(false);
		}
	}

	/// <summary>
	/// Rebuilds the menu from scratch: Unload discards pages and graphics, Load brings the hud
	/// sprites back, gamepad state is reset and the logo page opens.
	/// </summary>
	public void Reset() {
		Unload();
		Load();
		gamepad.Reset ();
		StartLogoMenu(false);
	}

    /*	Function Load
	 *	Loads in menu elements from resource folder.
	 */
	public void Load() {
		// The fade overlay survives Unload, so it is created only when none exists yet, and it
		// takes the current fadeAlpha at once.
		if(!loaded) {
			hudSprites = Resources.LoadAll<Sprite>("GUI/Hud");

			if(fade == null) {
				//The 1's are to add that extra bit of padding
				fade = new SpriteObject(main, "MenuFade", hudSprites[65], -(gfx.screenWidth + 1) / (gfx.maxRes * 2), -(gfx.screenHeight + 1) / (gfx.maxRes * 2), go.transform, "Menu", 100, (gfx.screenWidth + 2) / (7f * gfx.maxRes), (gfx.screenHeight + 2) / (7f * gfx.maxRes), true);
				fade.SetAlpha(fadeAlpha);
			}
			
			loaded = true;
		}
    }

    /*	Function Unload
	 *	Unloads menu and all elements of it.
	 */
    public void Unload() {
        // Kills every page before the shared graphics. The fade object is not touched here, so it
        // is kept for the next Load.
        ClearSession();

        skullSprites = null;
        if(selectorSkull != null) {
            selectorSkull.Kill();
            selectorSkull = null;
        }

        saveSprites = null;
        if(saveIcon != null) {
            saveIcon.Kill();
            saveIcon = null;
        }

        RemovePlayerTwoPrompt();

        sprites = null;
        hudSprites = null;

		Destroy(background);
        background = null;
        Destroy(manhole1);
        manhole1 = null;
        Destroy(manhole2);
        manhole2 = null;
    
        // Lets the next Load read the hud sprites again.
        loaded = false;
    }

    /*	Function Update
	 *	Updates the main menu.
	 */
    public void Update() {
        // The first pass reads input; when main.fps30 is set, a second pass without input runs in
        // the same frame, so animation counters and fade steps advance twice per Update.
        UpdateMenu(true);

		if(main.fps30) {
			UpdateMenu(false);
		}
    }

    /*	Function UpdateMenu
	 *	Updates the main menu and it's contents.
	 */
    public void UpdateMenu(bool inUpdateControls = true) {
        // Once a handed-over source finishes playing, its component is destroyed and the field
        // cleared, so GetTransferableAudioSource fetches a new one.
        if(transferableSource && !transferableSource.isPlaying) {
            Destroy(transferableSource);
            transferableSource = null;
        }

        if(fade != null) {
            if(fadeActive) {
                // At 0.0233 per pass, a fade starting at 0 reaches the 0.7 cap on the 31st pass,
                // since 30 passes give only 0.699.
                fadeAlpha += 0.0233f;
                if(fadeAlpha > 0.7f) {
                    fadeAlpha = 0.7f;
                }
            } else {
                fadeAlpha -= 0.0233f;
                if(fadeAlpha < 0.0f) {
                    fadeAlpha = 0.0f;
                }
            }

            fade.SetAlpha(fadeAlpha);
        }

        if(saveIcon != null) {
            // One timer covers all pending events: each SetAsyncEventActive restarts it, and after
            // 15 seconds every pending event is failed at once. Events with no case here, such as
            // InitiateStorage, are removed directly and reported with a timeout message.
            if(saveIcon.isActive && Time.time > asyncStart + 15.0f) {
                // Each Complete call below reaches this menu's own handler, which removes the
                // event and shows the failure message, so the loop walks a copy of the list.
                foreach(AsyncEvent tEvent in asyncEvents.ToArray()) {
                    switch(tEvent) {
                        case AsyncEvent.LoadInfo:
                            main.gameData.CompleteLoadInfo(false, AsyncReturnCode.None);
                            break;
                        case AsyncEvent.LoadSlot:
                            main.gameData.CompleteLoadSlot(false, AsyncReturnCode.None);
                            break;
                        case AsyncEvent.SaveInfo:
                            main.gameData.CompleteSaveInfo(false, AsyncReturnCode.None);
                            break;
                        case AsyncEvent.SaveSlot:
                            main.gameData.CompleteSaveSlot(false, AsyncReturnCode.None);
							break;
                        case AsyncEvent.DeleteSlot:
                            main.gameData.CompleteDeleteSlot(false, -1, AsyncReturnCode.None);
                            break;
						default:
							SetAsyncEventInactive(tEvent);
							AddSubMenu(new MessageMenu("error: asynchronous event timeout: " + tEvent));
							break;
                    }
                }
            }
        }

		if(GetKeysDown(gamepad.ShootKey_p0, gamepad.JumpKey_p0, gamepad.ThrowKey_p0, gamepad.ActionKey_p0, KeyCode.Return, KeyCode.Backspace)) {
            // If keyboard input is detected, prompt player 1 with keyboard prompts
			gamepad.SetUsesIconography(1, false); 
		}

		if(GetKeysDown(gamepad.ShootKey_p1, gamepad.JumpKey_p1, gamepad.ThrowKey_p1, gamepad.ActionKey_p1)) {
            // If keyboard input is detected, prompt player 2 with keyboard prompts
			gamepad.SetUsesIconography(2, false);
		}

        #region Menu Updates
        if(active != null) {
			animTime++; // Increments animTime every update click cycle
			
            if(sprites != null) {
                // Every 7th pass advances the manholes through seven frames: at animTime 63, 63 /
                // 7 % 7 = 2, so manhole1 shows sprites[25] and manhole2 shows sprites[11].
                if(animTime % 7 == 0) {
                    // Manhole animations
                    gfx.SetSprite(manhole1, sprites[23 + animTime / 7 % 7]);
                    gfx.SetSprite(manhole2, sprites[ 9 + animTime / 7 % 7]);
                }
            }

			if(skullSprites != null) { // Selector skull animation
				// Eight frames, one every 6 passes; at animTime 54, 54 / 6 % 8 = 1.
				if(animTime % 6 == 0) {
					selectorSkull.SetSprite(skullSprites[animTime / 6 % 8]);
				}
			}

			if(saveSprites != null) {
				// Eight frames, one every 10 passes; saveIcon exists whenever saveSprites does,
				// because both are set and cleared together.
				if(animTime % 10 == 0) {
					saveIcon.SetSprite(saveSprites[animTime / 10 % 8]);
				}
			}
			
            if(inUpdateControls) {
				// Controller state is polled only on the input pass, before the page update, so
				// the checks below read this frame's state.
				gamepad.GetInput();
			}
			// The page updates on both passes; inUpdateControls tells it whether this pass carries
			// input.
			active.Update(inUpdateControls); // Updates active menu screen
		} else if(main.game != null && RunDuringGame()) { // If no menu is active and a game is running, run the in-game checks
			// The game keeps running without a menu
			return;
		}
		#endregion

        // Every check below needs a page, so this block does nothing when active is null.
        if(inUpdateControls) {
            if(active != null && Input.anyKeyDown) { // If any key is pressed down, notify the active menu
                active.ClickAnykey();
            }

            if(active != null) {
				if(!gamepad.GetPlayerHasController(0)) { // If player 1 doesn't have a controller
					if(gamepad.SearchForPlayerController(0)) { // If a player 1 controller is detected, prompt with controller buttons instead of keyboard
						gamepad.SetUsesIconography(1, true);
					}
				} else { // If player 1 does have a controller
					// InteractGamepad sends player one's button changes to the page; a new press
					// or any held button also counts as "any key".
					if(InteractGamepad(1) && active != null) { // If player 1 presses a controller button this run
						active.ClickAnykey();
					}
				}

				// Join is checked only with one player, a join prompt present and no sub-page
				// open. A second controller turning up, player two's keyboard jump or a fresh
				// Start on player two's controller opens the question. Marking Start as pressed
				// keeps that same press from reaching the question page through InteractGamepad.
				if(main.gameData.players == 1 && joinButton != null && paused.Count == 0) { // Player 2 has not been joined yet
					if((gamepad.GetPlayerHasController(0) && gamepad.SearchForPlayerController(1)) || Input.GetKeyDown(gamepad.JumpKey_p1) || (gamepad.GetPlayerHasController(1) && gamepad.DoStart(false) && !gamepadPressed[1, GamepadButton.Start])) { // If no active controller assigned, player presses start or p2 keyboard jump
						gamepadPressed[1, GamepadButton.Start] = true;
						QuestionJoin();
						// Returning skips the rest of this frame's input, so the press that opened
						// the question is not also handled as menu input.
						return;
					}
				} else if(main.gameData.players == 2) { // If 2 players are active...
					if(!gamepad.GetPlayerHasController(1)) { // If player 2 doesn't have controller detected to the player, search controller reassigned to p2
						if(gamepad.SearchForPlayerController(1)) {
							gamepad.SetUsesIconography(2, true);
						}
					}
					
					if(joinButton != null && paused.Count == 0) { // If player 2 has been joined and the game is not paused, and a player 2 join prompt is active...
						if(Input.GetKeyDown(gamepad.ActionKey_p1) || (gamepad.GetPlayerHasController(1) && gamepad.DoBack(false) && !gamepadPressed[1, GamepadButton.Back])) {
							// If player 2 presses the leave button for their character (throw key for keyboard), show leave game menu dialogue prompt
							gamepadPressed[1, GamepadButton.Back] = true;
							QuestionLeave(true);
							return;
						}
					}
				}

				// Player two's controller is handled before the keyboard checks; its return value
				// is not used for ClickAnykey.
				if(gamepad.GetPlayerHasController(1)) { // If player 2 has controller, then do player 2 individual controller input checks
					InteractGamepad(2);
				}

				// Check button checks for player 1

                if(active != null && (Input.GetKeyDown(gamepad.UpKey_p0) || (Input.GetKeyDown(KeyCode.UpArrow) && (gamepad.UpKey_p1 != KeyCode.UpArrow || active.controller == 1)))) {
                    // Arrow keys work for player one as well as UpKey_p0 and the rest, except when
                    // player two is bound to the same arrow; then the arrow reaches player one
                    // only while the page's controller is 1. With UpKey_p1 = UpArrow and
                    // controller 2, an Up arrow press is handled only in player two's block below.
                    active.ClickUp(1);
                }
                if(active != null && (Input.GetKeyUp( gamepad.UpKey_p0) || (Input.GetKeyUp(KeyCode.UpArrow) && (gamepad.UpKey_p1 != KeyCode.UpArrow || active.controller == 1)))) {
                    active.ClickUpRelease(1);
                }

                if(active != null && (Input.GetKeyDown(gamepad.DownKey_p0) || (Input.GetKeyDown(KeyCode.DownArrow) && (gamepad.DownKey_p1 != KeyCode.DownArrow || active.controller == 1)))) {
                    active.ClickDown(1);
                }
                if(active != null && (Input.GetKeyUp( gamepad.DownKey_p0) || (Input.GetKeyUp(KeyCode.DownArrow) && (gamepad.DownKey_p1 != KeyCode.DownArrow || active.controller == 1)))) {
                    active.ClickDownRelease(1);
                }

                if(active != null && (Input.GetKeyDown(gamepad.RightKey_p0) || (Input.GetKeyDown(KeyCode.RightArrow) && (gamepad.RightKey_p1 != KeyCode.RightArrow || active.controller == 1)))) {
                    active.ClickRight(1);
                }
                if(active != null && (Input.GetKeyUp( gamepad.RightKey_p0) || (Input.GetKeyUp( KeyCode.RightArrow) && (gamepad.RightKey_p1 != KeyCode.RightArrow || active.controller == 1)))) {
                    active.ClickRightRelease(1);
                }

                if(active != null && (Input.GetKeyDown(gamepad.LeftKey_p0) || (Input.GetKeyDown(KeyCode.LeftArrow) && (gamepad.LeftKey_p1 != KeyCode.LeftArrow || active.controller == 1)))) {
                    active.ClickLeft(1);
                }
                if(active != null && (Input.GetKeyUp( gamepad.LeftKey_p0) || (Input.GetKeyUp( KeyCode.LeftArrow) && (gamepad.LeftKey_p1 != KeyCode.LeftArrow || active.controller == 1)))) {
                    active.ClickLeftRelease(1);
                }

                // The start sound plays only when the page reports that it handled the press.
                if(active != null && GetKeysDown(gamepad.JumpKey_p0, KeyCode.Return) && active.ClickStart(1)) {
                    main.snd.PlayMenuSound(startSound, 1);
                }
                if(active != null && GetKeysUp(  gamepad.JumpKey_p0, KeyCode.Return)) {
                    active.ClickStartRelease(1);
                }

                // Shoot and throw reach the page as ClickStart with a second argument of 1 and 2,
                // so a page can tell them apart from jump.
                if(active != null && Input.GetKeyDown(gamepad.ShootKey_p0)) {
                    active.ClickStart(1, 1);
                }
                if(active != null && Input.GetKeyUp( gamepad.ShootKey_p0)) {
                    active.ClickStartRelease(1, 1);
                }
                if(active != null && Input.GetKeyDown(gamepad.ThrowKey_p0)) {
                    active.ClickStart(1, 2);
                }
                if(active != null && Input.GetKeyUp( gamepad.ThrowKey_p0)) {
                    active.ClickStartRelease(1, 2);
                }

                // Backspace is a second back key for player one; the sound again depends on the
                // page's return value.
                if(active != null && GetKeysDown(gamepad.ActionKey_p0, KeyCode.Backspace) && active.ClickBack(1)) {
                    main.snd.PlayMenuSound(startSound, 1);
                }
                if(active != null && GetKeysUp(  gamepad.ActionKey_p0, KeyCode.Backspace)) {
                    active.ClickBackRelease(1);
                }

                // Escape is read for player one only.
                if(active != null && Input.GetKeyDown(KeyCode.Escape) && active.ClickExit(1)) {
                    main.snd.PlayMenuSound(startSound, 1);
                }
                if(active != null && Input.GetKeyUp(KeyCode.Escape)) {
                    active.ClickExitRelease(1);
                }

				// Check button checks for player 2

                if(active != null && Input.GetKeyDown(gamepad.UpKey_p1)) {
                    // Player two's keyboard uses only its own bindings; no arrow key fallback
                    // applies here.
                    active.ClickUp(2);
                }
                if(active != null && Input.GetKeyUp(  gamepad.UpKey_p1)) {
                    active.ClickUpRelease(2);
                }

                if(active != null && Input.GetKeyDown(gamepad.DownKey_p1)) {
                    active.ClickDown(2);
                }
                if(active != null && Input.GetKeyUp(  gamepad.DownKey_p1)) {
                    active.ClickDownRelease(2);
                }

                if(active != null && Input.GetKeyDown(gamepad.RightKey_p1)) {
                    active.ClickRight(2);
                }
                if(active != null && Input.GetKeyUp(  gamepad.RightKey_p1)) {
                    active.ClickRightRelease(2);
                }

                if(active != null && Input.GetKeyDown(gamepad.LeftKey_p1)) {
                    active.ClickLeft(2);
                }
                if(active != null && Input.GetKeyUp(  gamepad.LeftKey_p1)) {
                    active.ClickLeftRelease(2);
                }

                if(active != null && Input.GetKeyDown(gamepad.JumpKey_p1) && active.ClickStart(2)) {
                    main.snd.PlayMenuSound(startSound, 1);
                }
                if(active != null && Input.GetKeyUp(  gamepad.JumpKey_p1)) {
                    active.ClickStartRelease(2);
                }

                if(active != null && Input.GetKeyDown(gamepad.ShootKey_p1)) {
                    active.ClickStart(2, 1);
                }
                if(active != null && Input.GetKeyUp(  gamepad.ShootKey_p1)) {
                    active.ClickStartRelease(2, 1);
                }
                if(active != null && Input.GetKeyDown(gamepad.ThrowKey_p1)) {
                    active.ClickStart(2, 2);
                }
                if(active != null && Input.GetKeyUp(  gamepad.ThrowKey_p1)) {
                    active.ClickStartRelease(2, 2);
                }

                if(active != null && Input.GetKeyDown(gamepad.ActionKey_p1) && active.ClickBack(2)) {
                    main.snd.PlayMenuSound(startSound, 1);
                }
                if(active != null && Input.GetKeyUp(  gamepad.ActionKey_p1)) {
                    active.ClickBackRelease(2);
                }
            }
        }
    }

    /// <summary>
    /// Checks made while the game runs without a page. Returns true to end UpdateMenu for the
    /// frame. Returns false after player two's Start has opened the pause page, or while a Start
    /// held over from closing the menu is still down, so UpdateMenu goes on to its input block.
    /// </summary>
    private bool RunDuringGame() {
		// Start still held after the last page closed: skip all checks until it is released.
		if(p2ButtonUpBeforeDownFix) {
			if(gamepad.DoStart(false)) {
				return false;
			} else {
				p2ButtonUpBeforeDownFix = false;
			}
		}
		// Player one's controller is searched for even during play, switching their prompts to
		// button icons when one is found.
		if(!gamepad.GetPlayerHasController(0)) {
			if(gamepad.SearchForPlayerController(0)) {
				gamepad.SetUsesIconography(1, true);
			}
		}
		if(gamepad.GetPlayerHasController(0)) {
			if(gamepad.GetPlayerHasController(1)) {
				// With one player, a Start press on player two's controller pauses the game and
				// selects the join row, but only if changing players is allowed and the status is
				// "play". active is used right after PauseGame succeeds, so this relies on that
				// call having opened a page.
				if(gamepad.DoStart(false)) { // Player 2 has pressed pause
					gamepad.SetUsesIconography(2, true);
					if(main.gameData.players == 1 && canChangePlayers && main.game.gameStatus == "play" && main.game.PauseGame(false)) {
						active.SetSelection(2);
						active.ClickStart(2);
						return false;
					}
				}
			} else {
				// Without a second controller, the search keeps running so that one plugged in
				// mid-game gets assigned.
				gamepad.SearchForPlayerController(1);
			}
		}

		if(main.gameData.players == 1) {
			// Same join shortcut for player two's keyboard jump or controller Start; here the
			// press reaches the page as player 1's ClickStart.
			if(Input.GetKeyDown(gamepad.JumpKey_p1) || (gamepad.GetPlayerHasController(1) && gamepad.DoStart(false))) {
				if(canChangePlayers && main.game.gameStatus == "play" && main.game.PauseGame(false)) {
					// Row 2 of PauseMenu is the join row, as in the branch above.
					active.SetSelection(2);
					active.ClickStart(1);
				}
			}
		}

		return true;
	}

    /// <summary>
    /// Compares each of player inPlayer's ten buttons with gamepadPressed, sending Click on a new
    /// press and the matching Release on a new release; mainGamepad is true only for player 1.
    /// Returns true if Start, either action, Back, Enter or Exit was newly pressed, or if
    /// GetAnyButton reports a button down; direction presses alone do not set it.
    /// </summary>
    private bool InteractGamepad(int inPlayer = 1) {
        bool mainGamepad = (inPlayer == 1);
        bool doAction = false;
        bool returnFalse = false;

        doAction = gamepad.DoUp(mainGamepad);
        // If a click closes the page, later buttons in this call neither fire nor update their
        // stored state.
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Up] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Up] = doAction;
            if(doAction) {
                active.ClickUp(inPlayer);
            } else {
                active.ClickUpRelease(inPlayer);
            }
        }
        doAction = gamepad.DoDown(mainGamepad);
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Down] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Down] = doAction;
            if(doAction) {
                active.ClickDown(inPlayer);
            } else {
                active.ClickDownRelease(inPlayer);
            }
        }
        doAction = gamepad.DoRight(mainGamepad);
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Right] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Right] = doAction;
            if(doAction) {
                active.ClickRight(inPlayer);
            } else {
                active.ClickRightRelease(inPlayer);
            }
        }
        doAction = gamepad.DoLeft(mainGamepad);
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Left] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Left] = doAction;
            if(doAction) {
                active.ClickLeft(inPlayer);
            } else {
                active.ClickLeftRelease(inPlayer);
            }
        }
        doAction = gamepad.DoStart(mainGamepad);
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Start] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Start] = doAction;
            if(doAction) {
                if(active.ClickStart(inPlayer)) {
                    main.snd.PlayMenuSound(startSound, 1);
                }
                returnFalse = true;
            } else {
                active.ClickStartRelease(inPlayer);
            }
        }
        doAction = gamepad.DoAction1(mainGamepad);
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Action1] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Action1] = doAction;
            if(doAction) {
                active.ClickStart(inPlayer, 1);
                returnFalse = true;
            } else {
                active.ClickStartRelease(inPlayer, 1);
            }
        }
        doAction = gamepad.DoAction2(mainGamepad);
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Action2] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Action2] = doAction;
            if(doAction) {
                active.ClickStart(inPlayer, 2);
                returnFalse = true;
            } else {
                active.ClickStartRelease(inPlayer, 2);
            }
        }
        doAction = gamepad.DoBack(mainGamepad);
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Back] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Back] = doAction;
            if(doAction) {
                if(active.ClickBack(inPlayer)) {
                    main.snd.PlayMenuSound(startSound, 1);
                }
                returnFalse = true;
            } else {
                active.ClickBackRelease(inPlayer);
            }
        }
        doAction = gamepad.DoEnter(mainGamepad);
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Enter] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Enter] = doAction;
            if(doAction) {
                // Enter goes to ClickGamepadStart rather than ClickStart, so pages can treat it
                // separately.
                if(active.ClickGamepadStart(inPlayer)) {
                    main.snd.PlayMenuSound(startSound, 1);
                }
                returnFalse = true;
            } else {
                active.ClickGamepadStartRelease(inPlayer);
            }
        }
        doAction = gamepad.DoExit(mainGamepad);
        if(active != null && gamepadPressed[inPlayer - 1, GamepadButton.Exit] != doAction) {
            gamepadPressed[inPlayer - 1, GamepadButton.Exit] = doAction;
            if(doAction) {
                if(active.ClickExit(inPlayer)) {
                    main.snd.PlayMenuSound(startSound, 1);
                }
                returnFalse = true;
            } else {
                active.ClickExitRelease(inPlayer);
            }
        }

        return returnFalse || gamepad.GetAnyButton(inPlayer - 1);
    }

    /// <summary>
    /// Records the current state of every button without firing clicks, so buttons already held
    /// when a page opens count as held and produce no press until released and pressed again.
    /// StartPauseMenu calls it for both players.
    /// </summary>
    public void SetGamepad(int inPlayer = 1) {
        bool mainGamepad = (inPlayer == 1);

        gamepadPressed[inPlayer - 1, GamepadButton.Up]      = gamepad.DoUp(mainGamepad);
        gamepadPressed[inPlayer - 1, GamepadButton.Down]    = gamepad.DoDown(mainGamepad);
        gamepadPressed[inPlayer - 1, GamepadButton.Right]   = gamepad.DoRight(mainGamepad);
        gamepadPressed[inPlayer - 1, GamepadButton.Left]    = gamepad.DoLeft(mainGamepad);
        gamepadPressed[inPlayer - 1, GamepadButton.Start]   = gamepad.DoStart(mainGamepad);
        gamepadPressed[inPlayer - 1, GamepadButton.Action1] = gamepad.DoAction1(mainGamepad);
        gamepadPressed[inPlayer - 1, GamepadButton.Action2] = gamepad.DoAction2(mainGamepad);
        gamepadPressed[inPlayer - 1, GamepadButton.Back]    = gamepad.DoBack(mainGamepad);
        gamepadPressed[inPlayer - 1, GamepadButton.Enter]   = gamepad.DoEnter(mainGamepad);
        gamepadPressed[inPlayer - 1, GamepadButton.Exit]    = gamepad.DoExit(mainGamepad);
    }

    /// <summary>
    /// True if any listed key went down this frame; an empty list gives false.
    /// </summary>
    private bool GetKeysDown(params KeyCode[] inKeys) {
        for(int i = 0, count = inKeys.Length; i < count; ++i) {
            if(Input.GetKeyDown(inKeys[i])) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True if any listed key was released this frame; an empty list gives false.
    /// </summary>
    private bool GetKeysUp(params KeyCode[] inKeys) {
        for(int i = 0, count = inKeys.Length; i < count; ++i) {
            if(Input.GetKeyUp(inKeys[i])) {
                return true;
            }
        }
        return false;
    }

    #region Start Menu Functions

    /*	Function StartBackground
	 *	Adds (code 1)/removes (code 0) the UI menu animation background.
	 */
	public void StartBackground(int inCode) {
        // Code 1 builds the background and manholes on first use, then shows them; code 0 hides
        // the background and selector skull; any other code does nothing. sprites doubles as the
        // "already built" marker, since Unload clears it together with the objects.
        switch(inCode) {
            case 1:
                if(sprites == null) {
                    sprites = Resources.LoadAll<Sprite>("Menu/MainMenu");
                    background = main.gfx.MakeMenuObject("Background", inXPos: main.gfx.screenWidth / 2, inYPos: main.gfx.screenHeight / 2, inParent: go.transform, inLayerName: "Menu", inOrder: -3);
                    gfx.SetSprite(background, sprites[0]);
                    manhole1 = main.gfx.MakeMenuObject("Manhole1", inParent: background.transform, inLayerName: "Menu", inOrder: -1);
                    manhole2 = main.gfx.MakeMenuObject("Manhole2", inParent: background.transform, inLayerName: "Menu", inOrder: -1);
                    // Manhole positions are relative to the background, which sits at screen
                    // centre.
                    gfx.SetPos(manhole1, 95, 92);
                    gfx.SetPos(manhole2, -156, 72);
                }
                background.SetActive(true);
                break;
            case 0:
                if(background != null) {
                    background.SetActive(false);
                }
                if(selectorSkull != null) {
                    selectorSkull.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Like most Start methods, this discards the whole page stack first, so nothing can be resumed
    /// under the new page.
    /// </summary>
    public void StartVignette() {
		ClearSession();
		StartBackground(0);
		active = new Vignettes();
		active.Init(main);
	}

	public void StartIntro() {
		ClearSession();
		StartBackground(0);
		active = new Intro();
		active.Init(main);
	}

	public void StartPreloader() {
		ClearSession();
		StartBackground(0);
		active = new PreLoader();
		active.Init(main);
	}


	/*	Function StartTestPathMenu
	 *	Starts testpath connect menu.
	 */
	public void StartTestPathMenu() {
		ClearSession();
		StartBackground(1);
		active = new TestPathMenu();
		active.Init(main);
	}


    /*	Function StartLogoMenu
	 *	Starts logo menu.
	 */
    public void StartLogoMenu(bool inFast = false) {
        // Going to the logo, start or slot page drops the selected save slot.
        main.gameData.ClearActiveSlot();

        ClearSession();
        StartBackground(1);

        if(selectorSkull != null) {
            selectorSkull.SetActive(false);
        }

        active = new LogoMenu(inFast);
        active.Init(main);
    }

    /*	Function StartMenu
	 *	Starts start menu.
	 */
    public void StartStartMenu() {
        main.gameData.ClearActiveSlot();

        ClearSession();
        StartBackground(1);

        active = new StartMenu();
        active.Init(main);
    }

    /*	Function StartSlotMenu
     *	Starts save slot menu.
     */
    public void StartSlotMenu() {
        main.gameData.ClearActiveSlot();

        ClearSession();
        StartBackground(1);

        if(selectorSkull != null) {
            selectorSkull.SetActive(false);
        }

        // The slot and character pages show the player-two prompt: a join invitation with one
        // player, the leave text with two, since showRemove is true.
        PromptPlayerTwo(true);

        active = new SlotMenu();
        active.Init(main);
    }

    /*	Function StartCarIntro
     *	Starts car intro menu.
     */
    public void StartCarIntro(string voicePrompt = null) {
        ClearSession();
        StartBackground(0);

        if(selectorSkull != null) {
            selectorSkull.SetActive(false);
        }

        active = new CarIntro(voicePrompt);
        active.Init(main);
    }

    /*	Function StartOptionMenu
	 *	Starts option menu.
	 */
    public void StartOptionMenu() {
        ClearSession();
        StartBackground(1);

        active = new OptionMenu(true);
        active.Init(main);
    }

	/*	Function StartChoosePlayerMenu
	 *	Starts choose player menu. Player can choose any character in continue mode.
	 */
	public void StartChoosePlayerMenu(string inOrigin) {
		ClearSession();
		StartBackground(0);

		PromptPlayerTwo(true);

		active = new ChoosePlayerMenu(inOrigin);
		active.Init(main);
	}

	/*	Function StartDifficultyUnlocked
	 *	Starts difficulty unlocked dialog.
	 */
	public void StartDifficultyUnlocked() {
		ClearSession();
		StartBackground(0);
		active = new DifficultyUnlocked();
		active.Init(main);
	}

    /*	Function StartDifficultyMenu
	 *	Starts the choose difficulty menu.
	 */
    public void StartDifficultyMenu() {
		ClearSession();
		StartBackground(1);
		active = new DifficultyMenu();
		active.Init(main);
	}


    /*	Function StartComputerMap
	 *	Starts computer map menu.
	 */
    public void StartComputerMap(bool clearMusic = true) {
		ClearSession();
        // Load makes sure the hud sprites and fade exist; it does nothing if they are already
        // loaded.
        Load();
        StartBackground(0);

        active = new ComputerMap(clearMusic);
        active.Init(main);
    }

	
	/*	Function StartLevelComplete
	 *	Starts level complete menu.
	 */
	public void StartLevelComplete() {
		ClearSession();
		StartBackground(0);
		active = new LevelComplete();
		active.Init(main);
	}

	
	/*	Function StartGameOver
	 *	Starts game over menu.
	 */
	public void StartGameOver() {
		ClearSession();
		StartBackground(0);
		active = new GameOverMenu();
		active.Init(main);
	}


	/*	Function StartCredits
	 *	Starts credits dialog.
	 */
	public void StartCredits(string callback = "LogoMenu") {
		ClearSession();
		StartBackground(0);
		active = new Credits(callback);
		active.Init(main);
	}


	/*	Function StartPauseMenu
     *	Starts pause menu.
     *	If force = false, the pause menu is only started when no menu is active.
     */
	public bool StartPauseMenu(bool force = false) {
        if(active != null && !force)
			return false;

		// Both players' held buttons are recorded, so the button that paused the game does not
		// also act on the new page.
		SetGamepad(1);
		SetGamepad(2);
		ClearSession();
		Load();
		StartBackground(0);

		// Stores game status so pause menu knows how should it react
		if(main.game.gameStatus != "gameMenu") {
			// Skipping this when the status is already "gameMenu" keeps a repeated pause from
			// overwriting the saved status with "gameMenu" itself; Resume restores the saved
			// value.
			storedGameStatus = main.game.gameStatus;
			main.game.gameStatus = "gameMenu";
		}

		// The fade rises toward 0.7 while the pause page is open.
		fadeActive = true;

		active = new PauseMenu();
		active.Init(main);

		return true;
	}

    /*	Function StartReplayList
	 *	Starts the replay list.
	 */
    public void StartReplayList() {
		ClearSession();
		StartBackground(0);
		active = new ReplayMenu();
		active.Init(main);
    }

	public void StartTestGreeting() {
		ClearSession();
		StartBackground(0);
		active = new TestGreetingMenu();
		active.Init(main);
	}

	/*	Function StartReloadLevel
	 *	Starts a new game level.
	 */
	public void StartReloadLevel() {
		// Loads main.devLevelName as it stands, without touching the area or level numbers.
		if(selectorSkull != null) {
			selectorSkull.SetActive(false);
		}
		
		ClearSession();

		main.devMode = true;
		canChangePlayers = false;
		storedGameStatus = "play";
		active = new LoadLevel();
		active.Init(main);
	}

	/*	Function StartLoadLevel
	 *	Starts a new game level.
	 */
	public void StartLoadLevel(int areaNr = -1, int levelNr = -1) {
		if(selectorSkull != null) {
			selectorSkull.SetActive(false);
		}

		ClearSession();

		// -1 means "use the current value"; levelNr is zero-based in gameData but one-based in the
		// level name. For areaNr 2 and levelNr 0 the name is "3-1_heatseekers". An areaNr outside
		// 0 to 5 leaves main.devLevelName unchanged, so the previous level name is loaded.
		if(areaNr == -1) areaNr = main.gameData.GetAreaNr();
		if(levelNr == -1) levelNr = main.gameData.GetLevelNr();
		levelNr++;

		switch(areaNr) {
			case 0:
				main.devLevelName = "1-" + levelNr + "_" + "hoodlum";
				break;
			case 1:
				main.devLevelName = "2-" + levelNr + "_" + "misconducts";
				break;
			case 2:
				main.devLevelName = "3-" + levelNr + "_" + "heatseekers";
				break;
			case 3:
				main.devLevelName = "4-" + levelNr + "_" + "no1_suspects";
				break;
			case 4:
				main.devLevelName = "5-" + levelNr + "_" + "warlords";
				break;
			case 5:
				main.devLevelName = "6-" + levelNr + "_" + "test";
				break;
		}

		StartLoadLevel(main.devLevelName);
	}


    /*	Function StartLoadLevel (v2)
     *  Starts a new game level based on the given level code.
     */
	public void StartLoadLevel(string inLevel) {
        // Derives the gameData numbers back from the name. The area tests run in order and the
        // first match wins; a name matching none leaves areaNr unchanged.
        main.devLevelName = inLevel;
        // A scene paused and left never resumed: its skip button is not the new level's.
        activateSkipOnResume = false;

        //Set areaNr
        if(inLevel.Contains("hoodlum"))         main.gameData.areaNr = 0;
        else if(inLevel.Contains("misconducts"))    main.gameData.areaNr = 1;
        else if(inLevel.Contains("heatseekers"))    main.gameData.areaNr = 2;
        else if(inLevel.Contains("no1"))            main.gameData.areaNr = 3;
        else if(inLevel.Contains("warlords"))       main.gameData.areaNr = 4;
		else if(inLevel.Contains("test"))			main.gameData.areaNr = 5;

        //Set levelNr
        switch(inLevel[2]) {
            // Only the character at index 2 is read, the level digit in names like
            // "3-1_heatseekers", which gives levelNr 0. A name shorter than three characters
            // throws, and any character other than 1 to 9 leaves levelNr unchanged.
            case '1':   main.gameData.levelNr = 0;break;
            case '2':   main.gameData.levelNr = 1;break;
            case '3':   main.gameData.levelNr = 2;break;
            case '4':   main.gameData.levelNr = 3;break;
            case '5':   main.gameData.levelNr = 4;break;
            case '6':   main.gameData.levelNr = 5;break;
            case '7':   main.gameData.levelNr = 6;break;
            case '8':   main.gameData.levelNr = 7;break;
            case '9':   main.gameData.levelNr = 8;break;
        }

        main.devMode = true;
        // Joining player two from gameplay is switched off, and storedGameStatus is reset so the
        // Resume that later restores game status sets "play".
        canChangePlayers = false;
        storedGameStatus = "play";
        active = new LoadLevel();
		active.Init(main);
	}

	#endregion

	#region Game Functions

	/// <summary>
	/// Pushes the current page onto paused and opens inMenu over it, so an active page must exist.
	/// The new page's orderOffset is 100 above the old one, so pages stack in draw order: a third
	/// page over offsets 0 and 100 gets 200. The covered page is hidden only when it draws an
	/// outline, and the fade follows whether the new page does.
	/// </summary>
	public void AddSubMenu(MenuPage inMenu, bool inheritController = true) {
		Load ();
		// The join prompt hides while any sub-page is open; Resume shows it again when the stack
		// empties.
		if(joinButton != null) joinButton.SetVisible(false);
		int cont = active.controller;
		active.Paused();
		paused.Add(active);
		int offset = active.orderOffset;
		if(active.GetOutlineEnabled()) {
			active.SetVisible(false);
		}
		active = inMenu;
		if(inheritController) active.controller = cont;
		active.orderOffset = offset + 100;
		active.Init(main);
		fadeActive = active.GetOutlineEnabled();
	}

	/// <summary>
	/// Pops every covered page, then calls Resume once more with an empty stack, which closes the
	/// menu layer.
	/// </summary>
	public void CompleteResume() {
		while(paused.Count > 0) Resume();
		Resume();
	}

	/// <summary>
	/// Closes back through the pause page. If it is on top, one Resume does it; if it is deeper,
	/// Resume repeats until the stack shrinks below that index or no page remains. Returns false
	/// when no pause page is found.
	/// </summary>
	public bool UnpauseResume() {
		if(active.menuId == "PauseMenu" || active.menuId == "MapPauseMenu") {
            Resume();
            return true;
		}

        for(int i = paused.Count - 1; i >= 0; --i) {
            if(paused[i].menuId == "PauseMenu" || paused[i].menuId == "MapPauseMenu") {
                while(paused.Count >= i && active != null) Resume();
                return true;
            }
        }
        return false;
	}

	/// <summary>
	/// Pops the top page. With an empty stack it closes the menu layer instead: Unload runs and,
	/// unless the closing page is LoadLevel, sound effects, game controls, game status, fade and a
	/// pending skip button are restored.
	/// </summary>
	public void Resume() {
		if(paused.Count == 0) {
			if(active != null && active.menuId == "LoadLevel") {
				Unload();
			} else {
				Unload();
				main.snd.SetMuteEffects(false);
				gamepad.SetGameControls();
				main.game.gameStatus = storedGameStatus;
				storedGameStatus = "play";
				fadeActive = false;
                
                if(activateSkipOnResume) {
                    main.game.hud.skipButton.Enable();
                    activateSkipOnResume = false;
                }
            }

            // Set on both paths, so a Start still held from the menu is ignored by RunDuringGame.
            p2ButtonUpBeforeDownFix = true;
			return;
		}
		// The covered page is brought back: repositioned, shown again if it has an outline,
		// refreshed, then told it resumed.
		if(active != null) {
			active.Kill();
			active = null;
		}
		if(selectorSkull != null) {
			selectorSkull.SetActive(false);
		}
		active = paused[paused.Count - 1];
		paused.RemoveAt(paused.Count - 1);
		active.AdjustPosition();

		if(active.GetOutlineEnabled()) {
			active.SetVisible(true);
			fadeActive = true;
		} else {
			fadeActive = false;
		}
		
		if(paused.Count == 0 && joinButton != null) joinButton.SetVisible(true);
		active.UpdateList();
		active.Resumed();
	}

	/// <summary>
	/// Closes a given page: the top one goes through Resume; a covered one is killed and dropped
	/// without changing active. Returns false if inMenu is not in the stack.
	/// </summary>
	public bool Resume(MenuPage inMenu) {
		if (active == inMenu) {
			Resume (); return true;
		}
		for (int i = 0; i < paused.Count; i++) {
			if (paused [i] == inMenu) {
				paused [i].Kill ();
				paused.RemoveAt (i);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Kills the whole stack and the join prompt and turns the fade downward; the background and
	/// skull are left to the caller.
	/// </summary>
	public void ClearSession() {
		if(active != null) {
			active.Kill();
			active = null;
		}
		foreach(MenuPage menu in paused) {
			menu.Kill();
		}
		paused.Clear();
		fadeActive = false;
		
		if (joinButton != null) {
			joinButton.Kill ();
			joinButton = null;
		}
	}
	
	/// <summary>
	/// Moves the single selector skull under inTransform at (inX, inY), creating it and loading its
	/// frames on first use. Its sorting order is 100 above the active page's offset, or 100 with no
	/// page, so a page at offset 200 gets a skull at 300.
	/// </summary>
	public void SetSkullPosition(int inX, int inY, Transform inTransform) {
		if(skullSprites == null) {
			skullSprites = Resources.LoadAll<Sprite>("Menu/SelectionSkull");
		}
		
		if(selectorSkull == null) {
			// Created with no sprite; UpdateMenu assigns frames from skullSprites.
			selectorSkull = new SpriteObject(main, "SelectorSkull", null, inX, inY, inTransform, "Menu", ((active != null) ? (active.orderOffset + 100) : 100), 1, 1, true);
		} else {
			selectorSkull.sprite.transform.SetParent(inTransform);
			selectorSkull.SetPos(inX, inY);
			selectorSkull.SetActive(true);
			selectorSkull.SetSortingOrder((active != null) ? (active.orderOffset + 100) : 100);
		}
	}
	#endregion



    #region Save Functionality

    public bool GetSaveActive() {
        return (saveIcon != null);
    }

    /// <summary>
    /// Shows the save icon and records inEvent as pending. Each call restarts the shared 15-second
    /// timeout, even for a duplicate, which is logged and not added a second time.
    /// </summary>
    public void SetAsyncEventActive(AsyncEvent inEvent) {
        if(saveSprites == null) {
            saveSprites = Resources.LoadAll<Sprite>("Menu/Saving");
        }

        if(saveIcon == null) {
            // Placed 25 units in from the right edge and 49 up from the bottom of the root's
            // scaled space.
            saveIcon = new SpriteObject(main, "SaveIcon", null, main.gfx.screenWidth / (main.gfx.maxRes * 2) - 25, -main.gfx.screenHeight / (main.gfx.maxRes * 2) + 49, go.transform, "Menu", 140, 1, 1, false);
        }
        saveIcon.SetActive(true);

        asyncStart = Time.time;

        if(asyncEvents.Contains(inEvent)) {
            Debug.LogWarning("Warning: There is already a " + inEvent + " async event running!");
        } else {
            asyncEvents.Add(inEvent);
        }
    }

    /// <summary>
    /// Removes one entry for inEvent; the icon and its frames are dropped only once no event is
    /// pending.
    /// </summary>
    public void SetAsyncEventInactive(AsyncEvent inEvent) {
        asyncEvents.Remove(inEvent);

        if(asyncEvents.Count == 0) {
            saveSprites = null;
            if(saveIcon != null) {
                saveIcon.Kill();
                saveIcon = null;
            }
        }
    }

    /// <summary>
    /// Builds the corner prompt: a join text with one player, a leave text with two players and
    /// showRemove, otherwise an empty text. "#0#" in the localized string becomes player two's
    /// button token when they use icons, or their key's text. For an empty text promptSize stays
    /// all zeros and the sprite null, so the prompt object exists but shows nothing.
    /// </summary>
    public void PromptPlayerTwo(bool showRemove = false) {
        showRemovePrompt = showRemove;

		string prompt = "";
		if(main.gameData.players == 1) {
			if(main.gamepad.GetUsesIconography(2)) {
				prompt = main.gameText.GetString("playerJoinConsole").Replace("#0#", StringToButtonCode(gamepad.GetAssignedJumpButton(false, true)));
			} else {
				prompt = main.gameText.GetString("playerJoinPC").Replace("#0#", KeyCodeToString(gamepad.JumpKey_p1));
			}
		} else if(showRemove) {
            if(main.gamepad.GetUsesIconography(2)) {
                prompt = main.gameText.GetString("playerLeaveConsole").Replace("#0#", StringToButtonCode(gamepad.GetAssignedActionButton(false, true)));
            } else {
                prompt = main.gameText.GetString("playerLeavePC").Replace("#0#", KeyCodeToString(gamepad.ActionKey_p1));
            }
        }
		
		Sprite promptSprite = null;
		int[] promptSize = new int[4];
		if(prompt != "") {
			promptSize = gfx.GetSmallTextSize(prompt, 4, true);
			promptSprite = gfx.GetSmallTextSprite(prompt, 4, promptSize, true);
		}
		
		if(joinButton == null) {
            joinButton = new SpriteObject(main, "PressbuttonText", null, 0, 0, go.transform, "Menu", 101, 1, 1, true);
        }

        // Right-aligned: the text's left edge sits promptSize[0] plus 10 units in from the right
        // edge, 10 units above the bottom.
        joinButton.SetPos(gfx.screenWidth / (gfx.maxRes * 2) - promptSize[0] - 10, -gfx.screenHeight / (gfx.maxRes * 2) + 10);
		joinButton.SetSprite(promptSprite);

    }

    public void RemovePlayerTwoPrompt() {
        if(joinButton != null) {
            joinButton.Kill();
            joinButton = null;
        }
    }

    #endregion

    #region Sound management

    /// <summary>
    /// Hands out one shared menu source, fetched from the sound system on first request.
    /// </summary>
    public AudioSource GetTransferableAudioSource() {
        if(transferableSource == null) {
            transferableSource = main.snd.GetMenuAudioSource();
        }
        return transferableSource;
    }
    /// <summary>
    /// A different source already held goes back to the sound system before being replaced; passing
    /// the held one changes nothing.
    /// </summary>
    public void SetTransferableAudioSource(AudioSource inSource) {
        if(transferableSource != null && transferableSource != inSource) {
            main.snd.ReturnMenuLoop(transferableSource);
        }
        transferableSource = inSource;
    }

    #endregion
    #region Post Game UI Behaviour

	/*	Function QuestionJoin
	 *	Creates a question prompt to add player two.
	 */
	public void QuestionJoin() {
		// Controller 0 makes DisplayQuestion open the page without inheriting the active page's
		// controller.
		DisplayQuestion("JoinPl2", main.gameText.GetString("joinPlayer2Message"), null, 0);
	}

    /*	Function QuestionLeave
	 *	Creates a question prompt to remove player two.
	 */
    public void QuestionLeave(bool p2Activated = false) {
		// p2Activated picks the leave text, for player two leaving by their own press, over the
		// kick text.
		DisplayQuestion("RemovePl2", main.gameText.GetString(p2Activated ? "leavePlayer2Message" : "kickPlayer2Message"), null, 0);
	}
    
    public void DisplayQuestion(string inCallback, string inQustion, string[] inSubheading = null, int inController = 1) {
        // With no page nothing opens, since AddSubMenu needs a page to push.
        if(active == null) return;
        AddSubMenu(new QuestionMenu(inCallback, inQustion, inSubheading, inController), (inController != 0));
    }

    /// <summary>
    /// Acts on the join and leave answers first, then passes the answer to every covered page,
    /// oldest first, and to the active page. active is checked again afterwards because an answer
    /// can close it.
    /// </summary>
    public void AnswerQuestion(string inCallback, bool inAnswer) {
        if(inCallback == "RemovePl2" && inAnswer) {
            ChangePlayerNumber(1);
            gamepad.ClearAssignedController(1);
        }
		if(inCallback == "JoinPl2" && inAnswer) {
			// Joining without a chosen character goes through character selection, which opens
			// only from gameplay (pausing first) or from the pause page; in all other cases the
			// count changes at once.
			if(main.gameData.player2Character == Character.None && (active == null || active.menuId == "PauseMenu")) {
				if(active == null)
					main.game.PauseGame(true);
				AddSubMenu(new SubChoosePlayerMenu());
			} else {
				ChangePlayerNumber(2);
			}
		}

        if(active != null) {
            for(int i = 0; i < paused.Count; ++i) {
                paused[i].AnswerQuestion(inCallback, inAnswer);
            }

            active.AnswerQuestion(inCallback, inAnswer);

            if(active != null) {
                active.UpdateList();
            }
        }
    }

	/// <summary>
	/// Applies a new player count. A pause page on top is closed first, with music resumed.
	/// </summary>
	public void ChangePlayerNumber(int inVal) {
        main.gameData.players = inVal;
		if(main.mainMenu.active != null) {
			if(main.mainMenu.active.menuId == "PauseMenu" || main.mainMenu.active.menuId == "MapPauseMenu") {
				main.snd.ResumeMusic();
				Resume();
			}
		}
		// Back to one player: player two's kills move to player one (12 and 5 become 17 and 0),
		// player two's data is stored and the character removed.
		if(main.gameData.players == 1) {
			if(main.game != null) {
				main.game.player1Kills += main.game.player2Kills;
				main.game.player2Kills = 0;
				main.game.StorePlayerData(main.game.playerB, 1, false);
				main.game.RemovePlayerTwo();
				main.game.PlayerChange();
			}
		} else if(main.gameData.player2Character == Character.None) {
            // Two players but no character yet: with a save slot open, the level is completed and
            // the character page opens, told whether it came from gameplay or from the named page.
            if(main.gameData.slotId != -1) {
                if(main.gameData.GetMapStatus() != "area") {
                    main.gameData.SetMapStatus("level");
                }
				if(main.game != null) {
					main.game.ContinueLevelComplete(true);
				}

				main.mainMenu.StartChoosePlayerMenu((active == null) ? "Game" : active.menuId);
			}
		} else if(active == null) {
            if(main.game != null) {
                // Player two spawns 15 units left of player one when IsLocGround holds at that
                // spot, otherwise on player one's position: with player one at (200, 80) and
                // ground at (185, 80), player two starts at 185. If player one is paused, player
                // two takes player one's tempX and tempY and pauses too.
                float tempX = main.game.player.locX;
                float tempY = main.game.player.locY;
                main.game.JoinPlayerTwo(tempX + (main.game.IsLocGround((int)tempX - 15, (int)tempY) ? -15 : 0), tempY);
                if(main.game.player.gameStatus == "pause") {
                    main.game.playerB.locX = main.game.player.tempX;
                    main.game.playerB.locY = main.game.player.tempY;
                    main.game.playerB.Pause();
                }
				main.game.PlayerChange();
			}
			
			main.snd.InitTwoPlayerSound();
			main.snd.InitCharacterSound();

			// Level sound clips start loading; if they are not ready yet, the game pauses behind a
			// loading page.
			main.loadManager.StartLoadLevelClipBundles();
			if(!main.loadManager.IsLevelClipsLoaded()) {
				main.game.PauseGame(true);
				main.mainMenu.AddSubMenu(new LoadingResources());
			}
		}

		// The active page is told first; if it does not claim the change, covered pages are asked
		// from the top down until one returns true.
		if(active != null && !active.ChangedPlayerNumber()) {
			for(int i = paused.Count - 1; i >= 0; --i) {
				if(paused[i].ChangedPlayerNumber()) {
					break;
				}
			}
		}
	}

    /// <summary>
    /// Pauses gameplay when no page is open, then stacks the sign-out message; StorageDisposed
    /// below does the same with the storage message.
    /// </summary>
    public void ActiveUserSignedOut() {
        Load();
        main.snd.PlayMenuSound(main.mainMenu.startSound, 1);
        if(active == null)
            main.game.PauseGame(true);
        AddSubMenu(new UserSignedOut());
    }

    public void StorageDisposed() {
        Load();
        main.snd.PlayMenuSound(main.mainMenu.startSound, 1);
        if(active == null)
            main.game.PauseGame(true);
        AddSubMenu(new StorageDisconnected());
    }

    public void UserSignIn(bool success, string inName = "") {
        if(active != null) {
            active.UserSignIn(success);
        }
        for(int i = 0; i < paused.Count; ++i) {
            paused[i].UserSignIn(success);
        }
    }

    /// <summary>
    /// StorageInitiated and the five load, save and delete handlers below all clear their pending
    /// event, which may drop the save icon, then notify the active page and every covered page; the
    /// five also stack an error page on failure.
    /// </summary>
    public void StorageInitiated(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {
        SetAsyncEventInactive(AsyncEvent.InitiateStorage);

        if(active != null) {
            active.StorageInitiated(success);
        }
        for(int i = 0; i < paused.Count; ++i) {	
            paused[i].StorageInitiated(success);
        }
    }
	
    public void CompletedLoadInfo(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {
        SetAsyncEventInactive(AsyncEvent.LoadInfo);

        if(active != null) {
            active.CompletedLoadInfo(success);
        }
        for(int i = 0; i < paused.Count; ++i) {	
            paused[i].CompletedLoadInfo(success);
        }
        // Corrupt data gets its own message, NotFound gets none, and any other code, including
        // None from the timeout, gets the generic load message.
        if(!success) {
            if(returnCode == AsyncReturnCode.CorruptData) {
                AddSubMenu(new MessageMenu(main.gameText.GetString("failedLoadCorruptData")));
            } else if(returnCode != AsyncReturnCode.NotFound) {
                AddSubMenu(new MessageMenu(main.gameText.GetString("failedLoadInfo")));
            }
        }
    }
    public void CompletedLoadSlot(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {
        SetAsyncEventInactive(AsyncEvent.LoadSlot);

        if(active != null) {
            active.CompletedLoadSlot(success);
        }
        for(int i = 0; i < paused.Count; ++i) {	
            paused[i].CompletedLoadSlot(success);
        }
        if(!success) {
            if(returnCode == AsyncReturnCode.CorruptData) {
                AddSubMenu(new MessageMenu(main.gameText.GetString("failedLoadCorruptData")));
            } else if(returnCode != AsyncReturnCode.NotFound) {
                AddSubMenu(new MessageMenu(main.gameText.GetString("failedLoadSlot")));
            }
        }
    }

    public void CompleteSaveInfo(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {
        SetAsyncEventInactive(AsyncEvent.SaveInfo);

        if(active != null) {
            active.CompleteSaveInfo(success);
        }
        for(int i = 0; i < paused.Count; ++i) {	
            paused[i].CompleteSaveInfo(success);
        }
        if(!success) {
			// SaveErrorHandle covers lack of space and corrupt data; any other code gets a retry
			// page for this save.
			if(!SaveErrorHandle(returnCode, AsyncActionCode.SaveInfo)) {
				AddSubMenu(new RetryMessageMenu(AsyncActionCode.SaveInfo, main.gameText.GetString("failedSaveInfo")));
			}
        }
    }
    public void CompleteSaveSlot(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {
        SetAsyncEventInactive(AsyncEvent.SaveSlot);

        if(active != null) {
            active.CompleteSaveSlot(success);
        }
        for(int i = 0; i < paused.Count; ++i) {	
            paused[i].CompleteSaveSlot(success);
        }
        if(!success) {
			if(SaveErrorHandle(returnCode, AsyncActionCode.SaveSlot)) {
                // Save error already handled
            } else {
                AddSubMenu(new RetryMessageMenu(AsyncActionCode.SaveSlot, main.gameText.GetString("failedSaveSlot")));
            }
        }
    }
    public void CompleteDeleteSlot(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None) {
        SetAsyncEventInactive(AsyncEvent.DeleteSlot);

        if(active != null) {
            active.CompleteDeleteSlot(success);
        }
        for(int i = 0; i < paused.Count; ++i) {	
            paused[i].CompleteDeleteSlot(success);
        }
        if(!success) {
			if(SaveErrorHandle(returnCode, AsyncActionCode.DeleteSlot)) {
                // Save error already handled
            } else {
                // Delete failures with other codes get a plain message, with no retry.
                AddSubMenu(new MessageMenu(main.gameText.GetString("failedDeleteSlot")));
            }
        }
    }

	/// <summary>
	/// Returns true when it showed a page: lack of space offers a retry of actionCode, corrupt data
	/// a plain message.
	/// </summary>
	private bool SaveErrorHandle(AsyncReturnCode returnCode, AsyncActionCode actionCode = AsyncActionCode.None) {
		if(returnCode == AsyncReturnCode.NotEnoughSpace) {
			AddSubMenu(new RetryMessageMenu(actionCode, main.gameText.GetString("failedSaveSpace")));
			return true;
		} else if(returnCode == AsyncReturnCode.CorruptData) {
			AddSubMenu(new MessageMenu(main.gameText.GetString("failedSaveCorruptData")));
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reuses the oldest returned branch, otherwise creates a new one under the menu root. A reused
	/// object comes back in the state it was returned in.
	/// </summary>
	public GameObject GetBranch() {
		GameObject newBranch;
		if(branch.Count == 0) {
			newBranch = new GameObject("MenuBranch");
			newBranch.transform.SetParent(go.transform, false);
		} else {
			newBranch = branch[0];
			branch.RemoveAt(0);
		}
		return newBranch;
	}

	/// <summary>
	/// Ignores null and branches already pooled, so returning one twice cannot hand it out twice.
	/// </summary>
	public void ReturnBranch(GameObject inBranch) {
		if(inBranch != null && !branch.Contains(inBranch)) {
			branch.Add(inBranch);
		}
	}

	/// <summary>
	/// The cast applies to inTime before dividing: 125.5 gives 125 / 60 = 2 minutes and 5.5
	/// seconds, "2:05.50". Minutes are neither padded nor capped, so 3600 gives "60:00.00".
	/// </summary>
	public string ToTimeString(float inTime) {
		return ((int) inTime / 60) + ":" + (inTime % 60).ToString("00.00");
	}
	/// <summary>
	/// 125 gives "2:05".
	/// </summary>
	public string ToTimeString(int inTime) {
		return (inTime / 60) + ":" + (inTime % 60).ToString("00");
	}

	/// <summary>
	/// Sets the alpha at once; the next update pass then steps it toward 0.7 or 0 depending on
	/// fadeActive.
	/// </summary>
	public void SetFadeAlpha(float inAlpha = 0.7f) {
		fadeAlpha = inAlpha;
		if(fade != null) {
			fade.SetAlpha(fadeAlpha);
		}
	}

	#endregion

	#region Character Icons

	/// <summary>
	/// Turns a button name into the text token used in prompts; names not listed get the default
	/// token.
	/// </summary>
	public string StringToButtonCode(string inString) {
		switch(inString) {
            case "Fire":        return "#bC#";
            case "Fire2":       return "#bB#";
            case "Jump":        return "#bA#";
            case "Action":      return "#bD#";
            case "Dash":        return "#bE#";
            case "B8":          return "#bF#";
			case "B9":          return "#bG#";
			case "B10":			return "#bH#";
            case "Start":       return "#bX#";
            case "Back":        return "#bY#";
            default:            return "#bØ#";
		}
	}
	/// <summary>
	/// Same button names as StringToButtonCode, mapped to a second set of tokens, with its own
	/// default.
	/// </summary>
	public string StringToOrangeButtonCode(string inString) {
		switch(inString) {
			case "Fire":        return "#bĊ#";
			case "Fire2":       return "#bḂ#";
			case "Jump":        return "#bȦ#";
			case "Action":      return "#bḊ#";
			case "Dash":        return "#bĖ#";
            case "B8":          return "#bḞ#";
            case "B9":          return "#bĠ#";
            case "B10":         return "#bḢ#";
			case "Start":       return "#bẊ#";
			case "Back":        return "#bẎ#";
			default:            return "#bǾ#";
		}
	}
	/// <summary>
	/// Localized label for a button name; names not listed give an empty string.
	/// </summary>
	public string ButtonToString(string inString) {
		switch(inString) {
			case "Start":       return main.gameText.GetString("pause");
			case "Fire":        return main.gameText.GetString("shoot");
			case "Fire2":       return main.gameText.GetString("action");
			case "Jump":        return main.gameText.GetString("jump");
			case "Action":      return main.gameText.GetString("throw");
			case "Dash":        return main.gameText.GetString("dash");
			default:            return "";
		}
	}
	/// <summary>
	/// Listed keys get fixed tokens. Other keys use the lowercased enum name with "keypad" turned
	/// into "num", "alpha" removed and "left" and "right" shortened to "l." and "r.": Keypad5 gives
	/// "#knum5#", Alpha3 "#k3#", LeftShift "#kl.shift#".
	/// </summary>
	public string KeyCodeToString(KeyCode inKey) {
		switch(inKey) {
            case KeyCode.Delete:                return "#kdel#";
            case KeyCode.Return:                return "#kenter#";
            case KeyCode.LeftControl:           return "#kl.ctrl#";
            case KeyCode.RightControl:          return "#kr.ctrl#";
            case KeyCode.RightAlt:              return "#kalt.gr#";
            case KeyCode.SysReq:                return "#ksys.rq#";
            case KeyCode.Print:                 return "#kprt.sc#";
            case KeyCode.Escape:                return "#kesc#";
            case KeyCode.Insert:                return "#kins#";
            case KeyCode.Numlock:               return "#knum.lk#";
            case KeyCode.ScrollLock:            return "#kscr.lk#";
            case KeyCode.Comma:                 return "#k,#";
            case KeyCode.LeftArrow:             return "#k←#";
            case KeyCode.RightArrow:            return "#k→#";
            case KeyCode.UpArrow:               return "#k↑#";
            case KeyCode.DownArrow:             return "#k↓#";
            default:
                string keyText = inKey.ToString().ToLower();
                keyText = keyText.Replace("keypad", "num").Replace("alpha", "").Replace("left", "l.").Replace("right", "r.");
				return "#k" + keyText + "#";
		}
	}
	#endregion

	#region Language and Iconography Updates
	/// <summary>
	/// Rebuilds the join prompt only for player two, since it shows player two's binding, then
	/// forwards the change to every page.
	/// </summary>
	public void IconographyUpdated(int inPlayer) {
		if(joinButton != null && inPlayer == 2) {
			PromptPlayerTwo(showRemovePrompt);
		}
		if(active != null) {
			active.IconographyUpdated(inPlayer);
		}
		for(int i = 0; i < paused.Count; ++i) {	
			paused[i].IconographyUpdated(inPlayer);
		}
	}

	/// <summary>
	/// The prompt text is localized, so it is rebuilt on any language change before the pages are
	/// told.
	/// </summary>
	public void LanguageUpdated() {
		if(joinButton != null) {
			PromptPlayerTwo(showRemovePrompt);
		}
		if(active != null) {
			active.LanguageUpdated();
		}
        for(int i = 0; i < paused.Count; ++i) {
            paused[i].LanguageUpdated();
        }
	}
	#endregion
}
