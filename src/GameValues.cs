/*
 * Holds the game's fixed balance tables and serves them through lookup methods. The tables cover
 * weapon properties, player weapon damage, fire rate and knockback, enemy weapon damage, enemy
 * health, armor and bounties, and the constructor builds them all at once. Power and knockback
 * entries are functions of an int argument, so they are computed at call time; some knockback
 * entries draw on main.game's random numbers, and the main-weapon lookup reads the selected
 * characters from main.gameData. Enemy health is scaled when it is read, using difficulty and
 * player count from main.gameData. The class also keeps a health-pickup counter and the boss
 * version and boss-level flag; GetBossLevel maps the boss version to a level name.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameValues
{
    /// <summary>
    /// Lets a per-weapon stat be either a constant or a formula of one int. The lambdas name it
    /// dist and the getters pass it as time. It defaults to 0, so a formula evaluated with no
    /// argument uses its zero-distance value.
    /// </summary>
    public delegate int StatFunction(int dist = 0);

    /// <summary>
    /// Read only when a lookup is invoked, never during construction. It supplies
    /// game.GetRandomNumber for the random knockback entries and gameData for difficulty, player
    /// count and the selected characters.
    /// </summary>
    Main main;

    //CHARACTERS
    const int GARBAGE = 3;
    const int HOVERCRAFT = 4;

    //BOUNTIES
    Dictionary<string, int> bounties;

    /// <summary>
    /// Keyed by weapon name. Each entry's numeric id is what GetWeaponId and GetWeaponName
    /// translate between, and the same id is the key for playerWeaponShake.
    /// </summary>
    Dictionary<string, WeaponInfo> weaponInfo;

    //PLAYER_ATTACK
    Dictionary<string, int> enemyWeaponPower;
    /// <summary>
    /// The key set differs from weaponInfo. It adds the "main" + character variants and the
    /// throwables shuriken, tomahawk, boomerang, knife and c4, which have no WeaponInfo.
    /// </summary>
    Dictionary<string, StatFunction> playerWeaponPower;
    /// <summary>
    /// Has no entry for the throwables or c4, so GetPlayerWeaponRate throws KeyNotFoundException
    /// for them.
    /// </summary>
    Dictionary<string, int> playerWeaponRate;
    /// <summary>
    /// Has no entry for the melee weapons, flamer or c4, so GetPlayerWeaponKnockBack throws for
    /// those names.
    /// </summary>
    Dictionary<string, StatFunction> playerWeaponKnockBack;

    //ENEMY_HP
    Dictionary<string, int> enemyHP;
    //ENEMY_ARMOR
    Dictionary<string, int> enemyArmor;
    //ENEMY_HP_MULTIPLIER
    Dictionary<string, float> enemyHPMultiplier;
    //PLAYER_WEAPON_SHAKE
    Dictionary<int, float> playerWeaponShake;

    // PLAYER_ATTACK
    class WeaponInfo
    {
        public bool melee = false;
        public bool automatic = false;

        public int id = -1;
        public int width = 10;

        /// <summary>
        /// Only MeleeWeapon changes this, so every bullet weapon keeps 999.
        /// </summary>
        public int maxAmmo = 999;
        /// <summary>
        /// Stays 0 for weapons set up without VoiceTrigger.
        /// </summary>
        public int pickupTrigger;
        public int swapStartFrame = 9;
        /// <summary>
        /// Stays -1 unless SwapSortingOrder(1) is chained in the constructor.
        /// </summary>
        public int swapSortingOrder = -1;

        public WeaponInfo(int id)
        {
            this.id = id;
        }

        /// <summary>
        /// Each setter returns this, so the constructor can chain them in one expression. This one
        /// leaves width at 10 and automatic false.
        /// </summary>
        public WeaponInfo MeleeWeapon(int ammo)
        {
            maxAmmo = ammo;
            melee = true;
            return this;
        }
        /// <summary>
        /// Leaves maxAmmo at its default of 999.
        /// </summary>
        public WeaponInfo BulletWeapon(int width, bool automatic)
        {
            this.width = width;
            this.automatic = automatic;
            return this;
        }
        public WeaponInfo VoiceTrigger(int area, int level)
        {
            // Packs area and level into one int. VoiceTrigger(2, 4) gives 24, and flamer and
            // thumper both use (1, 9), so they share 19.
            pickupTrigger = area * 10 + level;
            return this;
        }
        public WeaponInfo SwapStartFrame(int frame)
        {
            swapStartFrame = frame;
            return this;
        }
        public WeaponInfo SwapSortingOrder(int inNr)
        {
            swapSortingOrder = inNr;
            return this;
        }
    }

    //HIT OUTLINE
    Dictionary<string, int> hitHeights;


    /// <summary>
    /// Applied in GetEnemyHP for two-player games. An id listed in enemyHPMultiplier uses its own
    /// factor instead.
    /// </summary>
    public const float multiplayerHealthMultiplier = 1.3f;
    /// <summary>
    /// Applied in GetEnemyHP on difficulty 0, and stacks with the two-player factor there.
    /// </summary>
    public const float easyModeHealthMultiplier = 0.95f;

    /// <summary>
    /// Replaces dynamicHealthLoss on difficulty 0 in GetDynamicMultiplier.
    /// </summary>
    const float dynamicHealthLossEasy = 0.45f;

    const float dynamicHealthLoss = 0.35f;
    const float dynamicHealthDeathsAdd = 0.03f;
    /// <summary>
    /// Also reused by the uzi knockback entry as the drop in hit chance per unit of distance beyond
    /// 8.
    /// </summary>
    const float dynamicHealthTimeAdd = 0.04f;
    const float dynamicHealthStartBuffer = 0.0f;

    /// <summary>
    /// Counts calls to GetHealthPickup between resets.
    /// </summary>
    int healthPickupNr = 0;

////////////////////B0SS

    string bossVersion;
    bool isBossLevel;

    /// <summary>
    /// Plain public flags; this class only stores them.
    /// </summary>
    public bool DEV_simulateWaitBossIntro = false;
    public bool playBossIntro = false;
    public bool introPlayed = false;

    /// <summary>
    /// Indexed as [area][level]; five levels per area. The last two rows (area 5 and the dev test
    /// levels, area 6) are all zero.
    /// </summary>
    public readonly int[][] levelKills = new int[][] {
        new int[]{ 30, 50, 45, 55, 60 },
        new int[]{ 40, 80, 30, 70, 60 },
        new int[]{ 45, 50, 65, 42, 80 },
        new int[]{ 48, 32, 82, 50, 99 },
        new int[]{ 00, 00, 00, 00, 00 },
        new int[]{ 00, 00, 00, 00, 00 }
    };

    /// <summary>
    /// Has five rows, where levelKills and reverbDefault have six, so row index 5 is out of range
    /// here.
    /// </summary>
    public readonly int[][] levelTime = new int[][] {
        new int[] { 185, 232, 308, 329, 428 },
        new int[] { 600, 600, 600, 600, 600 },
        new int[] { 600, 600, 600, 600, 600 },
        new int[] { 600, 600, 600, 600, 600 },
        new int[] { 600, 600, 600, 600, 600 }
    };

    public readonly int[][] reverbDefault = new int[][] {
        new int[]{ 1, 1, 1, 1, 1 },
        new int[]{ 1, 1, 1, 1, 1 },
        new int[]{ 1, 1, 1, 1, 1 },
        new int[]{ 1, 1, 1, 1, 1 },
        new int[]{ 1, 1, 1, 1, 1 },
        new int[]{ 1, 1, 1, 1, 1 }
    };

    /// <summary>
    /// Each table is filled exactly once here. The lambdas that use main read it when they are
    /// invoked, not at construction.
    /// </summary>
    public GameValues(Main inMain) {
        main = inMain;

        weaponInfo = new Dictionary<string, WeaponInfo>();
        // The ids run 0 to 26 with no repeats. GetWeaponName depends on this, because it returns
        // the first name whose id matches.
        weaponInfo["maingun"] = new WeaponInfo(0).BulletWeapon(46, false);
        weaponInfo["shotgun"] = new WeaponInfo(1).BulletWeapon(43, false);
        weaponInfo["uzi"] = new WeaponInfo(2).BulletWeapon(39, true).SwapSortingOrder(1);
        weaponInfo["m60"] = new WeaponInfo(3).BulletWeapon(49, true).VoiceTrigger(2, 2);
        weaponInfo["ak47"] = new WeaponInfo(4).BulletWeapon(46, true).VoiceTrigger(1, 3);
        weaponInfo["m2"] = new WeaponInfo(5).BulletWeapon(57, true).VoiceTrigger(5, 5);
        weaponInfo["sawedoff"] = new WeaponInfo(6).BulletWeapon(43, false).SwapSortingOrder(1);
        weaponInfo["law"] = new WeaponInfo(7).BulletWeapon(39, false).VoiceTrigger(2, 4);
        weaponInfo["flamer"] = new WeaponInfo(8).BulletWeapon(20, true).VoiceTrigger(1, 9).SwapSortingOrder(1);
        weaponInfo["thumper"] = new WeaponInfo(9).BulletWeapon(43, false).VoiceTrigger(1, 9).SwapSortingOrder(1);
        // For melee weapons the MeleeWeapon argument becomes maxAmmo; katanamono gets 1000.
        weaponInfo["baseball"] = new WeaponInfo(10).MeleeWeapon(4).SwapStartFrame(11);
        weaponInfo["crowbar"] = new WeaponInfo(11).MeleeWeapon(6).SwapStartFrame(11).SwapSortingOrder(1);
        weaponInfo["hockeystick"] = new WeaponInfo(12).MeleeWeapon(4).SwapStartFrame(11);
        weaponInfo["minigun"] = new WeaponInfo(13).BulletWeapon(53, true).VoiceTrigger(3, 3);
        weaponInfo["aug"] = new WeaponInfo(14).BulletWeapon(48, true);
        weaponInfo["pounder"] = new WeaponInfo(15).BulletWeapon(56, false).VoiceTrigger(3, 2);
        weaponInfo["howitzer"] = new WeaponInfo(16).BulletWeapon(36, false).VoiceTrigger(5, 5);
        weaponInfo["grenadelauncher"] = new WeaponInfo(17).BulletWeapon(45, true).SwapSortingOrder(1);
        weaponInfo["blaster"] = new WeaponInfo(18).BulletWeapon(50, true).SwapSortingOrder(1);
        weaponInfo["gatlinglaser"] = new WeaponInfo(19).BulletWeapon(48, true);
        weaponInfo["wrench"] = new WeaponInfo(20).MeleeWeapon(6).SwapStartFrame(11).SwapSortingOrder(1);
        weaponInfo["autoshotgun"] = new WeaponInfo(21).BulletWeapon(48, true);
        weaponInfo["stratocaster"] = new WeaponInfo(22).MeleeWeapon(4).VoiceTrigger(1, 2).SwapStartFrame(11).SwapSortingOrder(1);
        weaponInfo["katana"] = new WeaponInfo(23).MeleeWeapon(6).SwapStartFrame(11);
        weaponInfo["katanamono"] = new WeaponInfo(24).MeleeWeapon(1000).SwapStartFrame(11);
        weaponInfo["wallgun"] = new WeaponInfo(25).BulletWeapon(62, false).VoiceTrigger(4, 3);
        weaponInfo["mac"] = new WeaponInfo(26).BulletWeapon(46, true).SwapSortingOrder(1);

        playerWeaponPower = new Dictionary<string, StatFunction> ();
        // Keyed "main" + character; GetPlayerWeaponMainKnockBack builds the same kind of key for
        // knockback.
        playerWeaponPower["mainMamba"] = dist => 10;
        playerWeaponPower["mainSawJaw"] = dist => 35;
        playerWeaponPower["mainMowMan"] = dist => 10;

        // Mathf.Lerp clamps its t to [0, 1], so this gives 28 at dist 7 or less and 5 at 19 or
        // more. At dist 13, t is 0.5 and Lerp gives 16.5, which the cast truncates to 16.
        playerWeaponPower["shotgun"] = dist => (int)Mathf.Lerp(28, 5, ((float)dist - 7)/(19-7));
        playerWeaponPower["uzi"] = dist => 5;
        playerWeaponPower["m60"] = dist => 15;
        playerWeaponPower["ak47"] = dist => 10;
        playerWeaponPower["m2"] = dist => 30;
        // Full 45 up to dist 6, falling to 5 at dist 12. At dist 9, t is 0.5, giving 25.
        playerWeaponPower["sawedoff"] = dist => (int)Mathf.Lerp(45, 5, ((float)dist - 6)/(12-6));
        playerWeaponPower["law"] = dist => 70;
        playerWeaponPower["flamer"] = dist => 25;
        playerWeaponPower["thumper"] = dist => 40;
        playerWeaponPower["minigun"] = dist => 7;
        playerWeaponPower["aug"] = dist => 14;
        playerWeaponPower["pounder"] = dist => 170;
        playerWeaponPower["howitzer"] = dist => 170;
        playerWeaponPower["grenadelauncher"] = dist => 25;
        playerWeaponPower["blaster"] = dist => 20;
        playerWeaponPower["gatlinglaser"] = dist => 15;
        // Gives 20 up to dist 7 and 5 from dist 16. At dist 10, t is 3/9, giving 20 - 15/3 = 15.
        playerWeaponPower["autoshotgun"] = dist => (int)Mathf.Lerp(20, 5, ((float)dist - 7)/(16-7));
        playerWeaponPower["wallgun"] = dist => 170;
        playerWeaponPower["mac"] = dist => 5;

        playerWeaponPower["baseball"] = dist => 40;
        playerWeaponPower["hockeystick"] = dist => 50;
        playerWeaponPower["stratocaster"] = dist => 70;
        playerWeaponPower["crowbar"] = dist => 70;
        playerWeaponPower["wrench"] = dist => 80;
        playerWeaponPower["katana"] = dist => 100;
        playerWeaponPower["katanamono"] = dist => 110;
        // These throwables and c4 have power entries but no WeaponInfo, so GetWeaponId returns -1
        // for them.
        playerWeaponPower["shuriken"] = dist => 110;
        playerWeaponPower["tomahawk"] = dist => 100;
        playerWeaponPower["boomerang"] = dist => 40;
        playerWeaponPower["knife"] = dist => 25;
        playerWeaponPower["c4"] = dist => 200;

        // Returned as stored by GetPlayerWeaponRate; its unit is not defined in this class.
        playerWeaponRate = new Dictionary<string, int> ();
        playerWeaponRate["mainMamba"] = 26;
        playerWeaponRate["mainSawJaw"] = 30;
        playerWeaponRate["mainMowMan"] = 8;

        playerWeaponRate["shotgun"] = 66;
        playerWeaponRate["uzi"] = 4;
        playerWeaponRate["m60"] = 8;
        playerWeaponRate["ak47"] = 8;
        playerWeaponRate["m2"] = 12;
        playerWeaponRate["sawedoff"] = 66;
        playerWeaponRate["law"] = 92;
        playerWeaponRate["flamer"] = 7;
        playerWeaponRate["thumper"] = 92;
        playerWeaponRate["minigun"] = 1;
        playerWeaponRate["aug"] = 7;
        playerWeaponRate["pounder"] = 92;
        playerWeaponRate["howitzer"] = 60;
        playerWeaponRate["grenadelauncher"] = 30;
        playerWeaponRate["blaster"] = 1;
        playerWeaponRate["gatlinglaser"] = 1;
        playerWeaponRate["autoshotgun"] = 20;
        playerWeaponRate["wallgun"] = 92;
        playerWeaponRate["mac"] = 5;

        playerWeaponRate["baseball"] = 20;
        playerWeaponRate["hockeystick"] = 25;
        playerWeaponRate["stratocaster"] = 30;
        playerWeaponRate["crowbar"] = 30;
        playerWeaponRate["wrench"] = 35;
        playerWeaponRate["katana"] = 20;
        playerWeaponRate["katanamono"] = 20;

        playerWeaponKnockBack = new Dictionary<string, StatFunction> ();
        playerWeaponKnockBack["mainMamba"] = _d => 0;
        // Gives 4 at distances below 5 and 0 from 5 on.
        playerWeaponKnockBack["mainSawJaw"] = _d => _d >= 5 ? 0 : 4;
        playerWeaponKnockBack["mainMowMan"] = _d => 0;
        // Gives 10 for _d up to 5, then 15 - _d for 6 to 10 (so 7 gives 8), and 0 above 10.
        playerWeaponKnockBack["shotgun"] = _d => _d > 5 ? _d > 10 ? 0 : 15 - _d : 10;
        // Each call draws one random number. Below 8 the knockback of 4 has a 0.33 threshold. From
        // 8 on, the threshold drops 0.04 per unit: 8 gives 0.33, 12 gives 0.17 and 16 gives 0.01,
        // and from 17 on it is negative.
        playerWeaponKnockBack["uzi"] = delegate(int _d){
            if (_d < 8) {
                if (main.game.GetRandomNumber() < 0.33f) {
                    return 4;
                }
            }else{
                if (main.game.GetRandomNumber() < 0.33f - (_d - 8) * dynamicHealthTimeAdd) {
                    return 4;
                }
            }
            return 0;
        };
        // Gives a flat 6 up to distance 14 and 0 from 15; ak47 and aug use the same cutoff.
        playerWeaponKnockBack["m60"] = _d => _d >= 15 ? 0 : 6;
        playerWeaponKnockBack["ak47"] = _d => _d >= 15 ? 0 : 4;
        playerWeaponKnockBack["m2"] = _d => 7;
        // Gives 12 for _d up to 8, then 12 - (_d - 8) * 2 for 9 to 12 (10, 8, 6, 4), and 0 above
        // 12.
        playerWeaponKnockBack["sawedoff"] = _d => _d > 8 ? _d > 12 ? 0 : 12 - (_d - 8 ) * 2 : 12;
        playerWeaponKnockBack["law"] = _d => 0;
        playerWeaponKnockBack["thumper"] = _d => 0;
        playerWeaponKnockBack["grenadelauncher"] = _d => 0;
        playerWeaponKnockBack["minigun"] = _d => 5;
        playerWeaponKnockBack["aug"] = _d => _d >= 15 ? 0 : 5;
        playerWeaponKnockBack["pounder"] = _d => 20;
        playerWeaponKnockBack["howitzer"] = _d => 0;
        playerWeaponKnockBack["blaster"] = _d => 0;
        playerWeaponKnockBack["gatlinglaser"] = _d => 10;
        playerWeaponKnockBack["autoshotgun"] = _d => _d > 5 ? _d > 10 ? 0 : 15 - _d : 10;
        playerWeaponKnockBack["wallgun"] = _d => 20;
        // Ignores distance: each call draws one random number and gives 4 below 0.33, otherwise 0.
        playerWeaponKnockBack["mac"] = _d => main.game.GetRandomNumber() < 0.33f ? 4 : 0;

        playerWeaponKnockBack["shuriken"] = _d => 20;
        playerWeaponKnockBack["boomerang"] = _d => 25;
        playerWeaponKnockBack["knife"] = _d => 20;
        playerWeaponKnockBack["tomahawk"] = _d => 30;

        // Enemy damage values are returned unchanged by GetEnemyWeaponPower, including the two
        // negative entries.
        enemyWeaponPower = new Dictionary<string, int> ();
        enemyWeaponPower["pistol"] = 20;
        enemyWeaponPower["shotgun_1"] = 60;
        enemyWeaponPower["shotgun_2"] = 40;
        enemyWeaponPower["shotgun_3"] = 20;
        enemyWeaponPower["uzi"] = 20;
        enemyWeaponPower["sawedoff_1"] = 60;
        enemyWeaponPower["sawedoff_2"] = 40;
        enemyWeaponPower["sawedoff_3"] = 20;
        enemyWeaponPower["dualpistol"] = 20;
        enemyWeaponPower["revolver"] = 20;
        enemyWeaponPower["kg9"] = 20;
        enemyWeaponPower["m82"] = 90;
        enemyWeaponPower["m60"] = 20;
        enemyWeaponPower["m16"] = 20;
        enemyWeaponPower["m2"] = 20;
        enemyWeaponPower["aug"] = 20;
        enemyWeaponPower["minigun"] = 20;
        enemyWeaponPower["grenadelauncher"] = -10;
        enemyWeaponPower["automag"] = 20;
        enemyWeaponPower["law"] = -10;
        enemyWeaponPower["shuriken"] = 40;
        enemyWeaponPower["blaster"] = 20;
        enemyWeaponPower["shogunminigun"] = 40;

        // Keyed by the WeaponInfo ids, not names. The melee ids 10, 11, 12, 20 and 22 to 24 are
        // absent, so GetPlayerWeaponShake returns 0 for them.
        playerWeaponShake = new Dictionary<int, float> ();
        playerWeaponShake [0] = 0.5f;	//-maingun
        playerWeaponShake [1] = 3.0f;	//-shotgun
        playerWeaponShake [2] = 0.5f;	//-uzi
        playerWeaponShake [3] = 1.0f;	//-m60
        playerWeaponShake [4] = 0.5f;	//-ak47
        playerWeaponShake [5] = 1.0f;	//-m2
        playerWeaponShake [6] = 6.0f;	//-sawedoff
        playerWeaponShake [7] = 6.0f;	//-law
        playerWeaponShake [8] = 0.0f;	//-flamer
        playerWeaponShake [9] = 0.0f;	//-thumper
        playerWeaponShake [13] = 0.0f;	//-minigun
        playerWeaponShake [14] = 1.0f;	//aug
        playerWeaponShake [15] = 2.0f;	//pounder
        playerWeaponShake [16] = 2.0f;	//howitzer
        playerWeaponShake [17] = 0.0f;	//-grenadelauncher
        playerWeaponShake [18] = 0.0f;	//-blaster
        playerWeaponShake [19] = 0.0f;	//-gatlinglaser
        playerWeaponShake [21] = 2.5f;	//autoshotgun
        playerWeaponShake [25] = 2.0f; 	//wallgun
        playerWeaponShake [26] = 0.5f; 	//mac

        // Keys are a type number with an optional "_n" variant suffix, plus named entries.
        // GetEnemyHP scales these base values when reading them.
        enemyHP = new Dictionary<string, int> ();

        enemyHP["1"] = 30;
        enemyHP["1_2"] = 30;
        enemyHP["1_3"] = 70;
        enemyHP["2"] = 50;
        enemyHP["2_2"] = 50;
        enemyHP["3"] = 50;	   // dude shooting at step
        enemyHP["3_2"] = 50;   // dude shooting town
        enemyHP["3_3"] = 60;   // Fishman lean
        enemyHP["4"] = 50;
        enemyHP["4_2"] = 50;
        enemyHP["6"] = 50;     // Valve9004 shooting
        enemyHP["6_2"] = 50;   // Valve9004 wall
        enemyHP["7"] = 30;
        enemyHP["7_2"] = 30;
        enemyHP["7_3"] = 40;
        enemyHP["7_4"] = 30;
        enemyHP["7_5"] = 30;
        enemyHP["7_6"] = 40;
        enemyHP["7_7"] = 30;
        enemyHP["7_8"] = 30;
        enemyHP["8"] = 60;
        enemyHP["8_2"] = 60;
        enemyHP["8_3"] = 60;
        enemyHP["8_4"] = 60;
        enemyHP["9"] = 35;
        enemyHP["9_2"] = 35;
        enemyHP["10"] = 60;
        enemyHP["10_2"] = 60;
        enemyHP["11"] = 40;
        enemyHP["11_2"] = 40;
        enemyHP["12"] = 60;
        enemyHP["12_2"] = 60;
        enemyHP["13"] = 60;
        enemyHP["14"] = 80;
        enemyHP["15"] = 60;
        enemyHP["16"] = 80;
        enemyHP["17"] = 70;	    // Shotgun lean
        enemyHP["18"] = 70;     // Davidson AT-1 step
        enemyHP["18_2"] = 70;   // Davidson AT-1 town
        enemyHP["19"] = 200;
        enemyHP["20"] = 80;
        enemyHP["21"] = 200;
        enemyHP["21_2"] = 160;	//DAVIDSON AT-7 Hawk
        enemyHP["22"] = 90;
        enemyHP["22_2"] = 60;	//DAVIDSON AT-4 Creeper
        enemyHP["23"] = 90;
        enemyHP["23_2"] = 60;	//DAVIDSON AT-2 Frog
        enemyHP["24"] = 50;
        enemyHP["24_2"] = 50;	//SKATER
        enemyHP["25"] = 700;
        enemyHP["25_2"] = 820;	// second phase
        enemyHP["26"] = 230;
        enemyHP["26_2"] = 230;
        enemyHP["27"] = 500;
        enemyHP["28"] = 60;	//MOHAWK
        enemyHP["29"] = 60; //BIONIC 60
        // Effectively unkillable. GetEnemyHP returns this value unscaled.
        enemyHP["30"] = int.MaxValue;
        enemyHP["31"] = 80;  // Runaway Axemen
        enemyHP["32"] = 600; // Tank
        enemyHP["33"] = 1400; // Cop
        enemyHP["34"] = 60;  // Spikah 60
        enemyHP["35"] = 60;  // Bookie
        enemyHP["36"] = 60;  // Ian
        enemyHP["37"] = 50;  // Plough Kid
        enemyHP["37_2"] = 50;// Plough Kid
        enemyHP["37_3"] = 50; // John running
        enemyHP["37_4"] = 50; // John skiing
        enemyHP["38"] = 240; // Mr Freeze 240
        enemyHP["39"] = 350; // Fastmover 350
        enemyHP["40"] = 90; // Solar king 90
        enemyHP["41"] = 90; // Mr Cartoon 90
        enemyHP["42"] = 400; // Hoodlum 400
        enemyHP["43"] = 70; // Lumberjack 70
        enemyHP["1000"] = 130; // Berzerker
        enemyHP["1000_2"] = 150; // 150
        enemyHP["1000_3"] = 180;
        enemyHP["1000_4"] = 200;

        enemyHP["Wakeboard"] = 100;
        enemyHP["Dragon"] = 50;

        //ToTheMax!
        enemyHP["Angel"] = 1200;
        enemyHP["Sid"] = 800;
        enemyHP["Bob"] = 1500;
        enemyHP["Psychonaut"] = 1400;
        enemyHP["Randy"] = 1400;
        enemyHP["RandyShelter"] = 1400;
        enemyHP["Natasha"] = 2000;
        enemyHP["Murdoch"] = 1900;
        enemyHP["Teddy"] = 1100;
        enemyHP["Dean"] = 2200;
        enemyHP["Tbird"] = 1800;
        enemyHP["TheCenturion"] = 2000;
        enemyHP["Takeo"] = 2600;
        enemyHP["Sister1"] = 1100;
        enemyHP["Sister2"] = 1100;
        enemyHP["Tyler"] = 1700;
        enemyHP["TylerHeli"] = 2800;
        enemyHP["Yuudai"] = 1700;
        enemyHP["Cyra"] = 2000;
        
        enemyHP["TroyLawman"] = 1070;
        enemyHP["TroyShield"] = 850;

//FabFourNoMore!
        enemyHP["UnholyGoalie"] = 3000;

//ETERNAL!
        enemyHP["Ringo"] = 7000;
        enemyHP["ShogunMech"] = 6000;
        enemyHP["ShogunEndFight"] = 1000;

        // Only a subset of enemy ids has armor, and GetEnemyArmor throws KeyNotFoundException for
        // the rest.
        enemyArmor = new Dictionary<string, int> ();
        enemyArmor["3"] = 50;	    // dude shooting at step
        enemyArmor["3_2"] = 50;     // dude shooting town
        enemyArmor["7_3"] = 90;
        enemyArmor["7_5"] = 90;
        enemyArmor["7_6"] = 90;
        enemyArmor["8_3"] = 80;
        enemyArmor["11_2"] = 70;
        enemyArmor["12"] = 105;
        enemyArmor["13"] = 80;
        enemyArmor["14"] = 120;
        enemyArmor["17"] = 105;
        enemyArmor["20"] = 120;
        enemyArmor["23"] = 105;
        enemyArmor["23_2"] = 80;
        enemyArmor["24"] = 80;	//SKATER
        enemyArmor["24_2"] = 80;	//SKATER
        enemyArmor["29"] = 90;

        // In two-player games these factors replace the default 1.3 for their ids. For example,
        // Murdoch's 1900 becomes 2375.
        enemyHPMultiplier = new Dictionary<string, float> ();
        enemyHPMultiplier["Sid"] = 1.35f;
        enemyHPMultiplier["Bob"] = 1.2f;
        enemyHPMultiplier["Dean"] = 1.1f;
        enemyHPMultiplier["Murdoch"] = 1.25f;

        // Named entries other than Sister1 and Sister2 have no bounty, so GetBountyValue throws
        // for them. "35" maps to 0.
        bounties = new Dictionary<string, int> ();
        bounties["1"] = 1;
        bounties["1_2"] = 1;
        bounties["1_3"] = 1;
        bounties["2"] = 2;
        bounties["2_2"] = 2;
        bounties["3"] = 2;	    // dude shooting at step
        bounties["3_2"] = 2;	// dude shooting town
        bounties["3_3"] = 2;	// fishman
        bounties["4"] = 2;      // hans
        bounties["4_2"] = 2;    // dude skiing
        bounties["6"] = 2;      // valve 9004 shooting
        bounties["6_2"] = 2;    // valve 9004 wall
        bounties["7"] = 1;
        bounties["7_2"] = 1;
        bounties["7_3"] = 1;
        bounties["7_4"] = 1;
        bounties["7_5"] = 1;
        bounties["7_6"] = 1;
        bounties["7_7"] = 1;
        bounties["7_8"] = 1;
        bounties["8"] = 2;      // normal punk
        bounties["8_2"] = 2;    // juggernaut
        bounties["8_3"] = 2;    // bionic
        bounties["8_4"] = 2;    // bat
        bounties["9"] = 1;      // Death Hamster
        bounties["9_2"] = 1;    // Death Hamster
        bounties["10"] = 2;     // Mojo
        bounties["10_2"] = 2;   // Mojo
        bounties["11"] = 2;     // Wolf
        bounties["11_2"] = 2;   // Wolf
        bounties["12"] = 2;     // Gun Nut
        bounties["12_2"] = 2;   // Slam
        bounties["13"] = 2;     // Chaingunner
        bounties["14"] = 2;     // Zookeeper
        bounties["15"] = 2;     // Pyro
        bounties["16"] = 2;     // Mechanic
        bounties["17"] = 2;     // Shotgun
        bounties["18"] = 2;     // AXT-Step
        bounties["18_2"] = 2;   // AXT-Town
        bounties["19"] = 2;     // Stampfer
        bounties["20"] = 2;     // Mole
        bounties["21"] = 2;     // Firehawk-top
        bounties["21_2"] = 2;   // Firehawk-stairs
        bounties["22"] = 2;     // AXT-Creeper
        bounties["22_2"] = 2;   // AXT-Creeper Sitting
        bounties["23"] = 2;     // AXT-Frog
        bounties["23_2"] = 2;   // AXT-Frog Wall
        bounties["24"] = 1;     // Skater
        bounties["24_2"] = 1;   // Skater
        bounties["25"] = 2;     // Scientist
        bounties["25_2"] = 2;   // Scientist
        bounties["26"] = 2; 	// trooper
        bounties["26_2"] = 2;	// trooper
        bounties["27"] = 3; 	// Sergeant
        bounties["28"] = 2; 	// Mohawk
        bounties["29"] = 2; 	// Bionic 2
        bounties["30"] = 1; 	// Max
        bounties["31"] = 2; 	// Runaway Axemen
        bounties["32"] = 3; 	// Tank
        bounties["33"] = 3; 	// Wankstain
        bounties["34"] = 2; 	// Snowman
        bounties["35"] = 0; 	// Bookie
        bounties["36"] = 2; 	// Ian
        bounties["37"] = 2; 	// Plough Kid
        bounties["37_2"] = 2; 	// Plough Kid
        bounties["37_3"] = 2; 	// John running
        bounties["37_4"] = 2; 	// John skiing
        bounties["38"] = 3; 	// Mr Freeze
        bounties["39"] = 3; 	// Fastmover
        bounties["40"] = 2; 	// Solar King
        bounties["41"] = 2; 	// Mr Cartoon
        bounties["42"] = 2; 	// Hoodlum
        bounties["43"] = 2; 	// Lumberjack

        // map 4
        bounties["100"] = 4;    // Player
        bounties["101"] = 4;    // Player
        bounties["102"] = 4;    // Player
        bounties["103"] = 4;    // Player

       
        // map 5
        bounties ["1000"] = 5;	//O-Zone Berzerker
        bounties ["1000_2"] = 5;	//fake NPC
        bounties ["1000_3"] = 5;	//fake NPC
        bounties ["1000_4"] = 5;	//fake NPC

        bounties["Sister1"] = 1;
        bounties["Sister2"] = 1;

        // Holds only one override; every other name falls back to 19 in GetHitHeight.
        hitHeights = new Dictionary<string, int> ();
        hitHeights["EnemyDog"] = 10;
    }

    public int GetHitHeight(string inName)
    {
        if (!hitHeights.ContainsKey(inName))
        {
            return 19;
        }
        return hitHeights[inName];
    }

    public int GetWeaponId(string inName)
    {
        // The null test comes first because Dictionary.ContainsKey throws ArgumentNullException on
        // a null key. Both null and unknown names give -1.
        if (inName == null || !weaponInfo.ContainsKey(inName)) return -1;
        return weaponInfo[inName].id;
    }

    /// <summary>
    /// A linear scan of weaponInfo. It returns null when no id matches, which includes the -1 that
    /// GetWeaponId gives for unknown names.
    /// </summary>
    public string GetWeaponName(int inId)
    {
        foreach(var kvp in weaponInfo)
        {
            if (kvp.Value.id == inId)
            {
                return kvp.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// Indexes directly, so an unknown name throws KeyNotFoundException; the other unchecked
    /// WeaponInfo getters below behave the same way.
    /// </summary>
    public int GetWeaponAmmo(string inId)
    {
        return weaponInfo[inId].maxAmmo;
    }

    public bool GetWeaponAutomatic(string inId)
    {
        return weaponInfo[inId].automatic;
    }

    public int GetWeaponWidth(string inId)
    {
        return weaponInfo[inId].width;
    }

    public bool GetWeaponIsMelee(string inId)
    {
        // Returns false for names without WeaponInfo, such as the throwables, instead of throwing.
        if (!weaponInfo.ContainsKey(inId)) return false;
        return weaponInfo[inId].melee;
    }

    public int GetWeaponPickupTrigger(string inId)
    {
        return weaponInfo[inId].pickupTrigger;
    }

    public int GetSwapWeaponStartFrame(string inId)
    {
        return weaponInfo[inId].swapStartFrame;
    }

    public int GetSwapWeaponSortingOrder(string inId)
    {
        return weaponInfo[inId].swapSortingOrder;
    }

	public int GetPlayerWeaponPower(string inId, int time=0){
        // Evaluates the stored formula with time as its argument; for the shotgun family this is
        // the distance used in the falloff.
        return playerWeaponPower[inId](time);
	}

    /// <summary>
    /// Lets callers test a name before the getters below, which throw on a missing key.
    /// </summary>
    public bool HasPlayerWeaponPowerFunction(string inId)
    {
        return playerWeaponPower.ContainsKey(inId);
    }

    /// <summary>
    /// Returns the delegate itself, so a caller can evaluate it repeatedly with different
    /// distances.
    /// </summary>
    public StatFunction GetPlayerWeaponPowerFunction(string inId)
    {
        return playerWeaponPower[inId];
    }

	public int GetPlayerWeaponRate(string inId){
		return playerWeaponRate [inId];
	}

    public int GetEnemyWeaponPower(string inId)
    {
        return enemyWeaponPower[inId];
    }

    public float GetPlayerWeaponShake(int inId)
    {
        // Ids without a shake entry, including -1 from an unknown name, give 0.
        if (playerWeaponShake.ContainsKey(inId))
        {
            return playerWeaponShake[inId];
        }
        return 0;
    }

    public int GetPlayerWeaponMainKnockBack(int inPlayer, int time=0) {
        // A value of 1 selects player 1, and any other value selects player 2.
        Character c = inPlayer == 1 ? main.gameData.player1Character : main.gameData.player2Character;

        // The key is "main" plus the character's string form, so only characters with a "main"
        // entry (Mamba, SawJaw, MowMan) resolve. Any other character throws.
        return playerWeaponKnockBack["main" + c].Invoke(time);
    }

    public int GetPlayerWeaponKnockBack(string inId, int time=0)
    {
        return playerWeaponKnockBack[inId](time);
    }

    public float GetDynamicMultiplier(int inDeaths=0, float inTime=0)
    {
        // Up to two deaths leave the multiplier at 1 regardless of time.
        if (inDeaths <= 2)
        {
            return 1.0f;
        }
        // Deaths add 0.03 each and inTime adds 0.04 per 3600, clamped to [0, 1]. For 10 deaths and
        // inTime 3600, a is 0.3 + 0.04 = 0.34.
        float a = Mathf.Clamp(inDeaths*dynamicHealthDeathsAdd + inTime/3600.0f*dynamicHealthTimeAdd - dynamicHealthStartBuffer, 0, 1);
        // The curve a*a*(1.5-a)*2 reaches 1 at a = 1, so the floor is 0.65, or 0.55 on difficulty
        // 0. With a = 0.34 it gives 0.268, and the result is 1 - 0.268*0.35, about 0.906.
        return 1.0f - a * a * (1.5f -a) * 2.0f * (main.gameData.Difficulty == 0 ? dynamicHealthLossEasy : dynamicHealthLoss);
    }

    /// <summary>
    /// Returns enemy health scaled by difficulty and player count. An id without an enemyHP entry
    /// throws KeyNotFoundException. An entry of int.MaxValue is returned unscaled.
    /// </summary>
    public int GetEnemyHP(string inId, bool inMultiplier=true)
    {
        // The sentinel is tested before any scaling, so it never goes through a float multiply and
        // cast back to int.
        if (enemyHP[inId] == int.MaxValue)
        {
            return int.MaxValue;
        }
        // Difficulty 0 takes the else branch, which also applies easyModeHealthMultiplier. The
        // player-count factor applies only when players is 2 and inMultiplier is true.
        if (main.gameData.Difficulty != 0) //medium + hard
        {
            if (main.gameData.players == 2 && inMultiplier)
            {
                if (enemyHPMultiplier.ContainsKey(inId))
                {
                    return (int)(enemyHP[inId] * enemyHPMultiplier[inId]);
                }
                // The cast truncates: a base of 35 gives 45.5, which becomes 45.
                return (int)(enemyHP[inId] * multiplayerHealthMultiplier);
            }
            else
            {
                return enemyHP[inId];
            }
        }
        else
        {
            if (main.gameData.players == 2 && inMultiplier)
            {
                if (enemyHPMultiplier.ContainsKey(inId))
                {
                    // Both factors stack. Murdoch: 1900 * 1.25 * 0.95 = 2256.25, which becomes
                    // 2256.
                    return (int)(enemyHP[inId] * enemyHPMultiplier[inId]*easyModeHealthMultiplier);
                }
                // A base of 50 gives 50 * 1.3 * 0.95 = 61.75, which becomes 61.
                return (int)(enemyHP[inId] * multiplayerHealthMultiplier*easyModeHealthMultiplier);
            }
            else // easy
            {
                // A base of 50 gives 47.5, which becomes 47, and 30 becomes 28.
                return (int)(enemyHP[inId] * easyModeHealthMultiplier);
            }

        }
    }

    public int GetEnemyArmor(string inId)
    {
        return enemyArmor[inId];
    }

    public int GetBountyValue(string inId)
    {
        return bounties[inId];
    }

    /// <summary>
    /// Returns true on every fourth call: calls one to three return false, and the fourth returns
    /// true and sets the counter back to 0.
    /// </summary>
    public bool GetHealthPickup()
    {
        healthPickupNr++;
        if (healthPickupNr > 3)
        {
            healthPickupNr = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Restarts the cycle, so the next true comes four calls later.
    /// </summary>
    public void ResetHealthPickup()
    {
        healthPickupNr = 0;
    }

    public string GetBossVersion()
    {
        return bossVersion;
    }

    public void SetBossVersion(string inName)
    {
        bossVersion = inName;
    }

    /// <summary>
    /// Maps the stored boss version to a level name by exact string match. Any other value,
    /// including null, gives an empty string.
    /// </summary>
    public string GetBossLevel()
    {
        if (bossVersion == "Hoodlum")
        {
            return "1-5a_hoodlum";
        }
        else if (bossVersion == "UnholyGoalie")
        {
            return "2-5a_misconducts";
        }
        else if (bossVersion == "Heatseekers")
        {
            return "3-5a_heatseekers";
        } else if (bossVersion == "No1_Suspects") {
            return "4-5a_no1_suspects";
        } else if (bossVersion == "ShogunEndFight") {
            return "4-5b_no1_suspects";
        }
        return "";
    }

    public bool GetIsBossLevel()
    {
        return isBossLevel;
    }

    /// <summary>
    /// A plain flag; this class never derives it from bossVersion.
    /// </summary>
    public void SetIsBossLevel(bool inVal)
    {
        isBossLevel = inVal;
    }
}
