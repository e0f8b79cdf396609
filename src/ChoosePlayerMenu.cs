/*
 * Runs the character-select screen where one or two players each pick one of three characters,
 * with animated characters, projector screens and muzzle flashes. Init builds every sprite under
 * one background, then Update calls DoAnimations each frame and steps a status machine: "intro"
 * fades the screens in, "choose" takes input, and "exit" saves the choice and leaves. The input
 * overrides act only in "choose" and change the shared selectedNr, locked and selected state, then
 * call UpdateVisuals to reposition markers and screens. Once every active player is locked, DoExit
 * writes the characters to gameData, starts a save, and moves on only after the save reports back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class ChoosePlayerMenu : MenuPage
{
    GameObject background;
    Transform parent;
    public SpriteObject shootButton;
    SpriteObject[] selectionSquare;
    SpriteObject projectorScreenAnna;
    SpriteObject projectorScreenJaw;
    SpriteObject projectorScreenMow;
    SpriteObject projectorLight;
    SpriteObject projectorBlue;
    SpriteObject smoke1, smoke2, thumb;
    SpriteObject fan;
    SpriteObject hologram;
    SpriteObject player1Marker;
    SpriteObject player2Marker;
    SpriteObject player1Screen;
    SpriteObject player2Screen;
    Sprite[] playerTextSprite;
    SpriteObject[] gunfires;
    SpriteObject chooseText;
    SpriteRenderer chooseSr;
    Sprite chooseSprite;
    SpriteObject[] infoSprites;
    int hologramFrame;
    Sprite[] sprites;
    int animTime;
    int players = 1;
    /// <summary>
    /// Per player, six objects: character t uses index t*2 for legs and t*2+1 for the body, which
    /// Init parents to the legs.
    /// </summary>
    SpriteObject[][] charachterSpriteObjects = new SpriteObject[2][];
    /// <summary>
    /// Six sheets in the same t*2 legs, t*2+1 gun layout as charachterSpriteObjects, so one index
    /// picks both the object and its sheet.
    /// </summary>
    Sprite[][] charachterSprites;
    /// <summary>
    /// Per player, an x,y pair per character at t*2 and t*2+1; UpdateVisuals writes only the
    /// selected character's pair, so the rest keep their last value.
    /// </summary>
    int[][] charachterLocation;
    string origin;
    /// <summary>
    /// Character index per player; -1 means no choice, which hides all six of that player's objects
    /// in DoAnimations. Player 2 stays -1 in single player.
    /// </summary>
    int[] selectedNr = { -1, -1 };
    /// <summary>
    /// True once a player has confirmed; a locked player cannot move or fire, and MoveList skips a
    /// character the other player has locked.
    /// </summary>
    bool[] locked = new bool[2];
    /// <summary>
    /// Single-player info view: the first confirm sets this and shows the hologram and info lines,
    /// a second confirm locks the choice.
    /// </summary>
    bool selected;
    /// <summary>
    /// Flash strength of the blue projector light; DoAnimations takes 0.2 off per frame, so 1 lasts
    /// 5 frames and 2 lasts 10.
    /// </summary>
    float blueAlpha;
    /// <summary>
    /// Animation key per [player][character], looked up in playerTopAnims.
    /// </summary>
    string[][] animsBody;
    /// <summary>
    /// Current pair index in that animation; -1 makes the next advance land on the first pair.
    /// </summary>
    int[][] animNrs;
    int[][] animFrameTime;
    int[][] animFrameMax;
    /// <summary>
    /// Idle legs counter into playerLegsAnim, halved before use so each entry shows for two frames.
    /// </summary>
    int[][] animLegsTimes;
    /// <summary>
    /// One line counter per character, cycling 0..3 and played as CharacterSelect1..4.
    /// </summary>
    int[] talkIndex = new int[3];
    /// <summary>
    /// Each array is (body sprite index, frame duration) pairs, so an animation has Length / 2
    /// frames; a frame lasts duration + 1 ticks because DoAnimations advances only when the tick
    /// count exceeds the duration.
    /// </summary>
    Dictionary<string, int[]> playerTopAnims;
    /// <summary>
    /// Index 0 is the normal marker height; index 1 goes to the last mover's marker when both
    /// players are on one character, so the two labels do not overlap.
    /// </summary>
    int[] markerY = { -80, -72 };
    public List<SpriteObject> menuChoices = new List<SpriteObject>();
    int lastMovedPlayer;
    /// <summary>
    /// Starts far out of reach so the screen-fade steps in DoIntro cannot fire until time 20 sets
    /// the real value.
    /// </summary>
    int introStarTime = 9 * 1000;
    /// <summary>
    /// DoExit leaves the page only once this is true; a new save slot clears it until
    /// CompleteSaveSlot runs.
    /// </summary>
    bool saveSlotDone;
    /// <summary>
    /// File name of the character whose reload ended during exit, passed on to StartCarIntro.
    /// </summary>
    string lastSelected;
    /// <summary>
    /// Set when player 2 joins mid-choose so ClickStart swallows one confirm press.
    /// </summary>
    bool playerJustAdded;

    // Fire
    int[] fireTime = new int[2];
    /// <summary>
    /// 0 idle, 1 pressed and waiting for fireTime to reach 0, 2 shot fired and held until release.
    /// </summary>
    int[] fireAction = new int[2];
    /// <summary>
    /// Frames per shot for each character, read from gameValues in Init; also how long fireTime
    /// counts down.
    /// </summary>
    int[] playerWeaponRate = new int[3];

    // Character walking animation
    readonly int[] playerPosAnim = { 2, 00, 2, -1, 2, 00, 2, 00, 2, 00, 2, -1, 2, 00, 2, 00 };
    /// <summary>
    /// 40 legs sprite indices for the idle animation, each shown two frames, so the cycle repeats
    /// every 80 frames.
    /// </summary>
    readonly int[] playerLegsAnim = {  8,8,  8,8,  8,8,  8,8,  9,9,  9,9,  10,10,  10,11,  11,11,  12,12,
                                    12,13, 13,13,  14,14,  14,15,  15,15 ,  14,14,  13,13,  12,12,  11,11,
                                    9,9
                                };
    /// <summary>
    /// Run frame and tick per [player][character], saved while running and advanced while shooting,
    /// so the legs keep running and the run resumes where it was.
    /// </summary>
    int[][] runIndex = new int[][] { new int[3], new int[3] };
    int[][] runTime = new int[][] { new int[3], new int[3] };

    /// <summary>
    /// Indexed by character number t; names build reload sound keys, file names build comment sound
    /// paths.
    /// </summary>
    string[] bountyHunterName = { "Mamba", "SawJaw", "MowMan" };
    string[] bountyHunterFileName = { "mamba", "sawjaw", "mowman" };

    /// <summary>
    /// The origin decides where backing out and exiting go: "ComputerMap", "PauseMenu",
    /// "DifficultyMenu", or the default path.
    /// </summary>
    public ChoosePlayerMenu(string inOrigin)
    {

        origin = inOrigin;
    }

    public override void Init(Main inMain)
    {
        menuId = "ChoosePlayerMenu";
        controller = 0; // Force player 1 as controller

        base.Init(inMain);

        status = "intro";

        // players is 1 by default and only raised here or by ChangedPlayerNumber.
        if (main.gameData.players == 2)
            players = 2;

        // Every sprites[n] index used in this class refers to this sheet's load order.
        sprites = Resources.LoadAll<Sprite>("Menu/ChooseBountyHunter");

        charachterSprites = new Sprite[6][];
        charachterSprites[0] = Resources.LoadAll<Sprite>("Players/Mamba/Legs");
        charachterSprites[1] = Resources.LoadAll<Sprite>("Players/Mamba/MainGun");
        charachterSprites[2] = Resources.LoadAll<Sprite>("Players/SawJaw/Legs");
        charachterSprites[3] = Resources.LoadAll<Sprite>("Players/SawJaw/MainGun");
        charachterSprites[4] = Resources.LoadAll<Sprite>("Players/MowMan/Legs");
        charachterSprites[5] = Resources.LoadAll<Sprite>("Players/MowMan/MainGun");

        snd.AddLevelClip("SelectPlayer", "audio/gui/chooseplayermenu/SelectPlayer");
        snd.AddLevelClip("SelectBack", "Audio/GUI/ChoosePlayerMenu/SelectBack");
        snd.AddLevelClip("SmallCPU", "Audio/GUI/ChoosePlayerMenu/SmallCPU");

        // Integer Random.Range excludes the upper bound, so each line counter starts at 0..3.
        talkIndex[0] = UnityEngine.Random.Range(0, 4);
        talkIndex[1] = UnityEngine.Random.Range(0, 4);
        talkIndex[2] = UnityEngine.Random.Range(0, 4);

        // All six characters start in "run" with zero counters, so the first DoAnimations tick
        // advances each one straight into the run cycle.
        animsBody = new string[][]
        {
            new string[]{"run","run","run" },
            new string[]{"run","run","run" },
        };
        animNrs = new int[][]
        {
            new int[3],
            new int[3],
        };
        animFrameTime = new int[][]
        {
            new int[3],
            new int[3],
        };
        animLegsTimes = new int[][]
        {
            new int[3],
            new int[3],
        };
        animFrameMax = new int[][]
        {
            new int[3],
            new int[3],
        };
        // The shoot keys are built from character names in DoAnimations, so their spelling must
        // match bountyHunterName.
        playerTopAnims = new Dictionary<string, int[]>()
        {
            { "reload", new int[] { 1,8, 5,8, 6,6, 2,5, 1,4 } },
            { "turn", new int[] { 1,4, 2,5, 9,6, 8,30, 9,6, 2,5, 1,4, 0,30 } },
            { "stand", new int[] { 0, 16, 0, 8, 0, 7, 0, 6, 0, 6, 0, 6, 0, 6, 0, 6, 0, 4, 0, 4, 0, 4, 0, 4, 0, 4 } },
            { "run", new int[] { 0,3, 0,3, 0,3, 3,3, 0,3, 0,3, 0,3, 3,3 } },
            { "shootMowMan", new int[] { 4,3, 1,3, 0,3 } },
            { "shootSawJaw", new int[] { 4,6, 5,5, 6,7, 1,3, 0,3 } },
            { "shootMamba", new int[] { 4,12, 5,6, 1,8, 0,8 } },
        };

        // Both players get a full set of six objects even in single player, so a second player can
        // join without rebuilding.
        charachterSpriteObjects[0] = new SpriteObject[6];
        charachterSpriteObjects[1] = new SpriteObject[6];
        charachterLocation = new int[][] { new int[6], new int[6] };

        playerWeaponRate[0] = main.gameValues.GetPlayerWeaponRate("mainMamba");
        playerWeaponRate[1] = main.gameValues.GetPlayerWeaponRate("mainSawJaw");
        playerWeaponRate[2] = main.gameValues.GetPlayerWeaponRate("mainMowMan");

        background = gfx.MakeMenuObject("Background", null,
            gfx.screenWidth / 2, gfx.screenHeight / 2, main.go.transform, "Menu", -2);
        gfx.SetSprite(background, sprites[0]);
        parent = background.transform;


        selectionSquare = new SpriteObject[2];
        // Player 1 and player 2 squares start at the first screen; UpdateVisuals moves them to the
        // selected screen's x.
        selectionSquare[0] = new SpriteObject(main, "SelectedBlinkerpl1", sprites[43],
            -98, -92, parent, "Menu", 1);
        selectionSquare[1] = new SpriteObject(main, "SelectedBlinkerpl2", sprites[64],
            -98, -92, parent, "Menu", 2);

        projectorLight = new SpriteObject(main, "Projectorlight", sprites[30],
    -96, 36, parent, "Menu", -1);

        // Created 193 wide to span all three screens; a two-player lock narrows it to 65 over one
        // screen and the fade in DoAnimations restores it.
        projectorBlue = new SpriteObject(main, "ProjectorBluelight", sprites[54],
-98, -92, parent, "Menu", 10, 193, 134, false);
        projectorBlue.SetAlpha(0);

        // menuChoices is filled in character order, so menuChoices[selectedNr] is the chosen
        // screen and its x places the squares and blue light.
        projectorScreenAnna = new SpriteObject(main, "ProjectorScreen", sprites[46],
            -99, -92, parent, "Menu", -1);
        menuChoices.Add(projectorScreenAnna);
        projectorScreenAnna.SetAlpha(0);

        projectorScreenJaw = new SpriteObject(main, "ProjectorScreen", sprites[47],
    -34, -92, parent, "Menu", -1);
        menuChoices.Add(projectorScreenJaw);
        projectorScreenJaw.SetAlpha(0);

        projectorScreenMow = new SpriteObject(main, "ProjectorScreen", sprites[48],
    31, -92, parent, "Menu", -1);
        menuChoices.Add(projectorScreenMow);
        projectorScreenMow.SetAlpha(0);

        // Bodies are parented to their legs, so UpdateVisuals moves a character by moving its
        // legs, and the offsets set in DoAnimations are relative.
        for (int p = 0; p < 2; p++)
        {
            charachterSpriteObjects[p][0] = new SpriteObject(main, p + "MambaLegs", charachterSprites[0][0],
        -81, 35, parent, "Menu", 1, 1f, 1f, true);
            charachterSpriteObjects[p][1] = new SpriteObject(main, p + "MambaBody", charachterSprites[1][0],
        0, 0, parent, "Menu", 2, 1f, 1f, true);
            charachterSpriteObjects[p][1].SetParent(charachterSpriteObjects[p][0].GetTransform(), false);

            charachterSpriteObjects[p][2] = new SpriteObject(main, p + "SawJawLegs", charachterSprites[2][0],
        -81, 35, parent, "Menu", 1, 1f, 1f, true);
            charachterSpriteObjects[p][3] = new SpriteObject(main, p + "SawJawBody", charachterSprites[3][0],
        0, 0, parent, "Menu", 2, 1f, 1f, true);
            charachterSpriteObjects[p][3].SetParent(charachterSpriteObjects[p][2].GetTransform(), false);

            charachterSpriteObjects[p][4] = new SpriteObject(main, p + "MowManLegs", charachterSprites[4][0],
        -81, 35, parent, "Menu", 1, 1f, 1f, true);
            charachterSpriteObjects[p][5] = new SpriteObject(main, p + "MowManBody", charachterSprites[5][0],
        0, 0, parent, "Menu", 2, 1f, 1f, true);
            charachterSpriteObjects[p][5].SetParent(charachterSpriteObjects[p][4].GetTransform(), false);
        }
        // The number of choices; MoveList wraps selections modulo this value.
        menuLength = 3;

        gunfires = new SpriteObject[2];
        // One muzzle flash per player, placed near that player's side of the screen.
        gunfires[0] = new SpriteObject(main, "gunfire", sprites[56], -115, 63, parent, "Menu", 1, 1f, 1f, false);
        gunfires[1] = new SpriteObject(main, "gunfire", sprites[56], 148, 61, parent, "Menu", 1, 1f, 1f, false);

        player1Screen = new SpriteObject(main, "Player1Screen", sprites[28],
    -179, 51, parent, "Menu", -1, 1f, 1f, false);
        player2Screen = new SpriteObject(main, "Player2Screen", sprites[29],
    105, 50, parent, "Menu", -1, 1f, 1f, false);
        hologram = new SpriteObject(main, "Hologram", sprites[4],
    -76, 31, parent, "Menu", 0, 1f, 1f, false);
        hologramFrame = 4;

        playerTextSprite = new Sprite[2];
        string text = main.gameText.GetString("player") + " 1";
        playerTextSprite[0] = gfx.GetSmallTextSprite(text, 0);
        player1Marker = new SpriteObject(main, "Player1Marker", playerTextSprite[0],
    0, -80, parent, "Menu", 1, 1f, 1f, false);
        text = main.gameText.GetString("player") + " 2";
        playerTextSprite[1] = gfx.GetSmallTextSprite(text, 1);
        player2Marker = new SpriteObject(main, "Player2Marker", playerTextSprite[1],
    0, -80, parent, "Menu", 1, 1f, 1f, false);

        // These two languages get other marker heights, used for both players.
        if (main.gameText.language == "chinese" ||
            main.gameText.language == "japanese" )
        {
            markerY = new int[] { -78, -66 };
        }

        infoSprites = new SpriteObject[9];
        for (int a = 0; a < 9; a++)
        {

            infoSprites[a] = new SpriteObject(main, "Player1Marker",
                gfx.GetSmallTextSprite(main.gameText.GetString("characterInfo" + a), 6),
        -95, -76 + (a % 3) * 9, parent, "Menu", 1, 1f, 1f, false);
        }

        // Starts with no sprite; DoIntro assigns the title at intro time 20 and centres it.
        chooseText = new SpriteObject(main, "ChooseText", null,
            0, -80, parent, "Menu", 15);
        chooseSr = chooseText.renderer;
        chooseSprite = gfx.GetTitleSprite(main.gameText.GetString("characterChoose0"));
        chooseSr.sortingLayerName = "Menu";

        fan = new SpriteObject(main, "Fan", sprites[31],
    0, -133, parent, "Menu", 0);
        smoke1 = new SpriteObject(main, "Smoke1", sprites[35], 109, -2, parent, "Menu", 0);
        smoke2 = new SpriteObject(main, "Smoke2", sprites[39], -68, 97, parent, "Menu", 0);
        thumb = new SpriteObject(main, "Thumb", null, 68, 99, parent, "Menu", 0);

        // Parented to the main menu object rather than the background, so Kill removes it
        // separately.
        shootButton = new SpriteObject(main, "PressbuttonText", null, 0, 0,
            mainMenu.go.transform, "Menu", 80);
        UpdateShootButton();

        // The intro counts up from -60, so the title appears 80 frames in; UpdateVisuals here only
        // lays out screens, because status is not yet "choose".
        time = -60;
        UpdateVisuals();
        animTime = 0;

        main.GetFade().FadeOut(null, 60);

        if (!snd.IsMusicPlaying())
        {
            if (origin== "ComputerMap")
                snd.StartMusic("Audio/Music/ComputerTheme");
            else
                snd.StartMenuMusic();
        }

        // Level clip bundles start loading here, while the intro plays.
        main.loadManager.StartLoadLevelClipBundles();
    }

    void UpdateShootButton()
    {
        // The "#0#" placeholder in the localized text is replaced with the fire button name, as a
        // console glyph code or a keyboard key name.
        string text = "";
        if (main.gamepad.GetUsesIconography(1))
            text = main.gameText.GetString("pressToShootConsole").Replace("#0#",
                mainMenu.StringToButtonCode(main.gamepad.GetAssignedFireButton(true)));
        else
            text = main.gameText.GetString("pressToShootPC").Replace("#0#",
                mainMenu.KeyCodeToString(main.gamepad.ShootKey_p0));
        var textSize = gfx.GetSmallTextSize(text, 4);
        shootButton.SetSprite(gfx.GetSmallTextSprite(text, 4, textSize));
        // Places the prompt 10 units in from the bottom-left corner, scaled by maxRes.
        shootButton.SetPos(-gfx.screenWidth / (gfx.maxRes * 2) + 10,
            -gfx.screenHeight / (gfx.maxRes * 2) + 10);
    }

    public override void Update(bool inUpdateControls)
    {
        // Animations run in every status, so characters keep moving during the intro and exit.
        DoAnimations();

        // In "choose", time only counts up; all actions come from the Click overrides.
        if (status == "intro") DoIntro();
        else if (status == "choose") time++;
        else if (status == "exit") DoExit();

    }

    void DoIntro()
    {
        // Intro timeline: music dips to 0.7 by time 20, the title shows at 20, music comes back to
        // full from 100 to 130, screens fade in from 130 to 170, then choosing starts.
        time++;

        if (time <= 20)
        {
            snd.SetMusicVolume(1f - time * 0.015f);
        }
        if (time == 20)
        {
            snd.PlaySoundFromAssetBundle("Audio/GUI/ChoosePlayerMenu", "Choose", 1f);
            // From here the later steps key off 130 instead of the 9000 placeholder.
            introStarTime = 130;

            chooseSr.sprite = chooseSprite;
            // Shifting left by half the sprite width centres the title on x = 0.
            chooseText.SetPosX(-chooseSr.sprite.bounds.size.x / 2f);

            chooseText.SetActive(true);
        }
        if ((time >= (introStarTime - 30)) && (time <= introStarTime))
        {
            // At time 100 this gives 1 - 1 * 0.3 = 0.7 and at 130 it gives 1.0, ramping back up
            // from the dip.
            snd.SetMusicVolume(1f - ((introStarTime - time) / 30f) * 0.3f);
        }
        if (time == introStarTime)
        {
            chooseText.SetActive(false);
            player1Screen.SetActive(true);
            if (players == 2)
                player2Screen.SetActive(true);
            if (snd.levelClips.ContainsKey("SmallCPU"))
                snd.PlayMenuSound(snd.levelClips["SmallCPU"]);
        }

        if (time > introStarTime)
        {

            // Alpha climbs from 0 to 1 over 40 frames and reaches 1 on the frame the status
            // changes.
            float alpha = ((time - introStarTime) / 40f);
            projectorScreenAnna.SetAlpha(alpha);
            projectorScreenJaw.SetAlpha(alpha);
            projectorScreenMow.SetAlpha(alpha);
        }

        if (time == (introStarTime + 40))
        {
            // time is reused as a frame counter in "choose", so it restarts here.
            time = 0;
            status = "choose";
            snd.PlaySoundFromAssetBundle("Audio/GUI/ChoosePlayerMenu", "NextPlayer", 1f);

            shootButton.SetActive(true);
            selected = false;
            // Player 1 starts on the stored character, defaulting to the first one unless SawJaw
            // or MowMan was stored.
            selectedNr[0] = 0;

            if (main.gameData.player1Character == Character.SawJaw)
                selectedNr[0] = 1;
            else if (main.gameData.player1Character == Character.MowMan)
                selectedNr[0] = 2;

            // Player 2 defaults to index 1 and is pushed one along when it matches player 1; for
            // example both SawJaw gives player 2 index (1 + 1) % 3 = 2.
            if (players == 2)
            {
                if (main.gameData.player2Character == Character.Mamba)
                    selectedNr[1] = 0;
                else if (main.gameData.player2Character == Character.SawJaw)
                    selectedNr[1] = 1;
                else if (main.gameData.player2Character == Character.MowMan)
                    selectedNr[1] = 2;
                else
                    selectedNr[1] = 1;

                if (selectedNr[0] == selectedNr[1])
                {
                    selectedNr[1] = (selectedNr[1] + 1) % 3;
                }

                player1Marker.SetActive(true);
                player2Marker.SetActive(true);
            }

            hologram.SetActive(true);
            projectorBlue.SetActive(true);
            UpdateVisuals();
        }
    }

    void DoExit()
    {
        time++;
        // Exit work runs once, on the first exit frame.
        if (time == 1)
        {
            switch (selectedNr[0])
            {
                case 0: main.gameData.player1Character = Character.Mamba; break;
                case 1: main.gameData.player1Character = Character.SawJaw; break;
                // Any index other than 0 or 1 is stored as MowMan.
                default: main.gameData.player1Character = Character.MowMan; break;
            }

            if (players == 2)
            {
                switch (selectedNr[1])
                {
                    case 0: main.gameData.player2Character = Character.Mamba; break;
                    case 1: main.gameData.player2Character = Character.SawJaw; break;
                    default: main.gameData.player2Character = Character.MowMan; break;
                }
            }
            else
            {
                // In single player a player 2 character equal to player 1's is cleared to None.
                if (main.gameData.player1Character == main.gameData.player2Character)
                    main.gameData.player2Character = Character.None;
            }

            // slotIndex -1 means no slot yet: a new slot is made and DoExit waits for
            // CompleteSaveSlot; otherwise only save info is written and leaving is not held back.
            if (main.gameData.slotIndex == -1)
            {
                saveSlotDone = false;
                main.gameData.AddSaveSlot(main.gameData.slotId == -1 ? 0 : main.gameData.slotId);
                main.gameData.StartSaveSlot();
            }
            else
            {
                saveSlotDone = true;
                main.gameData.StartSaveInfo();
            }

            if (main == null) return; // Rare cases where null native ref after StartSaveInfo()
        }

        if (time <= 40)
        {
            // Music fades from full to silent over the first 40 exit frames.
            snd.SetMusicVolume(1f - (time / 40f));
        }

        // Leaving needs both the 40-frame fade and a finished slot save, so a slow save holds the
        // page on screen.
        if (time >= 40 && saveSlotDone)
        {
            if (origin == "ComputerMap")
                mainMenu.StartComputerMap(true);
            else if (origin == "PauseMenu")
                mainMenu.StartLoadLevel(-1, -1);
            else
                mainMenu.StartCarIntro(lastSelected);
        }
    }

    void DoAnimations()
    {
        animTime++;
        // The projector light blinks two frames on, two off.
        projectorLight.SetVisible(((animTime / 2) % 2) == 0);

        // Fades the blue flash set by MoveList or ClickStart; once it is gone, the light returns
        // to its normal colour, position and full 193 width.
        if (blueAlpha > 0)
        {
            blueAlpha -= 0.2f;
            projectorBlue.SetAlpha(blueAlpha);
            if (blueAlpha <= 0)
            {
                gfx.SetNormalColor(projectorBlue.renderer);
                projectorBlue.SetPos(-98, -92);
                projectorBlue.SetScaleX(193);
            }
        }

        // The fan cycles four sprites every 7 frames, and both smokes cycle four every 10.
        fan.SetSprite(sprites[31 + (int)(((float)(animTime) / 7) % 4)]);
        smoke1.SetSprite(sprites[35 + (int)(((float)(animTime) / 10) % 4)]);
        smoke2.SetSprite(sprites[39 + (int)(((float)(animTime) / 10) % 4)]);
        // An 884-frame loop that shows and hides the thumb sprites at fixed frames.
        switch (animTime % (884))
        {
            case 0: thumb.SetSprite(null); break;
            case 240: thumb.SetSprite(sprites[67]); break;
            case 250: thumb.SetSprite(sprites[68]); break;
            case 270: thumb.SetSprite(sprites[67]); break;
            case 280: thumb.SetSprite(null); break;
            case 760: thumb.SetSprite(sprites[67]); break;
            case 770: thumb.SetSprite(sprites[68]); break;
            case 780: thumb.SetSprite(sprites[67]); break;
            case 795: thumb.SetSprite(null); break;
            case 807: thumb.SetSprite(sprites[67]); break;
            case 817: thumb.SetSprite(sprites[68]); break;
            case 832: thumb.SetSprite(sprites[67]); break;
            case 842: thumb.SetSprite(null); break;
            case 852: thumb.SetSprite(sprites[67]); break;
            case 862: thumb.SetSprite(sprites[68]); break;
            case 874: thumb.SetSprite(sprites[67]); break;
        }

        // Single player: the square blinks on and off every 5 frames. Two players: each square
        // swaps between two sprites and holds steady once that player is locked.
        if (players == 1)
            selectionSquare[0].SetSprite((((animTime / 5) % 2) == 0) ? sprites[43] : null);
        else
        {
            selectionSquare[0].SetSprite((((animTime / 5) % 2) == 0 || locked[0]) ?
                sprites[63] : sprites[65]);
            selectionSquare[1].SetSprite((((animTime / 5) % 2) == 0 || locked[1]) ?
                 sprites[64] : sprites[66]);

            // When both players are on one character and player 2 is unlocked, player 2's square
            // flickers every 10 frames so both squares can be seen, and disappears once player 1
            // locks.
            if (selectedNr[0] == selectedNr[1] && !locked[1])
                selectionSquare[1].SetVisible(animTime % 20 < 10 && !locked[0]);
            else
                selectionSquare[1].SetVisible(true);
        }

        hologram.SetVisible(selected);
        // hologramFrame is 4, 12 or 20 per character, and the eight frames advance every 10 ticks.
        hologram.SetSprite(sprites[hologramFrame + (((animTime / 10) % 8))]);

        // Both players are processed even in single player; player 2's objects stay hidden because
        // its selection is -1.
        for (int p = 0; p < 2; p++)
        {
            // Character movement animation
            for (int t = 0; t < 3; t++)
            {
                // A standing character turns at random, on average about once per thousand frames.
                if (UnityEngine.Random.value < 0.001f && animsBody[p][t] == "stand")
                {
                    SetAvatarSprite(p, t, "turn");
                }

                animFrameTime[p][t]++;
                if (animFrameTime[p][t] > animFrameMax[p][t])
                {
                    animFrameTime[p][t] = 0;
                    animNrs[p][t]++;
                    // At the end of an animation: turn and reload go back to stand, a shot goes
                    // back to stand for a locked choice or resumes running, and stand and run
                    // loop.
                    if (animNrs[p][t] >= playerTopAnims[animsBody[p][t]].Length / 2)
                    {
                        animNrs[p][t] = 0;

                        if (animsBody[p][t] == "turn")
                        {
                            animsBody[p][t] = "stand";
                        }
                        else if (animsBody[p][t] == "reload")
                        {
                            animsBody[p][t] = "stand";

                            // Bounty hunter line
                            talkIndex[t] = (talkIndex[t] + 1) % 4;

                            // During exit the line is not played; the character is instead
                            // remembered for StartCarIntro.
                            if (status == "exit")
                                lastSelected = bountyHunterFileName[t];
                            else
                                snd.PlaySoundFromAssetBundle("Audio/Player/" + bountyHunterFileName[t] + "/Comments/CharacterSelect", "CharacterSelect" + (talkIndex[t] + 1), 1f);
                        }
                        else if (animsBody[p][t] == "shootMowMan" ||
                            animsBody[p][t] == "shootMamba" ||
                            animsBody[p][t] == "shootSawJaw")
                        {

                            if (selectedNr[p] == t && locked[p])
                            {
                                animsBody[p][t] = "stand";
                            }
                            else
                            {
                                animsBody[p][t] = "run";
                                // Resumes the run at the frame and tick saved before the shot, so
                                // the legs do not jump.
                                animNrs[p][t] = runIndex[p][t];
                                animFrameTime[p][t] = runTime[p][t];

                            }
                        }
                    }

                    // Loads the new frame's duration and body sprite from the current pair; the
                    // body only changes when a frame advances.
                    animFrameMax[p][t] = playerTopAnims[animsBody[p][t]][animNrs[p][t] * 2 + 1];
                    // movement
                    charachterSpriteObjects[p][t * 2 + 1].SetSprite(charachterSprites[t * 2 + 1][playerTopAnims[animsBody[p][t]][animNrs[p][t] * 2]]);
                }
                int ol, ob;
                // Legs follow one of three paths: run drives legs from the animation frame, stand,
                // turn and reload use the idle legs table, and shooting keeps a separate run
                // counter going.
                if (animsBody[p][t] == "run")
                {
                    runIndex[p][t] = animNrs[p][t];
                    runTime[p][t] = animFrameTime[p][t];

                    charachterSpriteObjects[p][t * 2].SetSprite(charachterSprites[t * 2][(animNrs[p][t])]);

                    ol = playerPosAnim[(animNrs[p][t]) * 2];
                    ob = playerPosAnim[(animNrs[p][t]) * 2 + 1];

                    charachterSpriteObjects[p][t * 2 + 1].SetPos((ol - 26), (ob - 43));
                }
                else
                {
                    if (animsBody[p][t] == "stand" || animsBody[p][t] == "turn" || animsBody[p][t] == "reload")
                    {
                        charachterSpriteObjects[p][t * 2].SetSprite(charachterSprites[t * 2][playerLegsAnim[(animLegsTimes[p][t]) / 2]]);
                        animLegsTimes[p][t]++;
                        if (animLegsTimes[p][t] >= playerLegsAnim.Length * 2) animLegsTimes[p][t] = 0;

                        charachterSpriteObjects[p][t * 2 + 1].SetPos(-26, -43);
                    }
                    else
                    {
                        runTime[p][t]++;
                        // The legs advance when runTime goes past 3, so each run frame holds 4
                        // ticks and the eight frames wrap.
                        if (runTime[p][t] > 3) { runIndex[p][t] = (runIndex[p][t] + 1) % 8; runTime[p][t] = 0; }

                        charachterSpriteObjects[p][t * 2].SetSprite(charachterSprites[t * 2][(runIndex[p][t])]);

                        charachterSpriteObjects[p][t * 2 + 1].SetPos(-25, -43);
                    }
                }
            }

            // Shoot action
            if (fireAction[p] == 1 && fireTime[p] == 0)
            {
                if (selectedNr[p] == 0)
                {
                    fireTime[p] = playerWeaponRate[0];
                    fireAction[p] = 2;
                    SetAvatarSprite(p, 0, "shootMamba");
                    snd.PlayMenuSound("MainMamba", 1f);
                }

                if (selectedNr[p] == 1)
                {
                    fireTime[p] = playerWeaponRate[1];
                    fireAction[p] = 2;
                    SetAvatarSprite(p, 1, "shootSawJaw");
                    snd.PlayMenuSound("MainSawJaw", 1f);
                }

                if (selectedNr[p] == 2)
                {
                    fireTime[p] = playerWeaponRate[2];
                    fireAction[p] = 2;
                    SetAvatarSprite(p, 2, "shootMowMan");
                    snd.PlayMenuSound("MainMowMan", 1f);
                }
            }

            if (fireTime[p] > 0)
            {
                if (selectedNr[p] == 0)
                {
                    // frame counts up from 0 at the shot as fireTime counts down, and the flash
                    // sprite changes at set frames.
                    int frame = playerWeaponRate[0] - fireTime[p];
                    if (frame == 0)
                    {
                        gunfires[p].SetSprite(sprites[56]);
                        gunfires[p].SetActive(true);
                    }
                    else if (frame == 2) gunfires[p].SetSprite(sprites[57]);
                    else if (frame == 4) gunfires[p].SetSprite(sprites[58]);
                    else if (frame == 6) gunfires[p].SetSprite(sprites[56]);
                    else if (frame == 8) gunfires[p].SetSprite(sprites[57]);
                    else if (frame == 10) gunfires[p].SetSprite(sprites[58]);
                    else if (frame == 12) gunfires[p].SetSprite(sprites[56]);
                    else if (frame == 14) gunfires[p].SetSprite(sprites[57]);
                    else if (frame == 16) gunfires[p].SetSprite(sprites[58]);
                    else if (frame == 18) gunfires[p].SetActive(false);
                }
                if (selectedNr[p] == 1)
                {
                    int frame = playerWeaponRate[1] - fireTime[p];
                    if (frame == 0)
                    {
                        gunfires[p].SetSprite(sprites[56]);
                        gunfires[p].SetActive(true);
                    }
                    else if (frame == 3) gunfires[p].SetSprite(sprites[57]);
                    else if (frame == 6) gunfires[p].SetSprite(sprites[59]);
                    else if (frame == 9) gunfires[p].SetSprite(sprites[60]);
                    else if (frame == 12) gunfires[p].SetSprite(sprites[61]);
                    else if (frame == 15) gunfires[p].SetSprite(sprites[62]);
                    else if (frame == 18) gunfires[p].SetActive(false);
                }
                if (selectedNr[p] == 2) // Mowman
                {
                    int frame = playerWeaponRate[2] - fireTime[p];
                    if (frame == 0)
                    {
                        gunfires[p].SetSprite(sprites[56]);
                        gunfires[p].SetActive(true);
                    }
                    else if (frame == 2) gunfires[p].SetSprite(sprites[57]);
                    else if (frame == 4) gunfires[p].SetSprite(sprites[58]);
                    else if (frame == 6) gunfires[p].SetActive(false);
                }
                fireTime[p]--;
            }

            // Only the selected character's legs and body are shown; a selection of -1 hides all
            // six.
            charachterSpriteObjects[p][0].SetActive(selectedNr[p] == 0);
            charachterSpriteObjects[p][1].SetActive(selectedNr[p] == 0);
            charachterSpriteObjects[p][2].SetActive(selectedNr[p] == 1);
            charachterSpriteObjects[p][3].SetActive(selectedNr[p] == 1);
            charachterSpriteObjects[p][4].SetActive(selectedNr[p] == 2);
            charachterSpriteObjects[p][5].SetActive(selectedNr[p] == 2);
        }
    }
    protected bool MoveList(int player, int inVal)
    {
        // Returns false, so the move is ignored, outside choose or for a locked player.
        if (status != "choose" || locked[player - 1]) return false;
        // In the single-player info view, moving flashes the full-width blue light.
        if (selected) blueAlpha = 1;

        do
        {
            // Adding menuLength keeps the sum non-negative, so 0 moved by -1 gives (0 - 1 + 3) % 3
            // = 2.
            selectedNr[player - 1] = (selectedNr[player - 1] + inVal + menuLength) % menuLength;
            if (players == 1)
                break;
        } while ((locked[(player - 1) == 0 ? 1 : 0]) &&
            selectedNr[player - 1] == selectedNr[((player - 1) == 0 ? 1 : 0)]);

        lastMovedPlayer = player;
        UpdateVisuals();
        // Moving cancels this player's shot and flash.
        ClearGunFire(player - 1);

        if (snd.levelClips.ContainsKey("SelectPlayer"))
            snd.PlayMenuSound(snd.levelClips["SelectPlayer"]);

        return true;
    }

    public override bool ClickStart(int player, int button)
    {
        // Player 2 input is ignored in single player, as in every Click override.
        if (status != "choose" || ((players == 1) && player == 2))
            return false;
        if (button == 0)
        {
            // Confirm is refused when already locked, or when on the character the other player
            // has locked.
            if (!locked[player - 1] && (selectedNr[0] != selectedNr[1] || !locked[(player == 1 ? 1 : 0)]))
            {
                ClearGunFire(player - 1);
                if (playerJustAdded) { playerJustAdded = false; return false; } // Skip picking a character right after single player becomes 2 players
                // In single player, the first confirm only opens the info view and does not lock.
                if (!selected && players == 1 && player == 1)
                {
                    selected = true;
                    if (snd.levelClips.ContainsKey("SelectPlayer"))
                        snd.PlayMenuSound(snd.levelClips["SelectPlayer"]);
                    UpdateVisuals();
                    return false;
                }


                int nr = selectedNr[player - 1];
                projectorBlue.SetActive(true);
                blueAlpha = 1;
                gfx.SetWhiteColor(projectorBlue.renderer);
                // In two-player mode the flash is narrowed to the chosen screen and starts at 2,
                // so it lasts 10 frames instead of 5.
                if (!selected)
                {
                    blueAlpha = 2;
                    projectorBlue.SetPosX(menuChoices[selectedNr[player - 1]].x);
                    projectorBlue.SetScaleX(65);
                }

                SetAvatarSprite(player - 1, nr, "reload");

                snd.PlayMenuSound("Reload" + bountyHunterName[nr]);
                locked[player - 1] = true;
                if (player == 2) mainMenu.RemovePlayerTwoPrompt();

                // Once every active player is locked the page switches to exit, returning true;
                // DoExit picks it up on the next frame.
                if (locked[player - 1] && (locked[(player - 1) == 0 ? 1 : 0] || players == 1))
                {
                    if (players == 1)
                        selected = true;
                    mainMenu.RemovePlayerTwoPrompt();
                    status = "exit";
                    time = 0;
                    shootButton.SetActive(false);
                    UpdateVisuals();
                    return true;
                }
                else if (selectedNr[0] == selectedNr[1])
                {
                    // If the other player is unlocked on the same character, it is pushed one step
                    // along; MoveList skips the character just locked.
                    MoveList((player == 1 ? 2 : 1), 1);
                }
                return false;
            }
        }
        else if (button == 1 && fireAction[player - 1] == 0 && !locked[player - 1])
        {
            // The shot is queued here and fired in DoAnimations, so the fire rate applies.
            fireAction[player - 1] = 1;
            return true;
        }
        return false;
    }

    public override bool ClickStartRelease(int player, int button)
    {
        if (status != "choose" || ((players == 1) && player == 2))
            return false;
        // Releasing fire clears the action, so holding the button gives one shot per press.
        if (button == 1)
            if (fireAction[player - 1] == 2 || fireAction[player - 1] == 1)
            {
                fireAction[player - 1] = 0;
                return true;
            }
        return false;
    }

    public override bool ClickBack(int player)
    {
        if (status != "choose" || ((players == 1) && player == 2))
            return false;

        // Back steps out in order: the single-player info view first, then a lock, then the page
        // itself.
        if (selected && player == 1)
        {
            selected = false;
            if (snd.levelClips.ContainsKey("SelectBack"))
                snd.PlayMenuSound(snd.levelClips["SelectBack"]);

            UpdateVisuals();
            ClearGunFire(0);
            return true;
        }
        else if (locked[player - 1])
        {
            locked[player - 1] = false;

            // Unlocking player 2 brings the join prompt back.
            if (player == 2) mainMenu.PromptPlayerTwo(true);

            SetAvatarSprite(player - 1, selectedNr[player - 1], "run");

            return true;
        }
        else if (player == 1)
        {
            if (origin == "ComputerMap")
            {
                // On the way back to the map, a second player who never got a character is
                // dropped.
                if (players == 2 && main.gameData.player2Character == Character.None)
                    main.gameData.players = 1;
                mainMenu.StartComputerMap(true);
            }
            else if (origin == "DifficultyMenu")
                mainMenu.StartDifficultyMenu();
            else if (origin == "PauseMenu")
                mainMenu.StartLoadLevel(-1, -1);
            else if (main.gameData.saveSlots.Count == 0)
                mainMenu.StartStartMenu();
            else
                mainMenu.StartSlotMenu();
            return true;
        }
        else if (player == 2 && main.gameData.players == 2)
            mainMenu.QuestionLeave(false);
        return false;
    }

    void UpdateVisuals()
    {
        // The hologram follows player 1's choice only.
        if (selected)
        {
            if (selectedNr[0] == 0)
                hologramFrame = 4;
            else if (selectedNr[0] == 1)
                hologramFrame = 12;
            else
                hologramFrame = 20;
        }


        // The selected character's legs are placed at the player's slot: player 1 at (-137, 94),
        // player 2 at (126, 92).
        if (status == "choose")
        {
            charachterLocation[0][(selectedNr[0]) * 2] = -137;
            charachterLocation[0][(selectedNr[0]) * 2 + 1] = 94;

            if (players == 2)
            {
                charachterLocation[1][(selectedNr[1]) * 2] = 126;
                charachterLocation[1][(selectedNr[1]) * 2 + 1] = 92;
            }
        }

        for (int a = 0; a < 3; a++)
        {
            charachterSpriteObjects[0][a * 2].SetPos(charachterLocation[0][a * 2], charachterLocation[0][a * 2 + 1]);
            if (players == 2)
                charachterSpriteObjects[1][a * 2].SetPos(charachterLocation[1][a * 2], charachterLocation[1][a * 2 + 1]);
        }

        // Info view: all three screens stack at x -99 with the selected one sorted on top, and
        // only its three info lines are shown.
        if (selected)
        {
            selectionSquare[0].SetActive(false);

            for (int a = 0; a < 9; a++)
            {
                infoSprites[a].SetActive(false);
            }

            projectorScreenAnna.SetSprite(sprites[1]);
            projectorScreenAnna.SetSortingOrder(-1);
            projectorScreenAnna.SetPosX(-99);
            projectorScreenJaw.SetSprite(sprites[2]);
            projectorScreenJaw.SetSortingOrder(-1);
            projectorScreenJaw.SetPosX(-99);
            projectorScreenMow.SetSprite(sprites[3]);
            projectorScreenMow.SetSortingOrder(-1);
            projectorScreenMow.SetPosX(-99);

            menuChoices[selectedNr[0]].SetSortingOrder(0);

            if (selectedNr[0] == 0)
            {
                infoSprites[0].SetActive(true);
                infoSprites[1].SetActive(true);
                infoSprites[2].SetActive(true);
            }
            else if (selectedNr[0] == 1)
            {
                infoSprites[3].SetActive(true);
                infoSprites[4].SetActive(true);
                infoSprites[5].SetActive(true);
            }
            else
            {
                infoSprites[6].SetActive(true);
                infoSprites[7].SetActive(true);
                infoSprites[8].SetActive(true);
            }
        }
        else
        {
            for (int a = 0; a < 9; a++)
            {
                infoSprites[a].SetActive(false);
            }
            // A screen is lit and drawn on top when either player is on it; player 2's -1 never
            // matches.
            bool activeScreen = selectedNr[0] == 0 || selectedNr[1] == 0;
            projectorScreenAnna.SetSprite(sprites[activeScreen ? 46 : 51]);
            projectorScreenAnna.SetSortingOrder(activeScreen ? 0 : -1);
            activeScreen = selectedNr[0] == 1 || selectedNr[1] == 1;
            projectorScreenJaw.SetSprite(sprites[activeScreen ? 47 : 52]);
            projectorScreenJaw.SetSortingOrder(activeScreen ? 0 : -1);
            activeScreen = selectedNr[0] == 2 || selectedNr[1] == 2;
            projectorScreenMow.SetSprite(sprites[activeScreen ? 48 : 53]);
            projectorScreenMow.SetSortingOrder(activeScreen ? 0 : -1);

            // Screen x positions differ by a unit between one- and two-player layouts.
            if (players == 2)
            {
                projectorScreenAnna.SetPosX(-99);
                projectorScreenJaw.SetPosX(-34);
                projectorScreenMow.SetPosX(31);
            }
            else
            {
                projectorScreenAnna.SetPosX(-98);
                projectorScreenJaw.SetPosX(-34);
                projectorScreenMow.SetPosX(30);
            }

            if (status == "choose")
            {
                // Screens start at -99 and are 65 apart, so + 32 reaches a screen's centre and
                // half the label width is taken off to centre the marker; for example index 1
                // gives -2 minus half the width.
                player1Marker.SetPos((-99 + (65 * (selectedNr[0])) + 32 - (int)(player1Marker.renderer.size.x * 0.5f)),
                    (lastMovedPlayer == 1 && selectedNr[0] == selectedNr[1]) ? markerY[1] : markerY[0]);
                player2Marker.SetPos((-99 + (65 * (selectedNr[1])) + 32 - (int)(player2Marker.renderer.size.x * 0.5f)),
                    (lastMovedPlayer == 2 && selectedNr[0] == selectedNr[1]) ? markerY[1] : markerY[0]);

                selectionSquare[0].SetPosX(menuChoices[selectedNr[0]].x);
                selectionSquare[0].SetActive(true);
                if (players == 2)
                {
                    selectionSquare[1].SetPosX(menuChoices[selectedNr[1]].x);
                    selectionSquare[1].SetActive(true);
                }
                else
                    selectionSquare[1].SetActive(false);
            }
            else
            {
                selectionSquare[0].SetActive(false);
                selectionSquare[1].SetActive(false);
            }

        }
    }

    public override void Kill()
    {
        // Destroying the background and killing each sprite object needs every object Init made,
        // so Kill is only valid after Init.
        UnityEngine.Object.Destroy(background);
        background = null;
        parent = null;

        shootButton.Kill();
        shootButton = null;

        if (selectionSquare != null)
        {
            for (int a = 0; a < selectionSquare.Length; a++)
            {
                selectionSquare[a].Kill();
            }
            selectionSquare = null;
        }

        // Player-prefixed level clips are cleared along with the menu objects.
        snd.ClearPlayerLevelClips("P1_");
        snd.ClearPlayerLevelClips("P2_");


        projectorScreenAnna.Kill();
        projectorScreenAnna = null;

        projectorScreenJaw.Kill();
        projectorScreenJaw = null;

        projectorScreenMow.Kill();
        projectorScreenMow = null;

        smoke1.Kill();
        smoke1 = null;

        smoke2.Kill();
        smoke2 = null;

        thumb.Kill();
        thumb = null;

        projectorLight.Kill();
        projectorLight = null;

        projectorBlue.Kill();
        projectorBlue = null;

        player1Marker.Kill();
        player1Marker = null;

        player2Marker.Kill();
        player2Marker = null;

        fan.Kill();
        fan = null;

        hologram.Kill();
        hologram = null;

        menuChoices.Clear();

        player1Screen.Kill();
        player1Screen = null;

        player2Screen.Kill();
        player2Screen = null;

        playerTextSprite = null;

        chooseText.Kill();
        chooseText = null;
        chooseSr = null;
        chooseSprite = null;

        for (int a = 0; a < gunfires.Length; a++)
            gunfires[a].Kill();
        gunfires = null;

        for (int a = 0; a < charachterSpriteObjects[0].Length; a++)
            charachterSpriteObjects[0][a].Kill();
        for (int a = 0; a < charachterSpriteObjects[1].Length; a++)
            charachterSpriteObjects[1][a].Kill();
        charachterSpriteObjects = null;

        for (int a = 0; a < infoSprites.Length; a++)
            infoSprites[a].Kill();
        infoSprites = null;

        sprites = null;

        playerTopAnims.Clear();
        playerTopAnims = null;

        animsBody = null;
        animNrs = null;
        animFrameTime = null;
        animLegsTimes = null;
        charachterSprites = null;
        charachterLocation = null;

        base.Kill();
    }

    void SetAvatarSprite(int inPlayer, int inIndex, string inSprite)
    {
        animsBody[inPlayer][inIndex] = inSprite;
        // Run restarts at 0 while other animations start at -1, so their first advance shows pair
        // 0.
        animNrs[inPlayer][inIndex] = inSprite == "run"? 0 : -1;
        // The new animation begins at the next tick that exceeds the previous frame's duration,
        // which is still in animFrameMax.
        animFrameTime[inPlayer][inIndex] = 0;
    }
    void ClearGunFire(int player)
    {
        // Resets fire so the next press fires at once, with no leftover cooldown.
        gunfires[player].SetActive(false);
        fireTime[player] = 0;
        fireAction[player] = 0;
    }

    public override bool ClickRight(int player)
    {
        if (status != "choose" || ((players == 1) && player == 2))
            return false;
        return MoveList(player, 1);
    }

    public override bool ClickLeft(int player)
    {
        if (status != "choose" || ((players == 1) && player == 2))
            return false;
        return MoveList(player, -1);
    }

    public override bool ClickUp(int player)
    {
        if (status != "choose" || ((players == 1) && player == 2))
            return false;
        // Up moves back and down moves forward, matching left and right.
        return MoveList(player, -1);
    }

    public override bool ClickDown(int player)
    {
        if (status != "choose" || ((players == 1) && player == 2))
            return false;
        return MoveList(player, 1);
    }

    public override bool ChangedPlayerNumber()
    {
        // The join prompt is shown again whichever way the count changed.
        mainMenu.PromptPlayerTwo(true);

        if (main.gameData.players == 2)
        {
            players = 2;
            selected = false;
            ClearGunFire(0);
            ClearGunFire(1);

            if (status == "choose")
            {
                // The confirm that added player 2 must not also pick a character; ClickStart
                // clears this flag.
                playerJustAdded = true;
                player2Screen.SetActive(true);
                if (snd.levelClips.ContainsKey("SmallCPU"))
                    snd.PlayMenuSound(snd.levelClips["SmallCPU"]);
                // Player 2 starts on a character different from player 1: 1 when player 1 is on 0,
                // otherwise 0.
                if (selectedNr[0] == 0)
                    selectedNr[1] = 1;
                else
                    selectedNr[1] = 0;
                locked[1] = false;
                SetAvatarSprite(1, selectedNr[1], "run");

                player1Marker.SetActive(true);
                player2Marker.SetActive(true);
            }
        }
        else
        {
            players = 1;
            // -1 hides player 2's characters and clears its screen highlight.
            selectedNr[1] = -1;
            player2Screen.SetActive(false);
            locked[0] = false;

            if (selectedNr[0] != -1)
                SetAvatarSprite(0, selectedNr[0], "run");

            player1Marker.SetActive(false);
            player2Marker.SetActive(false);
        }

        UpdateVisuals();
        return false;
    }

    public override void CompleteSaveInfo(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None)
    {
        // A failed save-info write fades in at once; leaving is not held back, since saveSlotDone
        // was already set.
        if (!success) main.GetFade().InstantFadeOut();
    }
    public override void CompleteSaveSlot(bool success, AsyncReturnCode returnCode = AsyncReturnCode.None)
    {
        // Set whether or not the save worked, so a failed save does not leave DoExit waiting.
        saveSlotDone = true;
        if (!success) main.GetFade().InstantFadeOut();
    }
    public override void UpdateList()
    {
        if (mainMenu.selectorSkull != null) mainMenu.selectorSkull.SetActive(false);
    }
    public override void IconographyUpdated(int inPlayer)
    {
        // Only inputs 0 and 1 rebuild the prompt.
        if (inPlayer <= 1) UpdateShootButton();
    }
    public override void LanguageUpdated()
    {
        // Only the fire prompt is rebuilt; the other text sprites keep the text they were made
        // with.
        UpdateShootButton();
    }
}
