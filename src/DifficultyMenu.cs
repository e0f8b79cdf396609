/*
 * Difficulty picker with four difficulty rows and a back row. Init builds the rows, dims the
 * insane row while the game has never been completed, creates an overlay sprite and a description
 * sprite, and queues three difficulty sounds for loading. Moving the cursor up or down calls
 * Select, which plays the row's sound and sets a shake length. Update turns that length into a
 * decaying shake of the main menu background and fades the previous sound out over 30 frames.
 * Confirming stores the row index as the difficulty, and Kill restores the background position and
 * returns both audio sources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;


public class DifficultyMenu : MenuPage {

    /// <summary>
    /// True while gameCompletion is 0. The insane row can still be selected, but ClickStart shows a
    /// message instead of starting.
    /// </summary>
    private bool insaneLocked = false;
    private SpriteObject overlay;
    private SpriteObject description;
    private Sprite[] overlaySprites;
    /// <summary>
    /// Frames of shake left. Select sets it to 15, 20 or 25, and Update counts it down.
    /// </summary>
    private int shakeTime = 0;
    /// <summary>
    /// Running phase fed into the sine offsets. It grows by shakeTime each frame and resets to 0
    /// when the shake ends.
    /// </summary>
    private int shakePos = 0;
    /// <summary>
    /// Resting background position. Every shake offset is added to it, and Kill puts it back.
    /// </summary>
    private Vector3 backgroundStartPos;
    private AudioSource source;
    /// <summary>
    /// Sound of the previously selected row, faded out by Update while fadeSourceTime counts from 0
    /// to 30.
    /// </summary>
    private AudioSource fadeSource;
    private int fadeSourceTime = 0;

    public override void Init(Main inMain) {
        menuId = "DifficultyMenu";
        headlineString = inMain.gameText.GetString("selectDifficulty");
        // Cursor starts on row 1. Row 0 gets no overlay and no shake in UpdateList and Select.
        selection = 1;
        selectionStrings = new string[]{inMain.gameText.GetString("difficulty0"),
                        inMain.gameText.GetString("difficulty1"),
                        inMain.gameText.GetString("difficulty2"),
                        inMain.gameText.GetString("difficulty3"),
                        inMain.gameText.GetString("back")};

        base.Init(inMain);

        // Must run after base.Init because it indexes selectionObjects. Half alpha only marks the
        // row as locked.
        insaneLocked = main.gameData.gameCompletion == 0;

        if (insaneLocked) {
            selectionObjects[3].SetAlpha(0.5f);
        }

        overlay = new SpriteObject(main, "DifficultyOverlay", null, 0, 0, content.transform, "Menu", 1, 1f, 1f, true);
        overlaySprites = Resources.LoadAll<Sprite>("Menu/DifficultyOverlay");

        description = new SpriteObject(main, "DifficultyDescription", null, 0, 0, content.transform, "Menu", 2, 1f, 1f, true);

        UpdateList();

        backgroundStartPos = mainMenu.go.transform.position;

        snd.AddLevelClip("DifficultyNormal", "Audio/Gui/Gui/DifficultyNormal", false);
        snd.AddLevelClip("DifficultyHard", "Audio/Gui/Gui/DifficultyHard", false);
        snd.AddLevelClip("DifficultyBadass", "Audio/Gui/Gui/DifficultyBadass", false);
        main.loadManager.StartLoadLevelClipBundles();
    }

    public override void UpdateList() {
        base.UpdateList();

        // overlay is still null if UpdateList runs before Init has created it, so then only the
        // base list is updated.
        if (overlay == null) {
            return;
        }

        // Row 0 and the back row show no overlay. Rows 1 to 3 use overlaySprites[selection - 1],
        // clamped so a shorter set repeats its last sprite; for example, row 3 with two sprites
        // loaded uses index 1.
        if (selection <= 0 || selection == selectionStrings.Length - 1) {
            overlay.SetSprite(null);
        } else {
            overlay.SetSprite(overlaySprites[Mathf.Clamp(selection - 1, 0, overlaySprites.Length - 1)]);
        }

        if (selection == selectionStrings.Length - 1) {
            description.SetSprite(null);
        } else {
            // Every row except back gets the text keyed "difficultyDescription" plus the row
            // number. Its y is the last row's local y, negated, plus 25.
            description.SetSprite(gfx.GetSmallTextSpriteSplit(main.gameText.GetString("difficultyDescription" + selection.ToString()), 0, "center", "default", "top", true, 5));
            description.SetPosY(-selectionObjects[selectionObjects.Length - 1].GetTransform().transform.localPosition.y + 25);
        }
    }

    public override bool ClickDown(int player) {
        if (InputDenied(player) || menuLength == 1) {
            return false;
        }

        // Select runs on every successful move, so reaching a row already plays its sound and
        // starts its shake. A blocked move plays nothing.
        if (MoveSelection(menuWidth)) {
            Select();
            return true;
        }

        return false;
    }

    public override bool ClickUp(int player) {
        if (InputDenied(player) || menuLength == 1) {
            return false;
        }

        if (MoveSelection(-menuWidth)) {
            Select();
            return true;
        }

        return false;
    }

    public void Select() {
        // Row 0 uses the shared select sound without shake. The back row goes through
        // PlayMenuSound and leaves source untouched.
        AudioClip selectedSound = null;
        switch (selection) {
        case 0:
            if (snd.audioClips.ContainsKey(mainMenu.selectSound)) {
                selectedSound = snd.audioClips[mainMenu.selectSound];
            }
            break;
        case 1:	// normal
            if (snd.levelClips.ContainsKey("DifficultyNormal")) {
                selectedSound = snd.levelClips["DifficultyNormal"];
            }
            shakeTime = 15;
            break;
        case 2:	// hard
            if (snd.levelClips.ContainsKey("DifficultyHard")) {
                selectedSound = snd.levelClips["DifficultyHard"];
            }
            shakeTime = 20;
            break;
        case 3:	// insane
            if (snd.levelClips.ContainsKey("DifficultyBadass")) {
                selectedSound = snd.levelClips["DifficultyBadass"];
            }
            shakeTime = 25;
            break;
        default:
            snd.PlayMenuSound(mainMenu.selectSound, 1f);
            break;
        }

        // The sound already playing is handed to fadeSource to fade out over 30 frames. If
        // fadeSource was still fading, it is returned first.
        if (selectedSound != null) {
            if (source != null) {
                if (fadeSource != null) {
                    snd.ReturnMenuLoop(fadeSource);
                }
                fadeSourceTime = 0;
                fadeSource = source;
            }
            // A new source is taken for every clip played here. Update returns it once it stops
            // playing.
            source = snd.GetMenuAudioSource();
            source.clip = selectedSound;
            source.Play();
        }
    }

    public override void Update(bool inUpdateControls) {
        if (shakeTime > 0) {
            // Example for shakeTime 15: shakePos climbs 15, 29, 42 and so on while shakeTime
            // drops. The factor Mathf.Min(shakeTime / 5, 1) stays 1 until the last five frames,
            // then falls 0.8, 0.6, 0.4, 0.2 and 0.
            shakePos += shakeTime;
            shakeTime--;
            if (shakeTime == 0) {
                shakePos = 0;
            }
        }

        // The horizontal offset swings up to 4 units and the vertical up to 1, both scaled by
        // gfx.myRes. With shakeTime 0 the factor is 0, so the background sits exactly at
        // backgroundStartPos.
        mainMenu.go.transform.position = backgroundStartPos + new Vector3(Mathf.Sin(shakePos / 15.6f) * 4 * Mathf.Min(shakeTime / 5f, 1f),
                                                                            Mathf.Sin((shakePos - 5) / 14f) * Mathf.Min(shakeTime / 5f, 1f), 0) * gfx.myRes;

        if (source != null && !source.isPlaying) {
            snd.ReturnMenuLoop(source);
            source = null;
        }
        if (fadeSource != null) {
            fadeSourceTime++;
            // Linear fade, for example volume 0.5 at frame 15. The source is returned at frame 30,
            // or earlier if it stops playing.
            fadeSource.volume = 1 - fadeSourceTime / 30f;
            if (!fadeSource.isPlaying || fadeSourceTime == 30) {
                snd.ReturnMenuLoop(fadeSource);
                fadeSource = null;
            }
        }
    }

    public override bool ClickStart(int player, int button) {
        // Only button 0 confirms.
        if (InputDenied(player) || button != 0) {
            return false;
        }

        if (selection == selectionStrings.Length - 1) {
            return ClickBack(player);
        }

        // selectionStrings.Length - 2 is the insane row. When locked, it shows a message instead of starting the
        // game.
        if (selection == selectionStrings.Length - 2 && insaneLocked) {
            mainMenu.AddSubMenu(new MessageMenu("", main.gameText.GetString("insaneLocked").Split('\n'), 1), true);
            return true;
        }

        // Stores the row index, 0 to 3, as the difficulty and passes menuId to
        // StartChoosePlayerMenu.
        main.gameData.Difficulty = selection;
        mainMenu.StartChoosePlayerMenu(menuId);

        return true;
    }

    public override bool ClickBack(int player) {
        if (InputDenied(player)) {
            return false;
        }

        // With no save slots, back leads to the start menu; otherwise it leads to the slot menu.
        if (main.gameData.saveSlots.Count == 0) {
            mainMenu.StartStartMenu();
        } else {
            mainMenu.StartSlotMenu();
        }

        return true;
    }

    public override void Kill() {
        // Removes any shake offset left on the shared background before the page goes away.
        mainMenu.go.transform.position = backgroundStartPos;
        if (source != null) {
            snd.ReturnMenuLoop(source);
            source = null;
        }
        if (fadeSource != null) {
            snd.ReturnMenuLoop(fadeSource);
            fadeSource = null;
        }
        if (overlay != null) {
            overlay.Kill();
            overlay = null;
        }
        if (description != null) {
            description.Kill();
            description = null;
        }
        base.Kill();
    }
}
