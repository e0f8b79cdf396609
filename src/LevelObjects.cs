/*
 * Fills a level with its objects as a Unity coroutine and spreads the work over several frames.
 * Init must run first, because it caches Main and Main's Game, and every later call goes through
 * them. AddLevelObjects clears the boss flag, starts the cover objects and registers a new
 * StillObjects. When Main is in dev mode it then picks one branch by the dev level name and builds
 * that level's backgrounds, enemies, triggers, trains, elevators, water and rain, then starts the
 * dev loader's own object coroutine. Two private helpers turn flat integer arrays into rain ground
 * and rain area objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// A MonoBehaviour because AddLevelObjects ends by calling StartCoroutine on this component. That
/// call needs the component's GameObject to be active.
/// </summary>
public class LevelObjects : MonoBehaviour
{
    /// <summary>
    /// Cached by Init. It stays null until Init runs, so calling AddLevelObjects first fails at its
    /// first use of game.
    /// </summary>
    private Main main;
    /// <summary>
    /// Read from main.game once in Init. If Main later points at a different Game, this field keeps
    /// the old one until Init is called again.
    /// </summary>
    private Game game;
    /// <summary>
    /// Replaced with a new StillObjects on every AddLevelObjects call. This code only drops the old
    /// reference here; it does not remove the old object from game.
    /// </summary>
    public StillObjects still;
    public void Init(Main inMain)
    {
        main = inMain;
        // Must come after main is set, since it reads through main.
        game = main.game;
    }
    /// <summary>
    /// Must be started through StartCoroutine; calling it directly only creates the enumerator and
    /// runs nothing. Each "yield return null" pauses until the next frame, so objects added between
    /// two yields are registered in the same frame. Outside dev mode, the routine ends after
    /// StillObjects is added.
    /// </summary>
    public IEnumerator AddLevelObjects(int inLevel)
    {
        // Set before the first yield, so it is already true during the frames in which this
        // routine is still adding objects.
        game.objectsLoaded = true;
        // Cleared on every call so a boss flag left from an earlier level does not carry over.
        // Branches below may set it back to true.
        game.gameValues.SetIsBossLevel(false);
        game.level.StartCoverObjects();
        // StillObjects is created and added before any branch, so it exists in both dev and
        // non-dev runs.
        still = new StillObjects(main);
        game.AddLevelObject(still);
        // Everything below, including the dev loader at the end, runs only in dev mode.
        if (main.devMode)
        {
            // This is a substring test, so it matches "1-5a_hoodlum", "2-5a_misconducts",
            // "3-5a_heatseekers" and "4-5a_no1_suspects". The 3-5a branch never sets the flag
            // itself and depends on this check. "4-5b_no1_suspects" does not match, so its branch
            // sets the flag explicitly.
            if (main.devLevelName.Contains("5a_"))
            {
                game.gameValues.SetIsBossLevel(true);
            }
            // The value of atBounty is read once here. Every "!tAtBounty" block below leaves
            // out intros, voice triggers, props and secrets in bounty mode. Most levels still add
            // the background and the main enemy in that mode.
            bool tAtBounty = game.atBounty;
            // Level names are compared with ==, which is exact and case-sensitive. Only the first
            // matching branch runs. A name with no branch adds nothing here, but still reaches the
            // final yield and the dev loader.
            if (main.devLevelName == "1-1_hoodlum")
            {
                // Backgrounds and cloud layers in this file are all registered with
                // ActivatePlayObject rather than AddLevelObject.
                game.ActivatePlayObject(new Background1_1(main));
                yield return null;
                if (!tAtBounty)
                {
                    // The two PlayerEnter areas and the clip are passed as one ordered element
                    // array. Unlike every other PlayPlayerClip element in this file, this one
                    // passes false as its second argument.
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(2220f, 320f, 32f, 128f),
                        Trigger.PlayerEnter(1680f, 320f, 32f, 128f),
                        Trigger.PlayPlayerClip("WrongDirection", false)
                    }));
                    yield return null;
                    // The two tutorial objects go through ActivateObject, while the rest of this
                    // block uses AddLevelObject.
                    game.ActivateObject(new TutorialIntro(main));
                    yield return null;
                    game.ActivateObject(new CoverTutorial(main));
                    yield return null;
                    game.AddLevelObject(new TutorialJumpDown(main));
                    yield return null;
                    game.AddLevelObject(new PoliceNpc(main, "29", 1255, 432, -1, "stand", "firstguard", 42));
                    yield return null;
                    // This NPC is built one frame before it is registered. SetPortrait runs in
                    // between, so the portrait is already set when game receives the object.
                    PoliceNpc tPolice = new PoliceNpc(main, "1_3", 1373, 432, -1, "stand", "idle", 40);
                    yield return null;
                    tPolice.voice.SetPortrait("1_3S", 2);
                    game.AddLevelObject(tPolice);
                    game.AddLevelObject(new PoliceRobot(main));
                    yield return null;
                    game.AddLevelObject(new PoliceTruck(main));
                    yield return null;
                    game.AddLevelObject(new PoliceNpc(main, "29_B", 6286, 352, 1, "none", "stayingPut", 40));
                    yield return null;
                }
                else
                {
                    // In bounty mode the tutorial objects are skipped and two checkpoints are
                    // added with null, one after the other.
                    game.AddCheckpoint(null);
                    game.AddCheckpoint(null);
                }
                // Added after the if/else, so the enemy is present in both normal and bounty mode.
                game.AddLevelObject(new EnemyAngel(main));
                yield return null;
            }
            else if (main.devLevelName == "1-2_hoodlum")
            {
                game.ActivatePlayObject(new Background1_2(main));
                yield return null;
                if (!tAtBounty)
                {
                    game.AddLevelObject(new HoodlumGonnaPay(main, 900, 336));
                    yield return null;
                    game.AddLevelObject(new StashIntro1_2(main));
                    yield return null;
                }
                // Outside the bounty check, so it is added in both modes.
                game.AddLevelObject(new EnemySid(main));
                yield return null;
            }
            else if ((main.devLevelName == "1-3_hoodlum") || (main.devLevelName == "charlie_test2"))
            {
                // This branch serves two level names through the || test above. Both get the same
                // objects.
                game.ActivatePlayObject(new Background1_2(main));
                yield return null;
                // The enemy is added before the bounty check, so bounty mode still gets it.
                game.AddLevelObject(new EnemyBob(main));
                yield return null;
                if (!tAtBounty)
                {
                    game.AddLevelObject(new DogIntro1_3(main));
                    yield return null;
                    // The trigger is added only when the flag is not yet in levelPersistentFlags.
                    // Its last element sets a flag with the same name.
                    if (!game.levelPersistentFlags.Contains("EncounterSledgehammer"))
                    {
                        // Trigger position traced: 29 * 64 = 1856 and 19 * 16 = 304, with a 256 by
                        // 33 area.
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.PlayerEnter(29 * 64, 19 * 16, 256f, 33f),
                            Trigger.Delay(60),
                            Trigger.PlayPlayerClip("EncounterSledgehammer", true),
                            Trigger.SetPersistentFlag("EncounterSledgehammer", true)
                        }));
                    }
                    yield return null;
                    if (!game.levelPersistentFlags.Contains("HateSuburbs"))
                    {
                        // The x value works out to 34.375 * 64 = 2200 and the y to 13 * 16 = 208.
                        // Unlike the sledgehammer trigger, this one has no SetPersistentFlag
                        // element.
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.EnemiesDead(34.375f * 64, 13 * 16, 600f, 128f),
                            Trigger.Delay(30),
                            Trigger.WaitNoTalk(1f),
                            Trigger.PlayHateClip("HateSuburbs")
                        }));
                    }
                    yield return null;
                    game.AddLevelObject(new Plane1_4(main));
                    yield return null;
                    game.ActivatePlayObject(new Clouds(main, 1, 55 * 16, false, null));
                    yield return null;
                    // The hit rectangle works out to (3628, 478, 34, 50), since 29 * 16 + 14 =
                    // 478. The last argument is 37 * 16 = 592.
                    game.AddLevelObject(new WallEffect(main, 3644, 506, "LevelObjects/Anims/level_1-3", new int[] { 31, 32, 33, 28, 29, 30, 25, 26 }, new Rect(3628, 29 * 16 + 14, 34, 50), -1, 37 * 16));
                    yield return null;
                }
            }
            else if (main.devLevelName == "1-4_hoodlum")
            {
                game.ActivatePlayObject(new Background1_2(main));
                yield return null;
                if (!tAtBounty)
                {
                    // The Elevator is built with a plain constructor and configured through
                    // SetVars before it is added. The same pattern is used for every elevator in
                    // this file.
                    Elevator tElevator = new Elevator();
                    tElevator.SetVars(main, 256, 560, 304, 2, false, 1f, false);
                    game.AddLevelObject(tElevator);
                    yield return null;
                    game.AddLevelObject(new DestructableWall(main, 2112, 240, DestructableWall.Version.WoodenPassage));
                    yield return null;
                    game.AddLevelObject(new PsychonautEvent(main));
                    yield return null;
                    // Its elements in order are a PlayerEnter area, an EnemiesDead area, a Delay
                    // of 120, a WaitNoTalk of 1 and the clip.
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(3130, 19 * 16, 96, 142),
                        Trigger.EnemiesDead(3000, 19 * 16, 500, 142),
                        Trigger.Delay(120),
                        Trigger.WaitNoTalk(1f),
                        Trigger.PlayPlayerClip("ScensingPsychonaut", true)
                    }));
                }
                // Sits outside the bounty check, so both modes pause one frame before the enemy is
                // added.
                yield return null;
                game.AddLevelObject(new EnemyPsychonaut(main));
                yield return null;
            }
            else if (main.devLevelName == "1-5_hoodlum")
            {
                // This level reuses Background1_1 from 1-1. Nothing in this branch checks bounty
                // mode, so both modes get the same objects.
                game.ActivatePlayObject(new Background1_1(main));
                yield return null;
                // The trigger's x is 337.5 * 16 = 5400.
                if (!game.levelPersistentFlags.Contains("HateRiots"))
                {
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(337.5f * 16, 352, 400, 65f),
                        Trigger.Delay(40),
                        Trigger.WaitNoTalk(1f),
                        Trigger.PlayHateClip("HateRiots")
                    }));
                }
                yield return null;
                game.AddLevelObject(new TroyToRiot(main));
                yield return null;
                game.ActivatePlayObject(new Clouds(main, 2, 29 * 16 + 4, false, null));
                yield return null;
            }
            else if (main.devLevelName == "1-5a_hoodlum")
            {
                // This name already matched the "5a_" check above, so this call leaves the flag
                // true.
                game.gameValues.SetIsBossLevel(true);
                game.ActivateObject(new TroySystem(main));
                yield return null;
            }
            else if (main.devLevelName == "2-1_misconducts")
            {
                // In this level the background is also inside the bounty check; only EnemyRandy is
                // added in bounty mode.
                if (!tAtBounty)
                {
                    game.ActivatePlayObject(new Background2_1(main));
                    yield return null;
                    game.ActivatePlayObject(new Background2_1intro(main));
                    yield return null;
                    // The intro, the two clip triggers and the watch-out object are added only
                    // when checkpointId is -1.
                    if (game.checkpointId == -1)
                    {
                        game.ActivateObject(new MisconductsIntro(main));
                        yield return null;
                        // With integer arguments, Unity's Random.Range excludes the upper bound,
                        // so the clip name ends in "1" or "2".
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.PlayerEnter(380, 8 * 16, 3 * 16, 16 * 16),
                            Trigger.PlayPlayerClip("PassingMassacre" + Random.Range(1, 3), true)
                        }));
                        yield return null;
                        game.AddLevelObject(new MisconductsWatchOut(main));
                        yield return null;
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.PlayerEnter(140 * 16, 235f, 5 * 16, 1 * 16),
                            Trigger.PlayPlayerClip("EncounterMisconducts", true)
                        }));
                        yield return null;
                    }
                    // Three actions are queued on one Train in call order, then the train is
                    // activated once. The third action's rectangle is (5000, 0, 128, 512).
                    Train tTrain = new Train(main);
                    tTrain.AddAction("stop", new Rect(182.5f * 16, 0 * 16, 10 * 16, 600), 215 * 16, 416, 2230, 152.625f * 16, 60, "train1", 7);
                    tTrain.AddAction("pass", new Rect(261.25f * 16, 0 * 16, 8 * 16, 20 * 16), 313.125f * 16, 416, 4510, 0 * 16, 0, null, 7);
                    tTrain.AddAction("stop", new Rect(312.5f * 16, 0 * 16, 8 * 16, 32 * 16), 340.25f * 16, 416, 282.875f * 16, 4784, 240, "train2", 4);
                    game.ActivateObject(tTrain);
                    yield return null;
                    // Traced values: 140 * 16 = 2240 and 14 * 16 = 224.
                    Elevator tElevator = new Elevator();
                    tElevator.SetVars(main, 140 * 16, 14 * 16, 416, 2, false, 1f, false);
                    game.AddLevelObject(tElevator);
                    yield return null;
                    game.AddLevelObject(new DestructableWall(main, 3783, 416, DestructableWall.Version.HiddenWall));
                    yield return null;
                }
                game.AddLevelObject(new EnemyRandy(main));
                yield return null;
            }
            else if (main.devLevelName == "2-2_misconducts")
            {
                // As in 2-1, the background and every prop sit inside the bounty check; bounty
                // mode gets only EnemyNatasha.
                if (!tAtBounty)
                {
                    game.ActivatePlayObject(new Background2_1(main));
                    yield return null;
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(1304, 416, 32, 96),
                        Trigger.PlayPlayerClip("EasterEgg2", true)
                    }));
                    yield return null;
                    // The trigger area values are 14 * 16 = 224, 5 * 16 = 80, 6 * 16 + 4 = 100 and
                    // 4 * 16 + 17 = 81.
                    if (!game.levelPersistentFlags.Contains("HateRollerSkates"))
                    {
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.PlayerEnter(1320, 14 * 16, 5 * 16, 4 * 16 + 17),
                            Trigger.PlayerEnter(1400, 14 * 16, 6 * 16 + 4, 4 * 16 + 17),
                            Trigger.EnemiesDead(1200, 14 * 16, 400, 4 * 16 + 17),
                            Trigger.Delay(30),
                            Trigger.WaitNoTalk(1f),
                            Trigger.PlayHateClip("HateRollerSkates")
                        }));
                    }
                    yield return null;
                    //RainArea
                    AddRainAreas(new int[] {
                        //x, y, width, height
                        745, 0, 239, 302,
                        3062, 0, 412, 368,
                        4242, 0, 278, 368
                    });
                    // The rain areas above are given as x, y, width, height groups of four.
                    // AddRainAreas does not scale them, so the first one becomes Rect(745, 0, 239,
                    // 302).
                    yield return null;
                    // Splash values come in threes and are multiplied by 16 in AddRainSplashes.
                    // For example, 50, 57, 15 becomes RainGround(main, 800, 912, 240).
                    AddRainSplashes(new int[] {
                        50, 57, 15,
                        204, 207, 15,
                        211, 214, 15,
                        46, 61, 19,
                        211, 214, 19,
                        191, 217, 23,
                        264, 280, 23
                    });
                    yield return null;
                    // The four actions after the first two share one rectangle and position values
                    // and differ only in their name. The first of those four also passes an extra
                    // "doorevent1" argument.
                    Train tTrain = new Train(main);
                    tTrain.AddAction("pass", new Rect(1900, 0 * 16, 256f, 512f), 147.5f * 16, 416 - 48, 122.5f * 16, 0 * 16, 0, null, 7);
                    tTrain.AddAction("stop", new Rect(175f * 16, 0 * 16, 512f, 512f), 218.125f * 16, 416 - 48, 188.75f * 16, 179.375f * 16, 120, "train1", 3);
                    tTrain.AddAction("stop", new Rect(3600, 280, 37.5f * 16, 512f), 4200, 416 - 48, 236.875f * 16, 3622, 360, "train2", 0, "doorevent1");
                    tTrain.AddAction("stop", new Rect(3600, 280, 37.5f * 16, 512f), 4200, 416 - 48, 236.875f * 16, 3622, 360, "train2b", 0);
                    tTrain.AddAction("stop", new Rect(3600, 280, 37.5f * 16, 512f), 4200, 416 - 48, 236.875f * 16, 3622, 360, "train2c", 0);
                    tTrain.AddAction("stop", new Rect(3600, 280, 37.5f * 16, 512f), 4200, 416 - 48, 236.875f * 16, 3622, 360, "train2d", 0);
                    tTrain.AddAction("stop", new Rect(5060, 0 * 16, 32f * 16, 512f), 328.125f * 16, 416 - 48, 5090, 4510, 240, "train3", 7);
                    game.ActivateObject(tTrain);
                    yield return null;
                    Elevator tElevator = new Elevator();
                    // Traced values: 16 * 385 = 6160, with 416 and 256.
                    tElevator.SetVars(main, 16 * 385, 416, 256, 2, false, 1f, false);
                    game.AddLevelObject(tElevator);
                    yield return null;
                    game.AddLevelObject(new DoorAuto(main, 4171, 304, 1));
                    yield return null;
                    // The secret area is Rect(1105, 384, 64, 120).
                    game.AddLevelObject(new SecretFound(main, new Rect(1105, 384, 4 * 16, 120)));
                    yield return null;
                }
                game.AddLevelObject(new EnemyNatasha(main));
                yield return null;
            }
            else if (main.devLevelName == "2-3_misconducts")
            {
                game.ActivatePlayObject(new Background2_2(main));
                yield return null;
                // Added before the bounty check, at the explicit position (5702, 304), so it is
                // present in both modes.
                game.AddLevelObject(new EnemyMurdoch(main, 5702, 304));
                yield return null;
                if (!tAtBounty)
                {
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(29.5f * 16, 18 * 16, 3 * 16, 16 * 16),
                        Trigger.PlayPlayerClip("SewersWaters" + Random.Range(1, 3), true)
                    }));
                    yield return null;
                    if (!game.levelPersistentFlags.Contains("HateSewers"))
                    {
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.EnemiesDead(1500, 14 * 16, 500, 128),
                            Trigger.Delay(120),
                            Trigger.WaitNoTalk(2f),
                            Trigger.PlayHateClip("HateSewers")
                        }));
                    }
                    yield return null;
                    // The same "MineComment" flag name is checked and set in the 2-3, 3-5a and
                    // 4-5a branches.
                    if (!game.levelPersistentFlags.Contains("MineComment"))
                    {
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.PlayerEnter(3770, 18 * 16, 256, 96),
                            Trigger.PlayPlayerClip("Mine" + Random.Range(1, 3), true),
                            Trigger.SetPersistentFlag("MineComment", true)
                        }));
                    }
                    yield return null;
                    game.AddLevelObject(new EnemyGarbageVehicle(main));
                    yield return null;
                    // The second argument works out to 0 * 16 + 26 * 16 = 416. The other two Water
                    // objects use 149 * 16 = 2384 and 180 * 16 = 2880.
                    game.AddLevelObject(new Water(main, 3, 0 * 16 + 26 * 16, 320, 5, true));
                    yield return null;
                    game.AddLevelObject(new Water(main, 3, 149 * 16, 448, 5, false));
                    yield return null;
                    game.AddLevelObject(new Water(main, 3, 180 * 16, 448, 4, true));
                    yield return null;
                }
            }
            else if (main.devLevelName == "2-4_misconducts")
            {
                // Bounty mode skips everything in this block and gets only the background and
                // EnemyTeddy below.
                if (!tAtBounty)
                {
                    if (!game.levelPersistentFlags.Contains("HateTunnels"))
                    {
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.PlayerEnter(2035, 336 - 16, 200, 12 * 32 + 1),
                            Trigger.WaitNoTalk(0.5f),
                            Trigger.PlayHateClip("HateTunnels")
                        }));
                    }
                    yield return null;
                    //gas traps
                    game.AddLevelObject(new GasTrap(main, 680, 8 * 8, 1, 40, 60, 120, 270));
                    yield return null;
                    game.AddLevelObject(new GasTrap(main, 720, 8 * 8, 1, 0, 60, 120, 270));
                    game.AddLevelObject(new GasTrap(main, 3208, 288, 1, 0, 60, 120, 270));
                    game.AddLevelObject(new GasTrap(main, 4733, 49, 1, 0, 60, 120, 270));
                    yield return null;
                    game.AddLevelObject(new GasTrap(main, 4869, 49, 1, 0, 60, 120, 270));
                    game.AddLevelObject(new GasTrap(main, 5575, 192, 1, 0, 60, 120, 270));
                    game.AddLevelObject(new GasTrap(main, 5695, 192, 1, 0, 60, 150, 270));
                    yield return null;
                    game.AddLevelObject(new Water(main, 1, 32, 192, 8, false));
                    yield return null;
                    game.AddLevelObject(new Water(main, 4, 112 * 16, 25 * 16, 4, true));
                    game.AddLevelObject(new Water(main, 1, 192 * 16, 26 * 16, 3, false));
                    // The x here is 55 * 64 = 3520, while the neighbouring Water objects use
                    // 16-based multiples.
                    game.AddLevelObject(new Water(main, 1, 55 * 64, 26 * 16, 11, false));
                    yield return null;
                    game.AddLevelObject(new Water(main, 1, 5408, 17 * 16, 9, false));
                    game.AddLevelObject(new Water(main, 1, 6032, 23 * 16, 7, false));
                    yield return null;
                    // This trigger has two Delay elements: 720 after the PlayerEnter element and
                    // 90 after the EnemiesDead element.
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(2920, 128, 23, 128),
                        Trigger.Delay(720),
                        Trigger.EnemiesDead(2832, 128, 576, 128),
                        Trigger.Delay(90),
                        Trigger.WaitNoTalk(1f),
                        Trigger.PlayPlayerClip("AfterShootOut2", true)
                    }));
                    yield return null;
                    Elevator tElevator = new Elevator();
                    // Traced values: 47 * 16 = 752, 10 * 16 = 160 and 24 * 16 = 384.
                    tElevator.SetVars(main, 47 * 16, 10 * 16, 24 * 16, 2, false, 1f, false);
                    game.AddLevelObject(tElevator);
                    yield return null;
                }
                // Here the background is added after the props rather than first, as most other
                // branches do.
                game.ActivatePlayObject(new Background2_2(main));
                yield return null;
                game.AddLevelObject(new EnemyTeddy(main));
                yield return null;
            }
            else if (main.devLevelName == "2-5_misconducts")
            {
                // Nothing in this branch checks bounty mode, so both modes get the rain, train,
                // doors and elevators.
                game.ActivatePlayObject(new Background2_1(main));
                yield return null;
                //RainArea
                AddRainAreas(new int[] {
                    //x, y, width, height
                    0 * 16, 0, 31 * 16,  12 * 16,
                    1328, 0, 6 * 16, 20 * 16,
                    1856, 0, 5 * 16, 37 * 16,
                    240 * 16, 0, 8 * 16, 59 * 16,
                    3968, 0, 8 * 16, 45 * 16
                });
                // These rain areas use multiples of 16 but are still passed unscaled. For example,
                // 240 * 16 gives x 3840 and 59 * 16 gives height 944.
                yield return null;
                // The first splash, 0, 30, 12, becomes RainGround(main, 0, 480, 192) after scaling
                // by 16.
                AddRainSplashes(new int[] {
                    0, 30, 12,
                    83, 87, 12,
                    83, 87, 16,
                    83, 87, 20,
                    116, 120, 20,
                    118, 120, 38
                });
                yield return null;
                if (!game.levelPersistentFlags.Contains("HateSubways"))
                {
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(176, 714, 300, 65f),
                        Trigger.EnemiesDead(176, 714, 460, 65f),
                        Trigger.Delay(10),
                        Trigger.WaitNoTalk(1f),
                        Trigger.PlayHateClip("HateSubways")
                    }));
                }
                yield return null;
                Train tTrain = new Train(main);
                tTrain.AddAction("pass", new Rect(130f, 810, 16 * 16, 210f), 690, 960, 470f, 0 * 16, 0, null, 7);
                tTrain.AddAction("stop", new Rect(840, 750, 128f, 270), 1715, 960, 470f, 55 * 16 + 10, 600, "train1", 7);
                tTrain.AddAction("pass", new Rect(156.25f * 16, 51.25f * 16, 200f, 200f), 2860, 960, 62.5f * 16, 0 * 16, 0, null, 7);
                game.ActivateObject(tTrain);
                yield return null;
                // The hidden area traces to Rect(940, 476, 340, 116), since 29.75 * 16 = 476 and
                // 7.25 * 16 = 116.
                DoorRight tDoorRight = new DoorRight(main, 1332, 37 * 16, 2, "Walls");
                tDoorRight.SetHiddenArea(new Rect(940, 29.75f * 16, 340, 7.25f * 16));
                game.AddLevelObject(tDoorRight);
                yield return null;
                Elevator tElevator = new Elevator();
                // Unlike the other elevators, this one passes 1 and true in the fourth and fifth
                // arguments.
                tElevator.SetVars(main, 116 * 16, 20 * 16, 37 * 16, 1, true, 1f, false);
                game.AddLevelObject(tElevator);
                yield return null;
                // The local variable is reused for a second, independent Elevator. The first one
                // is already registered, so reassigning the variable does not affect it.
                tElevator = new Elevator();
                tElevator.SetVars(main, 176, 656, 60 * 16, 2, false, 1f, false);
                game.AddLevelObject(tElevator);
                yield return null;
                game.AddLevelObject(new UnholyToElevator(main));
                yield return null;
            }
            else if (main.devLevelName == "2-5a_misconducts")
            {
                // Nine values make three splashes: (128, 208, 336), (384, 464, 336) and (80, 512,
                // 400).
                AddRainSplashes(new int[] { 8, 13, 21, 24, 29, 21, 5, 32, 25 });
                // Already true from the "5a_" check; this repeat leaves it unchanged.
                game.gameValues.SetIsBossLevel(true);
                yield return null;
                game.ActivateObject(new UnholySystem(main));
                yield return null;
            }
            else if (main.devLevelName == "3-1_heatseekers")
            {
                game.ActivatePlayObject(new Background3_1(main));
                yield return null;
                if (!game.levelPersistentFlags.Contains("HateMen"))
                {
                    // The trigger's x depends on the player count: 256 when main.gameData.players
                    // is 2, otherwise 165.
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter((main.gameData.players == 2 ? 256 : 165), 15 * 16, 20 * 16, 128),
                        Trigger.WaitNoTalk(0.5f),
                        Trigger.PlayHateClip("HateMen")
                    }));
                }
                yield return null;
                game.AddLevelObject(new EnemyDean(main));
                yield return null;
                if (!tAtBounty)
                {
                    if (game.checkpointId == -1)
                    {
                        // No yield follows the intro, so it and the next trigger are registered in
                        // the same frame.
                        game.ActivateObject(new HeatseekersIntro(main));
                    }
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(135 * 16, 16 * 16, 12 * 16 + 12, 128),
                        Trigger.Delay(120),
                        Trigger.EnemiesDead(2100, 16 * 16, 364, 128),
                        Trigger.Delay(60),
                        Trigger.WaitNoTalk(1f),
                        Trigger.PlayPlayerClip("EncounterHeatseekers", true)
                    }));
                    yield return null;
                    game.AddLevelObject(new CarCrush(main));
                    yield return null;
                    game.ActivatePlayObject(new Clouds(main, 1, 27 * 16, false, null));
                    yield return null;
                    game.AddLevelObject(new DestructableWall(main, 5136, 19 * 16, DestructableWall.Version.WindowPassage));
                    yield return null;
                    game.AddLevelObject(new Traffic(main));
                    yield return null;
                }
            }
            else if (main.devLevelName == "3-2_heatseekers")
            {
                game.ActivatePlayObject(new Background3_1(main));
                yield return null;
                game.AddLevelObject(new EnemyTbird(main));
                yield return null;
                game.ActivatePlayObject(new Clouds(main, 2, 28 * 16 + 12, false, null));
                yield return null;
                if (!tAtBounty)
                {
                    // No yield separates the elevator and the trigger, so both are added in one
                    // frame.
                    Elevator tElevator = new Elevator();
                    tElevator.SetVars(main, 136 * 16, 12 * 16, 25 * 16, 2, false, 1f, false);
                    game.AddLevelObject(tElevator);
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(193 * 16, -5 * 16, 5 * 16, 129),
                        Trigger.PlayPlayerClip("EncounterJetpack", true)
                    }));
                }
                yield return null;
            }
            else if (main.devLevelName == "3-3_heatseekers")
            {
                // Background3_2 is built with true here and with false in 3-4.
                game.ActivatePlayObject(new Background3_2(main, true));
                yield return null;
                if (!tAtBounty)
                {
                    game.AddLevelObject(new SecretFound(main, new Rect(1923f, 19 * 16, 4 * 16, 7.5f * 16)));
                    yield return null;
                    game.AddLevelObject(new DukesCars(main));
                    yield return null;
                }
                // The enemy's position is (7910, 288), and it is added in both modes.
                game.AddLevelObject(new EnemySlaveV8(main, 7910, 18 * 16, 30));
                yield return null;
            }
            else if (main.devLevelName == "3-4_heatseekers")
            {
                game.ActivatePlayObject(new Background3_2(main, false));
                yield return null;
                game.ActivatePlayObject(new Clouds(main, 3, 23 * 16, false, null));
                yield return null;
                // Positions trace to 291 * 16 = 4656 and 319 * 16 = 5104, both at y 208.
                game.AddLevelObject(new DestructableWall(main, 291 * 16, 13 * 16, DestructableWall.Version.WindowPassage));
                game.AddLevelObject(new DestructableWall(main, 319 * 16, 13 * 16, DestructableWall.Version.CrateWall));
                game.AddLevelObject(new DestructableWall(main, 5825, 12 * 16, DestructableWall.Version.WindowPassage));
                yield return null;
                // No yield follows inside this branch; the shared yield before the dev loader
                // gives the pause.
                game.AddLevelObject(new Monstertruck(main, 3930, 208));
            }
            else if (main.devLevelName == "3-5_heatseekers")
            {
                // Unlike most Clouds calls, this one passes a six-value int array in place of
                // null.
                game.ActivatePlayObject(new Clouds(main, 2, 360, false, new int[] { 0, 1090, 360, 1091, 8190, 460 }));
                yield return null;
                game.AddLevelObject(new SecretFound(main, new Rect(39 * 16, 322f, 2 * 16, 7.5f * 16)));
                yield return null;
                game.ActivateObject(new RingoMapIntro(main));
                yield return null;
            }
            else if (main.devLevelName == "3-5a_heatseekers")
            {
                game.ActivatePlayObject(new Clouds(main, 1, 448, false, null));
                yield return null;
                // The only object in this file registered through AddMovePlayObject.
                game.AddMovePlayObject(new Wind(main));
                yield return null;
                // This branch never sets the boss flag itself; it relies on the "5a_" substring
                // check near the top.
                game.ActivateObject(new RingoSystem(main));
                yield return null;
                if (!game.levelPersistentFlags.Contains("MineComment"))
                {
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(121.75f * 16, 7.5f * 16, 3 * 16, 8.5f * 16),
                        Trigger.PlayPlayerClip("Mine" + Random.Range(1, 3), true),
                        Trigger.SetPersistentFlag("MineComment", true)
                    }));
                }
                yield return null;
            }
            else if (main.devLevelName == "4-1_no1_suspects")
            {
                game.ActivatePlayObject(new Background4_1(main));
                yield return null;
                game.ActivatePlayObject(new Thunder(main));
                yield return null;
                if (!tAtBounty)
                {
                    // The drone background and all the rain splashes are added in the same frame,
                    // since no yield sits between them.
                    game.ActivatePlayObject(new Background4_Drones(main));
                    AddRainSplashes(new int[] {
                        377, 401, 5,
                        345, 359, 7,
                        363, 373, 7,
                        413, 415, 7,
                        270, 273, 10,
                        338, 341, 10,
                        402, 405, 10,
                        276, 283, 14,
                        334, 382, 14,
                        386, 393, 14,
                        64, 69, 16,
                        402, 435, 17,
                        74, 78, 18,
                        270, 283, 18,
                        0, 34, 19,
                        38, 45, 19,
                        243, 246, 22,
                        268, 271, 22,
                        277, 283, 22,
                        38, 42, 23,
                        112, 147, 23,
                        35, 113, 26,
                        148, 174, 26,
                        243, 299, 26,
                        402, 462, 26
                    });
                    yield return null;
                    // The intro and the drone clip trigger are added only when checkpointId is -1.
                    if (game.checkpointId == -1)
                    {
                        game.ActivateObject(new No1Intro(main));
                        yield return null;
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.PlayerEnter(1766, 336, 4 * 32, 3f * 32),
                            Trigger.Delay(180),
                            Trigger.WaitNoTalk(1f),
                            Trigger.PlayPlayerClip("EncounterDrone", true)
                        }));
                    }
                    // The last argument traces to 52 * 8 = 416.
                    game.AddLevelObject(new EnemyHovercraft(main, 4620, 260, 52 * 8));
                    yield return null;
                    game.AddLevelObject(new DroneIntro(main));
                    game.AddLevelObject(new CrabIntro(main));
                    yield return null;
                    game.AddLevelObject(new Water(main, 5, 5072, 432, 5, false));
                    game.AddLevelObject(new Water(main, 5, 5664, 432, 7, false));
                    yield return null;
                }
                // Added outside the bounty check, so bounty mode still gets EnemySisters.
                game.AddLevelObject(new EnemySisters(main));
                yield return null;
            }
            else if (main.devLevelName == "4-2_no1_suspects")
            {
                // Nothing in this branch checks bounty mode.
                game.ActivatePlayObject(new Thunder(main));
                yield return null;
                AddRainSplashes(new int[] {
                    153, 179, 2,
                    178, 178, 11,
                    388, 401, 11,
                    203, 208, 13,
                    95, 114, 14,
                    310, 326, 15,
                    383, 386, 15,
                    398, 408, 15,
                    464, 467, 16,
                    68, 96, 17,
                    220, 266, 18,
                    290, 291, 18,
                    294, 296, 18,
                    469, 473, 18,
                    482, 505, 18,
                    310, 313, 19,
                    388, 401, 19,
                    406, 411, 19,
                    446, 449, 19,
                    118, 154, 20,
                    180, 221, 20,
                    453, 460, 20,
                    51, 61, 21,
                    68, 73, 21,
                    22, 27, 22,
                    482, 505, 22,
                    302, 313, 23,
                    382, 386, 23,
                    412, 443, 23,
                    5, 23, 25,
                    33, 67, 25,
                    74, 85, 25,
                    90, 96, 27
                });
                // The splash triplets above include rows whose first two values are equal, such as
                // 178, 178, 11. Such a row still makes one RainGround, with equal first and second
                // coordinates after scaling.
                yield return null;
                game.ActivatePlayObject(new Clouds(main, 2, 442, true, new int[] { 0, 1420, 442, 1421, 8190, 400 }));
                yield return null;
                if (!game.levelPersistentFlags.Contains("HateCops"))
                {
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(1188, 208, 400, 65f),
                        Trigger.EnemiesDead(1088, 208, 500, 65f),
                        Trigger.Delay(30),
                        Trigger.WaitNoTalk(1f),
                        Trigger.PlayHateClip("HateCops")
                    }));
                }
                yield return null;
                // The helicopter goes through ActivateObject with an explicit position, (2100,
                // 501).
                game.ActivateObject(new PoliceHeli(main, 2100, 501));
                yield return null;
                game.AddLevelObject(new EnemyTyler(main));
                yield return null;
            }
            else if (main.devLevelName == "4-3_no1_suspects")
            {
                if (!game.levelPersistentFlags.Contains("HateBruceLee"))
                {
                    // The values here use multiples of 32 rather than 16: 50 * 32 = 1600 and 11.5
                    // * 32 = 368.
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(50 * 32, (11.5f * 32), 4 * 32, 65f),
                        Trigger.Delay(30),
                        Trigger.WaitNoTalk(1f),
                        Trigger.PlayHateClip("HateBruceLee")
                    }));
                }
                yield return null;
                if (!game.levelPersistentFlags.Contains("HateBirds"))
                {
                    // The x traces to 87.5 * 32 = 2800.
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(87.5f * 32, 8 * 32, 100, 128),
                        Trigger.WaitNoTalk(1f),
                        Trigger.PlayHateClip("HateBirds")
                    }));
                }
                yield return null;
                game.AddLevelObject(new SecretFound(main, new Rect(4948, 322, 84, 120)));
                yield return null;
                game.ActivatePlayObject(new Background4_3(main));
                yield return null;
                game.AddLevelObject(new EnemyYuudai(main));
                yield return null;
                // Only the Museum depends on bounty mode in this level; the hate triggers, secret,
                // background and enemy are added in both modes.
                if (!tAtBounty)
                {
                    game.AddLevelObject(new Museum(main));
                    yield return null;
                }
            }
            else if (main.devLevelName == "4-4_no1_suspects")
            {
                // Added before the bounty check, so it is present in both modes.
                game.AddLevelObject(new EnemyCyra(main));
                yield return null;
                if (!tAtBounty)
                {
                    // The drone background, the limo and the bike are added in one frame, before
                    // the hate trigger.
                    game.ActivatePlayObject(new Background4_Drones(main));
                    game.ActivatePlayObject(new CyraLimo(main));
                    game.AddLevelObject(new CyraBike(main));
                    if (!game.levelPersistentFlags.Contains("HateCasinos"))
                    {
                        // Here EnemiesDead comes before PlayerEnter, at x 525 and 555. The y is
                        // 26.5 * 32 = 848 and the width 9.375 * 32 = 300.
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.EnemiesDead(525, 26.5f*32, 9.375f*32, 65),
                            Trigger.PlayerEnter(555, 26.5f*32, 9.375f*32, 65),
                            Trigger.Delay(60),
                            Trigger.WaitNoTalk(1f),
                            Trigger.PlayHateClip("HateCasinos")
                        }));
                    }
                    yield return null;
                    Elevator tElevator = new Elevator();
                    tElevator.SetVars(main, 217 * 16, 57 * 16, 37 * 16, 2, false, 1f, false);
                    game.AddLevelObject(tElevator);
                    yield return null;
                    // The secret area traces to Rect(3568, 448, 32, 96).
                    game.AddLevelObject(new SecretFound(main, new Rect(3568, 14 * 32, 2 * 16 + 0, 3 * 32 + 0)));
                    yield return null;
                    game.AddLevelObject(new BladeRunner(main));
                    yield return null;
                }
            }
            else if (main.devLevelName == "4-5_no1_suspects")
            {
                // This branch has no bounty check. It also never sets the boss flag, since its
                // name lacks "5a_".
                game.ActivateObject(new ShogunIntro(main));
                yield return null;
                Elevator tElevator = new Elevator();
                // Traced values: 4704, 26 * 16 = 416 and 12 * 16 = 192.
                tElevator.SetVars(main, 4704, 26 * 16, 12 * 16, 2, false, 1f, false);
                game.AddLevelObject(tElevator);
                yield return null;
                if (!game.levelPersistentFlags.Contains("HateMechs"))
                {
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.EnemiesDead(236.25f*16, 18.5f * 16, 37.5f * 16, 8 * 16),
                        Trigger.Delay(10),
                        Trigger.PlayHateClip("HateMechs")
                    }));
                }
                yield return null;
            }
            else if (main.devLevelName == "4-5a_no1_suspects")
            {
                game.gameValues.SetIsBossLevel(true);
                game.ActivateObject(new EnemyShogunMechSystem(main));
                yield return null;
                // Same flag name as in the 2-3 and 3-5a branches.
                if (!game.levelPersistentFlags.Contains("MineComment"))
                {
                    game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                        Trigger.PlayerEnter(38.3125f * 16, 118 * 16, 9 * 16, 9 * 16),
                        Trigger.PlayPlayerClip("Mine" + Random.Range(1, 3), true),
                        Trigger.SetPersistentFlag("MineComment", true)
                    }));
                }
                yield return null;
                Elevator tElevator = new Elevator();
                // This elevator passes 1 in the fourth argument; the second one below passes 2.
                tElevator.SetVars(main, 22 * 16, 27 * 16, 3 * 16, 1, false, 1f, false);
                game.AddLevelObject(tElevator);
                yield return null;
                tElevator = new Elevator();
                tElevator.SetVars(main, 48 * 16, 67 * 16, 43 * 16, 2, false, 1f, false);
                game.AddLevelObject(tElevator);
                yield return null;
            }
            else if (main.devLevelName == "4-5b_no1_suspects")
            {
                // Needed here because "4-5b_" does not contain the "5a_" substring tested near the
                // top.
                game.gameValues.SetIsBossLevel(true);
                game.ActivateObject(new ShogunEndFightSystem(main));
                yield return null;
            }
            else if (main.devLevelName == "alpha_test1")
            {
            }
            else if (main.devLevelName == "bravo_test1")
            {
                // This branch calls Main's sound and graphics helpers directly and adds no level
                // object.
                main.snd.AddLevelClipsFromId("mac");
                main.gfx.GetPickupInactive("mac", 634f, 6 * 64, 0, "", 999, 1);
            }
            else if (main.devLevelName == "charlie_test1")
            {
                game.AddLevelObject(new EnemyCyra(main));
                yield return null;
            }
            else if (main.devLevelName == "6-1_test")
            {
                // Matches the 4-1 branch in its backgrounds, rain splashes, drone trigger, water
                // and EnemySisters. It leaves out No1Intro, the hovercraft and the drone and crab
                // intros, and adds a HateNighClubs trigger.
                game.ActivatePlayObject(new Background4_1(main));
                yield return null;
                game.ActivatePlayObject(new Thunder(main));
                yield return null;
                if (!tAtBounty)
                {
                    game.ActivatePlayObject(new Background4_Drones(main));
                    AddRainSplashes(new int[] {
                        377, 401, 5,
                        345, 359, 7,
                        363, 373, 7,
                        413, 415, 7,
                        270, 273, 10,
                        338, 341, 10,
                        402, 405, 10,
                        276, 283, 14,
                        334, 382, 14,
                        386, 393, 14,
                        64, 69, 16,
                        402, 435, 17,
                        74, 78, 18,
                        270, 283, 18,
                        0, 34, 19,
                        38, 45, 19,
                        243, 246, 22,
                        268, 271, 22,
                        277, 283, 22,
                        38, 42, 23,
                        112, 147, 23,
                        35, 113, 26,
                        148, 174, 26,
                        243, 299, 26,
                        402, 462, 26
                    });
                    yield return null;
                    // No intro object is activated here, unlike 4-1; only the clip trigger depends
                    // on checkpointId being -1.
                    if (game.checkpointId == -1)
                    {
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.PlayerEnter(1766, 336, 4 * 32, 3f * 32),
                            Trigger.Delay(180),
                            Trigger.WaitNoTalk(1f),
                            Trigger.PlayPlayerClip("EncounterDrone", true)
                        }));
                    }
                    game.AddLevelObject(new Water(main, 5, 5072, 432, 5, false));
                    game.AddLevelObject(new Water(main, 5, 5664, 432, 7, false));
                    yield return null;
                    if (!game.levelPersistentFlags.Contains("HateNighClubs"))
                    {
                        game.AddLevelObject(new Trigger(main, new Trigger.Element[] {
                            Trigger.PlayerEnter(3216, 352, 2 * 32, 65f),
                            Trigger.WaitNoTalk(1f),
                            Trigger.PlayHateClip("HateNighClubs")
                        }));
                    }
                    yield return null;
                }
                game.AddLevelObject(new EnemySisters(main));
                yield return null;
            }
            // Every dev branch, matched or not, reaches this one-frame pause before the dev loader
            // starts.
            yield return null;
            // Started as a separate coroutine and not yielded on, so this routine finishes while
            // the dev loader's routine carries on.
            StartCoroutine(main.devLoader.AddLevelObjects());
        }
    }
    /// <summary>
    /// Reads values in groups of three and scales each one by 16. The array length must be a
    /// multiple of three; otherwise the last group reads past the end and throws
    /// IndexOutOfRangeException. An empty array adds nothing.
    /// </summary>
    private void AddRainSplashes(params int[] inA)
    {
        int tL = inA.Length;
        for (int i = 0; i < tL; i+=3)
        {
            // Worked example: 83, 87, 20 becomes RainGround(main, 1328, 1392, 320).
            game.AddLevelObject(new RainGround(main, inA[i] * 16, inA[i + 1] * 16, inA[i + 2] * 16));
        }
    }
    /// <summary>
    /// Reads values in groups of four as x, y, width, height and passes them to Rect without
    /// scaling. The length must be a multiple of four, or the last group reads past the end of the
    /// array.
    /// </summary>
    private void AddRainAreas(params int[] inA)
    {
        // Called on every use of this helper, before any area is added. It runs even if the array
        // is empty.
        game.flyingObjects.StartRainPool(180);
        int tL = inA.Length;
        for (int i = 0; i < tL; i += 4)
        {
            // Every area passes 1 as its last argument. For example, 1328, 0, 96, 320 becomes
            // Rect(1328, 0, 96, 320).
            game.AddLevelObject(new RainArea(main, new Rect(inA[i], inA[i + 1], inA[i + 2], inA[i + 3]), 1));
        }
    }
}
