/*
 * Title screen that plays a timed logo intro, waits for a key press, then fades out and opens the
 * start menu. Update drives everything from the frame counter time and the status string. "show"
 * runs the intro timeline from 280 upward. "toLoader" restarts time at 0 for a 30-frame fade and
 * switches menus at 75. "nameFlash" blinks the userId sprite before switching. ClickAnykey is the
 * only route from "show" to "toLoader" and is ignored before frame 448. Falling ash sprites are
 * animated from a table of frame and duration pairs, and Kill releases the sprites the page holds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;
using Rewired;


public class LogoMenu : MenuPage {

    /// <summary>
    /// When true, Init jumps the timeline to the end of the intro and skips loading the impact
    /// sound.
    /// </summary>
    private bool fast;
    private GameObject build;
    private SpriteObject pressAnyButton;
    private Sprite anyButtonSprite;
    private int buttonTime = 0;
    private SpriteObject logo;
    private SpriteObject logoBackground;
    private SpriteObject logoBackgroundOverlay;
    private SpriteObject flash;
    private SpriteObject shoot;
    private SpriteObject background;
    private SpriteObject manhole;
    private SpriteObject profiles;
    private SpriteObject easyText;
    private SpriteObject userId;
    private Sprite[] sprites;
    /// <summary>
    /// Number of ash sprites. Kill loops over this many.
    /// </summary>
    private int ashLength;
    private SpriteObject[] ash;
    private Sprite[] ashFrames;
    /// <summary>
    /// Pairs of (ash frame index, frames to show it). ashAnimLength is the number of pairs.
    /// </summary>
    private int[] ashAnim;
    private int ashAnimLength;
    /// <summary>
    /// Upper bound of the random x at which an ash piece respawns. It is 280 during the intro and
    /// becomes 80 at frame 600, or at once in fast mode.
    /// </summary>
    private int ashStart = 280;

    public LogoMenu(bool inFast = false) {
        fast = inFast;
    }

    public override void Init(Main inMain) {
        menuId = "LogoMenu";
        requestController = false;

        base.Init(inMain);

        // Raised after base.Init, so the intro sprites below are layered relative to the raised
        // value.
        orderOffset += 1000;

        sprites = mainMenu.sprites;

        // y is capped at 72. For example, if screenHeight / (maxRes * 2) is 100, the prompt sits
        // at 65 instead.
        pressAnyButton = new SpriteObject(main, "PressbuttonText", null, 0, Mathf.Min(72, gfx.screenHeight / (gfx.maxRes * 2) - 35), mainMenu.go.transform, "Menu", 80, 1f, 1f, false);
        UpdatePressAnyKey();

        string elveFenCopyright = "© Example Studio 2020";
        int[] elveFenCopyrightSize = gfx.GetSmallTextSize(elveFenCopyright);
        // Centred by shifting x left by half the measured text width. It sits 20 above the same
        // half-height value.
        easyText = new SpriteObject(main, "ElveFenCopyright",
                                    gfx.GetSmallTextSprite(elveFenCopyright, 0, elveFenCopyrightSize),
                                    -elveFenCopyrightSize[0] / 2, gfx.screenHeight / (gfx.maxRes * 2) - 20, mainMenu.go.transform, "Menu", 80, 1f, 1f, true);

        main.GetFade().InstantFadeIn();
        buttonTime = 0;
        // The intro timeline starts at 280, so the first Update already runs frame 281 and the
        // logo appears at 285.
        time = 280;

        logoBackground = new SpriteObject(main, "LogoBackground", sprites[30], -139, -25, mainMenu.background.transform, "Menu", orderOffset + 1, 1f, 1f, false);
        logo = new SpriteObject(main, "Logo", sprites[31], 0, -8, logoBackground.GetTransform(), "Menu", orderOffset + 3, 1f, 1f, false);
        logoBackgroundOverlay = new SpriteObject(main, "LogoBackgroundOverlay", sprites[87], -139, -25, mainMenu.background.transform, "Menu", orderOffset + 4, 1f, 1f, false);
        flash = new SpriteObject(main, "flash", sprites[53], 24, -37, logoBackground.GetTransform(), "Menu", orderOffset + 4, 1f, 1f, false);

        background = new SpriteObject(main, "LitBackground", sprites[1], 0, 0, mainMenu.background.transform, "Menu", -2, 1f, 1f, true);
        manhole = new SpriteObject(main, "LitManhole", sprites[16], -156, 72, mainMenu.background.transform, "Menu", 0, 1f, 1f, true);
        profiles = new SpriteObject(main, "CharachterProfiles", sprites[2], -47, 54, mainMenu.background.transform, "Menu", -1, 1f, 1f, true);
        shoot = new SpriteObject(main, "shoot", null, -47, 56, mainMenu.background.transform, "Menu", orderOffset + 4, 1f, 1f, true);

        ashLength = 128;
        ash = new SpriteObject[ashLength];
        ashFrames = Resources.LoadAll<Sprite>("Effects/Ash");

        ashAnim = new int[] {2,20, 3,8, 4,9, 5,10, 6,9, 7,8, 0,5, 1,8, 16,4, 15,20, 14,5, 13,5, 12,5, 11,20, 10,20, 9,20, 8,20, 16,4, 15,20, 14,60, 13,5, 12,5, 11,20, 10,20, 9,10, 8,40};
        // The table holds 26 pairs, so ashAnimLength is 26.
        ashAnimLength = ashAnim.Length / 2;

        // Pieces are spread across the table by i % 26. For example, piece 30 starts on pair 4
        // (frame 6) with a random countdown of 1 to 8 frames. Pieces are parented to the logo and
        // given random speeds that DoAsh divides down.
        for (int i = 0; i < ashLength; i++) {
            int ashNr = i % ashAnimLength;
            int frameNr = ashAnim[ashNr * 2];
            SpriteObject ashPiece = new SpriteObject(main, "ash", ashFrames[frameNr], Random.Range(0, 400), Random.Range(0, -80), logo.GetTransform(), "Menu", orderOffset + 50, 1.2f, 1.2f, false);
            ashPiece.animNr = frameNr;
            ashPiece.time = Random.Range(1, ashAnim[ashNr * 2 + 1]);
            ashPiece.speedX = Random.Range(150f, 400f);
            ashPiece.speedY = Random.Range(0f, 100f);
            ash[i] = ashPiece;
        }

        if (fast) {	// Skip start menu intro animation
            // 447 makes the first Update reach 448, the frame where the prompt appears and
            // ClickAnykey starts accepting input. The logo background is placed where the intro
            // animation would have left it.
            time = 447;
            ashStart = 80;
            logoBackground.SetPos(-139, -25);
            logoBackground.SetAlpha(1);
            logoBackground.SetActive(true);
            logo.SetActive(true);
            main.GetFade().FadeOut(null, 90);
            return;
        }

        // Only the full intro needs this clip, and frame 294 waits for it.
        snd.AddLevelClip("TitleImpact", "Audio/Gui/Gui/TitleImpact", false);
        main.loadManager.StartLoadLevelClipBundles();
    }

    private void UpdatePressAnyKey() {
        string text;
        // Player 1's controller decides between a prompt naming the assigned jump button,
        // substituted for #0#, and the generic any-key text. The sprite is rebuilt and recentred
        // on each call.
        if (main.gamepad.GetUsesIconography(1)) {
            text = main.gameText.GetString("pressAButton").Replace("#0#", mainMenu.StringToButtonCode(main.gamepad.GetAssignedJumpButton()));
        } else {
            text = main.gameText.GetString("pressAnyKey");
        }
        int[] pressAnyButtonSize = gfx.GetTextSize(text, 1, true);
        anyButtonSprite = gfx.GetTextSprite(text, 1, pressAnyButtonSize, true);
        pressAnyButton.SetSprite(anyButtonSprite);
        pressAnyButton.SetPosX(-(pressAnyButtonSize[0] / 2));
    }

    public override void Kill() {
        if (build != null) {
            main.DestroyGameObject(build);
            build = null;
        }
        // Only build and userId are null-checked. Every other sprite is created in Init and killed
        // without a check.
        for (int i = 0; i < ashLength; i++) {
            ash[i].Kill();
        }
        ash = null;
        ashAnim = null;
        ashFrames = null;
        flash.Kill();
        flash = null;
        logo.Kill();
        logo = null;
        logoBackground.Kill();
        logoBackground = null;
        logoBackgroundOverlay.Kill();
        logoBackgroundOverlay = null;
        background.Kill();
        background = null;
        manhole.Kill();
        manhole = null;
        profiles.Kill();
        profiles = null;
        shoot.Kill();
        shoot = null;
        if (userId != null) {
            userId.Kill();
            userId = null;
        }
        easyText.Kill();
        easyText = null;
        pressAnyButton.Kill();
        pressAnyButton = null;
        anyButtonSprite = null;
        sprites = null;
        base.Kill();
    }

    public override void Update(bool inUpdateControls) {
        // Background loops: manhole cycles sprites 16 to 22, changing every 7 ticks of
        // mainMenu.animTime, and profiles cycles 2 to 8 every 8 ticks. For example, animTime 50
        // gives 50 / 7 % 7 = 0, which is sprite 16.
        manhole.SetSprite(sprites[16 + mainMenu.animTime / 7 % 7]);	//manhole
        profiles.SetSprite(sprites[2 + mainMenu.animTime / 8 % 7]);	//profiles

        if (status == "show") {	// intro
            time++;

            if (inUpdateControls) {
                // allow supergamepads to be controlled with any button press
                main.gamepad.SearchForPlayerController(0, false);
            }

            //fade out music
            if (time > 285 && time < 316 && snd.IsMusicPlaying()) {
                // Music fades out over frames 286 to 315; frame 300 gives volume 0.5.
                snd.SetMusicVolume(1 - (time - 285f) / 30);
            }
            //play menu music
            if (time == 432) {
                snd.StartMenuMusic();
            }
            //fade in music
            if (time > 432 && time < 532) {
                // Music fades in over frames 433 to 531; frame 482 gives volume 0.5.
                snd.SetMusicVolume((time - 432) / 100f);
            }

            if (time > 410) {
                // Ash only moves after frame 410.
                DoAsh();
            }

            if (time == 600) {
                ashStart = 80;
            }

            //movin logo
            if (time >= 285 && time <= 299) {
                // Drop-in over frames 285 to 298: alpha rises from 0 to 1 while y slides from -100
                // to -25. For example, frame 291 gives alpha 6/13 ≈ 0.46 and y = (int)Lerp(-100,
                // -25, 0.46) = -65.
                float alpha = (time - 285f) / 13;
                logoBackground.SetAlpha(alpha);
                logoBackground.SetPosY((int)Mathf.Lerp(-25 - 75, -25, alpha));
            }
            if (time >= 300 && time < 325) {
                // Sin and Cos take radians, so each frame advances one radian, and dividing by (t
                // - π) makes the vertical swing die down. At t = 0 the offset is (3, 0), giving x
                // = -136.
                float swing = Mathf.Sin(time - 300) / (time - 300 - Mathf.PI);
                logoBackground.SetPos((int)(-139 + Mathf.Cos(time - 300) * 3), (int)(-25 + swing * 12));
            }

            switch (time) {
                case 285:
                    logoBackground.SetActive(true);
                    break;
                case 294:
                    // Holds the timeline: while the impact clip is not loaded, time is decremented
                    // so this frame repeats, delaying every later step.
                    if (snd.levelClips.ContainsKey("TitleImpact")) {
                        snd.PlayMenuSound(snd.levelClips["TitleImpact"], 1);
                    } else {
                        time--;
                    }
                    break;
                case 299:
                    // Frames 299 to 304 tint the logo background white, straight after the impact
                    // sound.
                    gfx.SetWhiteColor(logoBackground.renderer);
                    break;
                case 305:
                    gfx.SetNormalColor(logoBackground.renderer);
                    break;

                case 325:
                    // Snaps the logo background back to its resting position after the 25-frame
                    // wobble.
                    logoBackground.SetPos(-139, -25);
                    logoBackground.SetAlpha(1);
                    break;

                case 356:
                    // Frames 356 to 408 step the logo through sprites 32 to 42. Meanwhile flash
                    // jumps along it with a random sprite from 53 to 55, and shoot cycles its own
                    // sprites. Cases match by value, so 363, listed after 364, still runs first.
                    logo.SetActive(true);
                    flash.SetActive(true);
                    shoot.SetSprite(sprites[77]);
                    break;
                case 359:
                    shoot.SetSprite(sprites[78]);
                    break;
                case 360:
                    logo.SetSprite(sprites[32]);
                    flash.SetActive(true);
                    flash.SetPos(35, -43);
                    break;
                case 361:
                    shoot.SetSprite(null);
                    break;
                case 364:
                    logo.SetSprite(sprites[33]);
                    flash.SetActive(true);
                    flash.SetPos(62, -34);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    break;

                case 363:
                    shoot.SetSprite(sprites[79]);
                    flash.SetActive(false);
                    break;
                case 366:
                    shoot.SetSprite(sprites[80]);
                    break;
                case 367:
                    flash.SetActive(false);
                    break;

                case 368:
                    logo.SetSprite(sprites[34]);
                    flash.SetActive(true);
                    flash.SetPos(97, -36);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    shoot.SetSprite(null);
                    break;
                case 370:
                    shoot.SetSprite(sprites[77]);
                    break;
                case 371:
                    flash.SetActive(false);
                    break;

                case 372:
                    logo.SetSprite(sprites[35]);
                    flash.SetActive(true);
                    flash.SetPos(133, -48);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    break;
                case 373:
                    shoot.SetSprite(sprites[81]);
                    break;
                case 375:
                    shoot.SetSprite(sprites[82]);
                    flash.SetActive(false);
                    break;

                case 376:
                    logo.SetSprite(sprites[36]);
                    flash.SetActive(true);
                    flash.SetPos(151, -34);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    break;
                case 377:
                    shoot.SetSprite(null);
                    break;
                case 378:
                    shoot.SetSprite(sprites[83]);
                    break;

                case 380:
                    shoot.SetSprite(sprites[84]);
                    flash.SetActive(false);
                    break;
                case 381:
                    logo.SetSprite(sprites[37]);
                    flash.SetActive(true);
                    flash.SetPos(166, -44);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    break;
                case 382:
                    shoot.SetSprite(sprites[86]);
                    break;

                case 384:
                    shoot.SetSprite(sprites[85]);
                    flash.SetActive(false);
                    break;
                case 386:
                    logo.SetSprite(sprites[38]);
                    flash.SetActive(true);
                    flash.SetPos(180, -47);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    shoot.SetSprite(sprites[82]);
                    break;
                case 387:
                    shoot.SetSprite(null);
                    break;
                case 388:
                    shoot.SetSprite(sprites[77]);
                    break;

                case 389:
                    logo.SetSprite(sprites[39]);
                    flash.SetActive(true);
                    flash.SetPos(214, -43);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    break;
                case 391:
                    shoot.SetSprite(sprites[78]);
                    break;

                case 393:
                    logo.SetSprite(sprites[40]);
                    flash.SetActive(true);
                    flash.SetPos(233, -47);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    shoot.SetSprite(null);
                    break;
                case 395:
                    shoot.SetSprite(sprites[79]);
                    break;

                case 396:
                    logo.SetSprite(sprites[41]);
                    flash.SetActive(true);
                    flash.SetPos(249, -34);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    break;
                case 397:
                    shoot.SetSprite(sprites[80]);
                    break;
                case 399:
                    flash.SetActive(true);
                    flash.SetPos(262, -38);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    shoot.SetSprite(null);
                    break;
                case 401:
                    shoot.SetSprite(sprites[77]);
                    break;

                case 403:
                    logo.SetSprite(sprites[42]);
                    flash.SetActive(true);
                    flash.SetPos(269, -42);
                    flash.SetSprite(sprites[Random.Range(53, 56)]);
                    break;
                case 404:
                    shoot.SetSprite(sprites[81]);
                    break;
                case 405:
                    flash.SetActive(false);
                    break;
                case 406:
                    shoot.SetSprite(sprites[82]);
                    break;
                case 408:
                    shoot.SetSprite(null);
                    break;

                case 420:
                    // From 420 the logo background takes the hit tint and its overlay appears.
                    // Both stay until StartGame undoes them.
                    gfx.SetHitColor(logoBackground.renderer);
                    logoBackgroundOverlay.SetActive(true);
                    break;
                case 445:
                    main.GetFade().FadeOut(null, 90);
                    break;
                case 448:
                    pressAnyButton.SetActive(true);
                    break;
            }

            if (time >= 420) {
                //overlay
                logo.SetSprite(mainMenu.sprites[43 + time / 7 % 10]);
                logo.SetAlpha((time - 420f) / 90f);
                logoBackgroundOverlay.SetAlpha((time - 420f) / 90f);
            }

            // start key blink
            if (time >= 448) {
                // Prompt blink: hidden at buttonTime 30, then shown again and reset at 60, so it
                // is on and off for about 30 frames each.
                buttonTime++;
                if (buttonTime == 30) {
                    pressAnyButton.SetSprite(null);
                } else if (buttonTime == 60) {
                    buttonTime = 0;
                    pressAnyButton.SetSprite(anyButtonSprite);
                }
            }

        } else if (status == "toLoader") {	// fade out before start menu

            time++;

            //start key blink
            buttonTime++;
            // The blink speeds up to a 5-frame cycle. buttonTime carries over from the show phase,
            // so a value above 4 resets on the first frame.
            if (buttonTime == 2) {
                pressAnyButton.SetSprite(null);
            } else if (buttonTime > 4) {
                buttonTime = 0;
                pressAnyButton.SetSprite(anyButtonSprite);
            }

            if (time <= 30) {
                // fade out
                float alpha = 1 - time / 30f;

                logoBackground.SetAlpha(alpha);
                background.SetAlpha(alpha);
                manhole.SetAlpha(alpha);

                logo.SetAlpha(alpha);
                profiles.SetAlpha(alpha);
                easyText.SetAlpha(alpha);

                DoFadeOutAsh(alpha);
            }

            if (time == 30) {
                pressAnyButton.SetActive(false);
            }

            if (time == 75) {
                mainMenu.StartStartMenu();
            }

        } else if (status == "nameFlash") {	// You are flashing...
            time++;
            // Shows userId in white for frames 1 to 3, then in its normal colour.
            if (time == 1) {
                userId.SetActive(true);
                gfx.SetWhiteColor(userId.renderer);
                status = "nameFlash";
            }
            if (time == 4) {
                gfx.SetNormalColor(userId.renderer);
            }
            // Blinks off and on in 2-frame steps from 43, ending hidden at 63. Frame 70 marks the
            // page done and opens the start menu.
            if (time == 43 || time == 47 || time == 51 || time == 55 || time == 59 || time == 63) {
                userId.SetActive(false);
            }
            if (time == 45 || time == 49 || time == 53 || time == 57 || time == 61) {
                userId.SetActive(true);
            }

            if (time == 70) {
                status = "done";
                mainMenu.StartStartMenu();
            }
        }
    }

    private void DoAsh() {
        // move and spin
        foreach (SpriteObject ashPiece in ash) {
            // x advances by speedX / 500, which is 0.3 to 0.8 per frame. y gets speedY / 400 plus
            // a pull of up to -0.3 that shrinks to 0 as x approaches 400.
            ashPiece.SetPos(ashPiece.x + ashPiece.speedX / 500f,
                            ashPiece.y + ashPiece.speedY / 400f - (400f - ashPiece.x) / 400f * 0.3f);

            // move random
            if (ashPiece.x > 400) {
                // Past x 400, a piece respawns with y between 0 and -48. x is pushed right by up
                // to 20 the lower the piece starts; for example, y -24 adds 10. A piece that is
                // not yet active is switched on here.
                ashPiece.y = Random.Range(0, -48);
                float deviation = Mathf.Abs(ashPiece.y) / 48f * 20f;
                ashPiece.x = Random.Range(0, ashStart) + deviation;
                if (!ashPiece.isActive) {
                    ashPiece.SetActive(true);
                }
            }

            // change frame
            ashPiece.time--;
            // When the countdown runs out, the piece moves to the next pair, wrapping after the
            // last, and takes that pair's frame and duration.
            if (ashPiece.time < 1) {
                ashPiece.animNr++;
                if (ashPiece.animNr >= ashAnimLength) {
                    ashPiece.animNr = 0;
                }
                ashPiece.time = ashAnim[ashPiece.animNr * 2 + 1];
                ashPiece.SetSprite(ashFrames[ashAnim[ashPiece.animNr * 2]]);
            }
        }
    }

    private void DoFadeOutAsh(float inAlpha) {
        foreach (SpriteObject ashPiece in ash) {
            ashPiece.SetAlpha(inAlpha);
        }
    }

    public override bool ClickAnykey() {
        // Key presses are ignored until the prompt appears at frame 448.
        if (status != "show" || time < 448) {
            return false;
        }

        snd.PlayMenuSound(mainMenu.startSound, 1f);
        StartGame();
        return true;
    }

    private void StartGame() {
        // Before frame 516, StartMenuMusic(1) is called again. The hit tint, logo alpha and
        // overlay set from frame 420 are then reset before the fade.
        if (time < 516) {
            snd.StartMenuMusic(1);
        }
        gfx.SetNormalColor(logoBackground.renderer);
        logo.SetAlpha(1);
        logoBackgroundOverlay.SetActive(false);
        StartToLoader();
    }

    private void StartToLoader() {
        // time restarts at 0 for the toLoader timeline. Music is made to play at full volume,
        // wherever the intro's fade-in had reached.
        status = "toLoader";
        time = 0;
        if (!snd.IsMusicPlaying()) {
            snd.StartMenuMusic(1);
        } else {
            snd.SetMusicVolume(1);
        }
    }

    public override void IconographyUpdated(int inPlayer) {
        // Only player 1's iconography feeds the prompt, so changes for players above 1 are
        // ignored.
        if (inPlayer > 1) {
            return;
        }
        UpdatePressAnyKey();
    }

    public override void LanguageUpdated() {
        // Rebuilds the prompt text in the new language.
        UpdatePressAnyKey();
    }
}
