/*
 * Runs a two-phase boss fight as a per-frame state machine. FrameEvent dispatches on status (PLAY,
 * "torage" or "dying") and, during play, on the string playStatus. A shared time counter is reset
 * to 0 by each Start method, and each Do method fires its steps on fixed frame numbers. In the
 * first phase damage cannot kill: DoGetHurt raises releaseEnemies at 80, 55 and 30 percent of
 * startHealth, which sends the goalie to the crowd at the back while other enemies come in. After
 * those three visits, a killing blow starts the rage cutscene instead. The cutscene pauses the
 * game, refills the health bar and resumes play with enemyMode 2, a smaller startHealth and new
 * shoot, throw and fetch attacks. A minigun sprite follows the body's animation frame, and the
 * camera is either eased on fixed paths (doCam) or blended toward the goalie through camPart.
 */
using UnityEngine;

/// <summary>
/// Fields such as x, y, dir, time, health, startHealth, easeX, easeY, snd and game are used below
/// without being declared here, so they come from the base class chain.
/// </summary>
public class UnholyGoalie : Enemy2 {
    /// <summary>
    /// Hit-box tops chosen per animation frame in UpdateAnim. duckHeight (50) and rageHeight (87)
    /// also stand in for plain frame numbers in the anim tables and emoPos, and duckHeight is the
    /// last movement frame in DoJump. Changing these values therefore changes more than hit
    /// heights.
    /// </summary>
    private const int regularHeight = 64;
    private const int rageHeight = 87;
    private const int duckHeight = 50;
    private const int rageDuckHeight = 64;
    /// <summary>
    /// Bursts fired since the last reset. In phase one the goalie laughs once this reaches 2 on the
    /// floor; in the rage phase it throws the club after 3 bursts.
    /// </summary>
    private int shootCount = 4;
    private UnholySystem unholySystem;
    /// <summary>
    /// Step of the five-shot cycle in Bullet1, 0 to 4, which sets each shot's angle and bullet
    /// type.
    /// </summary>
    private int bulletVer;
    /// <summary>
    /// Extra height subtracted from the straight easeY path, which turns every leap into an arc.
    /// </summary>
    private Easing jumpEase;
    private bool doSlide = true;
    /// <summary>
    /// Box handed to CheckCloseAttack by CheckClose to decide whether a player is near enough for a
    /// melee attack instead of the planned action.
    /// </summary>
    private int distX = 100;
    private int distY = 70;
    private int midY = -30;
    /// <summary>
    /// Number of close attacks granted in a row. CheckClose refuses a third and resets it.
    /// </summary>
    private int closeCount;
    /// <summary>
    /// Number of enemy releases so far, 0 to 3. It selects the health threshold in DoGetHurt, the
    /// away and return voice lines, and the bounty modifier in StartEnemies.
    /// </summary>
    private int enemyReleaseNr;
    private int reactCount;
    /// <summary>
    /// Set in DoGetHurt and read by every Check method, each of which jumps to the back while it is
    /// set. Cleared in DoBackWait once the enemies are started.
    /// </summary>
    private bool releaseEnemies;
    /// <summary>
    /// Action to resume after a close attack or a turn; read by StartNextStatus.
    /// </summary>
    private string nextStatus;
    /// <summary>
    /// These eases drive the camera in DoCam while doCam is true, which lasts from StartJumpToRage
    /// until the end of the rage cutscene.
    /// </summary>
    private Easing camEaseX;
    private Easing camEaseY;
    private bool doCam;
    /// <summary>
    /// Arena centre x. The club throw, the fetch run and the wall debris are all placed relative to
    /// it.
    /// </summary>
    private int middleX = 308;
    /// <summary>
    /// camPart moves 0.01 per frame toward camToPart (0 or 1) in DoGameCam, so a full change takes
    /// 100 frames. GetCamPos scales the camera's pull toward the goalie by it.
    /// </summary>
    private float camPart;
    private int camToPart = 1;
    private int shootVer = 1;
    /// <summary>
    /// Rotating indices into numbered voice clips; each wraps back to its first clip after the last
    /// one.
    /// </summary>
    private int preAttackSnd = 2;
    private int preLaughSnd = 1;
    private int boostSnd = 1;
    /// <summary>
    /// Time.time stamps in seconds, used to space out voice lines and crowd cheers.
    /// </summary>
    private float lastPreAttackSnd;
    private float lastBoostSnd;
    private float lastCheer;
    /// <summary>
    /// 1 before the rage cutscene and 2 after it. It changes hurt handling in DoGetHurt, the hurt
    /// voices in CommentHurt and the default hit height in UpdateAnim.
    /// </summary>
    private int enemyMode = 1;
    /// <summary>
    /// Sprite used in the rage cutscene. helperStatus selects run, inject or idle frames in
    /// AnimateHelper, and helperSpeedX is its per-frame walk.
    /// </summary>
    private SpriteObject helper;
    private string helperStatus = "run";
    private int helperTime;
    private int helperFrame;
    private float helperSpeedX;
    /// <summary>
    /// Separate minigun sprite. minigunStatus is "idle" (hidden), "run" (spinning, with
    /// minigunSpeed ramped by minigunAdd each frame) or "shoot".
    /// </summary>
    private SpriteObject minigun;
    private string minigunStatus = "idle";
    private int minigunTime;
    private int minigunSpeed;
    private int minigunAdd;
    private int minigunframe;
    /// <summary>
    /// x position the camera tracks. It eases toward the goalie only while camToPart is 1 and
    /// otherwise stays where it was.
    /// </summary>
    private float lastX;
    private float smoothCamX;
    private float smoothCamY;
    private Sprite[] cameraFlashSprites;
    private bool doCheer;
    private int cheerTime;
    private int nextCheer;
    /// <summary>
    /// Shuffled order of the UnholyAway voice lines, one per trip to the back.
    /// </summary>
    private int[] UnholyCommentArray;
    /// <summary>
    /// Lets the low-health repeat dash in DoDash happen only once in a row.
    /// </summary>
    private int dashInRow;
    /// <summary>
    /// Cycles 1 to 4 to pick the UnholyBigAttack clip in DoFetch.
    /// </summary>
    private int bigAttackNr;
    private Sprite[] debris1;
    private Sprite[] debris2;
    private Sprite[] debris3;
    /// <summary>
    /// Registers every sound clip, animation table, emoticon offset and extra sprite, then starts
    /// play at frame 0 of "start". The second player's cutscene clip is loaded here only when two
    /// players are present; otherwise ChangedPlayerNumber loads it if a second player joins later.
    /// </summary>
    public UnholyGoalie(Main inMain, UnholySystem inUnholySystem) {
        SetEnemyVars(inMain, 300, 315, "EnemyUnholyGoalie", "unholy goalie", true, 4, 60, 0f);
        SetHurtControl(128);
        SetTellEnemiesMyHealth(false);
        unholySystem = inUnholySystem;
        // Keeps the first phase alive through any damage. DoTurnToRage clears it when the rage
        // phase begins.
        dontDie = true;
        BossCamCenterY = -60;
        string weaponPath = "Audio/Weapons/";
        snd.AddLevelClip("MinigunStart", weaponPath + "MinigunStart");
        snd.AddLevelClip("MinigunLoop", weaponPath + "MinigunLoop");
        snd.AddLevelClip("MinigunStop", weaponPath + "MinigunStop");
        string enemyPath = "Audio/Enemies/UnholyGoalie/";
        foreach (string tName in new string[] { "StaffSwing", "StaffThrow", "StaffImpact", "StaffPull", "UnholyInject", "UnholyDash", "UnholyLanding", "UnholyWallCrash", "UnholyCrowdCheer", "UnholyCrowdBoo" }) {
            snd.AddLevelClip(tName, enemyPath + tName);
        }
        foreach (string tName in new string[] { "UnholyAttack1", "UnholyAttack2", "UnholyAttack3", "UnholyGrow" }) {
            snd.AddLevelClip(tName, voiceAddress + tName);
        }
        // Registers clips inName+nr for nr from inFrom to inTo inclusive. For example, 2 and 10
        // give UnholyPreAttack2 through UnholyPreAttack10, matching the 2-to-10 cycle in
        // StartJump.
        AddVoiceClips("UnholyBoast", 1, 5);
        AddVoiceClips("UnholyPreAttack", 2, 10);
        AddVoiceClips("UnholyPrelaugh", 1, 9);
        AddVoiceClips("UnholyAway", 1, 4);
        AddVoiceClips("UnholyReturn", 1, 4);
        AddVoiceClips("UnholyCharge", 1, 2);
        AddVoiceClips("UnholyBigCharge", 1, 2);
        AddVoiceClips("UnholyBigAttack", 1, 4);
        snd.AddLevelClip("UnholyBigBreathing", voiceAddress + "UnholyBigBreathing");
        snd.AddLevelClip("UnholyKnockedOut", voiceAddress + "UnholyKnockedOut");
        AddVoiceClips("HurtBig", 1, 3);
        snd.AddLevelClip("P1_PlayerComment", "Audio/Player/" + main.gameData.player1Character + "/Comments/Cutscenes/Unholy1");
        snd.AddLevelClip("P1_Unholy2", "Audio/Player/" + main.gameData.player1Character + "/Comments/Cutscenes/Unholy2");
        if (main.gameData.players == 2) {
            snd.AddLevelClip("P2_Unholy2", "Audio/Player/" + main.gameData.player2Character + "/Comments/Cutscenes/Unholy2");
        }
        SetEmoticonVars(0, -70, 200);
        // Tables are fetched by name through SetAnim, and through gfx.GetAnimFrame for the helper.
        // Entries written as duckHeight or rageHeight just resolve to 50 and 87.
        anims["intro0"] = new int[] { 2, 53, 3, 10, 5, 54, 3, 96, 4, 45, 3, 8, 0, 19, 1, 89, 0, 8, 3, 1000 };
        anims["intro1"] = new int[] { 4, 51, 3, 11, 2, 112, 3, 11, 5, 70, 3, 10, 4, 55, 3, 10, 0, 45, 3, 14, 2, 75, 3, 12, 0, 12, 1, 89, 0, 1000 };
        anims["intro2"] = new int[] { 3, 77, 5, 95, 3, 11, 2, 124, 3, 11, 4, 1000 };
        anims["intro3"] = new int[] { 3, 11, 5, 65, 3, 11, 2, 10, 3, 10, 5, 9, 3, 9, 2, 98, 3, 11, 5, 161, 3, 1000 };
        anims["intro4"] = new int[] { 0, 11, 1, 67, 0, 11, 3, 14, 4, 23, 3, 8, 4, 35, 3, 8, 4, 53, 3, 8, 5, 53, 3, 11, 2, 60, 3, 11, 4, 21, 3, 7, 0, 7, 1, 23, 0, 7, 3, 21, 0, 7, 1, 22, 0, 7, 3, 19, 3, 11, 0, 11, 1, 182, 0, 11, 3, 1000 };
        anims["intro5"] = new int[] { 5, 87, 6, 67, 9, 11, 7, 9, 8, 9, 7, 9, 8, 9, 7, 9, 8, 9, 7, 9, 8, 9, 7, 9, 8, 9, 7, 1000 };
        anims["introidle"] = new int[] { 9, 30, 10, 5, 11, 30, 10, 5 };
        anims["intro6"] = new int[] { 8, 164, 7, 9, 8, 9, 7, 9, 8, 9, 7, 9, 8, 9, 7, 9, 8, 9, 6, 19, 12, 1000 };
        anims["intro7"] = new int[] { 23, 16, 26, 7, 27, 12, 26, 123, 29, 11, 28, 11, 18, 11, 19, 11, 43, 11, 23, 11, 19, 11, 18, 1000 };
        anims["intro8"] = new int[] { 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 13, 11, 18, 11, 19, 61, 18, 1000 };
        anims["intro9"] = new int[] { 32, 44, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 17, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 13, 1000 };
        anims["gameon"] = new int[] { 18, 10, 19, 33, 18, 11, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 16, 9, 17, 9, 900, 1000 };
        anims["idle"] = new int[] { 13, 13, 14, 13, 15, 13, 14, 13 };
        anims["laugh"] = new int[] { 16, 8, 17, 8 };
        anims["chant"] = new int[] { 18, 12, 19, duckHeight, 18, 6 };
        anims["turn"] = new int[] { 18, 10, 19, 7, 43, 7, 23, 10, 900, 1000 };
        anims["jumpenter"] = new int[] { 20, 1000 };
        anims["jump"] = new int[] { 22, 1000 };
        anims["fall"] = new int[] { 23, 1000 };
        anims["landingtoshoot1"] = new int[] { 21, 7, 24, 1000 };
        anims["landing"] = new int[] { 26, 7, 27, 12, 26, 10, 29, 17, 28, 21, 900, 1000 };
        anims["icefx"] = new int[] { 97, 4, 98, 4, 99, 5, 100, 5, 101, 3 };
        anims["attack1"] = new int[] { 33, 8, 32, 7, 34, 7, 35, 5, 37, 9, 38, 10, 39, 10, 21, 9, 18, 11, 900, 1000 };
        anims["attack2"] = new int[] { 32, 5, 33, 5, 41, 8, 42, 11, 32, 10, 900, 1000 };
        anims["dash"] = new int[] { 28, 10, 104, 8, 105, 8, 104, 7, 105, 7, 30, 6, 31, 9, 33, 8, 40, 22, 41, 6, 42, 6, 43, 10, 44, 11, 35, 6, 36, 4, 37, 6, 36, 10, 37, 8, 36, 10, 37, 7, 39, 5, 21, 7, 18, 7, 900, 1000 };
        anims["turnattack"] = new int[] { 18, 10, 19, 7, 43, 12, 44, 9, 35, 6, 36, 4, 37, 6, 36, 10, 37, 8, 36, 10, 37, 7, 39, 5, 21, 7, 18, 7, 900, 1000 };
        anims["shoot1enter"] = new int[] { 18, 8, 28, 8, 21, 7, 24, 1000 };
        anims["shoot1"] = new int[] { 25, 1000 };
        anims["shoot1exit"] = new int[] { 24, 8, 21, 7, 900, 1000 };
        anims["shoottojump"] = new int[] { 24, 8, 39, 9, 21, 7, 20, 1000 };
        anims["hurt"] = new int[] { 45, 13, 900, 1000 };
        anims["bgjump"] = new int[] { 12, 1000 };
        anims["bgjumpenter"] = new int[] { 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 9, 10, 6, 1000 };
        anims["bglanding"] = new int[] { 6, 10, 9, 10, 10, 10, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 12, 7, 12, 8, 1000 };
        anims["bgloop"] = new int[] { 9, 12, 10, 12, 11, 12, 10, 12 };
        anims["death1"] = new int[] { 28, 13, 29, 13, 27, 34, 26, 12, 27, 34, 26, 12, 27, 34, 26, 12, 27, 34, 26, 12, 27, 34, 26, 12, 27, 23, 26, 10, 27, 16, 45, 12, 46, 14, 129, 14, 46, 11, 129, 17, 130, 13, 129, 11, 46, 13, 129, 15, 130, 12, 131, 12, 132, 10, 133, 8, 134, 10, 135, 8, 136, 8, 137, 8, 138, 6, 139, 8, 140, 8, 141, 8, 142, 10, 143, 10, 48, 12, 47, 10, 48, 6, 47, 5, 48, 6, 47, 5, 48, 5, 47, 5, 48, 5, 47, 5, 48, 6, 47, 5, 48, 5, 47, 5, 48, 4, 47, 5, 48, 8, 47, 9, 48, 10, 47, 10, 48, 8, 47, 9, 48, 10, 47, 14, 48, 8, 47, 9, 48, 10, 51, 27, duckHeight, 14, 58, 7, 66, 8, 107, 18, 902, 1000 };
        anims["misconhelprun"] = new int[] { 83, 10, 84, 10, 85, 10, 86, 10, rageHeight, 10, 88, 10 };
        anims["misconhelpinject"] = new int[] { 90, 44, 91, 9, 92, 18, 93, 9, 94, 14, 91, 13, 95, 14, 109, 5, 109, 1000 };
        anims["misconidle"] = new int[] { 89, 13, 95, 13 };
        anims["idle2"] = new int[] { 49, 13, duckHeight, 13, 51, 13 };
        anims["idle3"] = new int[] { 67, 18, 68, 16, 108, 22, 68, 12 };
        anims["turn2shoot"] = new int[] { 52, 15, 54, 10, 63, 10, 53, 1000 };
        anims["shoot2enter"] = new int[] { 107, 4, 53, 1000 };
        anims["shoot2enter2"] = new int[] { 107, 4, 53, 1000 };
        anims["instantshoot2enter"] = new int[] { 53, 1000 };
        anims["shoot2"] = new int[] { 54, 1000 };
        anims["shoot2exit"] = new int[] { 53, 12, 107, 1000 };
        anims["shoot3enter"] = new int[] { 107, 4, 55, 1000 };
        anims["instantshoot3enter"] = new int[] { 55, 1000 };
        anims["shoot3"] = new int[] { 56, 1000 };
        anims["shoot3exit"] = new int[] { 55, 12, 52, 1000 };
        anims["dash2"] = new int[] { 57, 6, 58, 30, 66, 7, 63, 5, 63, 4, 54, 6, 902, 1000 };
        anims["attack3"] = new int[] { 107, 6, 58, 8, 66, 7, 63, 5, 63, 4, 54, 1000 };
        anims["throw"] = new int[] { duckHeight, 10, 51, 10, 52, 6, 58, 6, 106, 20, 58, 3, 59, 2, 61, 1000 };
        anims["aimtofetch"] = new int[] { 60, 10, 57, 10, 111, 1000 };
        anims["fetch"] = new int[] { 69, 10, 71, 1000 };
        anims["fetchcrash"] = new int[] { 72, 20, 60, 10, 112, 1000 };
        anims["fetchclub"] = new int[] { 62, 10, 64, 7, 65, 7, 64, 7, 65, 10, 64, 8, 63, 10, 902, 1000 };
        anims["dying"] = new int[] { 78, 40, 79, 15, 80, 12, 81, 8, 70, 8, 82, 10, 110, 10, 82, 10, 70, 12, 82, 10, 110, 10, 82, 10, 70, 12, 82, 12, 110, 14, 82, 16, 70, 1000 };
        SetAnim("intro0");
        animate = true;
        SetDir(1, false);
        enemy.SetPos(x, y - yOffset);
        enemy.SetLayer("Enemies3");
        enemy.SetActive(true);
        // Emoticon offsets indexed by body frame number. An offset of -1000 moves the emoticon off
        // screen for that frame, and emoPos[duckHeight] is simply entry 50.
        emoPos[0] = new Vector2(-4, -63);
        emoPos[1] = new Vector2(-4, -65);
        emoPos[2] = new Vector2(-4, -62);
        emoPos[3] = new Vector2(-4, -62);
        emoPos[4] = new Vector2(-4, -62);
        emoPos[5] = new Vector2(-1, -63);
        emoPos[6] = new Vector2(12, -53);
        emoPos[7] = new Vector2(5, -66);
        emoPos[8] = new Vector2(5, -66);
        emoPos[9] = new Vector2(1, -59);
        emoPos[10] = new Vector2(1, -59);
        emoPos[11] = new Vector2(1, -59);
        emoPos[12] = new Vector2(7, -78);
        emoPos[13] = new Vector2(0, -65);
        emoPos[14] = new Vector2(0, -65);
        emoPos[15] = new Vector2(0, -65);
        emoPos[16] = new Vector2(-10, -69);
        emoPos[17] = new Vector2(-10, -69);
        emoPos[18] = new Vector2(2, -62);
        emoPos[19] = new Vector2(11, -69);
        emoPos[20] = new Vector2(13, -51);
        emoPos[21] = new Vector2(3, -58);
        emoPos[22] = new Vector2(17, -70);
        emoPos[23] = new Vector2(4, -73);
        emoPos[24] = new Vector2(13, -45);
        emoPos[25] = new Vector2(13, -45);
        emoPos[26] = new Vector2(13, -45);
        emoPos[27] = new Vector2(13, -45);
        emoPos[28] = new Vector2(8, -56);
        emoPos[29] = new Vector2(14, -50);
        emoPos[30] = new Vector2(14, -50);
        emoPos[31] = new Vector2(9, -54);
        emoPos[32] = new Vector2(4, -66);
        emoPos[33] = new Vector2(2, -58);
        emoPos[34] = new Vector2(-1000, -1000);
        emoPos[35] = new Vector2(-1000, -1000);
        emoPos[36] = new Vector2(15, -46);
        emoPos[37] = new Vector2(15, -46);
        emoPos[38] = new Vector2(15, -46);
        emoPos[39] = new Vector2(13, -49);
        emoPos[40] = new Vector2(-3, -65);
        emoPos[41] = new Vector2(1, -70);
        emoPos[42] = new Vector2(-5, -70);
        emoPos[43] = new Vector2(6, -82);
        emoPos[44] = new Vector2(6, -82);
        emoPos[45] = new Vector2(-2, -60);
        emoPos[46] = new Vector2(2, -67);
        emoPos[47] = new Vector2(3, -94);
        emoPos[48] = new Vector2(3, -94);
        emoPos[49] = new Vector2(7, -89);
        emoPos[duckHeight] = new Vector2(7, -89);
        emoPos[51] = new Vector2(7, -89);
        emoPos[52] = new Vector2(5, -85);
        emoPos[53] = new Vector2(6, -82);
        emoPos[54] = new Vector2(-2, -83);
        emoPos[55] = new Vector2(-4, -66);
        emoPos[56] = new Vector2(-3, -62);
        emoPos[57] = new Vector2(-1, -75);
        emoPos[58] = new Vector2(-3, -81);
        emoPos[59] = new Vector2(-1000, -1000);
        emoPos[60] = new Vector2(3, -77);
        emoPos[61] = new Vector2(4, -83);
        emoPos[62] = new Vector2(0, -87);
        emoPos[63] = new Vector2(-3, -97);
        emoPos[64] = new Vector2(1, -91);
        emoPos[65] = new Vector2(1, -91);
        emoPos[66] = new Vector2(1, -87);
        emoPos[67] = new Vector2(10, -76);
        emoPos[68] = new Vector2(10, -76);
        emoPos[69] = new Vector2(9, -77);
        emoPos[70] = new Vector2(1, -69);
        emoPos[71] = new Vector2(3, -60);
        emoPos[72] = new Vector2(-6, -67);
        emoPos[78] = new Vector2(15, -79);
        emoPos[79] = new Vector2(-9, -75);
        emoPos[80] = new Vector2(-13, -85);
        emoPos[81] = new Vector2(11, -59);
        emoPos[82] = new Vector2(39, -18);
        emoPos[104] = new Vector2(-1, -57);
        emoPos[105] = new Vector2(-1, -57);
        emoPos[106] = new Vector2(-7, -79);
        emoPos[107] = new Vector2(0, -75);
        emoPos[108] = new Vector2(12, -74);
        emoPos[110] = new Vector2(45, -16);
        emoPos[111] = new Vector2(-4, -82);
        emoPos[112] = new Vector2(10, -83);
        // Starts in play at frame 0 of "start". DoStart snaps the camera on frame 1 and makes its
        // first attack choice on frame 60.
        jumpEase = new Easing(0);
        status = PLAY;
        playStatus = "start";
        time = 0;
        camEaseX = new Easing(0);
        camEaseY = new Easing(0);
        // Both extra sprites hang under the level sprite. The helper sits on layer Enemies2 at
        // (290, 400); the minigun is repositioned every frame by DoMiniGun while it is running.
        helper = new SpriteObject(main, "helper", frames[83], 290, 400, gfx.levelSprite.transform, "Enemies2", 0);
        minigun = new SpriteObject(main, "minigun", frames[102], 0, 0, gfx.levelSprite.transform, "Enemies1", 4);
        SetHitSize(15, 15, 64);
        cameraFlashSprites = gfx.GetLevelGfxFrames("LevelObjects/Anims/level_arena", new int[] { 4, 5, 6, 3 });
        // Four away lines, shuffled once. DoBackWait reads entry enemyReleaseNr before
        // StartEnemies increments it, so the three visits use entries 0, 1 and 2 of the shuffled
        // order.
        UnholyCommentArray = new int[] { 1, 2, 3, 4 };
        ShuffleCommentArray();
        debris1 = gfx.GetSpriteFrames(frames, new int[] { 114, 115, 116 });
        debris2 = gfx.GetSpriteFrames(frames, new int[] { 117, 118, 119, 120, 121, 122 });
        debris3 = gfx.GetSpriteFrames(frames, new int[] { 123, 124, 125, 126, 127, 128 });
    }
    /// <summary>
    /// Adds a numbered run of voice clips from the enemy's voice folder, each stored under its own
    /// name plus the number.
    /// </summary>
    private void AddVoiceClips(string inName, int inFrom, int inTo) {
        for (int nr = inFrom; nr <= inTo; nr++) {
            snd.AddLevelClip(inName + nr, voiceAddress + inName + nr);
        }
    }
    /// <summary>
    /// Swaps each position with a randomly chosen one anywhere in the array. Random.Range with int
    /// bounds excludes the upper bound, so pos runs from 0 to Length-1.
    /// </summary>
    private void ShuffleCommentArray() {
        int i;
        int pos;
        for (i = 0; i < UnholyCommentArray.Length; i++) {
            pos = UnityEngine.Random.Range(0, UnholyCommentArray.Length);
            int tA = UnholyCommentArray[pos];
            UnholyCommentArray[pos] = UnholyCommentArray[i];
            UnholyCommentArray[i] = tA;
        }
    }
    /// <summary>
    /// Loads the second player's cutscene clip when a second player joins after construction, so
    /// the line at frame 830 of DoTurnToRage can play for either player.
    /// </summary>
    public override void ChangedPlayerNumber(int inCount) {
        base.ChangedPlayerNumber(inCount);
        if (inCount == 2) {
            snd.AddLevelClip("P2_Unholy2", "Audio/Player/" + main.gameData.player2Character + "/Comments/Cutscenes/Unholy2");
        }
    }
    /// <summary>
    /// Kills the helper and minigun sprites along with the enemy and drops the references. The null
    /// checks matter because the helper is already killed and nulled at frame 800 of the rage
    /// cutscene.
    /// </summary>
    public override void Kill() {
        base.Kill();
        unholySystem = null;
        if (helper != null) {
            helper.Kill();
            helper = null;
        }
        if (minigun != null) {
            minigun.Kill();
            minigun = null;
        }
    }
    /// <summary>
    /// Advances the animation only, without touching time, hits or the camera.
    /// </summary>
    public void IntroEvent() {
        UpdateAnim();
    }
    /// <summary>
    /// Each frame runs hurt control, one status handler and then the camera. The camera is left
    /// alone while dying. Returns isOK from the base.
    /// </summary>
    public override bool FrameEvent() {
        DoHurtControlFrameEvent();
        if (status == PLAY) {
            DoPlay();
        } else if (status == "torage") {
            DoToRage();
        } else if (status == "dying") {
            DoDying();
        }
        if (status != "dying") {
            if (doCam) DoCam();
            else DoGameCam();
        }
        return isOK;
    }
    /// <summary>
    /// One play frame. time is advanced before the state handler runs, so after a Start method sets
    /// time to 0, its Do method first sees time 1.
    /// </summary>
    private void DoPlay() {
        time++;
        CheckHitFlash();
        // Retargets the closest player every frame; many handlers read player.locX and
        // player.locY.
        player = game.GetClosestPlayer(x, y, true);
        // When a shot lands and health is at or below zero, this frame's state handler is skipped
        // and time is stepped back, so the current timeline does not move on.
        if (CheckShot() && health <= 0) {
            time--;
        } else {
            // Runs exactly one handler, chosen by playStatus. The lines after it run every play
            // frame whichever state is active.
            if (playStatus == "start") DoStart(); else if (playStatus == "dash") DoDash(); else if (playStatus == "showdash") DoShowDash(); else if (playStatus == "dash2") DoDash2(); else if (playStatus == "shoot") DoShoot(); else if (playStatus == "shootexit") DoShootExit(); else if (playStatus == "jump") DoJump(); else if (playStatus == "laugh") DoLaugh(); else if (playStatus == "turnattack") DoTurnAttack(); else if (playStatus == "attack1") DoAttack1(); else if (playStatus == "turn") DoTurn(); else if (playStatus == "jumptoback") DoJumpToBack(); else if (playStatus == "backwait") DoBackWait(); else if (playStatus == "jumptofront") DoJumpToFront(); else if (playStatus == "throw") DoThrow(); else if (playStatus == "fetch") DoFetch(); else if (playStatus == "waitshoot3") DoWaitShoot3(); else if (playStatus == "waitdash2") DoWaitDash2();
                  else if (playStatus == "attack3") DoAttack3();
        }
        // The body kick, minigun positioning and crowd flashes run in every play state, not only
        // in attacks.
        CheckClosePlayerHit();
        UpdateAnim();
        enemyHealthbar.BossFrameEvent();
        DoMiniGun();
        if (doCheer) DoCheer();
    }
    /// <summary>
    /// Frame loop for the rage transition: the leap in "jumptorage", then the cutscene in
    /// "turntorage". Shots and close hits are not checked here.
    /// </summary>
    private void DoToRage() {
        time++;
        CheckHitFlash();
        if (playStatus == "jumptorage") DoJumpToRage(); else if (playStatus == "turntorage") DoTurnToRage();
        UpdateAnim();
        enemyHealthbar.BossFrameEvent();
    }
    /// <summary>
    /// On frame 1 the camera is snapped to the goalie. From frame 60 on, the first attack choice is
    /// made, which leaves this state at once.
    /// </summary>
    private void DoStart() {
        if (time == 1) {
            GetCamPos(true);
        }
        if (time >= 60) {
            CheckShoot();
        }
    }
    /// <summary>
    /// Enters a 60-frame idle pause before the second staff dash.
    /// </summary>
    private void StartDash2() {
        time = 0;
        SetAnim("idle2");
        playStatus = "waitdash2";
    }
    /// <summary>
    /// After the pause, chooses the dash target from the current facing: 140 when facing left, 460
    /// when facing right.
    /// </summary>
    private void DoWaitDash2() {
        if (time < 60) return;
        time = 0;
        SetAnim("dash2");
        playStatus = "dash2";
        if (dir == -1) {
            toX = 140;
        } else {
            toX = 460;
        }
    }
    /// <summary>
    /// On frame 6 it faces left and eases to toX over 37 frames. A body box hits on frames 7 to 42
    /// and a staff box on frame 37. It flips on frame 48 and moves on to the club throw at frame
    /// 160.
    /// </summary>
    private void DoDash2() {
        if (time < 6) return;
        if (time == 6) {
            SetDir(-1, false);
            easeX.Start(x, (int)toX, 37, true);
            snd.PlayLevelGameSound("UnholyDash", x - game.GetPlayerCenterX(), 1f);
        } else if (time > 6 && time < 43) {
            x = easeX.FrameEvent();
            if (game.CheckHitPlayers(x - 50, x + 50, y - 40, y + 20, dir, 5, -5, 30, false, false, true)) StartCheer();
        } else if (time == 48) {
            SetDir(-dir, false);
        }
        if (time == 37) {
            if (CheckHit(x, y - 60, 90, 80, -1, -7, 20)) StartCheer();
        }
        if (time >= 160) {
            StartThrow();
        }
        enemy.SetPosX(x);
    }
    /// <summary>
    /// Starts the club throw that opens each rage-phase fetch attack.
    /// </summary>
    private void StartThrow() {
        SetAnim("throw");
        time = 0;
        playStatus = "throw";
    }
    /// <summary>
    /// On frame 56 the club leaves from 20 units ahead toward middleX + 197*dir, which is 505 when
    /// facing right and 111 when facing left. On frame 145 control passes to DoFetch, with a
    /// 20-unit step back eased over 50 frames.
    /// </summary>
    private void DoThrow() {
        if (time == 56) {
            unholySystem.club.Start(x + 20 * dir, y - 34, middleX + 197 * dir, dir);
        }
        if (time == 74) {
            SetAnim("idle3");
        }
        if (time == 60) {
            snd.PlayLevelGameSound("UnholyBigBreathing", x - game.GetPlayerCenterX(), 1f);
        }
        if (time == 120) {
            snd.PlayLevelGameSound("UnholyBigCharge" + UnityEngine.Random.Range(1, 3), x - game.GetPlayerCenterX(), 1f);
        }
        if (time >= 145) {
            SetAnim("aimtofetch");
            time = 0;
            playStatus = "fetch";
            easeX.Start(x, (int)x - 20 * dir, 50);
        }
    }
    private void DoFetch() {
        // Frames 60 to 110 are the charge. Ice peaks rise behind the goalie on frames 61, 71, 81,
        // 91 and 101, and a fixed box from x-80 to x+40 hits players.
        if (time >= 60 && time <= 110) {
            if (time % 10 == 1) {
                unholySystem.ice.StartPeak(x - 26 * dir, 0, false);
            }
            if (game.CheckHitPlayers(x - 80, x + 40, y - 40, y + 20, dir, 4, -8, 20, false, false, true)) StartCheer();
        }
        if (time == 30) {
            bigAttackNr++;
            if (bigAttackNr >= 5) bigAttackNr = 1;
            snd.PlayLevelGameSound("UnholyBigAttack" + bigAttackNr, x - game.GetPlayerCenterX(), 1f);
            snd.PlayLevelGameSound("UnholyDash", x - game.GetPlayerCenterX(), 1f);
        }
        // Frame 50 lunges 20 units forward in 10 frames. Frame 60 starts the run to middleX +
        // 194*dir, which ends 3 units short of where the club was thrown.
        if (time == 50) {
            easeX.Start(x, (int)x + 20 * dir, 10, false, true);
            SetAnim("fetch");
        } else if (time == 60) {
            easeX.Start(x, middleX + 194 * dir, 70, false, true);
            easeX.time = 20;
        } else if (time == 70) {
            SetAnim("fetchcrash");
        } else if (time == 110) {
            snd.PlayLevelGameSound("UnholyWallCrash", x - game.GetPlayerCenterX(), 1f);
            game.BounceCam(250, 20);
            StartWallDebris(x < middleX ? 1 : -1);
            for (int i = 0; i < 3; i++) {
                game.effects.AddEffect("smoke3", 4, x + 20 * dir + UnityEngine.Random.Range(-6, 6), y - 30 - i * 20, 0, 0, dir, null, "Effects", 10 - i);
            }
        }
        // x follows easeX only up to frame 110; after that it changes only by the fixed steps
        // below.
        if (time <= 110) {
            x = easeX.FrameEvent();
        }
        // Frames 140 to 198 pull the club out of the wall, stepping back 6, 30 and 30 units
        // against the facing. The club is removed with debris on frame 188.
        if (time == 140) {
            SetAnim("fetchclub");
            x -= 6 * dir;
        } else if (time == 149) {
            x -= 30 * dir;
        } else if (time == 185) {
            snd.PlayLevelGameSound("StaffPull");
        } else if (time == 188) {
            unholySystem.club.DoDebris();
            unholySystem.club.Stop();
            game.BounceCam(50, 5);
        } else if (time == 198) {
            x -= 30 * dir;
        } else if (time == 211) {
            SetAnim("turn2shoot");
        } else if (time == 245) {
            SetDir(-dir, false);
        } else if (time == 253) {
            // Resets the burst count so CheckRageShoot allows three bursts before the next throw.
            shootCount = 0;
            StartShoot(3);
        }
        enemy.SetPosX(x);
    }
    /// <summary>
    /// First rage-phase state, set at the end of DoTurnToRage: a 30-frame pause, then a low burst.
    /// </summary>
    private void DoWaitShoot3() {
        if (time >= 30) StartShoot(3);
    }
    /// <summary>
    /// Plays a charge voice (Random.Range(1, 3) gives 1 or 2), eases 10 units back over 20 frames
    /// as a wind-up, and stores the dash target: 140 facing left, 460 facing right.
    /// </summary>
    private void StartDash() {
        snd.PlayLevelGameSound("UnholyCharge" + UnityEngine.Random.Range(1, 3), x - game.GetPlayerCenterX(), 1f);
        time = 0;
        SetAnim("dash");
        playStatus = "showdash";
        easeX.Start(x, (int)x - 10 * dir, 20);
        if (dir == -1) {
            toX = 140;
        } else {
            toX = 460;
        }
    }
    /// <summary>
    /// After the wind-up, eases 10 units forward over 23 frames. At frame 42 it switches to "dash"
    /// with time set to 16, so DoDash's movement window (time above 16) opens on the next frame and
    /// that method's later frame numbers line up.
    /// </summary>
    private void DoShowDash() {
        x = easeX.FrameEvent();
        enemy.SetPosX(x);
        if (time == 20) {
            easeX.Start(x, (int)x + 10 * dir, 23, false, true);
        }
        if (time >= 42) {
            playStatus = "dash";
            time = 16;
            easeX.Start(x, (int)toX, 43, true);
            snd.PlayLevelGameSound("UnholyDash", x - game.GetPlayerCenterX(), 1f);
        }
    }
    /// <summary>
    /// Random.Range(1, 5) picks UnholyBigAttack1 to 4.
    /// </summary>
    private void StartAttack3() {
        SetAnimAndStatus("attack3");
        snd.PlayLevelGameSound("UnholyBigAttack" + UnityEngine.Random.Range(1, 5), x - game.GetPlayerCenterX(), 1f);
    }
    /// <summary>
    /// One wide swing on frame 15, with a box 240 wide shifted 30 units behind the facing, then
    /// another low burst on frame 36.
    /// </summary>
    private void DoAttack3() {
        if (time == 15) {
            if (game.CheckHitPlayers(x - 120 - dir * 30, x + 120 - dir * 30, y - 90, y + 20, dir, 6, -6, 40, false, false, true)) StartCheer();
        }
        if (time >= 36) {
            StartShoot(3);
        }
    }
    /// <summary>
    /// Throws 12 ice debris pieces from floor height 400 in the facing direction, with sideways
    /// speed 0 to 3 and upward speed 1 to 3.
    /// </summary>
    private void DoDashIce() {
        for (int i = 0; i < 2; i++) {
            game.flyingObjects.StartDebris(2, x, 400, UnityEngine.Random.Range(0f, 3f) * dir, -UnityEngine.Random.Range(1, 3), 0, 0, 480);
            game.flyingObjects.StartDebris(3, x, 400, UnityEngine.Random.Range(0f, 3f) * dir, -UnityEngine.Random.Range(1, 3), 0, 0, 480);
            game.flyingObjects.StartDebris(3, x, 400, UnityEngine.Random.Range(0f, 3f) * dir, -UnityEngine.Random.Range(1, 4), 0, 0, 480);
            game.flyingObjects.StartDebris(2, x, 400, UnityEngine.Random.Range(0f, 3f) * dir, -UnityEngine.Random.Range(1, 4), 0, 0, 480);
            game.flyingObjects.StartDebris(3, x, 400, UnityEngine.Random.Range(0f, 3f) * dir, -UnityEngine.Random.Range(1, 4), 0, 0, 480);
            game.flyingObjects.StartDebris(3, x, 400, UnityEngine.Random.Range(0f, 3f) * dir, -UnityEngine.Random.Range(1, 4), 0, 0, 480);
        }
    }
    /// <summary>
    /// The dash runs from frame 17 to 60 on the 43-frame ease started in DoShowDash. It sprays ice
    /// on frames where time % 6 == 1 (19, 25, up to 55) and hits with a body box through frame 57.
    /// Staff hits follow on frames 58 and 90; the second comes after turning round, and the next
    /// action is chosen at frame 180.
    /// </summary>
    private void DoDash() {
        if (time > 16 && time <= 60) {
            x = easeX.FrameEvent();
            if (time % 6 == 1) {
                DoDashIce();
            }
        }
        if (time > 16 && time < 58) {
            if (game.CheckHitPlayers(x - 50, x + 50, y - 40, y + 20, dir, 6, -5, 30, false, false, true)) StartCheer();
        }

        if (time == 40) {
            PlayVoice("UnholyAttack" + UnityEngine.Random.Range(1, 4), false, true, null);
        }
        if (time == 55) {
            snd.PlayLevelGameSound("StaffSwing");
        } else if (time == 58) {
            if (CheckHit(x, y - 60, 80, 60, 4, -5, 20)) StartCheer();
        } else if (time == 74) {
            x -= 4 * dir;
        } else if (time == 80) {
            x -= 20 * dir;
        } else if (time == 86) {
            snd.PlayLevelGameSound("StaffImpact");
        } else if (time == 90) {
            SetDir(-dir, false);
            game.BounceCam(dir, 20);
            // After flipping, x += 20 * dir moves 20 units along the new facing, followed by a
            // staff hit and a ring of ice peaks ahead.
            x += 20 * dir;
            if (CheckHit(x + 20 * dir, y - 60, 60, 60, 3, -5, 20)) StartCheer();

            StartIcePeaks(x + 30 * dir);
        } else if (time == 120) {
            CheckBoostSpeech();
        } else if (time >= 180) {
            // Below 40 percent of startHealth, one extra dash follows unless enemies are waiting.
            // On that second dash dashInRow is 1, so it falls to the else branch, which resets it.
            if (health < startHealth * 0.4f && dashInRow == 0) {
                if (releaseEnemies) StartJumpToBack();
                else {
                    dashInRow++;
                    StartDash();
                }
            } else {
                if (dashInRow > 0) dashInRow = 0;
                // Jumps when the player is more than 32 units above or below, otherwise shoots
                // from the current level.
                if (Mathf.Abs(player.locY - y) > 32) {
                    CheckJump();
                } else {
                    CheckShoot();
                }
            }
        }
        enemy.SetPosX(x);
    }

    /// <summary>
    /// Boasts only after some player was hit and at least 4 seconds after the last boast, cycling
    /// UnholyBoast1 to 5.
    /// </summary>
    private void CheckBoostSpeech() {
        if (game.AnyPlayerGotHit() && Time.time > lastBoostSnd + 4) {
            PlayVoice("UnholyBoast" + boostSnd, true, true, null);
            lastBoostSnd = Time.time;
            boostSnd++;
            if (boostSnd > 5) boostSnd = 1;
        }
    }
    /// <summary>
    /// Rage-phase choice after a burst. While fewer than three bursts have been fired and the
    /// player is left of the goalie, it fires again: version 3 when the player's y is above 370
    /// (the split between the 336 upper level and the 400 floor used by StartJump), else version 2.
    /// Otherwise it throws the club; for example, shootCount 3 leads to StartThrow.
    /// </summary>
    private void CheckRageShoot() {
        if (shootCount < 3 && player.locX < x) {
            if (player.locY > 370) {
                shootVer = 3;
            } else {
                shootVer = 2;
            }
            StartShoot(shootVer);
        } else {
            StartThrow();
        }
    }
    /// <summary>
    /// Raises one peak at inX at once, then for each i two peaks 28*i units either side, each
    /// delayed 8 + 8*i frames. With the default length of 5, the row reaches 112 units out after 40
    /// frames.
    /// </summary>
    private void StartIcePeaks(float inX, bool inHurt = true, int inLength = 5) {
        unholySystem.ice.StartPeak(inX, 0, inHurt);
        for (int i = 0; i < inLength; i++) {
            CheckStartIcePeak(inX + i * 28, 8 + i * 8, inHurt);
            CheckStartIcePeak(inX - i * 28, 8 + i * 8, inHurt);
        }
    }
    /// <summary>
    /// Drops peaks outside x 90 to 538, so rows near a wall are cut short on that side.
    /// </summary>
    private void CheckStartIcePeak(float inX, int inDelay, bool inHurt) {
        if (inX > 90 && inX < 538) {
            unholySystem.ice.StartPeak(inX, inDelay, inHurt);
        }
    }
    /// <summary>
    /// Stores the action to resume afterwards, then picks a melee move. From the upper level, with
    /// the player lower down, it jumps down instead. A player behind gets the turning attack;
    /// otherwise it uses the plain swing.
    /// </summary>
    private void StartCloseAttack(string inNextStatus) {
        nextStatus = inNextStatus;
        if (y < 370 && player.locY > y) StartJump();
        else if ((player.locX > x && dir == -1) || (player.locX < x && dir == 1)) {
            playStatus = "turnattack";
            SetAnim("turnattack");
        } else {
            playStatus = "attack1";
            SetAnim("attack1");
        }
        time = 0;
    }
    /// <summary>
    /// After 34 frames, uses the same rule as version 1 in DoShootExit: two bursts on the floor
    /// lead to a laugh, anything else to a jump.
    /// </summary>
    private void DoShoot2Exit() {
        if (time >= 34) {
            if (shootCount >= 2 && y >= 370) {
                shootCount = 0;
                CheckLaugh();
            } else {
                CheckJump();
            }
        }
    }
    /// <summary>
    /// Counts the burst, sets the enter animation and spins up the minigun. When the current
    /// animation is this version's exit, the instant enter skips the lead-in frame so back-to-back
    /// bursts flow.
    /// </summary>
    private void StartShoot(int inVer) {
        shootVer = inVer;
        shootCount++;
        if ((animVer == "shoot2exit" && inVer == 2) || (animVer == "shoot3exit" && inVer == 3)) SetAnim("instantshoot" + shootVer + "enter");
        else SetAnim("shoot" + shootVer + "enter");
        playStatus = "shoot";
        time = 0;
        RunMiniGun(true);
    }
    private void DoShoot() {
        // Frame 1 faces toward the arena centre (x 255) and starts the minigun start, loop and
        // stop sounds. Frames 2 to 59 are spin-up with no bullets.
        if (time == 1) {
            if (x > 255) SetDir(-1, true);
            else SetDir(1, true);
            StartSoundLoop("MinigunStart", "MinigunLoop", "MinigunStop");
        }
        if (time < 60) return;
        // From frame 60 on, a small horizontal camera bounce every 10 frames shakes the view with
        // the gun.
        if (time % 10 == 0) {
            game.BounceCam(dir * 2, 0);
        }
        if (time == 60) {
            if (x > 255) SetDir(-1, false);
            else SetDir(1, false);
            SetAnim("shoot" + shootVer);
            doSlide = true;
            // Only a version-1 burst on the floor slides back, 26 units over 60 frames; every
            // other burst holds still.
            if (y > 370 && shootVer == 1) easeX.Start(x, (int)(x - 26 * dir), 60, false, false, true);
            else doSlide = false;
            ShootMiniGun();
        }
        if (time <= 110) {
            if (doSlide) {
                x = easeX.FrameEvent();
                enemy.SetPosX(x);
            }
            // Frames 60 to 110 give 17 Bullet1 shots (every third frame) and 6 Bullet2 shots (time
            // % 8 == 1, frames 65 to 105).
            if (time % 3 == 0) {
                Bullet1(shootVer);
            }
            if (time % 8 == 1) {
                Bullet2(shootVer);
            }
        }
        // Frame 114 stops the loop and lets the barrel spin down. Frame 120 plays the exit
        // animation and hides the gun.
        if (time == 114) {
            StopShootLoop();
            RunMiniGun();
        }
        if (time >= 120) {
            SetAnim("shoot" + shootVer + "exit");
            playStatus = "shootexit";
            time = 0;
            StopMiniGun();
        }
    }
    /// <summary>
    /// Cuts the minigun loop at once, plays its end sound and clears the loop state so it is not
    /// stopped twice.
    /// </summary>
    private void StopShootLoop() {
        if (audioLoop) {
            snd.StopEnemyLoopInstant(loopSource);
            PlayLevelSound(loopEndSound);
            loopSource = null;
            audioLoop = false;
        }
    }
    private void DoShootExit() {
        // A version-3 burst with a player close ends in the big swing. CheckClose's limit of two
        // keeps this from repeating forever.
        if (shootVer == 3 && CheckClose()) {
            StartAttack3();
            return;
        }
        // For version 1, frame 1 already jumps when fewer than two bursts have been fired or the
        // goalie is on the upper level. The frame-8 branch is then never reached because
        // playStatus has changed.
        if (time == 1 && shootVer == 1) {
            if (shootCount < 2 || y < 370) {
                CheckJump();
            }
        }
        if (time >= 8) {
            if (shootVer == 1) {
                if (shootCount >= 2 && y >= 370) {
                    shootCount = 0;
                    CheckLaugh();
                } else {
                    CheckJump();
                }
            } else {
                CheckRageShoot();
            }
        }
    }
    /// <summary>
    /// Five-step cycle: bulletVer 1 to 4 give vertical factors 0.3, 0.4, 0.2 and 0.5 with bullet
    /// types 8 to 11, and the fifth call wraps bulletVer to 0 with -0.1 and type 7. Speed is 16
    /// along the facing, and the muzzle offset depends on the shoot version.
    /// </summary>
    private void Bullet1(int inVer) {
        float tMier = 0;
        bulletVer++;
        if (bulletVer == 1) tMier = 0.3f;
        else if (bulletVer == 2) tMier = 0.4f;
        else if (bulletVer == 3) tMier = 0.2f;
        else if (bulletVer == 4) tMier = 0.5f;
        // Takes the facing from the sprite, which DoShoot set on frame 60, so bullets and muzzle
        // offsets match the drawn direction.
        dir = enemy.direction;
        if (bulletVer > 4) {
            bulletVer = 0;
            tMier = -0.1f;
        }
        float tX = 76;
        float tY = 27;
        if (inVer == 2) {
            tX = 66;
            tY = 77;
        } else if (inVer == 3) {
            tX = 62;
            tY = 25;
        }
        game.AddEnemyBullet(7 + bulletVer, x + tX * dir, y - tY, 16 * dir, tMier, dir, 1004, gameValues.GetEnemyWeaponPower("minigun"), true, 1, true);
    }
    /// <summary>
    /// Scattered second stream with a muzzle flash. A random number n becomes -1 + 2n, which both
    /// moves the spawn up or down by four times that and sets the vertical factor. Speed is 32,
    /// double Bullet1's.
    /// </summary>
    private void Bullet2(int inVer) {
        float randFloat = -1 + game.GetRandomNumber() * 2;
        float bulletX = 69;
        float bulletY = 28;
        if (inVer == 2) {
            bulletX = 59;
            bulletY = 78;
        } else if (inVer == 3) {
            bulletX = 59;
            bulletY = 24;
        }
        game.effects.AddEffect("gunfire2", 2, x + bulletX * dir, y - bulletY, 0, 0, dir, null, "Effects", 0);
        game.AddEnemyBullet(12, x + (bulletX + 13) * dir, y - bulletY + randFloat * 4, 32 * dir, randFloat, dir, 1004, gameValues.GetEnemyWeaponPower("minigun"), true, 1, true);
    }
    /// <summary>
    /// Leaps to (288, 314) over 60 frames with a 200-unit arc that peaks at frame 30. camToPart 0
    /// lets the camera drift off the goalie, lastX stays at the take-off point, and a three-peak
    /// ice row that does no damage marks the take-off.
    /// </summary>
    private void StartJumpToBack() {
        camToPart = 0;
        lastX = x;
        easeX.Start(x, 288, 60, true);
        easeY.Start(y, 314, 60, true);
        jumpEase.Start(0, 200, 30, false, false, true);
        SetAnim("jumpenter");
        playStatus = "jumptoback";
        time = 0;
        StartIcePeaks(x + 20 * dir, false, 3);
    }
    private void DoJumpToBack() {
        if (time == 9) {
            snd.PlayLevelGameSound("UnholyLanding", x - game.GetPlayerCenterX(), 1f);
        }
        if (time < 11) return;
        // Frame 11 ends the crouch and faces the arena centre at 288.
        if (time == 11) {
            SetAnim("jump");
            if (x < 288) SetDir(1, false);
            else SetDir(-1, false);
            game.BounceCam(2, 20);
        }
        // Frame 40 moves the goalie under the front crowd's transform and restarts easeY from 20
        // to -5 for the rest of the leap. The arc then falls back from 200 to 0.
        if (time == 40) {
            jumpEase.Start(200, 0, 30, false, true);
            SetAnim("bgjump");
            enemy.SetLayer("Enemies3");
            enemy.SetParent(unholySystem.crowd.GetFrontCrowdTransform(), true);
            easeY.Start(20, -5, 30, true);
        }
        if (time >= 10 && time <= 70) {
            y = easeY.FrameEvent() - jumpEase.FrameEvent();
            x = easeX.FrameEvent();
            enemy.SetPos(x, y);
        }
        if (time == 68) {
            snd.PlayLevelGameSound("UnholyLanding", x - game.GetPlayerCenterX(), 1f);
            game.BounceCam(0, 6);
        }
        // Frame 70 lands in the crowd and starts the wait.
        if (time >= 70) {
            SetAnim("bglanding");
            playStatus = "backwait";
            time = 0;
        }
    }
    /// <summary>
    /// The stay at the back lasts 482 frames: away line on frame 10, enemy release on frame 20,
    /// return line on frame 260, loop animation on frame 210, jump-ready animation on frame 400,
    /// and the leap back on frame 482.
    /// </summary>
    private void DoBackWait() {
        if (time == 210) SetAnim("bgloop");
        if (time == 400) SetAnim("bgjumpenter");
        if (time == 10) {
            PlayVoice("UnholyAway" + UnholyCommentArray[enemyReleaseNr], false, true, null);
        }
        if (time == 20) {
            StartEnemies();
            releaseEnemies = false;
        }
        if (time == 260) {
            // enemyReleaseNr was incremented on frame 20, so the three visits play UnholyReturn1,
            // 2 and 3.
            PlayVoice("UnholyReturn" + enemyReleaseNr, false, true, null);
        }
        if (time >= 482) {
            StartJumpToFront();
        }
    }
    /// <summary>
    /// Counts the release and sets a bounty modifier of 1 - (n * 0.1 + 0.01): 0.89, 0.79 and 0.69
    /// for releases 1 to 3.
    /// </summary>
    private void StartEnemies() {
        enemyReleaseNr++;
        float mod = 1 - (enemyReleaseNr * 0.1f + 0.01f);
        game.SetBountyHurt("bounty", mod);
    }
    /// <summary>
    /// Lands on the side away from the player: x 440 when the player is left of 310, otherwise x
    /// 180 facing left. The leap and arc last 60 and 30 frames, as in the jump to the back.
    /// </summary>
    private void StartJumpToFront() {
        if (player.locX < 310) {
            easeX.Start(x, 440, 60, true);
        } else {
            SetDir(-1, false);
            easeX.Start(x, 180, 60, true);
        }
        easeY.Start(y, 20, 60, true);
        jumpEase.Start(0, 200, 30, false, false, true);
        SetAnim("bgjump");
        playStatus = "jumptofront";
        time = 0;
    }
    private void DoJumpToFront() {
        // Frame 30 moves the goalie back under the level sprite on the front layer, falls from 330
        // to 400, and lets the camera follow again.
        if (time == 30) {
            jumpEase.Start(200, 0, 30, false, true);
            SetAnim("fall");
            enemy.SetLayer("Enemies1");
            minigun.SetLayer("Enemies1");
            enemy.SetParent(gfx.levelSprite.transform, true);
            easeY.Start(330, 400, 30, true);
            // Faces the side it lands on; the CheckTurn call at frame 90 then turns it round,
            // unless a close attack comes first.
            if (easeX.endVal > 300) SetDir(1, false);
            else SetDir(-1, false);
            camToPart = 1;
        }
        if (time <= 60) {
            y = easeY.FrameEvent() - jumpEase.FrameEvent();
            x = easeX.FrameEvent();
            enemy.SetPos(x, y);
        }
        if (time == 58) {
            snd.PlayLevelGameSound("UnholyLanding", x - game.GetPlayerCenterX(), 1f);
        }
        // Frame 60 lands with a damaging ice row. Frame 90 sets shootCount to 4 so the next floor
        // burst leads straight to a laugh.
        if (time == 60) {
            SetAnim("landing");
            game.BounceCam(2, 20);
            StartIcePeaks(x + 20 * dir);
        }
        if (time >= 90) {
            shootCount = 4;
            CheckBoostSpeech();
            nextStatus = "shoot";
            CheckTurn();
        }
    }
    /// <summary>
    /// Enters the "torage" status: invulnerable, minigun and sound stopped, and a 120-frame leap to
    /// (466, 400) with a 200-unit arc that peaks at frame 60. DoCam takes the camera and eases it
    /// over the same 120 frames to x = 320*myRes minus half the screen width and y = 350 minus half
    /// camHeight.
    /// </summary>
    private void StartJumpToRage() {
        SetCanBeHurt(false);
        camToPart = 0;
        easeX.Start(x, 466, 120, true);
        easeY.Start(y, 400, 120, true);
        jumpEase.Start(0, 200, 60, false, false, true);
        SetAnim("jumpenter");
        playStatus = "jumptorage";
        status = "torage";
        time = 0;
        StopShootLoop();
        StopMiniGun();
        game.objectMoveCam = true;
        camPos = game.GetCamValues(1, 0, 0, false, 1f, -1f);
        toCamX = (160 * myRes) * 2 - gfx.screenWidth / 2;
        toCamY = 350 - game.camHeight / 2;
        camEaseX.Start(game.camX, (int)toCamX, 120, false);
        camEaseY.Start(game.camY, (int)toCamY, 120, false);
        doCam = true;
    }
    private void DoJumpToRage() {
        // Moves time straight to 11, so the crouch frames are skipped and the frame-11 step runs
        // on the first call.
        if (time < 11) time = 11;
        if (time == 11) {
            SetAnim("jump");
            camToPart = 0;
        }
        if (time == 70) {
            jumpEase.Start(200, 0, 60, false, true);
            SetAnim("fall");
            enemy.SetLayer("Enemies1");
            minigun.SetLayer("Enemies1");
            SetDir(-1, true);
        }
        if (time >= 10 && time <= 130) {
            y = easeY.FrameEvent() - jumpEase.FrameEvent();
            x = easeX.FrameEvent();
            enemy.SetPos(x, y);
        }
        if (time == 128) {
            snd.PlayLevelGameSound("UnholyLanding", x - game.GetPlayerCenterX(), 1f);
        }
        // Landing at frame 130 starts the cutscene. It locks control, fades in black bars, knocks
        // players right of 260 away, pauses the game with this enemy passed in, moves the boss bar
        // to the top, stops the timer and enables the skip button.
        if (time == 130) {
            SetAnim("death1");
            game.SetMoveOK(false, true);
            main.GetBlackbars().FadeIn(null, 30);
            game.BounceCam(2, 20);
            StartIcePeaks(x + 20 * dir);
            MakePlayersMoveToLeftSide();
            game.PauseGame(this, true);
            time = 0;
            playStatus = "turntorage";
            enemyHealthbar.SetBossBarTop(true);
            bountyName.SetBossPos(true);
            SetDir(-1, true);
            game.timerActive = false;
            game.hud.skipButton.Enable();
        }
    }
    /// <summary>
    /// Plays a level sound panned by the goalie's x relative to the players' centre.
    /// </summary>
    private void PlayLevelSound(string inVer, int inDuck = 0) {
        snd.PlayLevelGameSound(inVer, x - game.GetPlayerCenterX(), 1f);
    }
    /// <summary>
    /// Cutscene camera: the fixed eases plus the shared bounce offsets.
    /// </summary>
    private void DoCam() {
        game.camX = camEaseX.FrameEvent() + game.camBoingX.FrameEvent();
        game.camY = camEaseY.FrameEvent() + game.camBoingY.FrameEvent();
    }
    /// <summary>
    /// Gameplay camera: camPart moves toward camToPart, then the smoothed goalie target from
    /// GetCamPos is combined with the bounce offsets.
    /// </summary>
    private void DoGameCam() {
        if (camToPart == 0) {
            if (camPart > 0) camPart -= 0.01f;
        }
        if (camToPart == 1) {
            if (camPart < 1) camPart += 0.01f;
        }
        camPos = GetCamPos();
        game.camX = camPos.x + game.camBoingX.FrameEvent();
        game.camY = camPos.y + game.camBoingY.FrameEvent();
    }
    private void MakePlayersMoveToLeftSide() {
        if (game.playerOnA) {
            CheckMovePlayerToLeftSide(game.player);
        }
        if (game.playerOnB) {
            CheckMovePlayerToLeftSide(game.playerB);
        }
    }
    private void MakePlayersLookDir(int inDir = 1) {
        if (game.playerOnA) {
            game.player.SetPlayerDir(inDir, true);
        }
        if (game.playerOnB) {
            game.playerB.SetPlayerDir(inDir, true);
        }
    }
    /// <summary>
    /// Knocks a player right of x 260 back to the left, harder the further right they stand: t =
    /// (locX - 260) / 280. For example, locX 400 gives t = 0.5, so sideways speed 3 and vertical
    /// speed -2.5, with no damage.
    /// </summary>
    private void CheckMovePlayerToLeftSide(Player inP) {
        if (inP.locX > 260) {
            float tMier = (inP.locX - 260f) / (480 - 200);
            inP.SetHit(-1, 2 + 2f * tMier, -2 - 1f * tMier, 0, false);
        }
    }
    /// <summary>
    /// From the floor (y above 370) the goalie leaps up to 336 with no offset; from above it drops
    /// to 400, landing 20 units behind its facing. The side follows the arena half: left of 255
    /// goes to 177 facing right, otherwise 430 facing left. The arc rises 40 over 20 frames.
    /// </summary>
    private void StartJump() {
        int ty = 400;
        int tX = -20 * dir;
        if (y > 370) {
            ty = 336;
            tX = 0;
        }
        if (x < 255) {
            SetDir(1, true);
            easeX.Start(x, 177 + tX, 40, true);
        } else {
            SetDir(-1, true);
            easeX.Start(x, 430 + tX, 40, true);
        }
        easeY.Start(y, ty, 40, true);
        jumpEase.Start(0, 40, 20, false, false, true);
        // Speaks only if 5 seconds have passed since both the last pre-attack line and the last
        // boast, cycling UnholyPreAttack2 to 10.
        if (Time.time > lastPreAttackSnd + 5 && Time.time > lastBoostSnd + 5) {
            lastPreAttackSnd = Time.time;
            PlayVoice("UnholyPreAttack" + preAttackSnd, preAttackSnd != 3, true, null);
            voice.endTime = 105;
            preAttackSnd++;
            if (preAttackSnd > 10) preAttackSnd = 2;
        }
        SetAnim("jumpenter");
        playStatus = "jump";
        time = 0;
    }
    private void DoJump() {
        if (time < 11) return;
        if (time == 11) {
            SetAnim("jump");
        }
        // Frame 30 picks the layer for the landing level: Enemies2 for the upper level (target
        // below 370), Enemies1 for the floor, with the minigun always on the same layer.
        if (time == 30) {
            if (easeY.endVal < 370) {
                enemy.SetLayer("Enemies2");
                minigun.SetLayer("Enemies2");
            } else {
                enemy.SetLayer("Enemies1");
                minigun.SetLayer("Enemies1");
            }
        }
        if (time == 30) {
            jumpEase.Start(40, 0, 20, false, true);
            SetAnim("fall");
        }
        // duckHeight is 50 here: position follows the eases on frames 10 to 50, and the landing
        // runs from frame 50.
        if (time >= 10 && time <= duckHeight) {
            y = easeY.FrameEvent() - jumpEase.FrameEvent();
            x = easeX.FrameEvent();
            enemy.SetPos(x, y);
        }
        if (time == 48) {
            snd.PlayLevelGameSound("UnholyLanding", x - game.GetPlayerCenterX(), 1f);
        }
        if (time >= duckHeight) {
            // A floor landing (y above 380) throws ice and shakes harder; an upper-level landing
            // shows the standard land effect.
            if (y > 380) {
                DoDashIce();
                game.BounceCam(dir, 20);
            } else {
                game.AddLandEffect((int)x, (int)y, dir, true, true);
                game.BounceCam(dir, 15);
            }
            CheckLandToShoot();
        }
    }
    /// <summary>
    /// Grants at most two close attacks in a row. With a player always close, the calls return
    /// true, true, then false (resetting to 0), then true again. Any call without a close player
    /// also resets the count.
    /// </summary>
    private bool CheckClose() {
        if (CheckCloseAttack(distX, distY, midY, 0) && closeCount < 2) {
            closeCount++;
            return true;
        } else {
            closeCount = 0;
            return false;
        }
    }
    /// <summary>
    /// A landing goes straight into a version-1 burst through landingtoshoot1 and does not call
    /// StartShoot, so it counts the burst and spins up the minigun itself.
    /// </summary>
    private void CheckLandToShoot() {
        if (CheckClose()) {
            StartCloseAttack("shoot");
        } else {
            shootCount++;
            SetAnim("landingtoshoot1");
            time = 0;
            playStatus = "shoot";
            RunMiniGun(true);
        }
    }
    /// <summary>
    /// CheckShoot, CheckJump, CheckDash and CheckLaugh share one order of priority: a pending enemy
    /// release first, then a close attack that remembers the intended action, then the action
    /// itself.
    /// </summary>
    private void CheckShoot() {
        if (releaseEnemies) StartJumpToBack();
        else {
            if (CheckClose()) {
                StartCloseAttack("shoot");
            } else {
                StartShoot(shootVer);
            }
        }
    }
    private void CheckJump() {
        if (releaseEnemies) StartJumpToBack();
        else {
            if (CheckClose()) {
                StartCloseAttack("jump");
            } else {
                StartJump();
            }
        }
    }
    private void CheckDash() {
        if (releaseEnemies) StartJumpToBack();
        else {
            if (CheckClose()) {
                StartCloseAttack("dash");
            } else {
                StartDash();
            }
        }
    }
    private void CheckLaugh() {
        if (releaseEnemies) StartJumpToBack();
        else {
            if (CheckClose()) {
                StartCloseAttack("laugh");
            } else {
                StartLaugh();
            }
        }
    }
    /// <summary>
    /// Same priority as the other Check methods. A turn passes on nextStatus, which DoTurn resumes
    /// through StartNextStatus.
    /// </summary>
    private void CheckTurn() {
        if (releaseEnemies) StartJumpToBack();
        else {
            if (CheckClose()) {
                StartCloseAttack(nextStatus);
            } else {
                playStatus = "turn";
                SetAnim("turn");
                time = 0;
            }
        }
    }
    /// <summary>
    /// Every play frame, a player inside the small box around the body takes a silent kick whose
    /// origin sits 10 units from the player, on the side away from the goalie.
    /// </summary>
    private void CheckClosePlayerHit() {
        if (CheckCloseAttack(30, 30, -26, 0)) {
            int plX = 10;
            if (player.locX > x) plX = -10;
            game.DoBeHurt(new Hurt.Melee("silentkick", player.locX - plX, player.locY - 20, 2f, -2f));
        }
    }
    /// <summary>
    /// Laughs, adding a voice line only when no boast started in the last 2 seconds. The line
    /// cycles UnholyPrelaugh1 to 9.
    /// </summary>
    private void StartLaugh() {
        SetAnim("laugh");
        playStatus = "laugh";
        time = 0;
        if (Time.time > lastBoostSnd + 2) {
            PlayVoice("UnholyPrelaugh" + preLaughSnd, false, true, null);
            preLaughSnd++;
            if (preLaughSnd > 9) preLaughSnd = 1;
        }
    }
    /// <summary>
    /// Idles from frame 96, then dashes at frame 120.
    /// </summary>
    private void DoLaugh() {
        if (time == 96) SetAnim("idle");
        if (time >= 120) {
            CheckDash();
        }
    }
    /// <summary>
    /// Frame 22 steps 10 units forward and swings. Frame 100 resumes the stored action.
    /// </summary>
    private void DoAttack1() {
        if (time == 20) {
            snd.PlayLevelGameSound("StaffImpact");
        }
        if (time == 22) {
            SetPos(x + 10 * dir, y);
            if (CheckHit(x + 20 * dir, y - 60, 70, 60, 3, -5, 20)) StartCheer();

            // Raises ice peaks only when y truncates to exactly 400, the floor height the jumps
            // land on.
            if ((int)y == 400) StartIcePeaks(x + 20 * dir);
            game.BounceCam(6, 25);
        }
        if (time >= 100) {
            CheckBoostSpeech();
            StartNextStatus();
        }
    }
    /// <summary>
    /// The facing flips on frame 24; by frame 40 StartNextStatus sees the new facing and usually
    /// goes on to nextStatus.
    /// </summary>
    private void DoTurn() {
        if (time == 24) {
            SetDir(-dir, true);
        }
        if (time >= 40) {
            StartNextStatus();
        }
    }
    /// <summary>
    /// Turns and swings on frame 37, boasts on frame 100 if someone was hit, and resumes the stored
    /// action on frame 120.
    /// </summary>
    private void DoTurnAttack() {
        if (time == 35) {
            snd.PlayLevelGameSound("StaffImpact");
        }
        if (time == 37) {
            SetDir(-dir, false);
            if (CheckHit(x + 20 * dir, y - 60, 70, 60, 5, -5, 20)) StartCheer();

            if ((int)y == 400) StartIcePeaks(x + 20 * dir);
            game.BounceCam(6, 25);
        }
        if (time == 100) {
            CheckBoostSpeech();
        }
        if (time >= 120) {
            StartNextStatus();
        }
    }
    /// <summary>
    /// Hits only the current target player, and only when that player is not dashing. During the
    /// dash before frame 70, a player already more than 10 units behind the goalie is knocked the
    /// other way.
    /// </summary>
    private bool CheckHit(float inX, float inY, float inDistX, float inDistY, float inSpeedX, float inSpeedY, int inHurt = 20) {
        if (CheckPlayerHit(inX, inY, inDistX, inDistY) && !player.IsDashing(false)) {
            snd.PlayPunch();
            if (playStatus == "dash" && time < 70) {
                if ((dir == -1 && x + 10 < player.locX) || (dir == 1 && x - 10 > player.locX)) {
                    inSpeedX = -inSpeedX;
                }
            }
            player.SetHit(dir, inSpeedX, inSpeedY, inHurt, false);
            return true;
        } else {
            return false;
        }
    }
    /// <summary>
    /// Turns first when facing the nearer wall. For example, x 400 facing right turns, and the turn
    /// then calls this again facing left.
    /// </summary>
    private void StartNextStatus() {
        if ((x < 255 && dir == -1) || (x > 250 && dir == 1)) {
            CheckTurn();
        } else if (nextStatus == "shoot") {
            CheckShoot();
        } else if (nextStatus == "jump") {
            CheckJump();
        } else if (nextStatus == "dash") {
            CheckDash();
        } else if (nextStatus == "laugh") {
            CheckLaugh();
        }
    }
    /// <summary>
    /// In phase one, damage is capped so health never drops below 1, and the hit that would kill
    /// after the third release starts the rage transition instead of reaching the base.
    /// </summary>
    protected override bool DoGetHurt(string inVer, int inVal = 0, int tDir = 0) {
        float tHealth = health - (float)inVal;
        if (enemyMode == 1) {
            // Compares health before this hit is applied, so the flag is raised on the first hit
            // that lands after health has already fallen below the threshold.
            if ((enemyReleaseNr == 0 && health < startHealth * 0.8f) || (enemyReleaseNr == 1 && health < startHealth * 0.55f) || (enemyReleaseNr == 2 && health < startHealth * 0.3f)) releaseEnemies = true;
            if (tHealth <= 0) {
                // Passes on health minus one as the damage. For example, health 5 and a hit of 8
                // becomes a hit of 4.
                inVal = health - 1;
                if (enemyReleaseNr > 2) {
                    StartJumpToRage();
                    return true;
                }
            }
        }
        // In the rage phase all damage reaches the base, and dontDie is false there.
        return base.DoGetHurt(inVer, inVal);
    }
    /// <summary>
    /// Every sixth hurt reaction makes the crowd boo. The base reaction is not called.
    /// </summary>
    protected override void ReactFromHurt(string inVer, int inVal) {
        reactCount++;
        if (reactCount >= 6) {
            reactCount = 0;
            StartBoo();
        }
    }
    /// <summary>
    /// Cutscene timeline: knocked-out voice on frame 40, helper walks in from frame 92 and injects
    /// from frame 211, music fades out and swaps by frame 241 then fades in, health bar refills on
    /// frames 500 to 620, helper is killed on frame 800, the camera eases back on frames 800 to
    /// 860, and play resumes on frame 861.
    /// </summary>
    private void DoTurnToRage() {
        unholySystem.ice.FrameEvent();
        unholySystem.crowd.FrameEvent();
        if (time == 40) {
            PlayVoice("UnholyKnockedOut", false, true, null);
        }
        if (time == 268) {
            PlayLevelSound("UnholyInject");
        } else if (time == 250) {
            MakePlayersLookDir();
        } else if (time == 330) {
            PlayLevelSound("UnholyGrow");
        } else if (time == 861) {
            camToPart = 1;
            enemyHealthbar.SetBossBarTop(false);
            bountyName.SetBossPos(false);
            game.SetMoveOK(true, true);
            game.objectMoveCam = true;
            game.timerActive = true;
            main.mainMenu.canChangePlayers = true;
            camPos = GetCamPos(true);
            doCam = false;
            status = PLAY;
            shootCount = 3;
            playStatus = "waitshoot3";
            time = 0;
            enemyMode = 2;
            dontDie = false;
            // The rage phase gets 70 percent of the old startHealth at full health; for example,
            // 300 becomes 210.
            startHealth = (int) (startHealth * 0.7f);
            health = startHealth;
            reactCount = 0;
            SetCanBeHurt(true);
        }
        // Frame 800 starts easing the cutscene camera toward the gameplay view. Frames 801 to 860
        // keep updating its end point, so it lands exactly where DoGameCam takes over.
        if (time == 800) {
            camPos = GetCamPos(true);
            camEaseX.Start((int)game.camX, (int)camPos.x, 60);
            camEaseY.Start((int)game.camY, (int)camPos.y, 60);
        } else if (time > 800 && time <= 860) {
            camPos = GetCamPos(true);
            camEaseX.UpdateEndValue(camPos.x);
            camEaseY.UpdateEndValue(camPos.y);
        }
        // Frame 830 plays a random player's follow-up line, if that player is in play, and fades
        // out the black bars.
        if (time == 830) {
            Player p = game.GetRandomPlayer();
            if (p.InPlay(false, true)) snd.PlayPlayerLevelClip(p, "Unholy2", false, true);
            main.GetBlackbars().FadeOut();
        }
        // Refills the bar on even frames: part (t - 500) / 120 goes from 0 at frame 500 to 1 at
        // frame 620, in 61 steps.
        if (time >= 500 && time <= 620 && (time - 500) % 2 == 0) {
            enemyHealthbar.SetPart((time - 500) / 120f);
        }
        // Music volume falls from 1 to 0 over frames 201 to 240. The new track starts silent on
        // frame 241 and rises back to 1 over frames 301 to 360.
        if (time > 200 && time < 241) {
            snd.SetMusicVolume(1 - (time - 200) / 40f);
        } else if (time > 300 && time < 361) {
            snd.SetMusicVolume((time - 300) / 60f);
        }
        if (time == 241) {
            snd.StartGameMusicFromAddress("Audio/Music/UnholyCrazy");
            snd.SetMusicVolume(0);
        }
        if (time == 32) {
            game.effects.AddEffect("appear3shd", 10, 274, 400, 0, 0, 1, null, "Enemies2", -100);
        }
        if (time == 72) {
            game.effects.AddEffect("appear3", 10, 274, 400, 0, 0, 1, null, "Enemies2", -100);
        }
        if (time == 92) {
            helper.SetActive(true);
            // The helper's speed is set so it covers the gap to 32 units left of the goalie in the
            // 119 frames that it moves, 93 to 211.
            helperSpeedX = (x - 32 - helper.x) / 119f;
        }
        if (time > 92 & time < 212) {
            helper.SetPosX(helper.x + helperSpeedX);
        }
        if (time == 211) {
            helperStatus = "inject";
            helperTime = 0;
            helper.SetSprite(frames[89]);
        }
        // Frame 350 turns the helper round and shifts it 4 units left.
        if (time == 350) {
            helper.SetDir(-1);
            helper.SetPosX(helper.x - 4);
        }
        if (time > 92 && time < 800) {
            AnimateHelper();
        }
        if (time == 780) {
            snd.PlayLevelGameSound("StaffSwing");
        }
        if (time == 800) {
            EnemyStand tEStand = new EnemyStand(main, (int)helper.x, (int)helper.y, 8, 2, "uzi", 40);
            game.ActivateObject(tEStand);
            tEStand.StartEnemy();
            if (gfx.gore < 2) {
                tEStand.StartEnemyDying(-7, -6, "bomb", true);
            } else {
                tEStand.StartEnemyGored(-1, 300);
            }
            helper.Kill();
            helper = null;
            snd.PlayKick();
            game.UnPauseGame();
            game.hud.skipButton.Disable();
        }
    }
    /// <summary>
    /// Breaks the wall on the inDir side: x near middleX - 217*inDir, so 91 for the left wall, with
    /// y from 326 to 397. It adds six large animated pieces, 16 small ones and one debris
    /// explosion, all flying away from the wall.
    /// </summary>
    private void StartWallDebris(int inDir) {
        for (int i = 0; i < 2; i++) {
            game.flyingObjects.StartLargeDebris(debris1, middleX - UnityEngine.Random.Range(215f, 219f) * inDir, UnityEngine.Random.Range(326, 398), inDir * UnityEngine.Random.Range(3f, 6f), UnityEngine.Random.Range(-3, -1f), inDir, 2, 8, 8, 0.2f).SetAnimation(UnityEngine.Random.Range(2, 5), true, true, true);
            game.flyingObjects.StartLargeDebris(debris2, middleX - UnityEngine.Random.Range(215f, 219f) * inDir, UnityEngine.Random.Range(326, 398), inDir * UnityEngine.Random.Range(3f, 6f), UnityEngine.Random.Range(-3, -1f), inDir, 2, 8, 8, 0.2f).SetAnimation(UnityEngine.Random.Range(2, 5), true, true, true);
            game.flyingObjects.StartLargeDebris(debris3, middleX - UnityEngine.Random.Range(215f, 219f) * inDir, UnityEngine.Random.Range(326, 398), inDir * UnityEngine.Random.Range(3f, 6f), UnityEngine.Random.Range(-3, -1f), inDir, 2, 8, 8, 0.2f).SetAnimation(UnityEngine.Random.Range(2, 5), true, true, true);
        }
        for (int i = 0; i < 8; i++) {
            game.flyingObjects.StartDebris(UnityEngine.Random.Range(4, 7), middleX - UnityEngine.Random.Range(215f, 219f) * inDir, UnityEngine.Random.Range(326, 398), inDir * UnityEngine.Random.Range(3f, 6f), -2f - UnityEngine.Random.value * 3, 0, 0, 480);
            game.flyingObjects.StartDebris(UnityEngine.Random.Range(14, 16), middleX - UnityEngine.Random.Range(215f, 219f) * inDir, UnityEngine.Random.Range(326, 398), inDir * UnityEngine.Random.Range(3f, 6f), -2f - UnityEngine.Random.value * 3, 0, 0, 480);
        }
        game.flyingObjects.StartDebrisExplosion(1, middleX - 215 * inDir, middleX - 215 * inDir, 326, 398, 2, inDir, false, 2.4f, 0.4f);
    }
    /// <summary>
    /// Run cycle: the sprite changes every 6 frames; helperTime 6 to 30 shows frames 84 to 88, and
    /// 36 wraps to 0 and shows 83. The injection plays for 130 frames before switching to idle.
    /// </summary>
    private void AnimateHelper() {
        helperTime++;
        if (helperStatus == "run") {
            if (helperTime % 6 == 0) {
                if (helperTime == 36) helperTime = 0;
                int tF = 83 + helperTime / 6;
                helper.SetSprite(frames[tF]);
            }
        } else if (helperStatus == "inject") {
            AnimateHelperFrames("misconhelpinject");
            if (helperTime >= 130) helperStatus = "idle";
        } else if (helperStatus == "idle") {
            AnimateHelperFrames("misconidle");
        }
    }
    /// <summary>
    /// Sets a new sprite only when the table gives a different frame, so repeated frames cost
    /// nothing.
    /// </summary>
    private void AnimateHelperFrames(string inAnim) {
        int tFrame = gfx.GetAnimFrame(anims[inAnim], helperTime);
        if (tFrame != helperFrame) {
            helperFrame = tFrame;
            helper.SetSprite(frames[helperFrame]);
        }
    }

    /// <summary>
    /// Sound and crowd animation play at most once every 2 seconds, but each call restarts the
    /// camera flashes for another 121 frames.
    /// </summary>
    public void StartCheer() {
        if (Time.time > lastCheer + 2) {
            snd.PlayLevelGameSound("UnholyCrowdCheer", 0, 1f);
            unholySystem.crowd.Cheer();
            lastCheer = Time.time;
        }
        doCheer = true;
        cheerTime = 0;
        nextCheer = UnityEngine.Random.Range(8, 20);
    }

    /// <summary>
    /// Reuses the crowd's cheer animation with the boo sound.
    /// </summary>
    private void StartBoo() {
        unholySystem.crowd.Cheer();
        snd.PlayLevelGameSound("UnholyCrowdBoo");
    }
    /// <summary>
    /// The first dying frame stops the crowd chant and hides the minigun before the base dying
    /// sequence runs.
    /// </summary>
    protected override void DoDying() {
        time++;
        if (time == 1) {
            unholySystem.crowd.StopChant();
            if (minigun != null) minigun.SetActive(false);
        }
        base.DoDying();

    }
    /// <summary>
    /// Overrides the base with no action.
    /// </summary>
    public override void StartFromCheckpoint() {
    }
    /// <summary>
    /// Places the gun on the body frames that hold it and hides it off screen on all others.
    /// </summary>
    private void DoMiniGun() {
        if (minigunStatus == "idle") return;
        if (animFrameNr == 24) {
            SetMiniGunPos(43, -30);
        } else if (animFrameNr == 25) {
            SetMiniGunPos(44, -30);
        } else if (animFrameNr == 54) {
            SetMiniGunPos(30, -80);
        } else if (animFrameNr == 53) {
            SetMiniGunPos(40, -77);
        } else if (animFrameNr == 55) {
            SetMiniGunPos(32, -26);
        } else if (animFrameNr == 56) {
            SetMiniGunPos(30, -26);
        } else {
            SetMiniGunPos(-1000, -1000);
        }
        minigunTime++;
        if (minigunStatus == "run") {
            minigunSpeed += minigunAdd;
            if (minigunSpeed > 30) minigunSpeed = 30;
            if (minigunSpeed < 1) minigunSpeed = 1;

            // The barrel frame changes once minigunTime reaches 20 - speed * 18 / 30. Speed 1
            // needs 20 frames and speed 30 needs 2, so the spin speeds up over the first 30
            // frames. Each frame change alternates between frames[101] and no sprite.
            if (minigunTime >= 20 - minigunSpeed / 30f * 18) {
                minigunTime = 0;
                minigunframe++;
                if (minigunframe >= 2) {
                    minigunframe = 0;
                    minigun.SetSprite(null);
                } else {
                    minigun.SetSprite(frames[101]);
                }
            }
        } else if (minigunStatus == "shoot") {
            // While firing, a 5-frame cycle shows frames[102] with a shell on frame 2, then
            // frames[103] with another shell on frame 5, when the count restarts.
            if (minigunTime == 2) {
                minigun.SetSprite(frames[102]);
                game.flyingObjects.StartShell(2, minigun.x - 6 * dir, minigun.y + 5, (1 + UnityEngine.Random.value * 3) * dir, -0.8f - UnityEngine.Random.value * 4);
            }
            if (minigunTime > 4) {
                game.flyingObjects.StartShell(2, minigun.x - 6 * dir, minigun.y + 5, (1 + UnityEngine.Random.value * 3) * dir, -0.8f - UnityEngine.Random.value * 4);
                minigunTime = 0;
                minigun.SetSprite(frames[103]);
            }
        }
    }
    /// <summary>
    /// Offsets are mirrored by dir and measured from the body sprite, not from x and y.
    /// </summary>
    private void SetMiniGunPos(float inX, float inY) {
        minigun.SetPos(enemy.x + inX * dir, enemy.y + inY);
    }
    /// <summary>
    /// Starts the spin and positions the gun at once. Activating resets speed to 0 and ramps it up;
    /// the no-argument call keeps the current speed and ramps it down.
    /// </summary>
    private void RunMiniGun(bool inActivate = false) {
        minigunStatus = "run";
        DoMiniGun();
        minigun.SetDir(dir);
        if (inActivate) {
            minigunAdd = 1;
            minigunSpeed = 0;
            minigun.SetActive(true);
        } else {
            minigunAdd = -1;
        }
        minigunTime = 0;
    }
    /// <summary>
    /// Switches from spinning to firing animation and shell ejection; DoShoot starts bullets on the
    /// same frame.
    /// </summary>
    private void ShootMiniGun() {
        minigun.SetDir(dir);
        minigunStatus = "shoot";
    }
    private void StopMiniGun() {
        minigun.SetActive(false);
        minigunStatus = "idle";
    }
    /// <summary>
    /// While camToPart is 1, lastX eases toward x at a limited rate; otherwise the camera keeps
    /// aiming at the old lastX. Both axes are then smoothed. With inInstant, every smoothed value
    /// snaps to the current target, which frame 1 of DoStart and the end of the cutscene rely on.
    /// </summary>
    protected override Vector2 GetCamPos(bool inInstant = false) {
        if (camToPart == 1) {
            lastX = game.LimitSmoothTo(3 * myRes, lastX, x, 20, 0.2f);
		} 
		camPos = game.GetCamValues(0, lastX, 500, false, 0.94f * camPart, 0);
		smoothCamX = game.SmoothTo(smoothCamX, camPos.x, 8f, 0.2f);
        smoothCamY = game.SmoothTo(smoothCamY, camPos.y, 8f, 0.2f);
        smoothCamPos.x = smoothCamX;
        smoothCamPos.y = smoothCamY;
        if (inInstant) {
            lastX = x;
            camPos = game.GetCamValues(0, lastX, 500, false, 0.94f * camPart, 0);
            smoothCamX = camPos.x;
            smoothCamY = camPos.y;
            smoothCamPos = camPos;
        }
        return smoothCamPos;
    }
    /// <summary>
    /// Speaks at most once every 3000 ms, and only when no voice is playing. Phase one cycles the
    /// base hurt clips; the rage phase cycles HurtBig1 to 3 (hurtNr 1, 2, 3 give 2, 3, 1).
    /// </summary>
    protected override void CommentHurt(string inVer, int inVal) {
        float tTime = Time.time * 1000;
        if (tTime > voiceTime + 3000) {
            int tNr;
            voiceTime = tTime;
            hurtNr++;
            if (!voice.IsPlaying()) {
                if (enemyMode == 1) {
                    tNr = hurtNr % hurtCount + 1;
                    PlayVoice("Hurt" + tNr + enemyVersion, false, true, null);
                } else {
                    tNr = hurtNr % 3 + 1;
                    PlayVoice("HurtBig" + tNr, false, true, null);
                }
            }
        }
    }
    /// <summary>
    /// The first pair of flashes comes 8 to 19 frames after StartCheer, and later pairs every 1 to
    /// 5 frames, at random spots in the crowd area. Flashing stops after 121 frames.
    /// </summary>
    private void DoCheer() {
        cheerTime++;
        nextCheer--;
        if (nextCheer < 1) {
            game.effects.AddEffect(cameraFlashSprites, 2, UnityEngine.Random.Range(80, 480), UnityEngine.Random.Range(220, 300), 0, 0, 1, null, "Level", 1000);
            game.effects.AddEffect(cameraFlashSprites, 2, UnityEngine.Random.Range(80, 480), UnityEngine.Random.Range(220, 300), 0, 0, 1, null, "Level", 1000);
            nextCheer = UnityEngine.Random.Range(1, 6);
        }
        if (cheerTime > 120) {
            doCheer = false;
        }
    }
    /// <summary>
    /// After the base animation step, sets the hit-box top for the current frame: low for crouching
    /// frames, specific values for the jump frames, and regular or rage height otherwise. It copies
    /// the value to the bullet collider so shots use the same height.
    /// </summary>
    public override void UpdateAnim() {
        base.UpdateAnim();
        switch (animFrameNr) {
            case 22:
                hitTop = 89;
                break;
            case 23:
                hitTop = 74;
                break;
            case 104:
            case 105:
                hitTop = 57;
                break;
            case 20:
            case 21:
            case 24:
            case 25:
            case 26:
            case 27:
            case 30:
            case 31:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
                hitTop = duckHeight;
                break;
            case 55:
            case 56:
            case 67:
            case 68:
            case 70:
            case 71:
            case 72:
            case 108:
                hitTop = regularHeight;
                break;
            default:
                if (enemyMode == 2) hitTop = rageHeight;
                else hitTop = regularHeight;
                break;
        }
        bulletCollider.hitTop = hitTop;
    }
}
