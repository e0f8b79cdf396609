/*
 * Runs one play session of a tile-based level with up to two players. InitGame builds the level,
 * players, HUD and effect pools over several frames. After that, each Update runs a state machine
 * keyed on the gameStatus string: in play it merges keyboard, touch and gamepad input into
 * per-player move flags, steps the players, moves bullets against the tile material grid, eases
 * the camera and steps the level objects. Objects, bullets and hurt checks share lists that each
 * have a separate length counter, and every add or remove must change list and counter together.
 * Deaths, checkpoints and level ends go through ResetGame and RestartGame, which store and fetch
 * per-player data in main.gameData so that weapons, score and kills carry over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game : MonoBehaviour
{
    /// <summary>
    /// The gameStatus value for normal play. UpdateGame, ClickResetGame and CheatToBounty compare
    /// against it.
    /// </summary>
    private static string PLAY = "play";
    private Main main;
    /// <summary>
    /// Screen pixels per level unit, copied from gfx. camX is kept in screen pixels, while camY,
    /// player positions and object positions are in level units, so X values are multiplied or
    /// divided by this when the two meet.
    /// </summary>
    private int myRes;
    /// <summary>
    /// Level units per tile. Every conversion from a level position to a tile index divides by
    /// this.
    /// </summary>
    public int tileSize = 16;
    private Gfx gfx;
    private Snd snd;
    public GameValues gameValues;
    private GamePad gamepad;
    public Hud hud;
    public Level level;
    public Player player;
    public Player playerB;
    public RevivePlayer revivePlayer;
    public LevelObjects levelObjects;
    private BulletEffects bulletEffects;
    public Shoot shoot;
    /// <summary>
    /// Running counter behind GetKickPower. It is reset to zero when more than two seconds have
    /// passed since lastKickTime.
    /// </summary>
    public int kickPower = 1;
    /// <summary>
    /// State string that picks the branch UpdateGame runs. Values set here include "waitplay", the
    /// play value, "pause", "gameover", "gotoboss", "restart", "gameMenu" and "levelDone".
    /// </summary>
    public string gameStatus;
    public bool objectsLoaded;
    public bool active;
    public int player1Score;
    public int player2Score;
    public int player1Kills;
    public int player2Kills;
    public int unclaimedKills;
    /// <summary>
    /// Set once by AddKill when player kills reach killsNeeded. FetchPlayersData recomputes it from
    /// the restored counts.
    /// </summary>
    public bool killsComplete;
    public int killsNeeded;
    /// <summary>
    /// One AddKill record: the player number the kill was credited to, how many kills it counted,
    /// and the levelTime frame it happened on.
    /// </summary>
    private struct KillPoint {
        public int value;
        public int time;
        public int source;
        public KillPoint(int inSource, int inValue, int inTime) {
            source = inSource;
            value = inValue;
            time = inTime;
        }
    }
    /// <summary>
    /// Appended in levelTime order. GetKillHistory depends on that order to stop at the first entry
    /// that is too old.
    /// </summary>
    private List<KillPoint> killHistory = new List<KillPoint>();
    /// <summary>
    /// levelTime frames at which CheckPickupMedkitEasy granted a medkit. ClearMapHistory seeds it
    /// with the current frame.
    /// </summary>
    private List<int> medpackHistory = new List<int>();
    private float lastKickTime;
    /// <summary>
    /// Frames counted while timerActive is set. showTime is this divided by 60 and clamped to
    /// 0..999 for the HUD.
    /// </summary>
    public int gameTime;
    public bool timerActive = true;
    public int showTime;
    /// <summary>
    /// Frames since InitLevel while the timer runs. The kill and medkit histories and the
    /// voice-line gates (levelTime &gt; 120) are measured against it.
    /// </summary>
    public int levelTime;
    /// <summary>
    /// Screen size in level units (screen pixels divided by myRes), set in InitGame.
    /// </summary>
    public int camWidth;
    public int camHeight;
    public Boing camBoingX;
    public Boing camBoingY;
    /// <summary>
    /// Camera target X in screen pixels. GoCam and InstantCam write it, and DoHiddenAreasX adjusts
    /// it. GetCamValues declares a local with the same name, so that method does not touch this
    /// field.
    /// </summary>
    private float toCamX;
    public float camSpeedY;
    /// <summary>
    /// Current camera X in screen pixels. GoCam eases it toward toCamX.
    /// </summary>
    public float camX;
    /// <summary>
    /// Current camera Y in level units. GoCam moves it by camSpeedY each frame and clamps it softly
    /// near camTopLimit and camLimitY.
    /// </summary>
    public float camY = (float)(20 * 24);
    public float camAddX;
    public float camAddY;
    public int continues;
    public int deaths;
    /// <summary>
    /// Deaths since the last checkpoint. SetCheckpoint resets it, ResetGame raises it on game over,
    /// and it raises the medkit chance in CheckPickupMedkitEasy.
    /// </summary>
    public int continueDeaths;
    public int continueTime;
    /// <summary>
    /// Thirty-two flags copied to and from progressData.stashTaken by StorePlayersData and
    /// FetchPlayersData.
    /// </summary>
    public bool[] stashTaken = new bool[32];
    public float lastSmoothCamX;
    /// <summary>
    /// Wrap width for the mid parallax layer, used as the modulo in GoCam.
    /// </summary>
    private int midMaxX;
    private int levelMidY;
    private int midMidY;
    public int maxX;
    public int maxY;
    /// <summary>
    /// Horizontal player position on screen in level units, half of camWidth.
    /// </summary>
    private int playerCenterX;
    /// <summary>
    /// Vertical player position on screen in level units. InitGame and SetTouchButtons derive it
    /// from camHeight.
    /// </summary>
    public int playerCenterY;
    /// <summary>
    /// Rightmost camera X in level units. It is multiplied by myRes wherever the pixel camX is
    /// clamped.
    /// </summary>
    public int camLimitX;
    /// <summary>
    /// Lowest camera Y in level units: level height minus camera height.
    /// </summary>
    public float camLimitY;
    /// <summary>
    /// Leftmost camera X, compared directly with the pixel-based camera X. It is zero unless
    /// InitLevel widens it for named levels.
    /// </summary>
    public int camLimitLeftX;
    public List<string> levelPersistentFlags = new List<string>();
    public Dictionary<string, int> levelPersistentInt = new Dictionary<string, int>();
    /// <summary>
    /// Empty rect that GetMoveObjectRect returns when no move object contains the point, so callers
    /// can compare against it.
    /// </summary>
    public Rect nullRect = new Rect(0, 0, 0, 0);
    /// <summary>
    /// Per-frame movement requests that GoHandleInput rebuilds for player one (no suffix) and
    /// player two (B). X is -1, 0 or 1. Duck is 1 for duck and -1 for cover.
    /// </summary>
    private int goX;
    private int goXB;
    private int goJump;
    private int goJumpB;
    private int goDuck;
    private int goDuckB;
    private bool goAction;
    private bool goActionB;
    private bool goThrow;
    private bool goThrowB;
    private bool goDash;
    private bool goDashB;
    /// <summary>
    /// Scripted movement values. GoHandleInput copies them into the go fields instead of reading
    /// keys while okMove is false.
    /// </summary>
    public int goXO;
    public int goXBO;
    public int goJumpO;
    public int goJumpBO;
    public int goDuckO;
    public int goDuckBO;
    /// <summary>
    /// Eased guide value between 0 and 1, driven by guideCamEase in GoCamGuide.
    /// </summary>
    public float guideCamY;
    private int guideCamNr;
    /// <summary>
    /// Guide areas added by AddGuideCamRect. GoCamGuide checks one of them per frame, round-robin,
    /// until the closest player is inside one.
    /// </summary>
    private List<Rect> guideCamArray;
    private int guideCamLength;
    public bool guideCamOn;
    private Easing guideCamEase;
    private Rect guideCamRect;
    /// <summary>
    /// Reverb preset for the level, read per area and level in InitLevel. GoReverb returns to it
    /// when the player leaves a reverb area.
    /// </summary>
    public int reverbIdDefault = 1;
    public int reverbId;
    public Rect reverbRect;
    public bool reverbOn;
    /// <summary>
    /// Parallel lists: reverbArray[i] is an area and reverbIdArray[i] is its preset. reverbLength
    /// counts both.
    /// </summary>
    private List<Rect> reverbArray;
    private List<int> reverbIdArray;
    private int reverbLength;
    private int reverbNr;
    /// <summary>
    /// When false, GoHandleInput ignores the keys and uses the scripted goXO-style values.
    /// </summary>
    public bool okMove;
    public bool playerOnA = true;
    /// <summary>
    /// Set by GoCam to 1 for the player further right and -1 for the one further left when two
    /// players are more than a screen width apart, otherwise 0. The value is passed to GoPlayer.
    /// </summary>
    public int playerALimitX;
    public int playerBLimitX;
    /// <summary>
    /// Held-state flags for each control. GoKeys and the touch handlers set them, and GoHandleInput
    /// reads them. UpKey and the upper touch area map to cover.
    /// </summary>
    public bool rightKey;
    public bool rightKeyB;
    public bool leftKey;
    public bool leftKeyB;
    public bool jumpKey;
    public bool jumpKeyB;
    public bool dashKey;
    public bool dashKeyB;
    public bool shootKey;
    public bool shootKeyB;
    public bool throwKey;
    public bool throwKeyB;
    public bool actionKey;
    public bool actionKeyB;
    public bool duckKey;
    public bool duckKeyB;
    public bool coverKey;
    public bool coverKeyB;
    /// <summary>
    /// Countdown that keeps firing after the shoot key is released. GoHandleInput decrements it
    /// once per frame, and SetWeapon clears it.
    /// </summary>
    public int shootHold;
    public int shootHoldB;
    /// <summary>
    /// Remembers that the action button was held last frame, so that actionButton.ClickOff runs
    /// once on release.
    /// </summary>
    private bool actionKeyOn;
    private bool actionKeyOnB;
    public bool throwOn;
    /// <summary>
    /// Finger ids that own each touch control, or -1 when no finger does. TouchEnd releases a
    /// control only for the finger that owns it.
    /// </summary>
    private int jumpId = -1;
    private int shootId = -1;
    private int steerId = -1;
    private int actionId = -1;
    private int throwId = -1;
    private int duckId = -1;
    private int coverId = -1;
    /// <summary>
    /// Last pressed state sent to gfx.SetButton, so a button's look is only updated when its state
    /// changes.
    /// </summary>
    private bool rightBtn;
    private bool leftBtn;
    private bool jumpBtn;
    private bool shootBtn;
    private bool actionBtn;
    private bool throwBtn;
    private bool dashBtn;
    /// <summary>
    /// Four-frame direction latch. When a steer key starts and the latch has run out, goX is held
    /// at that direction for four frames even if the key is released.
    /// </summary>
    private int lastKey;
    private int lastKeyTime;
    private int lastKeyB;
    private int lastKeyTimeB;
    /// <summary>
    /// Set per area in InitLevel: 0.2, 0.5 or 1 for areas 2 to 4, and 0 otherwise.
    /// </summary>
    public float enemyReactionTime = 0.5f;
    public bool demoLevelDone;
    public bool playerOnB;
    /// <summary>
    /// Each of these lists has a matching length counter further down. The update loops run to the
    /// counter, not to Count, so every add and remove must change both.
    /// </summary>
    private List<PlayObject> playArray = new List<PlayObject>();
    public List<GeneralObject> objectArray = new List<GeneralObject>();
    public List<GeneralObject> idleObjectArray = new List<GeneralObject>();
    private List<GeneralObject> moveObjectArray = new List<GeneralObject>();
    private List<PlayObject> movePlayObjectArray = new List<PlayObject>();
    /// <summary>
    /// Entries are int arrays whose elements 0 and 1 are the tile-row position and element 2 is a
    /// kind value that CheckHidePosition filters on.
    /// </summary>
    private List<int[]> hidePositionArray = new List<int[]>();
    private List<GeneralObject> aimObjectArray = new List<GeneralObject>();
    /// <summary>
    /// Objects that DoBeHurt and the aim helpers test. hurtLoopIndex and hurtLoopIndexStack track
    /// DoBeHurt's backward walk so that removals during the walk do not skip entries.
    /// </summary>
    private List<GeneralObject> canBeHurtArray = new List<GeneralObject>();
    private List<int> hurtLoopIndexStack = new List<int>();
    public float[] randomAimArray = new float[7]
    {
        0.1f,
        0.2f,
        0.4f,
        0.2f,
        0.1f,
        0.2f,
        0.4f
    };
    public int randomAimLength = 7;
    /// <summary>
    /// Live bullets, counted by bulletLength. GoBullets and CheckGotShot remove entries while
    /// iterating by stepping the index back.
    /// </summary>
    public List<Bullet> bulletArray = new List<Bullet>();
    /// <summary>
    /// Touch areas in screen pixels, measured from the bottom-left as Unity touch positions are.
    /// InitGame sizes them from buttonRes and the gfx margins.
    /// </summary>
    private Rect coverRect;
    private Rect steerLeftRect;
    private Rect steerRightRect;
    private Rect duckRect;
    private Rect jumpRect;
    private Rect shootRect;
    private Rect actionRect;
    private Rect throwRect;
    private Rect pauseRect;
    public float testSlowTime = 10f;
    /// <summary>
    /// Divisors for the mid and background parallax layers in GoCam. A larger value makes the layer
    /// move less.
    /// </summary>
    public float midMovePartX;
    public float midMovePartY;
    public float bgMovePartX;
    public float bgMovePartY;
    public float midHorizontalSpeed;
    public float bgHorizontalSpeed;
    public bool atBounty;
    private int next3;
    /// <summary>
    /// Damage multipliers by id. GetBountyHurt returns 1 for ids not set.
    /// </summary>
    private Dictionary<string, float> bountyHurt;
    /// <summary>
    /// Frame counter that is zeroed when a game-over or reset starts, and counted up in the
    /// game-over branch of UpdateGame.
    /// </summary>
    private int time;
    private Vector2 touchPos;
    public FlyingObjects flyingObjects;
    public Effects effects;
    public Flames flames;
    public bool flamesOn;
    private Dictionary<string, int> weaponPower;
    private int playLength;
    public int objectLength;
    public int idleObjectLength;
    private int idleObjectPos;
    private int moveObjectLength;
    private int movePlayObjectLength;
    private int hidePositionLength;
    private int aimObjectLength;
    private int canBeHurtLength;
    private int hurtLoopIndex;
    /// <summary>
    /// Ring of four score popups. ShowScorePopup reuses the oldest.
    /// </summary>
    private ScorePopup[] scorePopupArray;
    private int scorePopupLength;
    private int scorePopupNr;
    /// <summary>
    /// Ring of eight explosions. StartBigExplosion reuses the slot after the last one started.
    /// </summary>
    private BigExplosion[] bigExplosionArray;
    private int bigExplosionLength;
    private int bigExplosionNr;
    public int bulletLength;
    /// <summary>
    /// Tile materials stored row by row: the index is tileY * tileLengthX + tileX. Every material
    /// query clamps its coordinates before reading.
    /// </summary>
    private int[] levelMaterial;
    private int[] levelTint;
    private int tileLengthX;
    public bool doTest;
    public int testFrameNr;
    private float buttonRes;
    /// <summary>
    /// Signed camera offset last applied by DoHiddenAreasX. When the correction is zero it is
    /// forced to -1 or 1 so its sign still shows which side clamped. RemoveHiddenAreaX eases out
    /// from it.
    /// </summary>
    private float hiddenX;
    private bool doEaseFromHiddenX;
    private Easing easeFromHiddenX;
    /// <summary>
    /// Ramp from 0 to 60 frames for the hidden-area correction. At 60 the clamp applies fully, and
    /// InstantCamWalls jumps straight there.
    /// </summary>
    public int toHiddenXTime;
    private int hiddenAreasXLength;
    private List<Rect> hiddenAreasX = new List<Rect>();
    private int hiddenAreasYLength;
    private List<Rect> hiddenAreasY = new List<Rect>();
    /// <summary>
    /// Highest camera Y in level units. GoCam slows the camera within 32 units of it.
    /// </summary>
    public int camTopLimit = -4000;
    public ActionButton actionButton;
    public int doorBreached;
    public ShowMessage showMessage;
    public bool showMessageOn;
    public bool objectMoveCam;
    public float camExtraX;
    /// <summary>
    /// Index into checkpointList of the active checkpoint. -1 means none, and players start at
    /// level.startX and level.startY.
    /// </summary>
    public int checkpointId = -1;
    public int[] enemyJumpYArray = new int[17]
    {
        0,
        1,
        -1,
        2,
        -2,
        3,
        -3,
        4,
        -4,
        5,
        6,
        -5,
        -6,
        7,
        -7,
        8,
        -8
    };
    /// <summary>
    /// Counter that GetCoverSorting hands out, restarting at -20000 after it passes -100.
    /// </summary>
    private int coverSorting = -20000;
    /// <summary>
    /// Time in milliseconds of the last blood or oil spray. StartBlood and StartOil skip calls made
    /// within 200 ms of it.
    /// </summary>
    private float bloodTime;
    /// <summary>
    /// Fixed table of 100 values between 0 and 1 that GetRandomNumber reads in order. InitLevel
    /// resets the read position, so each level replays the same sequence.
    /// </summary>
    public readonly float[] rnd = new float[100]
    {
        0.84f,
        0.01f,
        0.17f,
        0.69f,
        0.18f,
        0.76f,
        0.35f,
        0.27f,
        0.87f,
        0.06f,
        0.83f,
        0.65f,
        0.91f,
        0.1f,
        0.78f,
        0.96f,
        0.81f,
        0.53f,
        0.86f,
        0.45f,
        0.29f,
        0.11f,
        0.55f,
        0.67f,
        0.09f,
        0.94f,
        0.42f,
        0.54f,
        0.51f,
        0.33f,
        0.98f,
        0.5f,
        0.58f,
        0.15f,
        0.9f,
        0.46f,
        0.05f,
        0.03f,
        0.02f,
        0.95f,
        0.23f,
        0.36f,
        0.8f,
        0.44f,
        0.3f,
        0.64f,
        0.4f,
        0.62f,
        0.31f,
        0.2f,
        0.63f,
        0.37f,
        0.99f,
        0.28f,
        0.88f,
        0.39f,
        0.68f,
        0.89f,
        0.04f,
        0.49f,
        0.6f,
        0.38f,
        0.82f,
        0.21f,
        0.77f,
        0.56f,
        0f,
        0.41f,
        0.61f,
        0.72f,
        0.75f,
        0.24f,
        0.12f,
        0.66f,
        0.85f,
        0.19f,
        0.48f,
        0.52f,
        0.08f,
        0.92f,
        0.74f,
        0.25f,
        0.13f,
        0.71f,
        0.47f,
        0.57f,
        0.07f,
        0.7f,
        0.22f,
        0.26f,
        0.43f,
        0.79f,
        0.14f,
        0.59f,
        0.93f,
        0.97f,
        0.73f,
        0.34f,
        0.32f,
        0.16f
    };
    /// <summary>
    /// Read position in rnd. It starts at -1 so the first GetRandomNumber call returns rnd[0].
    /// </summary>
    private int rndNr = -1;
    /// <summary>
    /// Object that keeps receiving FrameEvent while gameStatus is "pause". Set by PauseGame and
    /// cleared by UnPauseGame and ClearLevelObjects.
    /// </summary>
    private GeneralObject	 pauseObject;
    public int		 lastDeadPlayer;
    public bool		 restartFromCheckpoint;
    /// <summary>
    /// Checkpoints in registration order. checkpointId indexes into it.
    /// </summary>
    public List<GeneralObject> checkpointList;
    public SurgeryVehicle surgeryVehicle;
    /// <summary>
    /// When set by PauseGame, players stay unpaused and are stepped with zero input during pause
    /// and level-done.
    /// </summary>
    private bool runPlayersDuringPause;
    public StashOpen stashOpen;
    public bool fps30;
    /// <summary>
    /// Count of active water requests. IsLocWater only reads tiles while it is above zero.
    /// </summary>
    public int checkInWater;
    private bool camPoiOn;
    private CamPoi camPoi;
    public float camPoiX;
    public float camPoiY;
    public bool gameInitiated;
    public bool levelInitiated;
    public bool playersInitiated;
    public bool levelObjectsLoaded;
    public bool useTint;
    public bool levelIntro;
    public bool bountyDead;

    public bool IsActive() {
		return active;
	}

    /*
     * 
     * KILL HISTORY
     * 
     */

    public int GetKillHistory(int inSource, int inTime) {
        int Score = 0;
        for (int i = killHistory.Count-1; i >= 0; i--) {
            if (killHistory[i].time < levelTime - inTime) {
                return Score;
            }
            if(killHistory[i].source == inSource) {
                Score += killHistory[i].value;
            }
        }
        return Score;
    }

    /*
     * MEDPACK HISTORY
     */

    public void AddMedpackEvent() {
        medpackHistory.Add(levelTime);
    }

    /// <summary>
    /// Sums the medkits granted within the last inTime frames, each weighted by how recent it is: 1
    /// + (grant - levelTime) / inTime. A grant this frame counts 1 and one inTime frames ago counts
    /// 0. Example: levelTime 5000, inTime 3600, grant at 3200 gives 1 - 1800/3600 = 0.5.
    /// </summary>
    public float GetMedpacksHistory(int inTime) {
        float Score = 0.0f;
        for (int i = medpackHistory.Count - 1; i >= 0; i--) {
            if (medpackHistory[i] < levelTime - inTime) {
                return Score;
            }
            Score += (1.0f + ((float)(medpackHistory[i] - levelTime)) / inTime);
        }
        return Score;
    }

    /// <summary>
    /// Decides whether a medkit appears, and only on difficulty 0. The missing health of the
    /// present players, minus one, is clamped to 0..2 and scaled by 1.5 + 0.25 per continue death,
    /// minus the recent medkit weight. The next table value must not exceed that score.
    /// </summary>
    public bool CheckPickupMedkitEasy() {
        if(main.gameData.Difficulty != 0) {
            return false;
        }
        // Starting at -1 means the first point of missing health adds nothing.
        float s = -1.0f;
        if(playerOnA) {
            s += player.startHealth - player.health;
        }
        if (playerOnB) {
            s += playerB.startHealth - playerB.health;
        }
        s = Mathf.Clamp(s, 0.0f, 2.0f);
        // Example: one player missing 2 health gives s = 1. With two continue deaths and a history
        // weight of 0.5, the factor is 1.5 + 0.5 - 0.5 = 1.5, so s = 1.5. Every table value is
        // below that, so the medkit is granted.
        s *= 1.5f + continueDeaths * 0.25f - GetMedpacksHistory(3600);
        if(GetRandomNumber() > s) {
            return false;
        }
        // Recording the grant lowers the chance of the next one through GetMedpacksHistory.
        AddMedpackEvent();
        return true;
    }

    public void SetLevelPersistentInt(string inKey, int inVal) {
        if(!levelPersistentInt.ContainsKey(inKey)) {
            levelPersistentInt.Add(inKey, inVal);
        } else {
            levelPersistentInt[inKey] = inVal;
        }
    }

    /// <summary>
    /// Adds to a per-level counter, creating it with inVal if missing. SetCheckpoint uses this to
    /// count checkpoints reached.
    /// </summary>
    public void AddLevelPersistentInt(string inKey, int inVal) {
        if (!levelPersistentInt.ContainsKey(inKey)) {
            levelPersistentInt.Add(inKey, inVal);
        } else {
            levelPersistentInt[inKey] += inVal;
        }
    }

    /// <summary>
    /// Missing keys read as 0, so callers cannot tell an unset key from one stored as 0.
    /// </summary>
    public int GetLevelPersistentInt(string inKey) {
        if (levelPersistentInt.ContainsKey(inKey)) {
            return levelPersistentInt[inKey];
        }
        return 0;
    }

    /// <summary>
    /// Flips the god mode flag in the shared game data and plays a different sound for each
    /// direction.
    /// </summary>
    public void ToggleGodMode() {
        if(main.gameData.godMode == false) {
            main.gameData.godMode = true;
            snd.PlayGameSound("gold");
        }
        else {
            main.gameData.godMode = false;
            snd.PlayPunch();
        }
    }

    /*
     * 
     * INIT
     * 
     */

    public void Init(Main inMain) {
		this.main = inMain;
		this.gfx = main.gfx;
		this.myRes = gfx.myRes;
		this.snd = main.snd;
        fps30 = main.fps30;
        StartCoroutine(InitGame());
	}

	/// <summary>
	/// Builds the session across several frames: each yield return 0 ends a frame, so the heavy
	/// steps (level creation, player setup, helpers) run in separate frames. The order matters. hud
	/// and stashOpen must exist before ResetLevelValues, and level, player and the camera boings
	/// must exist before InitLevel.
	/// </summary>
	IEnumerator InitGame () {
        float tTime = Time.time;

        gamepad = main.gamepad;
        // The gamepad is given this game before anything else so it can forward input to it.
        gamepad.SetGame(this);
        yield return 0;

        gameValues = main.gameValues;
        camPoi = new CamPoi(main);
		// Screen size in level units. The camera limits and screen-range checks are based on it.
		camWidth = gfx.screenWidth / myRes;
		camHeight = gfx.screenHeight / myRes;
        guideCamEase = new Easing(0.0f);
        easeFromHiddenX = new Easing(0.0f);
		playerCenterX = camWidth / 2;
		hud = new Hud (main);
        showMessage = new ShowMessage(main);
        StartCoroutine(ShowMessageInit());

        yield return 0;
		level = new Level (main);
		level.MakeLevel (main.gameData.areaNr + 1);
        yield return 0;
        level.StartLevel(main.gameData.areaNr + 1);

        yield return 0;
		shoot = new Shoot (main);
        surgeryVehicle = new SurgeryVehicle(main, this);

		buttonRes = gfx.buttonRes;
		float buttonMargin = gfx.buttonMargin;
		float bottomMargin = gfx.bottomMargin;
		// Button sizes scale with buttonRes, so the touch areas below follow the drawn buttons at
		// any resolution.
		float sideButtonSmall = 14f * buttonRes;
		float mainButtonHeight = 70f * buttonRes;
		float subButtonHeight = 70f * buttonRes;

        // Cover sits directly above the duck strip and spans both steer areas. Jump and throw
        // share the rightmost column, with throw above jump. Shoot and action are the next two
        // columns to the left.
        coverRect = new Rect(0, bottomMargin + 64f * buttonRes, 2f * (buttonMargin + 86f * buttonRes), 200f * buttonRes);
        steerLeftRect = new Rect(0, 0, buttonMargin + 78f * buttonRes, 200f * buttonRes);
        steerRightRect = new Rect(buttonMargin + 78f * buttonRes, 0, 78f * buttonRes + buttonMargin, 200f * buttonRes);
        duckRect = new Rect(0, 0, 2f * (buttonMargin + 86f * buttonRes), bottomMargin);
        jumpRect = new Rect(gfx.screenWidth - (buttonMargin + 70f * buttonRes + sideButtonSmall / 2f), 0, 70f * buttonRes + buttonMargin + sideButtonSmall, buttonMargin + sideButtonSmall / 2f + 67f * buttonRes);
        shootRect = new Rect((float)gfx.screenWidth - (buttonMargin + sideButtonSmall * 1.5f + 140f * buttonRes), 0, 70f * buttonRes + sideButtonSmall, subButtonHeight + bottomMargin + mainButtonHeight);
        actionRect = new Rect((float)gfx.screenWidth - (buttonMargin + sideButtonSmall * 2.5f + 210f * buttonRes), 0, 70f * buttonRes + sideButtonSmall, subButtonHeight + bottomMargin + mainButtonHeight);
        throwRect = new Rect(gfx.screenWidth - (buttonMargin + 70f * buttonRes + sideButtonSmall / 2f), buttonMargin + sideButtonSmall / 2f + 67f * buttonRes, 70f * buttonRes + buttonMargin + sideButtonSmall, subButtonHeight + mainButtonHeight);
        camBoingX = new Boing(0.2f, 0.9f);
        camBoingY = new Boing(0.4f, 0.8f);

		if (main.device == "desktop") {
			// The player sits between 0.6 and 0.75 of the screen height, rising with taller
			// screens. Example: camHeight 270 gives 0.6 + 100/100 * 0.14 = 0.74, and 270 * 0.74 =
			// 199.8, which is stored as 199.
			playerCenterY = (int)((float)camHeight * LimitVal (0.6f + ((float)(camHeight - 170)) / 100.0f * 0.14f, 0.6f, 0.75f));
		} else {
			playerCenterY = (int)((float)camHeight * LimitVal (0.6f + ((float)(camHeight - 170)) / 100.0f * 0.14f, 0.6f, 0.75f));
			gfx.AddTouchButtons ();
			// With a joystick attached, the on-screen buttons are turned off through
			// SetTouchButtons, which also moves playerCenterY.
			if (gamepad.HasJoystick ()) {
				SetTouchButtons (false);
			}
		}

        yield return 0;
        player = new Player(main, 1);
        playerOnA = true;
        // Load timings are logged relative to tTime, taken at the start of the coroutine.
        main.loadManager.AddLoadTime("player: " + main.loadManager.GetMs(Time.time - tTime));

        yield return 0;
        stashOpen = new StashOpen(main);
        revivePlayer = new RevivePlayer(main);
        actionButton = new ActionButton(main);
        effects = new Effects(main, this);
        flames = new Flames(main);
        bulletEffects = new BulletEffects(main, this, effects);

        checkpointList = new List<GeneralObject>();
        continues = 0;
        bountyHurt = new Dictionary<string, float>();
        yield return 0;
        
        // Clears scores and camera extras. This needs hud, stashOpen, checkpointList and camPoi,
        // all created above.
        ResetLevelValues ();
		if (main.gameData.players == 2) {
			AddPlayerTwo (0, 0, false);
        }
        yield return 0;
        
        // Sets the camera limits and starts loading level objects. levelInitiated stays false
        // until that loading finishes elsewhere.
        InitLevel ();
        yield return 0;

		// The pools are built after InitLevel. They are only used once play starts.
		SetScorePopups ();
		SetExplosions ();

        // In "waitplay", UpdateGame only keeps the camera snapped to the players until
        // StartPlayGame switches to play.
        gameStatus = "waitplay";

        main.loadManager.AddLoadTime("game done: " + main.loadManager.GetMs(Time.time - tTime));

        gameInitiated = true;
    }

    /// <summary>
    /// The player check can be skipped for callers that only need the level. Two-player games also
    /// need playerB's avatar built (see UpdatePlayersInitiated).
    /// </summary>
    public bool IsGameReady(bool includePlayer=true) {
        if (includePlayer && !playersInitiated) {
            return false;
        }
        return gameInitiated && levelInitiated;
    }

    /// <summary>
    /// Wipes everything tied to progress through the level: checkpoint, stored player data,
    /// counters, persistent flags and stash flags. The HUD is reset to match.
    /// </summary>
    public void ResetLevelProgress() {
        ClearCheckPoint();
        ClearPlayersData();
        deaths = 0;
        continueDeaths = 0;
        player1Score = 0;
        player2Score = 0;
        player1Kills = 0;
        player2Kills = 0;
        unclaimedKills = 0;
        killsComplete = false;
        continueTime = 0;
        gameTime = 0;
        levelPersistentFlags.Clear();
        levelPersistentInt.Clear();
        stashTaken = new bool[32];
        hud.Reset();
    }

    /// <summary>
    /// Switches to play, snaps the camera and gives every idle object one IdleEvent. Boss levels
    /// fade in after a wait, nudge two players 20 units apart and leave the timer as it was. Other
    /// levels turn the timer off and wait to fade in on a fresh start, or fade in at once from a
    /// checkpoint.
    /// </summary>
    public void StartPlayGame() {
        gameStatus = PLAY;
        gameValues.introPlayed = false;
        InstantCam();
        GoAllIdleObjects();
        if (gameValues.GetIsBossLevel()) {
            main.GetFade().WaitFadeOut(40);
            restartFromCheckpoint = false;
            if (main.gameData.players == 2) {
                player.MoveToPoint(player.locX + 10, player.locY, 1);
                playerB.MoveToPoint(playerB.locX - 10, playerB.locY, 1);
            } 
            return;
        }
        if (checkpointId == -1) {
            timerActive = false;
            main.GetFade().WaitFadeOut(40);
        }else {
            main.GetFade().FadeOut(null);
        }
        restartFromCheckpoint = false;
    }

    /// <summary>
    /// Has no effect on desktop. Showing the buttons puts the player at camHeight / 1.6 and hiding
    /// them at camHeight / 1.5. Example: camHeight 270 gives 168 and 180.
    /// </summary>
    public void SetTouchButtons(bool inVal) {
        if (main.device == "desktop") return;
        if (inVal) {
            playerCenterY = (int)((float)camHeight / 1.6f);
        } else {
            playerCenterY = (int)((float)camHeight / 1.5f);
        }
        gfx.SetActiveTouchButtons(inVal);
    }

    /// <summary>
    /// Stops weapon loops, clears all bullets and enters "pause". While paused, inPauseObj still
    /// gets FrameEvent from UpdateGame. Special weapon fire is cancelled either way. Players are
    /// paused and their flashes stopped unless inRunPlayersDuringPause is set.
    /// </summary>
    public void PauseGame(GeneralObject inPauseObj, bool inRunPlayersDuringPause=false) {
        snd.StopWeaponLoops();
        ClearBullets();
        gameStatus = "pause";
        pauseObject = inPauseObj;
        runPlayersDuringPause = inRunPlayersDuringPause;

        revivePlayer.Pause();
        if (playerOnA) {
            player.CancelSpecialWeaponFire();
        }
        if (playerOnB) {
            playerB.CancelSpecialWeaponFire();
        }

        if (!runPlayersDuringPause) {
            PausePlayers();
            if (playerOnA) {
                player.StopFlash();
            }
            if (playerOnB) {
                playerB.StopFlash();
            }
        }
    }

    /// <summary>
    /// Reverses PauseGame. Players are unpaused only if PauseGame paused them, which depends on the
    /// runPlayersDuringPause flag stored then.
    /// </summary>
    public void UnPauseGame() {
        gameStatus = PLAY;
        pauseObject = null;

        revivePlayer.Unpause();

        if (!runPlayersDuringPause) {
            UnPausePlayers();
        }
    }

    /// <summary>
    /// Zeroes the per-attempt counters and refreshes the HUD. The timer stays off until
    /// StartPlayGame or other code turns it on. The checkpoint list is emptied so the reloaded
    /// objects can register again.
    /// </summary>
    void ResetLevelValues () {
		player1Score = 0;
		player2Score = 0;
		player1Kills = 0;
		player2Kills = 0;
        unclaimedKills = 0;
        timerActive = false;
		showTime = 0;
		hud.ShowGameTime (showTime);
		hud.UpdateKills ();
		hud.ShowContinues (continues);

        stashOpen.Reset();

		okMove = true;
		checkpointList.Clear ();

		camExtraX = 0;
        camPoi.Clear();
        camPoiOn = false;
        camPoiX = 0;
        camPoiY = 0;
        checkInWater = 0;
        bountyDead = false;
    }

	/// <summary>
	/// Tests the player references and health, not the playerOn flags, so a removed player with
	/// health left still counts.
	/// </summary>
	public bool playersNotDead() {
		if (player != null && player.health > 0) {
			return true;
		}
		if (playerB != null && playerB.health > 0) {
			return true;
		}
		return false;
	}

	public void AddContinue() {
		continues++;
		hud.ShowContinues (continues);
	}

	/// <summary>
	/// Only shows the current count on the HUD and resets revivePlayer. It runs when a restart goes
	/// back to the level start.
	/// </summary>
	public void RemoveContinue() {
		hud.ShowContinues (continues);
        revivePlayer.Reset();
	}

	public void ClearCheckPoint() {
		checkpointId = -1;
		atBounty = false;
	}

	/// <summary>
	/// Works only during play. Sets game over, locks player-count changes and fades out. The name
	/// passed to FadeIn matches ForceResetGame, which resets to the main menu.
	/// </summary>
	public void ClickResetGame() {
		if (gameStatus != PLAY)
			return;
		restartFromCheckpoint = false;
		gameStatus = "gameover";
        main.mainMenu.canChangePlayers = false;
        main.GetFade ().FadeIn ("ForceResetGame");
		time = 0;
	}

    /// <summary>
    /// Wipes level progress before fading, but keeps restartFromCheckpoint set, so ResetGame keeps
    /// the level instead of clearing it.
    /// </summary>
    public void ClickRestartLevel() {
        ResetLevelProgress();
        restartFromCheckpoint = true;
        gameStatus = "gameover";
        main.mainMenu.canChangePlayers = false;
        main.GetFade().FadeIn("RestartGame");
        time = 0;
    }

    /// <summary>
    /// In a two-player game, a live player keeps the game going: the dead partner is removed and,
    /// unless they fell more than 60 units below the level or are marked not to revive,
    /// revivePlayer starts on them. Only when no live player remains does the game go to game over.
    /// Falls fade over 110 frames and other deaths over 40.
    /// </summary>
    public bool CheckGameOver(bool inFall=false) {
		if (playerOnA && player.gameStatus != "dead") {
			if (playerOnB) {
				if (playerB.gameStatus == "dead") {
					if (playerB.locY <= gfx.levelHeight + 60 && playerB.dontRevive == false) {
						revivePlayer.Start (playerB);
					}
					// RemovePlayerTwo calls CheckGameOver again. playerOnB is already false by
					// then, so that inner call returns false at the first branch.
					RemovePlayerTwo ();
				}
			}
			return false;
		}
		if (playerOnB && playerB.gameStatus != "dead") {
			if (playerOnA) {
				if (player.gameStatus == "dead") {
					if (player.locY <= gfx.levelHeight + 60 && player.dontRevive == false) {
						revivePlayer.Start (player);
					}
					RemovePlayerOne ();
				}
			}
			return false;
		}
		// Game over restarts from the checkpoint, and enemies are told that the players are dead.
		restartFromCheckpoint = true;
		gameStatus = "gameover";
		main.GetFade().FadeIn ("ResetGame", inFall ? 110 : 40);
		time = 0;
        TellEnemiesPlayersDead();
        return true;
    }

	/// <summary>
	/// Stores player data without the checkpoint flag, with items, then resets with "gotoboss".
	/// That clears the checkpoint and hands over to main.StartGoToBoss.
	/// </summary>
	public void GoToBoss() {
		StorePlayersData (false, true);
		gameStatus = "gotoboss";
		time = 0;
		restartFromCheckpoint = false;
		ResetGame ("gotoboss");
	}

	public void ForceResetGame() {
		ResetGame ("mainmenu");
	}

    /// <summary>
    /// Tears the session down and branches on inContinue: "gameover" restarts from the checkpoint,
    /// "mainmenu" and "reloadlevel" clear stored data and leave, level or area complete clears data
    /// only, and "gotoboss" moves to the boss. active is false until InitLevel runs again.
    /// </summary>
    public void ResetGame(string inContinue = "gameover") {
        active = false;

        // Level and area completion leave the music alone. Otherwise music is cleared for a full
        // reset, or switched back to level music for checkpoint and boss restarts.
        if(inContinue != "levelcomplete") {
            if (!restartFromCheckpoint && gameStatus != "gotoboss") {
                snd.ClearMusic();
            } else {
                snd.GotoLevelMusic();
            }
        }

        main.KillBlackbars();

        // Player one's object is reused when present. After a co-op death removed it, a fresh one
        // is created so there is always a first player.
        if (playerOnA) {
            EndSwapWeapon(player);
            player.ResetGame();
        } else {
            AddPlayerOne();
        }
		// Player two is always removed here. RestartGameAsync adds it again in two-player games.
		if (playerOnB) {
			RemovePlayerTwo ();
		}

        revivePlayer.Reset();
        showMessage.Reset();
        ResetKeys();
		gamepad.Reset ();
        ResetLevelValues();
		ClearLevelObjects ();
        gameValues.ResetHealthPickup();

        effects.Reset();
        flames.Reset();
        flamesOn = false;

        flyingObjects.Reset ();
		ClearBullets ();

        surgeryVehicle.Reset();

        hud.ShowGameTime(true);
        hud.ClearPortraits();

        snd.StopTrapSound();
        snd.StopJetSound();

        // Checkpoint restarts keep the built level. Full resets clear it, and MakeLevel runs again
        // in RestartGameAsync.
        if (!restartFromCheckpoint) {
            level.ClearLevel();
            main.levelNr = 1;
        }

		if (inContinue == "gameover") {
			// Slot 1 is the slot StorePlayersData fills from playerB. JoinPlayerTwo reads 100
			// there as the player's full start health.
			main.gameData.GetPlayerData(1).health = 100;
			if (!restartFromCheckpoint) {
				ResetLevelProgress();
			}
			main.StartRestartFromCheckPoint ();
			// Deaths are counted after the restart is requested, so CheckPickupMedkitEasy sees the
			// higher continueDeaths in the next attempt.
			deaths++;
            continueDeaths++;
		} else if (inContinue == "mainmenu") {
			ClearPlayersData();
			ClearCheckPoint ();
			gameStatus = "gameMenu";
			main.mainMenu.StartLogoMenu (false);
		} else if (inContinue == "reloadlevel") {
			ClearPlayersData();
			ClearCheckPoint ();
			main.mainMenu.StartLoadLevel (-1, -1);
		} else if (inContinue == "levelcomplete" || inContinue == "areacomplete") {
			ClearPlayersData();
			ClearCheckPoint ();
		} else if (inContinue == "gotoboss") {
			ClearCheckPoint ();
			main.StartGoToBoss ();
		}
	}

	/// <summary>
	/// In a two-player game, brings a missing player back 15 units behind the present one and
	/// pauses them. Has no effect when both are present or only one player is playing.
	/// </summary>
	public void CheckStartDeadSecondPlayer() {
        if (main.gameData.players == 1) {
            return;
        }
        if (playerOnA && playerOnB) {
			return;
		}
		if (!playerOnA) {
			AddPlayerOne (playerB.locX - 15, playerB.locY);
            player.Pause();
        }
        if (!playerOnB) {
			AddPlayerTwo (player.locX - 15, player.locY);
            playerB.Pause();

        }
	}

    /// <summary>
    /// Without a checkpoint, levelInitiated is cleared so IsGameReady reports false while the level
    /// is rebuilt. The work itself happens in RestartGameAsync.
    /// </summary>
    public void RestartGame(bool inFetchPlayersData=true) {
        if (!restartFromCheckpoint) {
            levelInitiated = false;
        }
		gameStatus = "restart";
        main.mainMenu.canChangePlayers = false;
        StartCoroutine(RestartGameAsync(inFetchPlayersData));
    }

    public void CheckAddPlayerTwo() {
        if (main.gameData.players == 2) {
            AddPlayerTwo();
        }
    }

    /// <summary>
    /// Adds player two and waits for both avatars to build, rebuilds the level unless this is a
    /// checkpoint restart, then runs InitLevel and waits until both levelInitiated and
    /// objectsLoaded are set outside this method. Only then are players placed, stored items
    /// fetched and the camera snapped.
    /// </summary>
    IEnumerator RestartGameAsync(bool inFetchPlayersData=true) {
        if (main.gameData.players == 2) {
            AddPlayerTwo();
            while(!playersInitiated) {
                UpdatePlayersInitiated();
                yield return null;
            }
        }

        if (!restartFromCheckpoint) {
            continues = 0;
            hud.ShowContinues(continues);
            yield return null;
            level.MakeLevel(main.gameData.areaNr+1);
            yield return null;
            level.StartLevel(main.gameData.areaNr + 1);
            yield return null;
        }

        InitLevel();
        // Placement and data fetch need the reloaded checkpoints and objects, so this loop yields
        // until loading finishes.
        while(!levelInitiated || !objectsLoaded) {
            yield return null; 
        }

        if (restartFromCheckpoint) {
			MovePlayersToCheckPoint ();
		}

        if (inFetchPlayersData) {
            FetchPlayersData();
        }

        InstantCam();
        GoCam();

        // Returns to "waitplay". StartPlayGame, called from elsewhere, resumes play.
        gameStatus = "waitplay";
        gameInitiated = true;

    }

    /// <summary>
    /// Broadcasts to the active objects only, up to objectLength. Idle objects are not told.
    /// </summary>
    public void StopEnemiesHuntMode() {
        for(int i=0; i<objectLength; i++) {
            objectArray[i].StopHuntMode();
        }
    }

    public void TellEnemiesPlayersDead() {
        for (int i = 0; i < objectLength; i++) {
            objectArray[i].PlayersDead();
        }
    }

    public void StartEnemiesFromAnim(string enemyId) {
        for (int i = 0; i < objectLength; i++) {
            objectArray[i].StartFromAnim(enemyId);
        } 
    }

    /// <summary>
    /// Places players for the attempt. A Checkpoint-type checkpoint makes them wait for the surgery
    /// vehicle 134 and 114 units ahead in its direction. Any other checkpoint type places them 10
    /// units either side. With no checkpoint, they go to the level start, 20 units apart for two
    /// players.
    /// </summary>
    void MovePlayersToCheckPoint() {
		float x;
		float y;
		int dir;
		if (checkpointId > -1) {
			GeneralObject tCheck = checkpointList [checkpointId];
			x = tCheck.GetX ();
			y = tCheck.GetY ();
			dir = tCheck.GetDir (); 
            tCheck.StartFromCheckpoint();
            if (tCheck is Checkpoint) {
                if(playerOnA)
                    player.StartWaitSurgeryVehicle(tCheck.x + 134 * dir, tCheck.y);
                if (playerOnB)
                    playerB.StartWaitSurgeryVehicle(tCheck.x + 114 * dir, tCheck.y);
            } else {
                // The achievement needs exactly five continue deaths at a bounty checkpoint, so
                // the check fires only on the restart where the count is 5.
                if(atBounty && main.game.continueDeaths==5) {
                    main.gameData.UnlockAchievement(Achievement.BossDeath, 100);
                }
				if (playerOnA)
                    player.MoveToPoint(x + 10 * dir, y, dir);
				if (playerOnB)
                    playerB.MoveToPoint(x - 10 * dir, y, dir);
            }
		} else {
			x = level.startX;
			y = level.startY;
			dir = 1;
			if (main.gameData.players == 2) {
                player.MoveToPoint(x + 10, y, dir);
                playerB.MoveToPoint(x - 10, y, dir);
			} else 
                player.MoveToPoint(x, y, dir);
            RemoveContinue();
        }
        // The camera is snapped so the first frame after placement does not pan across the level.
        InstantCam ();
	}

	/// <summary>
	/// Resets per-level state and derives the camera limits from level size. It starts the object
	/// loading coroutine and sets the area-dependent values. Player InitLevel calls happen before
	/// the object loading starts.
	/// </summary>
	void InitLevel () {
		active = true;
		maxX = level.tileLengthX - 1;
		maxY = level.tileLengthY - 1;

		// Reset so each level reads the rnd table from its first entry.
		rndNr = -1;
        guideCamY = 0;
		guideCamArray = new List<Rect>();
		guideCamNr = 0;
		guideCamLength = 0;
		guideCamOn = false;
        doEaseFromHiddenX = false;

        levelTime = 0;
        // Empties the kill and medkit histories and seeds the medkit list with the current
        // levelTime.
        ClearMapHistory();

        snd.ResetCommentTime();

        reverbIdDefault = gameValues.reverbDefault[main.gameData.areaNr][main.gameData.levelNr];
        reverbId = 0;
        reverbArray = new List<Rect>();
        reverbIdArray = new List<int>();
        reverbOn = false;
        snd.SetReverbInstant(reverbIdDefault);

		levelMaterial = level.levelMaterial;
		levelTint = level.levelTint;

		tileLengthX = level.tileLengthX;

		useTint = levelTint != null;

        if (playerOnA) {
            player.InitLevel(0, 0, false);
        }
        if (playerOnB) {
            playerB.InitLevel(0, 0);
        }

		// Limits in level units: level pixel size divided by myRes, minus one screen. Example:
		// levelSizeX 6400, myRes 2, camWidth 240 gives 3200 - 240 = 2960, and the camera X clamp
		// then uses 2960 * 2 = 5920 pixels.
		camLimitX = ((level.levelSizeX)/myRes) - camWidth;
		camLimitY = ((level.levelSizeY)/myRes) - camHeight;
		camLimitLeftX = 0;

        // On the first call from InitGame the boings already exist, so this only matters if
        // InitLevel runs before InitGame creates them.
        if (camBoingX != null) {
            camBoingX.Reset();
            camBoingY.Reset();
        }

        camPoi.InitLevel();

		toHiddenXTime = 0;

		// For two named dev levels, the camera may move two screen widths past both ends. Another
		// named level lets the left edge go 64 units below zero.
		if(main.devLevelName == "4-5a_no1_suspects" || main.devLevelName == "dev_test1") {
			camLimitLeftX = -camWidth * 2;
			camLimitX += camWidth * 2;
		}
		else if(main.devLevelName == "3-2_heatseekers") {
			camLimitLeftX = -64 * myRes;
		}

		objectMoveCam = false;

		midMaxX = level.midMaxX;
		int levelHeight = level.tileLengthY * myRes * tileSize;
		// Vertical offset in screen pixels that centres the mid layer on the level's middle, plus
		// the gfx tweak.
		levelMidY = (levelHeight / 2) - (gfx.screenHeight / 2) + gfx.midLevelAddY * myRes;

		// The switch uses the one-based area number, so areaNr 1 is case 2.
		switch (main.gameData.areaNr + 1) {
		case 2:
			enemyReactionTime = 0.2f;
			break;
		case 3:
			enemyReactionTime = 0.5f;
			break;
		case 4:
			enemyReactionTime = 1f;
			break;
		default:
			enemyReactionTime = 0f;
			break;
		}

		coverSorting = -20000;

		bountyHurt.Clear ();

		// The mid layer is pulled up by a quarter of its maximum Y when positioned in GoCam.
		midMidY = (int)((float)level.midMaxY * 0.25f);

        if(flyingObjects==null) {
			flyingObjects = new FlyingObjects (main, this);
        }
        flyingObjects.StartLevel(main.gameData.areaNr + 1);

        // Cleared here and set elsewhere once levelObjects finishes. RestartGameAsync and
        // IsGameReady wait on it.
        levelInitiated = false;
		// The LevelObjects component is added to the main game object once and reused for later
		// levels. Both branches start the same loading coroutine.
		if (levelObjects == null) {
			levelObjects = main.go.AddComponent<LevelObjects> ();
			levelObjects.Init(main);
            StartCoroutine(levelObjects.AddLevelObjects(main.gameData.areaNr + 1));
        } else {
            StartCoroutine(levelObjects.AddLevelObjects(main.gameData.areaNr + 1));
        }

        // The intro only plays on a fresh start, not when restarting from a checkpoint.
        if (checkpointId == -1) new LevelIntro(main);

        killsNeeded = main.gameValues.levelKills[main.gameData.areaNr][main.gameData.levelNr];
        hud.UpdateHud();
        hud.ResetAwards();
        actionButton.StartLevel();
        shoot.InitLevel();
        surgeryVehicle.InitLevel();
        lastDeadPlayer = 0;
		hud.SetFade (100f);
	}

    /// <summary>
    /// Also seeds the medkit list with the current frame, so right after a clear one recent grant
    /// is counted and lowers the next medkit chance.
    /// </summary>
    public void ClearMapHistory() {
        killHistory.Clear();
        medpackHistory.Clear();
        medpackHistory.Add(levelTime);
    }

    /// <summary>
    /// Clears playersInitiated at once, then builds the avatar tiles one step per frame in
    /// InitPlayer.
    /// </summary>
    public void StartInitPlayer(Player inP) {
        playersInitiated = false;
        StartCoroutine(InitPlayer(inP));
    }

    /// <summary>
    /// Each frame calls InitTiles with the next step number until the avatar reports itself
    /// initiated, then recomputes the combined flag.
    /// </summary>
    IEnumerator InitPlayer(Player inP) {
        int i = 0;
        while (!inP.avatar.initiated) {
            inP.avatar.InitTiles(i);
            i++;
            yield return null;
        }
        UpdatePlayersInitiated();
    }

    /// <summary>
    /// Clears the flag first so every early return leaves it false. It is only true when player one
    /// (if present) and, in two-player games, playerB's avatar have finished building.
    /// </summary>
    void UpdatePlayersInitiated() {
        playersInitiated = false;
        if (playerOnA && !player.avatar.initiated) {
            return;
        }
        if (main.gameData.players == 2) {
            if (playerB == null) {
                return;
            }
            if (playerB.avatar == null) {
                return;
            }
            if (playerB.avatar.initiated == false) {
                return;
            }
        }
        playersInitiated = true;
    }

    public void PausePlayers() {
		if (playerOnA) {
			player.Pause ();
		}
		if (playerOnB) {
            playerB.Pause ();
		}
    }

    public void UnPausePlayers() {
        if (playerOnA) {
            player.UnPause();
		}
		if (playerOnB) {
            playerB.UnPause ();
		}
    }

	/// <summary>
	/// With fps30, the game logic runs twice per rendered frame. The second pass skips input
	/// reading and reuses the keys from the first pass.
	/// </summary>
	void Update () {
        UpdateGame(true);

        if (fps30) {
            UpdateGame(false);
        }
    }
      
	/// <summary>
	/// The state machine for one logic step. In play, the order is: input, player movement,
	/// bullets, camera, objects, effects, timers, HUD, then action button edges. Game over keeps
	/// the world simulating without input or camera. Pause reads input, moves the camera, runs the
	/// pause object and only some object types. Waitplay snaps the camera. Level-done keeps effects
	/// and HUD alive.
	/// </summary>
	void UpdateGame (bool inUpdateControls=true) {
        if (gameStatus == PLAY) {
            if (inUpdateControls) {
                GoTouch();
                gamepad.GetInput();
                GoKeys();
            }
            // Runs even on the second fps30 pass, so gamepad-driven controls are applied on each
            // step.
            gamepad.GoGameControls();
            GoHandleInput();

			if (playerOnA) {
                player.GoPlayer(goX, goJump, playerALimitX, goDuck, goDash);
			}

			if (playerOnB) {
                playerB.GoPlayer(goXB, goJumpB, playerBLimitX, goDuckB, goDashB);
			}

            bulletEffects.Update();

            GoBullets ();
			GoCam ();

			GoObjects ();
            flyingObjects.FrameEvent ();
            effects.FrameEvent ();
			if (flamesOn) {
				flames.FrameEvent (true);
			}
            snd.FrameEvent ();

			// All three timers advance only while timerActive is set.
			if (timerActive) {
				gameTime++;
				levelTime++;
                continueTime++;
			}
			
			hud.FrameEvent ();
			// The HUD is only refreshed when the whole-second value changes. Example: gameTime
			// 3599 gives 59 and 3600 gives 60, which triggers a single update.
			if (gameTime / 60 != showTime) {
				showTime = LimitInt (gameTime / 60, 0, 999);
				hud.ShowGameTime (showTime);
			}
            // Click is sent every step the action input is held, and ClickOff once on the first
            // step after release.
            if(goAction) {
                actionButton.Click();
                actionKeyOn = true;
            } else {
                if(actionKeyOn) {
                    actionButton.ClickOff();
                    actionKeyOn = false;
                }
            }
            if (goActionB) {
                actionButton.Click2();
                actionKeyOnB = true;
            } else {
                if (actionKeyOnB) {
                    actionButton.ClickOff2();
                    actionKeyOnB = false;
                }
            }
        } else if (gameStatus == "gameover") {
			// During game over the world keeps moving so deaths and explosions play out while the
			// fade runs.
			time++;
            GoBullets ();
            GoObjects();
            flyingObjects.FrameEvent ();
            effects.FrameEvent ();
            if (flamesOn) {
                flames.FrameEvent(true);
            }
            snd.FrameEvent ();
		} else if (gameStatus == "pause") {
            // Input is still gathered while paused. It also feeds the escape and pause handling in
            // GoKeys and the pause strip.
            if (inUpdateControls) {
                GoTouch();
                gamepad.GetInput();
                GoKeys();
            }
            gamepad.GoGameControls();
            GoHandleInput();

            if (runPlayersDuringPause) {
				if (playerOnA) {
					player.goShoot = false;
					player.goThrow = false;
					player.GoPlayer (0, 0, playerALimitX, 0, false);
				}
				if (playerOnB) {
					playerB.goShoot = false;
					playerB.goThrow = false;
					playerB.GoPlayer (0, 0, playerBLimitX, 0, false);
				}
			}

            GoBullets ();
			GoCam ();
            // With false, GoObjects only steps a few decorative object types, so enemies freeze
            // during pause.
            GoObjects (false);
            if (pauseObject != null) {
                pauseObject.FrameEvent();
            }
            flyingObjects.FrameEvent ();
            effects.FrameEvent ();
            snd.FrameEvent ();
			hud.FrameEvent ();

            if (flamesOn) {
                flames.FrameEvent(false);
            }


        } else if (gameStatus == "waitplay") {
			// Keeps the camera locked on the players, which may still be moving into place before
			// play starts.
			InstantCam ();
		} else if (gameStatus == "levelDone") {
            if (runPlayersDuringPause) {
                if (playerOnA) {
                    player.goShoot = false;
                    player.goThrow = false;
                    player.GoPlayer(0, 0, playerALimitX, 0, false);
                }
                if (playerOnB) {
                    playerB.goShoot = false;
                    playerB.goThrow = false;
                    playerB.GoPlayer(0, 0, playerBLimitX, 0, false);
                }
            }
            hud.FrameEvent();
            flyingObjects.FrameEvent();
            effects.FrameEvent();
        }

        if (showMessageOn) {
            showMessage.FrameEvent();
        }

    }

	/// <summary>
	/// Clears every held key and override value for both players, so no stale input resumes after a
	/// pause or lock.
	/// </summary>
	void ResetKeys() {
		leftKey = leftKeyB = rightKey = rightKeyB = jumpKey = jumpKeyB = duckKey = duckKeyB = coverKey = coverKeyB = shootKey = shootKeyB = actionKey = actionKeyB = throwKey = throwKeyB = goDash = goDashB = false;
		goXO = goXBO = goJumpO = goJumpBO = goDuckO = goDuckBO = shootHold = shootHoldB = 0;
	}

	/// <summary>
	/// Locking movement also clears keys and gamepad state unless inReset is false, which lets a
	/// scripted move start from the current input.
	/// </summary>
	public void SetMoveOK(bool inVal, bool inReset = true) {
		if (inVal == false && inReset) {
			ResetKeys ();
			gamepad.Reset ();
		}
		okMove = inVal;
	}

	public void ResetPlayersKeys() {
		ResetPlayerKeys (1);
		ResetPlayerKeys (2);
	}

	/// <summary>
	/// Player 1 clears the unsuffixed keys. Any other number clears player two's keys.
	/// </summary>
	public void ResetPlayerKeys (int inPlayer) {
		if (inPlayer == 1) {
			leftKey = rightKey = jumpKey = duckKey = coverKey = actionKey = throwKey = shootKey = dashKey = false;
		} else {
			leftKeyB = rightKeyB = jumpKeyB = duckKeyB = coverKeyB = actionKeyB = throwKeyB = shootKeyB = dashKeyB = false;
		}
	}

	/// <summary>
	/// Mirrors keyboard state through key-down and key-up events rather than polling held state. A
	/// key released while input is not read stays set until ResetKeys runs. Player two's keys are
	/// only read in two-player games.
	/// </summary>
	void GoKeys () {
		if (Input.GetKeyDown (gamepad.LeftKey_p0)) {
			leftKey = true;
		}
		if (Input.GetKeyUp (gamepad.LeftKey_p0)) {
			leftKey = false;
		}

		if (Input.GetKeyDown (gamepad.RightKey_p0)) {
			rightKey = true;
		}
		if (Input.GetKeyUp (gamepad.RightKey_p0)) {
			rightKey = false;
		}

		if (Input.GetKeyDown (gamepad.UpKey_p0)) {
			coverKey = true;
		}
		if (Input.GetKeyUp (gamepad.UpKey_p0)) {
			coverKey = false;
		}

		if (Input.GetKeyDown (gamepad.DownKey_p0)) {
			duckKey = true;
		}
		if (Input.GetKeyUp (gamepad.DownKey_p0)) {
			duckKey = false;
		}

		if (Input.GetKeyDown (gamepad.JumpKey_p0)) {
			jumpKey = true;
		}
		if (Input.GetKeyUp (gamepad.JumpKey_p0)) {
			jumpKey = false;
		}

		if (Input.GetKeyDown (gamepad.ShootKey_p0)) {
			shootKey = true;
		}
		if (Input.GetKeyUp (gamepad.ShootKey_p0)) {
			shootKey = false;
		}

		if (Input.GetKeyDown (gamepad.ActionKey_p0)) {
			actionKey = true;
		}
		if (Input.GetKeyUp (gamepad.ActionKey_p0)) {
			actionKey = false;
		}

		if (Input.GetKeyDown (gamepad.ThrowKey_p0)) {
			throwKey = true;
		}
		if (Input.GetKeyUp (gamepad.ThrowKey_p0)) {
			throwKey = false;
		}

        if (Input.GetKeyDown(gamepad.DashKey_p0)) {
            dashKey = true;
        }
        if (Input.GetKeyUp(gamepad.DashKey_p0)) {
            dashKey = false;
        }

        if (Input.GetKeyDown (KeyCode.Escape)) {
			// Calls the bool overload of PauseGame, which opens the pause menu.
			PauseGame (false);
		}

		if (main.gameData.players == 2) {
			if (Input.GetKeyDown (gamepad.LeftKey_p1)) {
				leftKeyB = true;
			}
			if (Input.GetKeyUp (gamepad.LeftKey_p1)) {
				leftKeyB = false;
			}

			if (Input.GetKeyDown (gamepad.RightKey_p1)) {
				rightKeyB = true;
			}
			if (Input.GetKeyUp (gamepad.RightKey_p1)) {
				rightKeyB = false;
			}

			if (Input.GetKeyDown (gamepad.JumpKey_p1)) {
				jumpKeyB = true;
			}
			if (Input.GetKeyUp (gamepad.JumpKey_p1)) {
				jumpKeyB = false;
			}

			if (Input.GetKeyDown (gamepad.UpKey_p1)) {
				coverKeyB = true;
			}
			if (Input.GetKeyUp (gamepad.UpKey_p1)) {
				coverKeyB = false;
			}

			if (Input.GetKeyDown (gamepad.DownKey_p1)) {
				duckKeyB = true;
			}
			if (Input.GetKeyUp (gamepad.DownKey_p1)) {
				duckKeyB = false;
			}

			if (Input.GetKeyDown (gamepad.ShootKey_p1)) {
				shootKeyB = true;
			}
			if (Input.GetKeyUp (gamepad.ShootKey_p1)) {
				shootKeyB = false;
			}

			if (Input.GetKeyDown (gamepad.ThrowKey_p1)) {
				throwKeyB = true;
			}
			if (Input.GetKeyUp (gamepad.ThrowKey_p1)) {
				throwKeyB = false;
			}

			if (Input.GetKeyDown (gamepad.ActionKey_p1)) {
				actionKeyB = true;
			}
			if (Input.GetKeyUp (gamepad.ActionKey_p1)) {
				actionKeyB = false;
			}

            if (Input.GetKeyDown(gamepad.DashKey_p1)) {
                dashKeyB = true;
            }
            if (Input.GetKeyUp(gamepad.DashKey_p1)) {
                dashKeyB = false;
            }

        }
	}

    /// <summary>
    /// Turns held keys into this step's movement and shooting requests. It also fires through
    /// player.Shoot or the release, and updates the button visuals.
    /// </summary>
    void GoHandleInput () {
		goX = 0;
		goJump = 0;
		goDuck = 0;
		goAction = actionKey;
		goThrow = throwKey;
        goDash = dashKey;

		goXB = 0;
		goJumpB = 0;
		goDuckB = 0;
        goDashB = dashKeyB;
		goActionB = actionKeyB;
		goThrowB = throwKeyB;

		// Shoot and throw flags are cleared at the start of each step. Shoot, Throw or GoShoot set
		// them again this step.
		if (playerOnA) {
			player.goShoot = false;
			player.goThrow = false;
		}
		if (playerOnB) {
			playerB.goShoot = false;
			playerB.goThrow = false;
		}

		// Scripted movement replaces the keys. Returning here also skips the shooting logic, so no
		// shot starts while movement is locked.
		if (okMove == false) {
			goX = goXO;
			goJump = goJumpO;
			goDuck = goDuckO;
            goAction = false;
            goThrow = false;
            goDash = false;
            goXB = goXBO;
			goJumpB = goJumpBO;
			goDuckB = goDuckBO;
            goActionB = false;
            goThrowB = false;
            goDashB = false;
            return;
        }

		// Right wins when both steer keys are held.
		if (rightKey == true) {
			goX = 1;
			if (lastKeyTime == 0) {
				lastKey = 1;
				lastKeyTime = 4;
			}
		} else if (leftKey == true) {
			goX = -1;
			if (lastKeyTime == 0) {
				lastKey = -1;
				lastKeyTime = 4;
			}
		}
		if (jumpKey == true) {
			goJump = 1;
		}

		if (duckKey == true) {
			goDuck = 1;
		} else if (coverKey == true) {
			goDuck = -1;
		}

		// The hold countdown drops once per step, whether or not the shoot key is down.
		if (shootHold > 0) {
			shootHold--;
		}

		bool tShootOk = true;
		// A successful throw releases the shoot key and stops auto fire, so throwing and shooting
		// never happen in the same step.
		if (throwKey == true) {
			if (player.Throw ()) {
				player.ReleaseShootKey ();
                player.StopAutoFire();
				tShootOk = false;
			}
		} else {
			player.throwManualShot = true;
		}
		if (tShootOk && (shootKey == true || shootHold > 0)) {
			player.Shoot (goDuck);
		} else {
            player.ReleaseShootKey();
		}

		// Example: tapping right for one frame sets the latch to 4. That frame and the next three
		// each reduce it and force goX to 1, so a one-frame tap moves for four steps. A left press
		// during those steps is overridden.
		if (lastKeyTime > 0) {
			lastKeyTime--;
			goX = lastKey;
		}


		if (rightKey != rightBtn) {
			rightBtn = rightKey;
			gfx.SetButton ("right", rightBtn);
		}
		if (leftKey != leftBtn) {
			leftBtn = leftKey;
			gfx.SetButton ("left", leftBtn);
		}
		if (jumpKey != jumpBtn) {
			jumpBtn = jumpKey;
			gfx.SetButton ("jump", jumpBtn);
		}
		if (shootKey != shootBtn) {
			shootBtn = shootKey;
			gfx.SetButton ("shoot", shootBtn);
		}
		// The action button's look only changes while actionButton shows something. Otherwise
		// actionBtn keeps its old value and the change is picked up later.
		if (actionKey != actionBtn) {
            if(actionButton.buttonOn || actionButton.interactOn) {
                actionBtn = actionKey;
                gfx.SetButton("action", actionBtn);
            }
        }
		if (throwKey != throwBtn) {
			throwBtn = throwKey;
			gfx.SetButton ("throw", throwBtn);
		}
		if (dashKey != dashBtn) {
			dashBtn = dashKey;
		}


        // Same logic for player two, without button visuals.
        if (playerOnB) {
            if (rightKeyB == true) {
                goXB = 1;
                if (lastKeyTimeB == 0) {
                    lastKeyB = 1;
                    lastKeyTimeB = 4;
                }
            } else if (leftKeyB == true) {
                goXB = -1;
                if (lastKeyTimeB == 0) {
                    lastKeyB = -1;
                    lastKeyTimeB = 4;
                }
            }
            if (jumpKeyB == true) {
                goJumpB = 1;
            }

            if (duckKeyB == true) {
                goDuckB = 1;
            } else if (coverKeyB == true) {
                goDuckB = -1;
            }

            if (shootHoldB > 0) {
                shootHoldB--;
            }

            bool tShootOkB = true;
            if (throwKeyB == true) {
                if (playerB.Throw()) {
                    playerB.ReleaseShootKey();
                    playerB.StopAutoFire();
                    tShootOkB = false;
                }
            } else {
                playerB.throwManualShot = true;
            }
            if (tShootOkB && (shootKeyB == true || shootHoldB > 0)) {
                playerB.Shoot(goDuckB);
            } else {
                playerB.ReleaseShootKey();
            }

            if (lastKeyTimeB > 0) {
                lastKeyTimeB--;
                goXB = lastKeyB;
            }
        }
	}

	/// <summary>
	/// Sends each touch to the handler for its phase. Stationary touches need no handling, because
	/// the controls already hold their state.
	/// </summary>
	void GoTouch () {
		int tCount = Input.touchCount;
		if (tCount > 0) {
			for (int i = 0; i < tCount; i++) {
				Touch tTouch = Input.GetTouch(i);
				switch (tTouch.phase) {
				case TouchPhase.Began:
					TouchBegin (tTouch);
					break;
				case TouchPhase.Moved:
					TouchMove (tTouch);
					break;
				case TouchPhase.Ended:
					TouchEnd (tTouch);
					break;
				case TouchPhase.Canceled:
					TouchEnd (tTouch);
					break;
				}
			}
        }
	}

	/// <summary>
	/// Claims controls for a new finger. Cover is claimed on its own, then the first matching area
	/// wins in this order: duck, steer right, steer left, action, throw (only when throwOn), jump,
	/// shoot. The action area becomes a shoot area when the action button shows nothing.
	/// </summary>
	void TouchBegin (Touch touch) {
		touchPos = touch.position;
		if (coverRect.Contains (touchPos)) {
			coverId = touch.fingerId;
            coverKey = true;
		}
		// A duck touch also steers if it lands far enough from the steer boundary (see
		// CheckDuckSteer).
		if (duckRect.Contains (touchPos)) {
			duckId = touch.fingerId;
            duckKey = true;
			CheckDuckSteer (touchPos.x, duckId);
			return;
		} else {
			if (steerRightRect.Contains (touchPos)) {
				SetSteerKey (2, touch.fingerId);
				return;
			} else {
				if (steerLeftRect.Contains (touchPos)) {
					SetSteerKey (1, touch.fingerId);
					return;
				} else {
					if (actionRect.Contains (touchPos)) {
                        if(actionButton.buttonOn || actionButton.generalOn) {
                            actionId = touch.fingerId;
                            actionKey = true;
                        } else {
                            shootId = touch.fingerId;
                            shootKey = true;
                        }
                        return;
                    } else {
                        if (throwRect.Contains(touchPos) && throwOn == true) {
                            throwId = touch.fingerId;
                            throwKey = true;
                            return;
                        } else {
                            if (jumpRect.Contains(touchPos)) {
                                jumpId = touch.fingerId;
                                jumpKey = true;
                                return;
                            } else {
                                if (shootRect.Contains(touchPos)) {
                                    shootId = touch.fingerId;
                                    shootKey = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Reached only when no earlier area returned. A touch in the top 40 * buttonRes pixels
        // during play opens the pause menu and plays the menu sound.
        if (touch.position.y > gfx.screenHeight - (40f * buttonRes) && gameStatus == PLAY) {
            if (PauseGame(false)) {
                snd.PlayMenuSound(main.mainMenu.startSound, 1);
            }
        }
    }

	/// <summary>
	/// The duck strip starts at y 0, so any touch no higher than its height counts as ducking.
	/// </summary>
	bool CheckTouchDuck (float inX, float inY) {
		if (inY <= duckRect.height) {
			duckKey = true;
		} else {
			duckKey = false;
		}
		return duckKey;
	}

	/// <summary>
	/// Lets a finger slide between controls. Cover follows the finger in and out of its area. A
	/// duck finger keeps steering while low and gives up ducking when it rises into a steer area.
	/// Sliding onto jump or shoot moves that finger's other button presses over to the new button.
	/// </summary>
	void TouchMove (Touch touch) {
		touchPos = touch.position;
		if (touch.fingerId == coverId) {
			if (!coverRect.Contains (touchPos)) {
				coverKey = false;
				coverId = -1;
            }
        } else if (coverRect.Contains(touchPos)) {
            coverKey = true;
            coverId = touch.fingerId;
        }
        // While the duck finger stays low, CheckDuckSteer picks a direction. In the dead zone,
        // steering is cleared.
        if (touch.fingerId == duckId) {
			if (CheckTouchDuck (touchPos.x, touchPos.y)) {
				if (!CheckDuckSteer (touchPos.x, duckId)) {
					rightKey = false;
					leftKey = false;
					steerId = -1;
                }
                return;
            } else {
				// Rising into a steer area releases duck ownership, so the finger falls through to
				// the steering code below. Anywhere else the handler stops.
				if (steerLeftRect.Contains (touchPos)) {
					duckId = -1;
				} else {
					if (steerRightRect.Contains (touchPos)) {
						duckId = -1;
                    } else {
                        return;
                    }
                }
            }
        } else if (duckRect.Contains(touchPos)) {
            duckId = touch.fingerId;
            duckKey = true;
            if (!CheckDuckSteer (touchPos.x, duckId)) {
				rightKey = false;
				leftKey = false;
				steerId = -1;
            }
            return;
        }
        if (steerRightRect.Contains (touchPos)) {
			SetSteerKey (2, touch.fingerId);
		} else {
			if (steerLeftRect.Contains (touchPos)) {
				SetSteerKey (1, touch.fingerId);
            }
        }
        // A finger that owns throw does not start a jump by sliding onto the jump area.
        if (jumpRect.Contains(touchPos) && jumpId != touch.fingerId) {
            if (touch.fingerId == shootId) {
                shootId = -1;
                shootKey = false;
            }
            if (touch.fingerId == actionId) {
                actionId = -1;
                actionKey = false;
            }
            if (touch.fingerId == throwId) {
                return;
            }else {
                jumpKey = true;
                jumpId = touch.fingerId;
            }
        } else if (shootRect.Contains(touchPos)) {
            if (touch.fingerId == jumpId) {
                jumpId = -1;
                jumpKey = false;
            }
            if (touch.fingerId == actionId) {
                actionId = -1;
                actionKey = false;
            }
            if (touch.fingerId == throwId) {
                throwId = -1;
                throwKey = false;
            }
            shootId = touch.fingerId;
            shootKey = true;
        } else if (throwOn && throwRect.Contains(touchPos)) {
            if (touch.fingerId == jumpId) {
                jumpId = -1;
                jumpKey = false;
            }
            if (touch.fingerId == shootId) {
                shootId = -1;
                shootKey = false;
            }
            if (touch.fingerId == actionId) {
                actionId = -1;
                actionKey = false;
            }
        }
	}

	/// <summary>
	/// Releases whatever this finger owned. Lifting the cover finger also clears steering, duck and
	/// the direction latch, because cover spans the steer areas.
	/// </summary>
	void TouchEnd (Touch touch) {
		int tId = touch.fingerId;
		if (tId == coverId) {
			coverId = -1;
			coverKey = false;
			steerId = -1;
			SetSteerKey (0, -1);
            duckKey = false;
            lastKeyTime = 0;
		}
		if (tId == jumpId) {
			jumpId = -1;
			jumpKey = false;
		}
		if (tId == shootId) {
			shootId = -1;
			shootKey = false;
		}
		if (tId == steerId) {
            steerId = -1;
			SetSteerKey (0, -1);
			duckKey = false;
        }
        if (tId == actionId) {
            actionId = -1;
            actionKey = false;
        }
        if(tId == throwId) {
            throwId = -1;
            throwKey = false;
        }
        if(tId == duckId) {
            duckId = -1;
            duckKey = false;
        }
	}

	/// <summary>
	/// Steers using a dead zone of 20 * buttonRes on each side of the boundary between the steer
	/// areas. Example: buttonRes 1 and buttonMargin 20 put the boundary at 98. x 130 steers right,
	/// x 70 steers left, and x 100 returns false.
	/// </summary>
	bool CheckDuckSteer (float inX, int inId) {
		if (inX > steerRightRect.x + 20 * buttonRes) {
			SetSteerKey (2, inId);
			return true;
		} else {
			if (inX < steerRightRect.x - 20 * buttonRes) {
				SetSteerKey (1, inId);
				return true;
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// 1 steers left, 2 steers right, and any other value clears both. The finger id is recorded as
	/// the steer owner.
	/// </summary>
	void SetSteerKey (int inVer, int inId) {
		rightKey = false;
		leftKey = false;
		steerId = inId;
		if (inVer == 1) {
			leftKey = true;
		} else {
			if (inVer == 2) {
				rightKey = true;
			}
		}
	}

    /// <summary>
    /// Making the ramp complete lets the hidden-area clamp apply at full strength on the next
    /// camera step.
    /// </summary>
    public void InstantCamWalls() {
        toHiddenXTime = 60;
    }

	/// <summary>
	/// Computes where the camera would aim without moving it: the player target, optionally pulled
	/// toward a watch point (inX, inY) by inPart, then hard-clamped by hidden areas without easing.
	/// The result is pixel X and level-unit Y, with Y clamped between camTopLimit and camLimitY.
	/// </summary>
	public Vector2 GetCamValues (int inUsePlayerDir=1, float inX = 0, float inY = 0, bool skipY = false, float inPart = 1.0f, float inPartY = -1.0f) {
        GoCamGuide();

        float toCamX = 0;
		float toCamY = 0;

		// -1 means the vertical pull uses the same part as the horizontal one.
		if (inPartY == -1.0f)
			inPartY = inPart;

		if (playerOnA && playerOnB) {
			// Two players: the facing lead is included in one centre and left out of the other.
			// The mix moves toward the no-lead centre as the players separate. Example: 480-pixel
			// screen, players 240 pixels apart: distFactor 0.5, so half the lead is dropped.
			float tPlayerCenterX = LimitVal (((player.locX - playerCenterX) * myRes + camExtraX + camPoiX + player.CameraDir() * inUsePlayerDir + (playerB.locX - playerCenterX) * myRes + playerB.CameraDir() * inUsePlayerDir) / 2, camLimitLeftX, camLimitX * myRes);
            float tRawPlayerCenterX = LimitVal(((player.locX - playerCenterX) * myRes + camExtraX + camPoiX + (playerB.locX - playerCenterX) * myRes) / 2, camLimitLeftX, camLimitX * myRes);
            float distFactor = Mathf.Abs (player.locX - playerB.locX) * myRes / gfx.screenWidth;
			float tCamAdd = tRawPlayerCenterX - tPlayerCenterX;
			toCamX = tPlayerCenterX + tCamAdd * distFactor;
			float tPlayerCamY = player.GetCamY (camLimitY + playerCenterY);
			float tPlayerBCamY = playerB.GetCamY (camLimitY + playerCenterY);
			// Average of the two targets plus a quarter of their gap, which biases toward the
			// lower player. Example: 100 and 140 give 120 + 10 = 130, minus playerCenterY.
			toCamY = (tPlayerCamY + tPlayerBCamY) / 2 + Mathf.Abs (tPlayerCamY - tPlayerBCamY) / 4 - playerCenterY;
		} else if (playerOnA) {
			toCamX = LimitVal(player.GetToCamX (playerCenterX,inUsePlayerDir) + camExtraX + camPoiX, camLimitLeftX, camLimitX * myRes);
			toCamY = player.GetCamY (camLimitY + playerCenterY) - playerCenterY;
		} else if (playerOnB) {
			toCamX = LimitVal(playerB.GetToCamX (playerCenterX,inUsePlayerDir) + camExtraX + camPoiX, camLimitLeftX, camLimitX * myRes);
			toCamY = playerB.GetCamY (camLimitY + playerCenterY) - playerCenterY;
		}

		if (inX != 0) {
			float tWatchCamX = LimitVal((inX - playerCenterX) * myRes, camLimitLeftX, camLimitX * myRes);
			float tWatchCamY = inY - playerCenterY;
			// skipY discards the player's vertical target and uses half of the watch point's Y
			// instead.
			if (skipY) {
				toCamX += ((toCamX + tWatchCamX) / 2 - toCamX) * inPart;
				toCamY = tWatchCamY / 2;
			} else {
				toCamX += ((toCamX + tWatchCamX) / 2 - toCamX) * inPart;
				toCamY += ((toCamY + tWatchCamY) / 2 - toCamY) * inPartY;
			}
		}
        // A player on the left half of a hidden area keeps the screen's right edge at the area's
        // left side. A player on the right half keeps the screen's left edge at the area's right
        // side.
        if (hiddenAreasXLength > 0) {
            foreach(Rect r in hiddenAreasX) {
				Player inFocusPlayer = GetClosestPlayer(r.center.x, r.center.y);
                if(inFocusPlayer.locY >= r.y && inFocusPlayer.locY <= r.yMax) {
                    if(inFocusPlayer.locX < r.x + r.width/2) {
                        if(toCamX + gfx.screenWidth > r.x * myRes) {
                            toCamX = r.x * myRes - gfx.screenWidth;
                        }
                    } else {
                        if (toCamX < r.xMax * myRes) {
                            toCamX = r.xMax * myRes;
                        }
                    }
                }
			}
        }
		return new Vector2 (toCamX, LimitVal (toCamY + camPoiY, camTopLimit, camLimitY));
	}

	/// <summary>
	/// Snaps camX and camY straight to the target. Hidden areas apply using the current ramp in
	/// toHiddenXTime.
	/// </summary>
	public void InstantCam () {
        if (camPoiOn) {
            camPoi.Instant();
        }

        if (playerOnA && playerOnB) {
			float tPlayerCenterX = LimitVal(((player.locX - playerCenterX) * myRes + player.CameraDir() + camExtraX + camPoiX + (playerB.locX - playerCenterX) * myRes + playerB.CameraDir()) / 2, camLimitLeftX, camLimitX * myRes);
            float tRawPlayerCenterX = LimitVal(((player.locX - playerCenterX) * myRes + camExtraX + camPoiX + (playerB.locX - playerCenterX) * myRes) / 2, camLimitLeftX, camLimitX * myRes);
            float distFactor = Mathf.Abs (player.locX - playerB.locX) * myRes / gfx.screenWidth;
			float tCamAdd = tRawPlayerCenterX - tPlayerCenterX;
			toCamX = tPlayerCenterX + tCamAdd * distFactor;
			float tPlayerCamY = player.GetCamY (camLimitY + playerCenterY);
			float tPlayerBCamY = playerB.GetCamY (camLimitY + playerCenterY);
			camY = (tPlayerCamY + tPlayerBCamY) / 2 + Mathf.Abs (tPlayerCamY - tPlayerBCamY) / 4 - playerCenterY + camPoiY;
		} else if (playerOnA) {
			toCamX = LimitVal(player.GetToCamX (playerCenterX, 1) + camExtraX, camLimitLeftX, camLimitX * myRes);
			camY = player.GetCamY (camLimitY + playerCenterY) - playerCenterY + camPoiY;
		} else if (playerOnB) {
			toCamX = LimitVal(playerB.GetToCamX (playerCenterX, 1) + camExtraX, camLimitLeftX, camLimitX * myRes);
			camY = playerB.GetCamY (camLimitY + playerCenterY) - playerCenterY + camPoiY;
		}
        if (hiddenAreasXLength > 0) {
            DoHiddenAreasX();
        }
        if (hiddenAreasYLength > 0) {
            DoHiddenAreasY();
        }

        camX = toCamX;
	}

	/// <summary>
	/// For each hidden area whose vertical span holds the closest player, the camera is pushed out
	/// of the area, eased in over 60 frames by toHiddenXTime. hiddenX records the applied shift,
	/// and its sign says which side pushed. Example: at ramp 30, EaseInOut returns 0.5, so half the
	/// push applies. At ramp 15 it returns 0.125.
	/// </summary>
	void DoHiddenAreasX() {
        float fromTemp = toCamX;
        foreach (Rect r in hiddenAreasX) {
			Player inFocusPlayer = GetClosestPlayer(r.center.x, r.center.y);
			if (inFocusPlayer.locY >= r.y && inFocusPlayer.locY <= r.yMax) {
                // The ramp advances once per call per matching area.
                if(toHiddenXTime < 60) {
                    toHiddenXTime++;
                }
				if (inFocusPlayer.locX < r.x + r.width / 2) {
					if (toCamX + gfx.screenWidth >= r.x * myRes) {
						toCamX = r.x * myRes - gfx.screenWidth;

                        if (toHiddenXTime <= 60) {
                            float tCamTime = EaseInOut((int)toHiddenXTime, 0, 1f, 60);
                            toCamX = fromTemp + (toCamX - fromTemp) * tCamTime;
                        }
                        hiddenX = toCamX - fromTemp;
                        // Zero is replaced with -1 so RemoveHiddenAreaX still sees that the left
                        // side was active.
                        if (hiddenX == 0) {
                            hiddenX = -1;
                        }
                    }
				} else {
					if (toCamX <= r.xMax * myRes) {
						toCamX = r.xMax * myRes;

                        if (toHiddenXTime <= 60) {
                            float tCamTime = EaseInOut((int)toHiddenXTime, 0, 1f, 60);
                            toCamX = fromTemp + (toCamX - fromTemp) * tCamTime;
                        }

                        hiddenX = toCamX - fromTemp;
                        if (hiddenX == 0) {
                            hiddenX = 1;
                        }
                    }else if(toHiddenXTime < 60) {
                        toHiddenXTime = 60;
                    }
				}
			}
		}
    }

	/// <summary>
	/// Vertical version: camera height in level units is screenHeight / myRes. A player above the
	/// area's centre keeps the screen bottom above the area, and one below keeps the screen top
	/// below it. No easing is applied.
	/// </summary>
	void DoHiddenAreasY() {
        foreach (Rect r in hiddenAreasY) {
            Player inFocusPlayer = GetClosestPlayer(r.center.x, r.center.y);
            if (inFocusPlayer.locY < r.center.y) {
                if(camY+gfx.screenHeight/myRes > r.y) {
                    camY = r.y - gfx.screenHeight/myRes;
                }
            } else {
                if(camY < r.yMax) {
                    camY = r.yMax;
                }
            }
        }
	}

	/// <summary>
	/// Per-frame camera step. The target comes from the players, guide and point of interest. Y
	/// speed is an eighth of the gap. Hidden-area pushes and the post-removal ease-out apply, then
	/// X moves an eighth of its gap, both axes add shake, Y slows near its limits, and finally the
	/// three drawing layers are moved.
	/// </summary>
	void GoCam () {
        GoCamGuide();
        GoReverb();

        float tempCamY = 0;
		if (playerOnA && playerOnB) {
			float tPlayerCenterX = LimitVal(((player.locX - playerCenterX) * myRes + player.CameraDir()
                + camExtraX + camPoiX
                + (playerB.locX - playerCenterX) * myRes + playerB.CameraDir()) / 2, camLimitLeftX, camLimitX * myRes);
            float tRawPlayerCenterX = LimitVal(((player.locX - playerCenterX) * myRes + camExtraX + camPoiX + (playerB.locX - playerCenterX) * myRes) / 2, camLimitLeftX, camLimitX * myRes);
            float distX = Mathf.Abs (player.locX - playerB.locX) * myRes;
			float distFactor = distX / gfx.screenWidth;
			float tCamAdd = tRawPlayerCenterX - tPlayerCenterX;
			toCamX = tPlayerCenterX + tCamAdd * distFactor;
			playerALimitX = 0;
			playerBLimitX = 0;
			// Players further apart than a screen get opposite limits, which GoPlayer receives as
			// its limit argument.
			if (distX > gfx.screenWidth) {
				if (player.locX > playerB.locX) {
					playerALimitX = 1;
					playerBLimitX = -1;
				} else {
					playerBLimitX = 1;
					playerALimitX = -1;
				}
			}
			float tPlayerCamY = player.GetCamY (camLimitY + playerCenterY);
			float tPlayerBCamY = playerB.GetCamY (camLimitY + playerCenterY);
			tempCamY = (tPlayerCamY + tPlayerBCamY) / 2 + Mathf.Abs (tPlayerCamY - tPlayerBCamY) / 4 - playerCenterY + camPoiY;
		} else if (playerOnA) {
			toCamX = LimitVal(player.GetToCamX (playerCenterX,1) + camExtraX + camPoiX, camLimitLeftX, camLimitX * myRes);
            tempCamY = player.GetCamY(camLimitY + playerCenterY) - playerCenterY + camPoiY;
        } else if (playerOnB) {
			toCamX = LimitVal(playerB.GetToCamX (playerCenterX,1) + camExtraX + camPoiX, camLimitLeftX, camLimitX * myRes);
			tempCamY = playerB.GetCamY (camLimitY + playerCenterY) - playerCenterY + camPoiY;
		}

        // The target is clamped to the camera's lowest position plus the player offset.
        if (tempCamY > camLimitY + playerCenterY) {
            tempCamY = camLimitY + playerCenterY;
        }
        // Example: camY 200 and target 120 give camSpeedY 10, so camY becomes 190 this frame and
        // closes an eighth of the gap each frame.
        camSpeedY = (camY - tempCamY)/8;

        if (hiddenAreasXLength > 0) {
            DoHiddenAreasX();
        }

        // After a hidden area is removed, this adds a 90-frame ease from the last push back to
        // zero, so the camera glides rather than jumps.
        if (doEaseFromHiddenX) {
            toCamX += easeFromHiddenX.FrameEvent();
            if (easeFromHiddenX.IsDone()) {
                doEaseFromHiddenX = false;
            }
        }

        if (hiddenAreasYLength > 0) {
            DoHiddenAreasY();
        }

        // Closes an eighth of the X gap each step and snaps when within 0.2 pixels.
        float useCamX = SmoothTo (camX, toCamX, 8f);
		float camDiff = useCamX - camX;

		// Only changes of at least one level unit (myRes pixels) are recorded, so sub-unit jitter
		// does not update lastSmoothCamX.
		if (Mathf.Abs (camDiff - lastSmoothCamX) >= 1 * myRes) {
			lastSmoothCamX = camDiff;
		}
		bool tDoCam = true;
		// While an object drives the camera, camX and camY are left to it, but the layers are
		// still moved below.
		if (!objectMoveCam) {
			camX = LimitVal (camX + camDiff + camBoingX.FrameEvent (), camLimitLeftX, camLimitX * myRes);

			// With a top limit of zero or more, a step that would pass above zero is replaced by
			// easing Y toward zero. The Y shake still advances but is not added.
			if (camTopLimit > -1 && camY - camSpeedY * 2 < 0) {
				camSpeedY = 0;
				camY = SmoothTo (camY, 0,10f);
				tDoCam = false;
			}
			if (tDoCam) {
				float tempVal = camY - camSpeedY;

				// Within 32 units of the top, upward steps are divided by a factor that grows
				// toward the limit. Example: camTopLimit 0, camY 20, step target 12: factor 1 +
				// 20/10 = 3, so camY becomes 20 - 8/3 ≈ 17.3.
				if (tempVal < camTopLimit + 32) {
					if (tempVal < camTopLimit) {
						tempVal = camTopLimit;
					}
					if (tempVal < camY) {
						float tPrec = 1 + (((camTopLimit + 32) - tempVal) / 10);
						tempVal = camY + (tempVal - camY) / tPrec;
					}
				} else if (tempVal > camLimitY - 16) {
					if (tempVal > camLimitY) {
						tempVal = camLimitY;
					}
					if (tempVal > camY) {
						float tPrec = 1 + (tempVal - (camLimitY - 16)) / 5;
						tempVal = camY + (tempVal - camY) / tPrec;
					}
				}
                camY = tempVal + camBoingY.FrameEvent();
            } else {
                camBoingY.FrameEvent();
            }
		}

		// The level layer moves by the negated pixel X and the pixel Y.
		gfx.MoveLevel (-camX, (camY * myRes));
		// The mid layer scrolls at 1 / midMovePartX and wraps with C#'s %, which keeps the
		// dividend's sign. Example: -1300 % -1000 gives -300.
		gfx.MoveMid (-camX / midMovePartX % -midMaxX, (levelMidY + -camY * myRes) / midMovePartY - midMidY);
		gfx.MoveBg (-camX / bgMovePartX, (camY * myRes) / bgMovePartY);
	}

    /// <summary>
    /// Duplicates are ignored so the counter matches the list.
    /// </summary>
    public void AddHiddenAreaX(Rect inRect) {
        if (hiddenAreasX.Contains(inRect)) return;
        hiddenAreasX.Add(inRect);
        hiddenAreasXLength++;
    }

    /// <summary>
    /// Recomputes the push without this area. If nothing pushes now, or no area is left, a 90-frame
    /// ease from the old push to zero is started. inAlt limits this to any side (0), only a
    /// previous push to the right (2), or only one to the left (3). The counter is floored at zero.
    /// </summary>
    public void RemoveHiddenAreaX(Rect inRect, int inAlt = 0) {
        hiddenAreasX.Remove(inRect);
        hiddenAreasXLength--;
        if (hiddenAreasXLength < 0) {
            hiddenAreasXLength = 0;
        }
        float prev = hiddenX;
        hiddenX = 0;
        DoHiddenAreasX();
        if (hiddenX == 0 || hiddenAreasXLength == 0) {
            if ((prev != 0 && inAlt == 0) || (prev > 0 && inAlt == 2) || (prev < 0 && inAlt==3)) {
                doEaseFromHiddenX = true;
                easeFromHiddenX.Start(prev, 0f, 90, false);
                hiddenX = 0;
                if (hiddenAreasXLength == 0) {
                    toHiddenXTime = 0;
                }
            }
        }
    }

    public void AddHiddenAreaY(Rect inRect) {
        if (hiddenAreasY.Contains(inRect)) return;
        hiddenAreasY.Add(inRect);
        hiddenAreasYLength++;
    }

    public void RemoveHiddenAreaY(Rect inRect) {
        hiddenAreasY.Remove(inRect);
        hiddenAreasYLength--;
        if (hiddenAreasYLength < 0) {
            hiddenAreasYLength = 0;
        }
    }

    /// <summary>
    /// Screen test in level units with an 80-unit margin left and right, 20 above and 80 below,
    /// plus the caller's margins. Example: camX 640, myRes 2: the view starts at 320, so x below
    /// 240 is out.
    /// </summary>
    public bool IsObjectInScreenRange(float inX, float inY, int inMarginX=0, int inMarginY=0) {
        if (inX < (camX / myRes) - (80 + inMarginX)) return false;
        if (inX > (camX / myRes) + camWidth + (80 + inMarginX)) return false;
        if (inY < camY - (20 + inMarginY)) return false;
        if (inY > camY + camHeight + (80 + inMarginY)) return false;
        return true;
    }

    /// <summary>
    /// Same as IsObjectInScreenRange, but with 100 units below the screen instead of 80.
    /// </summary>
    public bool IsActiveObjectInScreenRange(float inX, float inY, int inMarginX = 0, int inMarginY = 0) {
        if (inX < (camX / myRes) - (80 + inMarginX)) return false;
        if (inX > (camX / myRes) + camWidth + (80 + inMarginX)) return false;
        if (inY < camY - (20 + inMarginY)) return false;
        if (inY > camY + camHeight + (100 + inMarginY)) return false;
        return true;
    }

    /// <summary>
    /// Tighter test: only half the object's width outside the sides, nothing above the camera, and
    /// the object's height below.
    /// </summary>
    public bool IsObjectInVisibleScreenRange(float inX, float inY, int inWidth, int inHeight) {
        if (inX < (camX / myRes) - (inWidth/2)) return false;
        if (inX > (camX / myRes) + camWidth + (inWidth/2)) return false;
        if (inY < camY) return false;
        if (inY > camY + camHeight + inHeight) return false;
        return true;
    }

    public void AddHidePosition(int[] inArray) {
        hidePositionArray.Add(inArray);
        hidePositionLength++;
    }

    public void RemoveHidePosition(int[] inArray) {
        int tIndex = hidePositionArray.IndexOf(inArray);
        if (tIndex > -1) {
            hidePositionArray.RemoveAt(tIndex);
            hidePositionLength--;
        }
    }

    /// <summary>
    /// Returns the first hide position on exactly row inY within 18 units of inX (16 for kind 3).
    /// inLimitDir -1 skips kind 1 and 1 skips kind 2. Returns null when none match. Example: entry
    /// {100, 200, 1} with a query at (110, 200, -1) is close enough, but kind 1 is excluded.
    /// </summary>
    public int[] CheckHidePosition(int inX, int inY, int inLimitDir = 0) {
        int[] tArray;
        int tLimit;
        for (int i = 0; i < hidePositionLength; i++) {
            tArray = hidePositionArray[i];
            tLimit = 18;
            if (tArray[2] == 3) {
                tLimit = 16;
            }
            if (tArray[1] == inY && Mathf.Abs(inX - tArray[0]) < tLimit) {
                if (inLimitDir != -1 || tArray[2] != 1) {
                    if (inLimitDir != 1 || tArray[2] != 2) {
                        return tArray;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Zero unless both players are present.
    /// </summary>
    public float GetPlayersDistX() {
        if (!playerOnB) return 0;
        if (!playerOnA) return 0;
        return Mathf.Abs (player.locX - playerB.locX);
	}

	public float GetPlayersDistY() {
        if (!playerOnB) return 0;
        if (!playerOnA) return 0;
        // Measures the players' vertical camera targets, not their raw positions.
        return Mathf.Abs (player.GetCamY (camLimitY + playerCenterY) - playerB.GetCamY (camLimitY + playerCenterY));
	}

	/// <summary>
	/// Expects at least one player. With one present it returns that player's position, otherwise
	/// the midpoint.
	/// </summary>
	public float GetPlayerCenterX() {
		if (!playerOnB) return player.locX;
        if (!playerOnA) return playerB.locX;
        return ((player.locX + playerB.locX) / 2);
	}

    public float GetPlayerCenterY() {
        if (!playerOnB) return player.locY;
        if (!playerOnA) return playerB.locY;
        return ((player.locY + playerB.locY) / 2);
    }

	/// <summary>
	/// Any number other than 1 returns playerB, which may be null in single-player games.
	/// </summary>
	public Player GetPlayerFromNr (int inNr) {
		if (inNr == 1) {
			return player;
		}
		return playerB;
	}

	/// <summary>
	/// Spreads fire along the floor around a tile. Slots 0 to 10 stand for tiles +5 to -5, with
	/// slot 5 the hit tile. A slot burns if its tile is ground with no wall above. Slots 4 and 6
	/// are always tried, 3 and 7 unless the direction excludes them, 2 and 8 in the throw
	/// direction, and the outer four only when inLong. Example: inDir 1, not long: tiles +1, +2, +3
	/// and -1 are tested.
	/// </summary>
	public void StartMolotovFire (float inX, float inY, int inSource, int inDir = 0, int inLength = 380, bool inSound = true, bool inLong = false) {
		int tLocX = (int)(inX / tileSize);
		int tLocY = (int)(inY / tileSize);
		bool tBurntState = false;
		// A wall at the start tile marks all flames with the burnt state.
		if (IsWall (GetTileMaterial (tLocX, tLocY))) {
			tBurntState = true;
		}
		if (inSound) {
			snd.PlayLevelGameSound ("MolotovBurn", inX - GetPlayerCenterX ());
		}
		int[] tArray = { 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0 };
		if (inLong && inDir > 0 && IsGround (GetTileMaterial (tLocX + 5, tLocY)) && !IsWall (GetTileMaterial (tLocX + 5, tLocY - 1))) {
			tArray [0] = 1;
		}
		if (inLong && inDir > 0 && IsGround (GetTileMaterial (tLocX + 4, tLocY)) && !IsWall (GetTileMaterial (tLocX + 4, tLocY - 1))) {
			tArray [1] = 1;
		}
		if (inDir > 0 && IsGround (GetTileMaterial (tLocX + 3, tLocY)) && !IsWall  (GetTileMaterial (tLocX + 3, tLocY - 1))) {
			tArray [2] = 1;
		}
		if (inDir > -1 && IsGround (GetTileMaterial (tLocX + 2, tLocY)) && !IsWall (GetTileMaterial (tLocX + 2, tLocY - 1))) {
			tArray [3] = 1;
		}
		if (IsGround (GetTileMaterial (tLocX + 1, tLocY)) && !IsWall (GetTileMaterial (tLocX + 1, tLocY - 1))) {
			tArray [4] = 1;
		}
		if (IsGround (GetTileMaterial (tLocX - 1, tLocY)) && !IsWall (GetTileMaterial (tLocX - 1, tLocY - 1))) {
			tArray [6] = 1;
		}
		if (inDir < 1 && IsGround (GetTileMaterial (tLocX - 2, tLocY)) && !IsWall (GetTileMaterial (tLocX - 2, tLocY - 1))) {
			tArray [7] = 1;
		}
		if (inDir < 0 && IsGround (GetTileMaterial (tLocX - 3, tLocY)) && !IsWall (GetTileMaterial (tLocX - 3, tLocY - 1))) {
			tArray [8] = 1;
		}
		if (inLong && inDir < 0 && IsGround (GetTileMaterial (tLocX - 4, tLocY)) && !IsWall (GetTileMaterial (tLocX - 4, tLocY - 1))) {
			tArray [9] = 1;
		}
		if (inLong && inDir < 0 && IsGround (GetTileMaterial (tLocX - 5, tLocY)) && !IsWall (GetTileMaterial (tLocX - 5, tLocY - 1))) {
			tArray [10] = 1;
		}
		// The centre flame gets an end flag of 1 when its left neighbour is missing and 2 when its
		// right one is. The right check is last, so 2 wins when both are missing.
		int tLineEndVer = 0;
		if (tArray [6] == 0) {
			tLineEndVer = 1;
		}
		if (tArray [4] == 0) {
			tLineEndVer = 2;
		}
		effects.GetFire (tLocX * tileSize + 8, tLocY * tileSize, 3, 0, 0, tBurntState, inLength, tLineEndVer);
		// Each flame further out has its fourth argument raised by 4 and its length cut by 10 per
		// tile. The outermost flame on each side gets the end flag of that side.
		if (tArray [0] == 1) {
			effects.GetFire ((tLocX + 5) * tileSize - 16, tLocY * tileSize, inSource, 20, (tLocX + 5) * tileSize, tBurntState, inLength - 50, 2);
		}
		if (tArray [1] == 1) {
			effects.GetFire ((tLocX + 4) * tileSize - 16, tLocY * tileSize, inSource, 16, (tLocX + 4) * tileSize, tBurntState, inLength - 40, (tArray[0]==0)?2:0);
		}
		if (tArray [2] == 1) {
			effects.GetFire ((tLocX + 3) * tileSize - 16, tLocY * tileSize, inSource, 12, (tLocX + 3) * tileSize + 2, tBurntState, inLength - 30, (tArray[1]==0)?2:0);
		}
		if (tArray [3] == 1) {
			effects.GetFire ((tLocX + 2) * tileSize - 16, tLocY * tileSize, inSource, 8, (tLocX + 2) * tileSize + 4, tBurntState, inLength - 20, (tArray[2]==0)?2:0);
		}
		if (tArray [4] == 1) {
			effects.GetFire ((tLocX + 1) * tileSize - 8, tLocY * tileSize, inSource, 4, (tLocX + 1) * tileSize + 6, tBurntState, inLength - 10, (tArray[3]==0)?2:0);
		}
		if (tArray [6] == 1) {
			effects.GetFire ((tLocX - 1) * tileSize + 16, tLocY * tileSize, inSource, 4, (tLocX - 1) * tileSize + 10, tBurntState, inLength - 10, (tArray[7]==0)?1:0);
		}
		if (tArray [7] == 1) {
			effects.GetFire ((tLocX - 2) * tileSize + 24, tLocY * tileSize, inSource, 8, (tLocX - 2) * tileSize + 12, tBurntState, inLength - 20, (tArray[8]==0)?1:0);
		}
		if (tArray [8] == 1) {
			effects.GetFire ((tLocX - 3) * tileSize + 24, tLocY * tileSize, inSource, 12, (tLocX - 3) * tileSize + 14, tBurntState, inLength - 30, (tArray[9]==0)?1:0);
		}
		if (tArray [9] == 1) {
			effects.GetFire ((tLocX - 4) * tileSize + 24, tLocY * tileSize, inSource, 16, (tLocX - 4) * tileSize + 16, tBurntState, inLength - 40, (tArray[10]==0)?1:0);
		}
		if (tArray [10] == 1) {
			effects.GetFire ((tLocX - 5) * tileSize + 24, tLocY * tileSize, inSource, 20, (tLocX - 5) * tileSize + 16, tBurntState, inLength - 50, 1);
		}
	}

	/// <summary>
	/// Finds the first bullet of type inVer inside the box and returns its hit data, or null if
	/// none. Player-owned bullets are type 1, ownerless ones type 3, and -1 accepts both. The
	/// horizontal test includes this frame's travel, so fast bullets are not missed. Returned data:
	/// hurt, direction, x, y, index (-1 if already removed), time, weaponId, bulletVer, owner
	/// number (3 if ownerless), knockback, and a flag for passing over a crate.
	/// </summary>
	public int[] CheckGotShot (int inVer, float inX1, float inX2, float inY1, float inY2, bool inKill, int inMinDist = 0, bool inCrate = false) {
		Bullet tObj;
		int tHurt;
		if (bulletLength > 0) {
			for (int i = 0; i < bulletLength; i++) {
				tObj = bulletArray [i];
                int tVer = (tObj.owner != null) ? 1 : 3;
                if (tVer == inVer || inVer==-1) {
                    if (tObj.y >= inY1 || inCrate) {
					    if (tObj.y <= inY2) {
						    // Example: a right-moving bullet at x 110 with speed 12 still hits a
						    // box spanning 100 to 105, because it was at 98 last frame: it only
						    // misses past 105 + 12.
						    if (tObj.speedX >= 0) {
                                if (tObj.x < inX1) {
                                    // A right-moving bullet up to 30 units short of the box is
                                    // given skipWall, so wall tiles in GoBullets do not stop it
                                    // before it reaches the target.
                                    if (tObj.x > inX1 - 30 && tObj.bulletVer != 3 && tObj.weaponId != 1013 && inKill && (!inCrate || tObj.y >= inY1)) {
                                        tObj.skipWall = true;
                                    }
                                    continue;
                                }
                                if (tObj.x > inX2 + tObj.speedX) {
                                    continue;
                                }
						    }else {
                                if (tObj.x < inX1 + tObj.speedX || tObj.x > inX2) {
                                    continue;
                                }
						    }

                            // For crates, bullets just above the top are marked as passing over
                            // for 10 frames, and bullets above the top are ignored.
                            if (inCrate) {
							    if (tObj.time > 2 && tObj.y > inY1 - 20) {
								    tObj.overCrate = tObj.time + 10;
                                }
							    if (tObj.y < inY1) {
								    continue;
                                }
						    }
						    // With inMinDist, bullets younger than that many frames are ignored
						    // unless they were fired while ducking.
						    if (inMinDist > 0 && !tObj.duckShoot) {
							    if (tObj.time < inMinDist) {
								    continue;
                                }
						    }
						    int tTime = tObj.time;
						    int tDir = tObj.direction;
						    int tWeaponId = tObj.weaponId;
                            tHurt = shoot.GetWeaponHurtPower(tObj.owner==null?3:tObj.owner.playerNr, tObj.damage, tWeaponId, tTime);
						    int tKnockBack = shoot.GetWeaponKnockBack (tObj.owner==null?3:tObj.owner.playerNr, tWeaponId, tTime);
						    // 1 while the bullet's crate mark is still active at its current time.
						    int tWasSkipped = (tObj.overCrate == 0 || tObj.overCrate < tObj.time) ? 0 : 1;
                            if (inKill) {
							    CheckBulletExplosion(tObj);
                                // A removed bullet steps the loop back one place, so it goes on with
                                // the bullet that moved into this index. A version 19 bullet stays.
                                if (tObj.bulletVer != 19) {
								    tObj.End ();
								    bulletArray.RemoveAt (i);
								    bulletLength--;
								    i--;
							    }
							    // A bullet with zero hurt is still removed when inKill is set, and
							    // the search goes on to later bullets.
							    if (tHurt != 0) {
								    return new int[] {
									    tHurt,
									    tDir,
									    (int)tObj.x,
									    (int)tObj.y,
									    -1,
									    tTime,
									    tWeaponId,
									    tObj.bulletVer,
									    tObj.owner != null ? tObj.owner.playerNr : 3,
									    tKnockBack,
									    tWasSkipped
								    };
							    }
						    } else {
							    // Without inKill the bullet stays in the list, and its index is
							    // returned so KillBullet can remove it later.
							    if (tHurt != 0) {
								    return new int[] {
									    tHurt,
									    tDir,
									    (int)tObj.x,
									    (int)tObj.y,
									    i,
									    tTime ,
									    tWeaponId,
									    tObj.bulletVer,
									    tObj.owner != null ? tObj.owner.playerNr : 3,
									    tKnockBack,
									    tWasSkipped
								    };
							    }
						    }
					    }
				    }
			    }
		    }
		}
		return null;
	}

    /// <summary>
    /// Starts the explosion that ends some bullet versions. Versions 13 and 2 make a type 1
    /// explosion, rotated by the side of the wall hit. Version 3 makes a type 2 explosion with its
    /// own sound. Other versions do nothing.
    /// </summary>
    public void CheckBulletExplosion(Bullet inBullet) {
        int tVer = inBullet.bulletVer;
        float tDir = 0;
        string tLayer = "GUI";
        if (inBullet.hitWall) {
            tLayer = "GUI";
            tDir = -1 * inBullet.direction;
        }
        if (tVer == 13) {
            StartBigExplosion (new Hurt.Bomb (inBullet.x, inBullet.y - 10, 200, inBullet.owner != null ? inBullet.owner.playerNr : 3, 0, inBullet.owner != null ? 65 : 50, false), 1, 0, 0, tLayer, true, (tDir > 0) ? 90 : -90);
            return;
        }
        if (tVer == 2) {
            StartBigExplosion (new Hurt.Bomb (inBullet.x, inBullet.y - 10, 180, inBullet.owner != null ? inBullet.owner.playerNr : 3, 0, inBullet.owner != null ? 65 : 50, false), 1, 0, 0, tLayer, true, (tDir > 0) ? 90 : -90);
            return;
        }
        if(tVer == 3) {
            // If stepping back vertically leaves the wall but stepping back horizontally is still
            // inside it, the bullet struck a floor or ceiling. The side direction is then dropped
            // and the explosion points straight.
            if (!IsLocHitWall(inBullet.x, inBullet.y - inBullet.speedY) && IsLocHitWall(inBullet.x - inBullet.speedX, inBullet.y)) {
                tDir = 0;
            }
			int tRot = 0;
            if (tDir > 0) {
                tRot = -90;
            } else if (tDir < 0) {
				tRot = 90;
            }
			StartBigExplosion (new Hurt.Bomb (inBullet.x, inBullet.y - 10, 120, inBullet.owner != null ? inBullet.owner.playerNr : 3, 0, inBullet.owner != null ? 50 : 40, false), 2, tDir*0.4f, (tDir==0) ? -0.2f : 0, tLayer, false, tRot);
            snd.PlayLevelGameSound("Thumper_explosion", (inBullet.x - GetPlayerCenterX()) / 2);
        }
    }

    /// <summary>
    /// -1 is ignored, so the index field of a CheckGotShot result can be passed straight in. The
    /// bullet gets its explosion check before it is ended.
    /// </summary>
    public void KillBullet(int inNr) {
        if (inNr == -1) return;
        Bullet tObj = bulletArray[inNr];
        CheckBulletExplosion(tObj);
        tObj.End ();
        bulletArray.RemoveAt (inNr);
        bulletLength--;
    }

	/// <summary>
	/// Shake is scaled by the gfx camera-shake setting. The gamepad vibrates only for vertical
	/// shakes over 0.6. The second argument is |inY| / 60 clamped to 0.01..0.2 and the third is the
	/// same value clamped to 0.01..0.4. Example: inY 6 gives 0.1 for both.
	/// </summary>
	public void BounceCam (float inX, float inY) {
		if (inX != 0) {
			camBoingX.Start (inX * gfx.cameraShake);
        }
        if (inY != 0) {
			camBoingY.Start (inY * gfx.cameraShake);
		}
		float vibrationVal = LimitVal(Mathf.Abs(inY) / 60, 0.01f, 0.2f);
		if (vibrationVal > 0.01f) {
			main.gamepad.Vibrate (0,vibrationVal,LimitVal(Mathf.Abs(inY) / 60, 0.01f, 0.4f));
		}

    }

	/// <summary>
	/// Clamps the position into the tile grid, so points outside the level read the nearest edge
	/// tile.
	/// </summary>
	public int GetTint(float inX, float inY) {
        return levelTint [Mathf.Max (0, (LimitInt ((int)inY / tileSize, 0, maxY) * tileLengthX) + LimitInt ((int)inX / tileSize, 0, maxX))];
	}

	/// <summary>
	/// 0 gives neutral mid grey. Any other value is unpacked as 0xRRGGBB into 0..1 channels. Alpha
	/// is kept. Example: 0xFF8000 gives r 1, g 0.502, b 0.
	/// </summary>
	public void SetTint(SpriteRenderer r, int t) {
		Color tColor = r.color;
		if (t == 0) {
			tColor.r = 0.5f;
			tColor.g = 0.5f;
			tColor.b = 0.5f;
		} else {
			byte rVal = (byte)((t >> 16) & 0xFF);
			byte gVal = (byte)((t >> 8) & 0xFF);
			byte bVal = (byte)((t >> 0) & 0xFF);
			tColor.r = rVal / 255f;
			tColor.g = gVal / 255f;
			tColor.b = bVal / 255f;
		}
		r.color = tColor;
	}

	/// <summary>
	/// Tile coordinates are clamped, so reads past an edge return the edge tile. Example: with maxX
	/// 99, x -3 reads column 0 and x 150 reads column 99.
	/// </summary>
	public int GetTileMaterial (int inX, int inY) {
        return levelMaterial [Mathf.Max(0, LimitInt (inY, 0, maxY) * tileLengthX + LimitInt (inX, 0, maxX))];
	}

	/// <summary>
	/// Takes level units and divides by tileSize. SetTileMaterialFromXY takes tile coordinates.
	/// </summary>
	public void SetTileMaterialFromLoc(int inX, int inY, int inMaterial) {
		levelMaterial[Mathf.Max(0, inY/tileSize * tileLengthX + inX/tileSize)] = inMaterial;
	}

    public void SetTileMaterialFromXY(int inX, int inY, int inMaterial) {
        levelMaterial[Mathf.Max(0, inY * tileLengthX + inX)] = inMaterial;
    }

    public void SetLevelmaterial (int inNr, int inMaterial) {
        levelMaterial[Mathf.Max(0, inNr)] = inMaterial;
    }

    public bool IsFallMaterial (int inVal) {
		return inVal == 99;
	}
    public bool IsScreamMaterial(int inVal) {
        return inVal == 97;
    }

    public bool IsWaterMaterial(int inVal) {
        return inVal == 50;
    }

    public bool IsDyingMaterial(int inVal) {
        if (inVal == 97) return true;
        if (inVal == 99) return true;
        return false;
    }

    /// <summary>
    /// Material values that count as standable ground. inPlayerOnly adds two more values that only
    /// players stand on.
    /// </summary>
    public bool IsGround (int inVal, bool inPlayerOnly = false) {
		if (inVal == 0) return false;
		if (inVal == 1) return true;
		if (inVal == 2) return true;
        if (inVal == 3) return true;
        if (inVal == 5) return true;
        if (inVal == 6) return true;
        if (inVal == 7) return true;
		if (inVal == 31) return true;
		if (inVal == 32) return true;
		if (inVal == 34) return true;
		if (inVal == 35) return true;
		if (inVal == 37) return true;
		if (inVal == 38) return true;
		if (inVal == 51) return true;
		if (inVal == 52) return true;
		if (inVal == 53) return true;
		if (inVal == 54) return true;
		if (inVal == 55) return true;
        if (inPlayerOnly) {
            if(inVal == 98 || inVal == 96) return true;
        }
		return false;
	}

    /// <summary>
    /// Material values that stop bullets. inEnemyOnly adds one value that only stops enemy bullets.
    /// </summary>
    public bool IsHitWall(int inVal, bool inEnemyOnly=false) {
        if (inVal == 2) return true;
		if (inVal == 4) return true;
		if (inVal == 5) return true;
		if (inVal == 6) return true;
        if (inVal == 32) return true;
        if (inVal == 35) return true;
        if (inVal == 38) return true;
		if (inVal == 51) return true;
		if (inVal == 52) return true;
		if (inVal == 55) return true;
        if(inEnemyOnly && inVal == 56) return true;
        return false;
    }

	/// <summary>
	/// With inPeople false, only three values count as walls. The other values block people, and
	/// two more are added through the optional flags.
	/// </summary>
	public bool IsWall (int inVal, bool inPeople = true, bool includeDownNotUp = false, bool inEnemyOnly=false) {
		if (inVal == 2) return true;
		if (inVal == 51) return true;
		if (inVal == 52) return true;
		if (inPeople) {
            if (inVal == 3) return true;
			if (inVal == 55) return true;
			if (inVal == 6) return true;
			if (inVal == 32) return true;
			if (inVal == 35) return true;
			if (inVal == 38) return true;
			if (inVal == 96) return true;
            if(includeDownNotUp && inVal == 7) return true;
            if(inEnemyOnly && inVal == 56) return true;
        }
		return false;
	}

	/// <summary>
	/// A point is walkable when there is ground 8 units below it and no wall 8 units above it.
	/// </summary>
	public bool IsOkToGo (float inX, float inY) {
		return IsLocGround ((int)inX, (int)inY + 8) && !IsLocWall (inX, inY - 8);
	}

	public bool IsLocGround (int inX, int inY, bool inPlayerOnly = false) {
		return IsGround (GetTileMaterial (inX / tileSize, inY / tileSize), inPlayerOnly);
	}

	public bool IsLocWall (float inX, float inY, bool inPeople = true, bool includeDownNotUp = false, bool inIncludeEnemyOnly=false) {
        return IsWall (GetTileMaterial ((int)inX / tileSize, (int)inY / tileSize), inPeople, includeDownNotUp, inIncludeEnemyOnly);
	}

    public bool IsLocHitWall(float inX, float inY, bool includeEnemyOnly = false) {
        return IsHitWall(GetTileMaterial((int)inX / tileSize, (int)inY / tileSize), includeEnemyOnly);
    }

    public bool IsLocDyingMaterial(int inX, int inY) {
        return IsDyingMaterial(GetTileMaterial(inX / tileSize, inY / tileSize));
    }

    /// <summary>
    /// Conveyor direction from the material: 51 and 53 give 1, 52 and 54 give -1, and anything else
    /// gives 0.
    /// </summary>
    public int GetTileMoving(float inX, float inY) {
		int tMaterial = GetTileMaterial ((int)inX / tileSize, (int)inY / tileSize);
		if (tMaterial == 51) return 1;
		if (tMaterial == 52) return -1;
		if (tMaterial == 53) return 1;
		if (tMaterial == 54) return -1;
		return 0;
    }

    public bool IsLocTiles(float inX, float inY, params int[] inTiles) {
        int tMaterial = GetTileMaterial((int)inX / tileSize, (int)inY / tileSize);
        foreach(int i in inTiles) {
            if(tMaterial == i) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Water is only checked while some caller has enabled it through SetCheckInWater.
    /// </summary>
    public bool IsLocWater(float inX, float inY) {
        if (checkInWater == 0) {
            return false;
        }
        return IsWaterMaterial(GetTileMaterial((int)inX / tileSize, (int)inY / tileSize));
    }

    /// <summary>
    /// Counts enables and disables, so nested requests balance. flyingObjects is told whether any
    /// request is active.
    /// </summary>
    public void SetCheckInWater(bool inVal) {
        if (inVal) {
            checkInWater++;
        } else {
            checkInWater--;
        }
        flyingObjects.SetCheckInWater(checkInWater>0);
    }

    /// <summary>
    /// Scans walls on the tile row just above toY's tile, starting at the smaller X tile, for |dx|
    /// tiles. The far end tile is not tested. Example: from x 32 to x 96 with tileSize 16 covers
    /// tiles 2 to 5 but tests 2, 3 and 4.
    /// </summary>
    public bool CheckWallBetweenPoints(float fromX, float fromY, float toX, float toY, bool inEnemyOnly=false) {
        int fromLocX = (int)fromX / tileSize;
        int toLocX = (int)toX / tileSize;
        int locY = (int)toY / tileSize - 1;
        int numberOfIterations = Mathf.Abs(toLocX - fromLocX);
        if (toLocX < fromLocX) {
            fromLocX = toLocX;
        }
        for(int i=0; i<numberOfIterations; i++) {
            if(IsWall(GetTileMaterial(fromLocX+i, locY), true,false, inEnemyOnly)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for a ground tile between two points, in tile coordinates. (x1, y1) is the lower point
    /// (larger Y, measured 8 units below) and (x2, y2) the other. The search spreads left and right
    /// from x1, on rows 3 to inSizeY above it. A tile qualifies when neither point has a wall on
    /// the way and it lies within inSize of the upper point. Returns (0, 0) when none is found.
    /// </summary>
    public Vector2Int GetPlatformPosBetweenPoints(float inX1, float inY1, float inX2, float inY2, int inSizeX = 16, int inSizeY = 4) {
        int x1 = 0, y1 = 0, x2=0, y2=0;
        if (inY1 > inY2) {
            x1 = (int)inX1 / tileSize;
            y1 = (int)(inY1+8) / tileSize;
            x2 = (int)inX2 / tileSize;
            y2 = (int)inY2 / tileSize;
        } else {
            x2 = (int)inX1 / tileSize;
            y2 = (int)(inY1 + 8) / tileSize;
            x1 = (int)inX2 / tileSize;
            y1 = (int)inY2 / tileSize;
        }
        // Window around the upper point. Its size 2 * size + 1 centres it on that tile.
        Rect roamRect = new Rect(x2 - inSizeX, y2 - inSizeY, inSizeX *2+1, inSizeY *2+1);
        Vector2Int Pos = new Vector2Int(0,0);
               
        for (int k = 0; k <= inSizeX; k++) {
            // The rows start at 3 above the lower point. With the default inSizeY of 4, only two
            // rows are searched.
            for (int i = 3; i <= inSizeY; i++) {
                Pos.x = x1 + k;
                Pos.y = y1 - i;
                if (IsGround(GetTileMaterial(Pos.x, Pos.y)) && CheckWallBetweenPoints(x1 * tileSize, y1 * tileSize, Pos.x * tileSize, Pos.y * tileSize) == false){
                    if (roamRect.Contains(Pos) && CheckWallBetweenPoints(x2 * tileSize, y2 * tileSize, Pos.x * tileSize, Pos.y * tileSize) == false) {
                        return Pos;
                    }
                }

                Pos.x = x1 - k;
                if (IsGround(GetTileMaterial(Pos.x, Pos.y)) && CheckWallBetweenPoints(x1 * tileSize, y1 * tileSize, Pos.x * tileSize, Pos.y * tileSize) == false) {
                    if (roamRect.Contains(Pos) && CheckWallBetweenPoints(x2 * tileSize, y2 * tileSize, Pos.x * tileSize, Pos.y * tileSize) == false) {
                        return Pos;
                    }
                }

            }
        }
        
        Pos.x = 0;
        Pos.y = 0;
        return Pos;
    }

    /// <summary>
    /// True when a present player who is not dead is out of play. InPlay(false, true) is treated
    /// here as a hit or stun state.
    /// </summary>
    public bool AnyPlayerGotHit() {
        if (playerOnA && (!player.InPlay(false, true)) && player.gameStatus != "dead") {
            return true;
        }
        if (playerOnB && (!playerB.InPlay(false, true)) && playerB.gameStatus != "dead") {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A missing player still counts as alive while revivePlayer is bringing back that player
    /// number.
    /// </summary>
    public bool AllPlayersAlive() {
        if (!playerOnA && revivePlayer.playerNr!=1) return false;
        if (main.gameData.players == 2 && (!playerOnB) && revivePlayer.playerNr != 2) return false;
        return true;
    }

	public bool TwoActivePlayers () {
        if (!playerOnB) return false;
		if (!playerOnA) return false;
		return true;
    }

	public Player GetSingleActivePlayer() {
		if (!playerOnB) {
			return player;
		}
		return playerB;
	}

	/// <summary>
	/// Distance weighs vertical gaps four times. With inPlay set, a player out of play loses to the
	/// other. Ties go to player one. Example: A at dx 40, dy 10 scores 80 and B at dx 10, dy 20
	/// scores 90, so A is returned.
	/// </summary>
	public Player GetClosestPlayer (float inX, float inY, bool inPlay = true) {
        if (!playerOnB) return player;
        if (!playerOnA) return playerB;
        if (inPlay) {
			if (!playerB.InPlay (false, true)) {
                return player;
            }
			if (!player.InPlay (false, true)) {
				return playerB;
			}
		}
		if (Mathf.Abs (player.locX - inX) + Mathf.Abs (player.locY - inY) * 4 > Mathf.Abs (playerB.locX - inX) + Mathf.Abs (playerB.locY - inY) * 4) {
			return playerB;
        }
		return player;

    }

	/// <summary>
	/// Mirror of GetClosestPlayer with the same weighting. Ties go to player one.
	/// </summary>
	public Player GetFurthestPlayer (float inX, float inY) {
        if (!playerOnB) return player;
        if (!playerOnA) return playerB;
        if (!playerB.InPlay (false, true)) {
            return player;
        }
		if (!player.InPlay (false, true)) {
			return playerB;
        }
        if (Mathf.Abs(player.locX - inX) + Mathf.Abs(player.locY - inY)*4 < Mathf.Abs(playerB.locX - inX) + Mathf.Abs(playerB.locY - inY)*4) {
            return playerB;
        }
		return player;

    }

	public Player GetRandomPlayer () {
		if (!playerOnB) return player;
		if (!playerOnA) return playerB;
		if (!playerB.InPlay (false, true)) {
			return player;
		}
		if (!player.InPlay (false, true)) {
			return playerB;
		}
		// Uses Unity's random generator rather than the fixed rnd table, so this choice is not
		// repeated level to level.
		if (UnityEngine.Random.value < 0.5f) {
			return playerB;
		}
		return player;
	}

	public Player GetHealthiestPlayer () {
		if (!playerOnB) return player;
		if (!playerOnA) return playerB;
		if (!playerB.InPlay (false, true)) {
			return player;
		}
		if (!player.InPlay (false, true)) {
			return playerB;
		}
		// Ties go to playerB.
		if (player.health > playerB.health) {
			return player;
		}
		return playerB;
	}

    /// <summary>
    /// Returns the player's facing when the hit point is close to the enemy (within inMinX and
    /// inMinY) and the enemy is less than 36 units behind that facing. Returns 0 otherwise.
    /// </summary>
    public int GetHitEnemyDir(float inEnemyX, float inEnemyY, float inHitX, float inHitY, Player inPlayer = null, float inMinX=46, float inMinY = 34){
        if(Mathf.Abs(inEnemyY - inHitY) < inMinY && Mathf.Abs(inEnemyX - inHitX) < inMinX) {
            if(inPlayer!=null) {
                if(inPlayer.playerDir==1 && inEnemyX+36>inHitX) {
                    return inPlayer.playerDir;
                }
                if(inPlayer.playerDir==-1 && inEnemyX-36<inHitX) {
                    return inPlayer.playerDir;
                }
            }
        }
        return 0;
    }

	/// <summary>
	/// Returns the X and Y gaps to the nearest present player or living enemy. Enemy distances are
	/// doubled, so an enemy only wins when it is under half as far as the nearest player. Enemies
	/// are found by "Enemy" in the type name. The result is (0, 0) when nothing qualifies.
	/// </summary>
	public Vector2 GetDistToClosestPlayerOrEnemy (float inX, float inY) {
		float tVal = 10000;
		float tx = 0;
		float ty = 0;

		if (playerOnA) {
			tx = Mathf.Abs (player.locX - inX);
			ty = Mathf.Abs (player.locY - inY);
			tVal = tx + ty;
		}
		float tAdd;
		if (playerOnB) {
			tAdd = Mathf.Abs (playerB.locX - inX) + Mathf.Abs (playerB.locY - inY);
			if (tAdd < tVal) {
				tVal = tAdd;
				tx = Mathf.Abs (playerB.locX - inX);
				ty = Mathf.Abs (playerB.locY - inY);
			}
		}

        foreach(GeneralObject e in objectArray) {
            if(e.health > 0 && e.GetType().ToString().Contains("Enemy")) {
                tAdd = (Mathf.Abs (e.x-inX)+Mathf.Abs(e.y-inY))*2;
                if(tAdd < tVal) {
                    tVal = tAdd;
                    tx = Mathf.Abs (e.x - inX);
                    ty = Mathf.Abs (e.y - inY);
                }
            }
        }
		return new Vector2 (tx, ty);
	}

	/*
	 * LEVEL OBJECTS
	 */

    public void ActivatePlayObject(PlayObject inObj) {
        // No duplicate check: adding the same object twice steps it twice per frame.
        playArray.Add(inObj);
        playLength++;
    }

    public bool IsPlayObjectActive(PlayObject inObj) {
        return playArray.Contains(inObj);
    }

    public void InactivatePlayObject(PlayObject inObj) {
        int tIndex = playArray.IndexOf(inObj);
        if (tIndex == -1) return;
        playArray.RemoveAt(tIndex);
        playLength--;
    }

    public void ActivateObject(GeneralObject inObj) {
		objectArray.Add(inObj);
		objectLength++;
	}

	public void InactivateObject(GeneralObject inObj) {
        idleObjectArray.Add(inObj);
		idleObjectLength++;
	}

	/// <summary>
	/// The object's number is its index in the idle list at the moment it is added.
	/// </summary>
	public void AddLevelObject(GeneralObject inObj) {
		idleObjectArray.Add(inObj);
		inObj.SetObjNr(this.idleObjectLength);
		this.idleObjectLength++;
	}

	/// <summary>
	/// Kills idle, active and play objects, clears the explosion pool, and empties every object,
	/// hurt, aim, hidden-area and reverb list with its counter. objectsLoaded is cleared so
	/// RestartGameAsync waits for the reload.
	/// </summary>
	void ClearLevelObjects () {
        objectsLoaded = false;
		int i=0;
        for (; i < idleObjectLength; i++) {
            idleObjectArray[i].Kill();
        }
        idleObjectArray.Clear();
        idleObjectLength = 0;

        for (i=0; i < objectLength; i++) {
            objectArray[i].Kill();
        }

        for (i = 0; i < playLength; i++) {
            playArray[i].Kill();
        }
        playArray.Clear();
        playLength = 0;
        for (i = 0; i < bigExplosionLength; i++) {
            bigExplosionArray[i].Clear();
        }

        idleObjectPos = 0;
		objectArray.Clear ();
		objectLength = 0;
		moveObjectArray.Clear ();
		moveObjectLength = 0;
        movePlayObjectArray.Clear();
        movePlayObjectLength = 0;
        hidePositionArray.Clear();
		hidePositionLength = 0;
		canBeHurtArray.Clear ();
		canBeHurtLength = 0;
		hurtLoopIndexStack.Clear ();
		aimObjectArray.Clear ();
        aimObjectLength = 0;

        hiddenAreasX.Clear();
        hiddenAreasXLength = 0;
        hiddenX = 0;
        toHiddenXTime = 0;
        hiddenAreasY.Clear();
        hiddenAreasYLength = 0;
        ClearPauseObject();
        reverbLength = 0;
        reverbIdArray.Clear();
        reverbArray.Clear();
    }

    /// <summary>
    /// Gives every idle object one IdleEvent and drops those that return false. The step-back keeps
    /// the next object from being skipped.
    /// </summary>
    public void GoAllIdleObjects() {
        for (int i = 0; i < idleObjectLength; i++) {
            if (!idleObjectArray[i].IdleEvent()) {
                idleObjectArray.RemoveAt(i);
                i--;
                idleObjectLength--;
            }
        }
    }

    /// <summary>
    /// Play objects run every call. Idle objects share a round-robin budget of 32 IdleEvent calls,
    /// so small lists are visited more than once. Example: 10 idle objects get about three calls
    /// each. With inDoActive false, only a few decorative types among the active objects are
    /// stepped.
    /// </summary>
    void GoObjects (bool inDoActive=true) {
		int i = 0;

        if (playLength > 0) {
            for (i = 0; i < playLength; i++) {
                if (!playArray[i].FrameEvent()) {
                    playArray.RemoveAt(i);
                    i--;
                    playLength--;
                }
            }
        }

        for (i = 0; i < 32; i++) {
            if (idleObjectLength > 0) {
                idleObjectPos++;
                if (idleObjectPos >= idleObjectLength) {
                    idleObjectPos = 0;
                }
                if (!idleObjectArray[idleObjectPos].IdleEvent()) {
                    idleObjectArray.RemoveAt(idleObjectPos);
                    // Stepping the position back means the next round-robin step lands on the
                    // object that moved into the freed slot.
                    idleObjectPos--;
                    idleObjectLength--;
                }
            }
        }

        if (!inDoActive) {
            for (i = 0; i < objectLength; i++) {
                GeneralObject tObj = objectArray[i];
                string tType = tObj.GetType().Name;
                if (tType=="Pickup" || tType =="ParallaxObject" || tType=="AnimObject" || tType=="SoundObject" || tType=="Bird") {
                    if(!tObj.FrameEvent()) {
                        objectArray.RemoveAt(i);
                        i--;
                        objectLength--;
                    }
                }
            }
            return;
        }

        for (i = 0; i < objectLength; i++) {
            if (!objectArray[i].FrameEvent()) {
                objectArray.RemoveAt(i);
                i--;
                objectLength--;
            }
        }
    }

    /// <summary>
    /// Counts hurtable objects flagged hostile, wherever they are.
    /// </summary>
    public int GetActiveHostiles() {
        int tResult = 0;
        for(int i=0; i<canBeHurtLength; i++) {
            if(canBeHurtArray[i].isHostile) {
                tResult++;
            }
        }
        return tResult;
    }

    public bool GetPlayerInDanger(int inPlayerNr) {
        return GetPlayerInDanger(GetPlayerFromNr(inPlayerNr));
    }

    /// <summary>
    /// A player is in danger when an enemy bullet is within 150 units sideways and from 43 above to
    /// 5 below, or when a hostile is inside a 200 by 64 box around them. inKill is false, so
    /// bullets are not removed by this check.
    /// </summary>
    public bool GetPlayerInDanger(Player inPlayer) {
        if(CheckGotShot(3, inPlayer.locX-150, inPlayer.locX+150, inPlayer.locY-43, inPlayer.locY+5, false) !=null) {
            return true;
        }
        if(GetActiveHostilesinRect(new Rect(inPlayer.locX-100, inPlayer.locY-60, 200, 64)) > 0) {
            return true;
        }
        return false;
    }

    public int GetActiveHostilesinRect(Rect inRect) {
        int tResult = 0;
        Vector2 tVect = new Vector2();
        for (int i = 0; i < canBeHurtLength; i++) {
            if (canBeHurtArray[i].isHostile) {
                tVect.x = canBeHurtArray[i].x;
                tVect.y = canBeHurtArray[i].y;
                if (inRect.Contains(tVect)) {
                    tResult++;
                }
            }
        }
        return tResult;
    }

    /// <summary>
    /// Duplicates are ignored so the counter matches the list.
    /// </summary>
    public void AddCanBeHurt(GeneralObject inObj) {
		if (canBeHurtArray.IndexOf (inObj) == -1) {
			canBeHurtArray.Add (inObj);
			canBeHurtLength++;
        }
    }

	/// <summary>
	/// Keeps DoBeHurt's backward walk valid when an object leaves during it. Removing an entry
	/// before the current index shifts the current entry down, so the index follows it. Example:
	/// walk at 5, entry 2 removed: the entry at 5 moves to 4 and the index becomes 4. The walk's
	/// next step tests 3, so nothing is skipped.
	/// </summary>
	public void RemoveCanBeHurt(GeneralObject inObj) {
		int tLoc = canBeHurtArray.IndexOf (inObj);
		if (tLoc == -1) return;
		canBeHurtArray.RemoveAt (tLoc);
		canBeHurtLength--;
		if (tLoc < hurtLoopIndex) this.hurtLoopIndex--;
        for(int i=0; i<hurtLoopIndexStack.Count; i++) {
            if(tLoc < hurtLoopIndexStack[i]) {
                hurtLoopIndexStack[i]--;
            }
        }
    }

    /// <summary>
    /// Target 0 hits objects and players, 2 only objects, and 1 only players. Objects are walked
    /// from the end so removals during the walk are safe. A DoBeHurt started inside the walk pushes
    /// the outer index on hurtLoopIndexStack and restores it afterwards. Returns true when anything
    /// reported a hit.
    /// </summary>
    public bool DoBeHurt(Hurt.Standard inHurt) {
        bool tResult = false;
        if(inHurt.target == 0 || inHurt.target == 2) {
            if (hurtLoopIndex >= 0) {
                hurtLoopIndexStack.Add(hurtLoopIndex);
            }
            this.hurtLoopIndex = canBeHurtLength - 1;
            while (this.hurtLoopIndex >= 0) {
                if (inHurt.ignoreTargets==null || !inHurt.ignoreTargets.Contains(canBeHurtArray[hurtLoopIndex])) {
                    if (canBeHurtArray[hurtLoopIndex].CheckBeHurt(inHurt)) {
                        tResult = true;
                    }
                }
                this.hurtLoopIndex--;
            }
            if (hurtLoopIndexStack.Count > 0) {
                hurtLoopIndex = hurtLoopIndexStack[hurtLoopIndexStack.Count-1];
                hurtLoopIndexStack.RemoveAt(hurtLoopIndexStack.Count-1);
            }
        }
        if(inHurt.target == 0 || inHurt.target == 1) {
            if (playerOnA && player.CheckBeHurt(inHurt)) {
                tResult = true;
            }
            if (playerOnB && playerB.CheckBeHurt(inHurt)) {
                tResult = true;
            }
        }
        return tResult;
    }

    public void DoBeHurt(float inX, float inY, string inVer, int inSource=0, int inTarget=0, bool inAlwaysHurt =false, List<GeneralObject> inIgnoreTargets = null) {
        Hurt.Standard tHurt = new Hurt.Standard(inVer, inX, inY, inTarget, inSource, inAlwaysHurt, inIgnoreTargets);
        DoBeHurt(tHurt);
    }

    /// <summary>
    /// Same target rules as DoBeHurt, but scanning forward and stopping at the first object or
    /// player that reports a hit.
    /// </summary>
    public bool CheckIfDoBeHurt(Hurt.Standard inHurt) {
        if (inHurt.target == 0 || inHurt.target == 2) {
            for (int i = 0; i < canBeHurtLength; i++) {
                if (canBeHurtArray[i].CheckBeHurt(inHurt)) {
                    return true;
                }
            }
        }
        if (inHurt.target == 0 || inHurt.target == 1) {
            if (playerOnA && player.CheckBeHurt(inHurt)) {
                return true;
            }
            if (playerOnB && playerB.CheckBeHurt(inHurt)) {
                return true;
            }
        }
        return false;
    }

    public bool CheckIfDoBeHurt(float inX, float inY, string inVer = "checkhit") {
        Hurt.Standard tHurt = new Hurt.Standard(inVer, inX, inY);
        return CheckIfDoBeHurt(tHurt);
    }

    /// <summary>
    /// Returns the first hurtable object hit at the point. An error is logged if the counter and
    /// list disagree at that moment.
    /// </summary>
    public GeneralObject GetCheckHitObject(float inX, float inY) {
        Hurt.Standard tHurt = new Hurt.Standard("checkhit", inX, inY);
        for (int i = 0; i < canBeHurtLength; i++) {
            if (canBeHurtArray[i].CheckBeHurt(tHurt)) {
                if (canBeHurtLength > canBeHurtArray.Count || i >= canBeHurtArray.Count || canBeHurtArray[i] == null) {
                    Debug.LogError("CheckBeHurt error " + i + ", length:" + canBeHurtLength);
                }
                return canBeHurtArray[i];
            }
        }
        return null;
    }

    public void AddHitFlash(float inX, float inY) {
        effects.AddEffect("hitflash", 2, inX, inY, 0, 0, 1, null, "Effects");
    }

    /// <summary>
    /// Splash adds four debris of kind 6, two to each side, and about 30 percent of the time one
    /// debris of kind 5 thrown in inDir.
    /// </summary>
    public void AddLandEffect2(int inX, int inY, int inDir = 1, bool inSplash = false, bool inSmoke = true) {
        if (inSmoke) {
            effects.AddEffect("land", 5, inX, inY, 0, 0, 1, null, "Effects");
        }
        if (inSplash) {
            for (int i = 0; i < 2; i++) {
                flyingObjects.StartDebris (6, inX, inY, (-0.5f) * (0.5f + UnityEngine.Random.value * 1f), -2 + UnityEngine.Random.value * 1.5f, 0, 0, 480);
                flyingObjects.StartDebris (6, inX, inY, (0.5f) * (0.5f + UnityEngine.Random.value * 1f), -2 + UnityEngine.Random.value * 1.5f, 0, 0, 480);
            }
            if (UnityEngine.Random.value * 100 > 70) {
                flyingObjects.StartDebris (5, inX, inY, inDir * (0.5f + UnityEngine.Random.value * 1f), -2 + UnityEngine.Random.value * 1.5f, 0, 0, 480);
            }
        }
    }

    /// <summary>
    /// Same splash as AddLandEffect2, with a smoke effect offset up and left instead of the land
    /// effect.
    /// </summary>
    public void AddLandEffect (int inX, int inY, int inDir = 1, bool inSplash = false, bool inSmoke = true) {
		if (inSmoke) {
			effects.AddEffect ("smoke2", 4, inX - 8, inY - 10, 0, 0, 1, null, "Effects");
		}
		if (inSplash) {
			for (int i = 0; i < 2; i++) {
				flyingObjects.StartDebris (6, inX, inY, (-0.5f) * (0.5f + UnityEngine.Random.value * 1f), -2 + UnityEngine.Random.value * 1.5f, 0, 0, 480);
				flyingObjects.StartDebris (6, inX, inY, (0.5f) * (0.5f + UnityEngine.Random.value * 1f), -2 + UnityEngine.Random.value * 1.5f, 0, 0, 480);
			}
			if (UnityEngine.Random.value * 100 > 70) {
				flyingObjects.StartDebris (5, inX, inY, inDir * (0.5f + UnityEngine.Random.value * 1f), -2 + UnityEngine.Random.value * 1.5f, 0, 0, 480);
			}
		}
    }

    public void AddSlideEffect (int inX, int inY, int inDir = 1, bool inSplash = false, bool inSmoke = true) {
		if (inSmoke) {
			effects.AddEffect ("slide", 4, inX, inY, 0, 0, inDir, null, "Effects");
		}
		if (inSplash) {
            for (int i = 0; i < 2; i++) {
                flyingObjects.StartDebris (6, inX, inY, (-0.5f) * (0.5f + UnityEngine.Random.value * 1f), -2 + UnityEngine.Random.value * 1.5f, 0, 0, 480);
                flyingObjects.StartDebris (6, inX, inY, (0.5f) * (0.5f + UnityEngine.Random.value * 1f), -2 + UnityEngine.Random.value * 1.5f, 0, 0, 480);

            }
			if (UnityEngine.Random.value * 100 > 70) {
				flyingObjects.StartDebris (5, inX, inY, inDir * (0.5f + UnityEngine.Random.value * 1f), -2 + UnityEngine.Random.value * 1.5f, 0, 0, 480);
			}
		}
    }

	/// <summary>
	/// Duplicates are ignored so the counter matches the list.
	/// </summary>
	public void AddMoveObject (GeneralObject inObj) {
		if (moveObjectArray.IndexOf (inObj) > -1) return;
		moveObjectArray.Add (inObj);
		moveObjectLength++;
	}

	public void RemoveMoveObject (GeneralObject inObj) {
		int tIndex = moveObjectArray.IndexOf (inObj);
		if (tIndex > -1) {
			moveObjectArray.RemoveAt (tIndex);
			moveObjectLength--;
        }
    }

    public void AddMovePlayObject(PlayObject inObj) {
        if (movePlayObjectArray.IndexOf(inObj) > -1) return;
        movePlayObjectArray.Add(inObj);
        movePlayObjectLength++;
    }

    public void RemoveMovePlayObject(PlayObject inObj) {
        int tIndex = movePlayObjectArray.IndexOf(inObj);
        if (tIndex > -1) {
            movePlayObjectArray.RemoveAt(tIndex);
            movePlayObjectLength--;
        }
    }

    /// <summary>
    /// Offers the player's old and new positions to every moving object and moving play object, so
    /// each can carry or block the player.
    /// </summary>
    public void CheckMoveObjects (float inTempX, float inTempY, float inLocX, float inLocY, Player inPlayer) {
        int i;
		for (i = 0; i < moveObjectLength; i++) {
			moveObjectArray [i].CheckMoveObject (inTempX, inTempY, inLocX, inLocY, inPlayer);
		}
        for (i = 0; i < movePlayObjectLength; i++) {
            movePlayObjectArray[i].CheckMoveObject(inTempX, inTempY, inLocX, inLocY, inPlayer);
        }
    }

    /// <summary>
    /// Returns the moveVersion of the first move object whose hit rect holds the point, or null.
    /// </summary>
    public string GetMoveObjectType(float inX, float inY) {
        for (int i = 0; i < moveObjectLength; i++) {
            if (moveObjectArray[i].hitRect.Contains(new Vector2(inX, inY))){
                return moveObjectArray[i].moveVersion;
            }
        }
        return null;
    }

    /// <summary>
    /// slimX narrows every non-elevator rect on both sides before the test. Example: width 64 and
    /// slimX 8 test from x + 8 with width 48. Returns nullRect when no rect holds the point.
    /// </summary>
    public Rect GetMoveObjectRect(float inX, float inY, int slimX=0) {
        for (int i = 0; i < moveObjectLength; i++) {
            Rect r = moveObjectArray[i].hitRect;
            if (slimX != 0 && moveObjectArray[i].moveVersion!="elevator") {
                r.x = r.x + slimX;
                r.width -= slimX * 2;
            }
            if (r.Contains(new Vector2(inX, inY))) {
                return r;
            }
        }
        return nullRect;
    }

	public void PlayerSlideToCover (Player inPlayer, float inX, float inY) {
		for (int i = 0; i < moveObjectLength; i++) {
			moveObjectArray [i].PlayerSlideToCover (inPlayer, inX, inY);
		}
	}

    /// <summary>
    /// When the other player is in cover, this player's avatar is drawn above theirs (+2 for player
    /// one, +1 for player two). Otherwise it returns to layer 0.
    /// </summary>
    public void checkCoverLocZ(int inVer) {
        if(inVer == 1 && playerOnB) {
            if(playerB.animCurrent=="cover") {
                player.avatar.SetLayerNr(playerB.avatar.GetLayerNr() + 2);
            } else {
                player.avatar.SetLayerNr(0);
            }
        } else if(inVer == 2 && playerOnA) {
            if (player.animCurrent == "cover") {
                playerB.avatar.SetLayerNr(player.avatar.GetLayerNr() + 1);
            } else {
                playerB.avatar.SetLayerNr(0);
            }
        }
    }

    /// <summary>
    /// Enemy bullets leave their owner null, which makes them type 3 for CheckGotShot and for the
    /// front check. Speeds are cut to 60 percent first. Example: speed 5 becomes 3.
    /// </summary>
    public void AddEnemyBullet(int inBulletId, float inX, float inY, float inSpeedX, float inSpeedY, int inDir, int inWeaponId, int inHurt = 1, bool inLiveOffScreen = false, int inHitMaterialVersion = 1, bool inShow = true) {
		Bullet tBullet = gfx.GetBullet ();
		inSpeedX *= 0.6f;
		inSpeedY *= 0.6f;
		tBullet.Start (inBulletId, inX, inY, inSpeedX, inSpeedY, inDir, 0, inHurt, null, inWeaponId, 300, inHitMaterialVersion, 0, 0, inShow);
		if (inLiveOffScreen) {
			tBullet.SetLiveOffScreen ();
		}
		bulletArray.Add (tBullet);
		bulletLength++;
    }


	/// <summary>
	/// Duplicates are ignored so the counter matches the list.
	/// </summary>
	public void AddAimObject (GeneralObject inObj) {
		if (!aimObjectArray.Contains (inObj)) {
			aimObjectArray.Add (inObj);
			aimObjectLength++;
        }
    }

	public void RemoveAimObject (GeneralObject inObj) {
		int tLoc = aimObjectArray.IndexOf (inObj);
		if (tLoc == -1) return;
		aimObjectArray.RemoveAt (tLoc);
		aimObjectLength--;
	}

	/// <summary>
	/// Merges every aim object's answer into one state. 1 beats 2 and 4, which both become 2. 3 and
	/// 5 apply only when not ducking, override earlier states, and stop any later state from
	/// changing the result. Example: answers 2, 1, 3 while standing give 3, and while ducking give
	/// 1.
	/// </summary>
	public int CheckAimAtObject (int inPlayerDir, float inPlayerX, float inPlayerY, bool inNotClose=true, int inDuck=0) {
		int tAimState = 0;
        int tEndAimState = 0;
        for (int i = 0; i < aimObjectLength; i++) {
			tAimState = aimObjectArray [i].GetAim (inPlayerDir, inPlayerX, inPlayerY, inNotClose);
			if (tEndAimState == 3) continue;
			if (tEndAimState == 5) continue;
            if (tAimState == 1) {
                tEndAimState = 1;
            }
            if (tAimState == 2 && tEndAimState != 1) {
                tEndAimState = 2;
            }
            if (tAimState == 4 && tEndAimState != 1) {
                tEndAimState = 2;
            }
            if (tAimState == 3 && inDuck != 1) {
                tEndAimState = 3;
            }
			if (tAimState == 5 && inDuck != 1) {
				tEndAimState = 5;
			}
        }
		return tEndAimState;
    }

	/// <summary>
	/// Drops health to 1 before applying the bomb hurt, so the hurt ends the player.
	/// </summary>
	void KillPlayerTwo () {
        if (!playerOnB) return;
        if (playerB.health > 1) {
			playerB.health = 1;
        }
		playerB.CheckBeHurt (new Hurt.Bomb (playerB.locX - 2 * playerB.playerDir, playerB.locY, 100, 3, 0, -1,true));
    }
	void KillPlayerOne () {
        if (!playerOnA) return;
        if (player.health > 1) {
            player.health = 1;
        }
        player.CheckBeHurt (new Hurt.Bomb (player.locX - 2*player.playerDir, player.locY, 100, 3, 0, -1,true));

    }

	/// <summary>
	/// Returns true without opening a menu when one is already active. Otherwise it tries the pause
	/// menu and, if it opens, plays the menu sound, silences sound objects and clears keys.
	/// </summary>
	public bool PauseGame (bool inForce=false) {
        if (main.mainMenu.active != null) return true;
		if (main.mainMenu.StartPauseMenu (inForce)) {
			snd.PlayMenuSound (main.mainMenu.startSound, 1);
			PauseSoundObjects ();
			ResetKeys ();
			return true;
		}
		return false;
	}

	public void PauseSoundObjects () {
		for (int i = 0; i < objectLength; i++) {
			if (objectArray [i].GetType ().Name == "SoundObject") {
				objectArray [i].InteractOff ();
			}
		}
	}

	/// <summary>
	/// Matches by type name and exact integer position. Matches leave the active list with the
	/// counter kept in step.
	/// </summary>
	public void RemoveCover (int inX, int inY) {
		for (int i = 0; i < objectLength; i++) {
			GeneralObject tObj = objectArray [i];
			if (tObj.GetType ().Name == "Cover" && (int)tObj.x == inX && (int)tObj.y == inY) {
				tObj.InactivateObject ();
				tObj.Kill ();
				objectArray.RemoveAt (i);
				i--;
				objectLength--;
			}
		}
	}

    /// <summary>
    /// Reads the slot StorePlayerData fills from playerB. If its health is zero or less, the health
    /// is refilled and only the HUD updates, without adding the player. Otherwise player two joins
    /// with that health, where 100 means player one's start health.
    /// </summary>
    public void JoinPlayerTwo(float inX = 0, float inY = 0) {
        if (playerOnB) return;
        PlayerData dataA = main.gameData.GetPlayerData(1);
        if (dataA.health<=0) {
            dataA.health = player.startHealth;
            hud.UpdateHud();
            return;
        }
        AddPlayerTwo(inX, inY);
        playerB.SetHealth(dataA.health == 100 ? player.startHealth : dataA.health);
    }

	/// <summary>
	/// A new Player is built on every join. Only its keys are cleared, and the HUD and action
	/// button are told about the change.
	/// </summary>
	public void AddPlayerTwo (float inX = 0, float inY = 0, bool inRevived = false) {
		if (playerOnB) return;
		playerOnB = true;
		playerB = new Player (main, 2);
		playerB.InitLevel (inX, inY, inRevived, true);
		actionButton.UpdatePlayers ();
		ResetPlayerKeys (2);
		hud.UpdateHud ();
    }
	/// <summary>
	/// When player two is already gone, this only cancels a pending revive for player two.
	/// Otherwise the player is killed, score and movement limits reset, and CheckGameOver runs in
	/// case no one is left.
	/// </summary>
	public void RemovePlayerTwo () {
        if (!playerOnB) {
            if(revivePlayer.playerNr==2) {
                revivePlayer.Reset();
            }
            hud.UpdateHud();
            return;
        }
        playerOnB = false;
        playerB.Kill ();
        playerALimitX = 0;
        playerBLimitX = 0;
        player2Score = 0;
        actionButton.UpdatePlayers ();
        hud.UpdateHud ();
        CheckGameOver ();
    }

	/// <summary>
	/// Only works with both players present, so at least one stays. Unlike RemovePlayerTwo it does
	/// not check for game over.
	/// </summary>
	public void RemovePlayerOne () {
        if (!playerOnB) return;
        if (!playerOnA) return;
        playerOnA = false;
        player.Kill ();
        playerALimitX = 0;
        playerBLimitX = 0;
        player1Score = 0;
        actionButton.UpdatePlayers ();
        hud.UpdateHud ();
    }

	public void AddPlayerOne (float inX = 0, float inY = 0, bool inRevived = false) {
		if (playerOnA) return;
		playerOnA = true;
        player = new Player (main, 1);
        player.InitLevel (inX, inY, inRevived, false);
        actionButton.UpdatePlayers ();
        ResetPlayerKeys (1);
        hud.UpdateHud ();
    }

	/// <summary>
	/// Tells every active and idle object the new player count, and adds the player-two signs when
	/// there are two.
	/// </summary>
	public void PlayerChange () {
        for (int i = 0; i < objectLength; i++) {
            objectArray[i].ChangedPlayerNumber (main.gameData.players);
        }
		for (int i = 0; i < idleObjectLength; i++) {
			idleObjectArray[i].ChangedPlayerNumber (main.gameData.players);
		}
		if (main.gameData.players == 2) {
			gfx.AddPlayerTwoSigns ();
		}
    }

    /// <summary>
    /// True while a player with an automatic weapon holds shoot or still has hold frames left.
    /// </summary>
    public bool IsShooting() {
        if(playerOnA && player.weaponAutomatic) {
            if(shootKey || shootHold > 0) {
                return true;
            }
        }
        if (playerOnB && playerB.weaponAutomatic) {
            if (shootKeyB || shootHoldB > 0) {
                return true;
            }
        }
        return false;
    }

    public void ScoreFromPickup(int inPlayerNr, int inId, float inX, float inY) {
        int tAdd = GetScoreValue(inId);
        AddToGameScore(inPlayerNr, tAdd);
		ShowScorePopup(tAdd.ToString(), inX, inY);
    }

	/// <summary>
	/// Id 1 is worth 100, 2 is 250, 3 is 500, 4 is 1000 and 5 is 500. Any other id falls back to
	/// 100.
	/// </summary>
	public int GetScoreValue (int inId) {
		if (inId == 1) {
			return 100;
        }
		if (inId == 2) {
			return 250;
        }
		if (inId == 3) {
			return 500;
        }
		if (inId == 4) {
			return 1000;
        }
		if (inId == 5) {
			return 500;
        }
		return 100;
	}

    /// <summary>
    /// Any player number other than 1 is added to player two's score.
    /// </summary>
    public void AddToGameScore (int inPlayerNr, int inVal) {
        if (inPlayerNr == 1) {
            player1Score += inVal;
        } else {
            player2Score += inVal;
        }
    }

    /// <summary>
    /// Completion is checked before adding, and only player kills count toward it: player1Kills +
    /// player2Kills + inVal. Example: killsNeeded 20 with 19 so far: a kill of 1 completes it.
    /// Kills for any other number go to unclaimedKills with a warning. Every kill is logged in
    /// killHistory.
    /// </summary>
    public void AddKill (int inPlayerNr = 0, int inVal = 1) {
        if (player1Kills + player2Kills + inVal >= killsNeeded && killsComplete == false) {
            killsComplete = true;
            hud.ShowGameKills(inPlayerNr==1?2:1,false);
        }
        if (inPlayerNr == 1) {
            player1Kills += inVal;
            hud.ShowGameKills(1);
        } else if (inPlayerNr == 2) {
            player2Kills += inVal;
            hud.ShowGameKills(2);
        } else {
            unclaimedKills += inVal;
            Debug.LogWarning("Warning: Unclaimed kill recorded attributed to: " + inPlayerNr);
        }
        killHistory.Add(new KillPoint(inPlayerNr,inVal,levelTime));
    }

	private void SetScorePopups () {
		scorePopupLength = 4;
		scorePopupArray = new ScorePopup[scorePopupLength];
		for (int i = 0; i < scorePopupLength; i++) {
			scorePopupArray [i] = new ScorePopup (main);
		}
		scorePopupNr = -1;
	}

	/// <summary>
	/// Reuses the four popups in turn, so a fifth quick popup replaces the first.
	/// </summary>
	public void ShowScorePopup (string inVal, float inX, float inY) {
		scorePopupNr++;
		if (scorePopupNr >= scorePopupLength) {
			scorePopupNr = 0;
		}
		scorePopupArray [scorePopupNr].ShowScore (inVal, inX, inY);
	}

	private void SetExplosions () {
        bigExplosionLength = 8;
        bigExplosionArray = new BigExplosion[bigExplosionLength];
		for (int i = 0; i < bigExplosionLength; i++) {
            bigExplosionArray[i] = new BigExplosion(main);
        }
        bigExplosionNr = -1;
    }

	/// <summary>
	/// Cycles through the eight explosions. The ninth in quick succession restarts the first even
	/// if it is still playing.
	/// </summary>
	public void StartBigExplosion (float inX, float inY, int inVer, float inSpeedX = 0, float inSpeedY = 0, string inLayer = "Effects", bool inSound = true, int inRotation = 0, int inWaitTime=0, float inBouncePower=1.0f, bool inDebris=true) {
		bigExplosionNr++;
		if (bigExplosionNr >= bigExplosionLength) {
			bigExplosionNr = 0;
		}
		bigExplosionArray [bigExplosionNr].Start (inX, inY, inVer, inSpeedX, inSpeedY, inLayer, inDebris, inSound, inRotation, inWaitTime, inBouncePower);
	}

    /// <summary>
    /// Shows the explosion at the bomb's position, then shifts the hurt centre before applying it.
    /// The rotation becomes 90 or -90 from the sign of inSpeedX, minus 90. Types 1 and 2 move it 16
    /// or 8 units along that angle, and type 3 moves it 24 units toward smaller Y. Example: no
    /// speed and rotation 0 give -90, which moves the centre up 16 for type 1.
    /// </summary>
    public void StartBigExplosion(Hurt.Bomb inHurt, int inVer, float inSpeedX = 0, float inSpeedY = 0, string inLayer = "Effects", bool inSound = true, int inRotation = 0, int inWaitTime=0, float inBouncePower = 1.0f, bool inDebris=true) {
        StartBigExplosion((int)inHurt.x, (int)inHurt.y, inVer, inSpeedX, inSpeedY, inLayer, inSound, inRotation, inWaitTime, inBouncePower, inDebris);
        if (inSpeedX > 0) {
            inRotation = 90;
        } else if (inSpeedX < 0) {
            inRotation = -90;
        }
        inRotation -= 90;
        if (inVer == 1) {
            inHurt.x += Mathf.Cos(inRotation * 0.017453292f) * 16;
            inHurt.y += Mathf.Sin(inRotation * 0.017453292f) * 16;
        }else if(inVer == 2) {
            inHurt.x += Mathf.Cos(inRotation * 0.017453292f) * 8;
            inHurt.y += Mathf.Sin(inRotation * 0.017453292f) * 8;
        } else if(inVer == 3) {
            inHurt.y -= 24;
        }
        DoBeHurt(inHurt);
    }
	
	/// <summary>
	/// True if a bullet is behind the point, heading toward it, and inside the band from inHeight
	/// above the point down to it.
	/// </summary>
	public bool CheckBulletComing(float inX, float inY, float inHeight) {
		Bullet tObj;
		for (int i = 0; i < bulletLength; i++) {
			tObj = bulletArray [i];
			if ((tObj.x < inX && tObj.direction == 1) || (tObj.x > inX && tObj.direction == -1)) {
				if ((tObj.y<inY && tObj.y>(inY-inHeight))) {
                    return true;
                }
			}
		}
        return false;
    }

    /// <summary>
    /// The count is taken first because KillBullet shrinks bulletLength. Each removed bullet still
    /// gets its explosion check.
    /// </summary>
    private void ClearBullets() {
        int tCount = bulletLength;
        for (int i = 0; i < tCount; i++) {
            KillBullet(0);
        }
    }

	/// <summary>
	/// Steps players' shooting, then every bullet. Each bullet moves by its weapon's pattern,
	/// updates its animation frames, and is tested tile by tile along its travel for walls and
	/// material effects. Bullets that expire, leave the screen or hit something are removed with an
	/// explosion check.
	/// </summary>
	void GoBullets () {
		if (playerOnA) {
            if (player.goShoot || player.kickOnly) {
                shoot.GoShoot(player);
			}
			// Reload time is cleared once the shot timer runs out and the player is no longer
			// pressing or holding shoot.
			if (player.playerShootTime > 0) {
				player.playerShootTime--;
            } else {
                if (player.weaponReloadTime > 0 && shootKey==false && shootHold==0) {
                    player.weaponReloadTime = 0;
                }
            }
		}
		if (playerOnB) {
            if (playerB.goShoot || playerB.kickOnly) {
                shoot.GoShoot(playerB);
			}
			if (playerB.playerShootTime > 0) {
				playerB.playerShootTime--;
            }else {
                if (playerB.weaponReloadTime > 0 && shootKeyB == false && shootHoldB == 0) {
                    playerB.weaponReloadTime = 0;
                }
            }
        }

		if (bulletLength == 0) return;

        Bullet tObj;
		int tX;
		int tLocation;
		int tMaterial;
		bool tKill;
		float tY = 0;
		bool hitWall=false;
		for (int i = 0; i < bulletLength; i++) {
			tKill = false;
			tObj = bulletArray [i];
			if (hitWall) {
				hitWall = false;
			}
            tY = tObj.y;
			// Weapon 1013 gets 1 percent air drag and 0.15 gravity per frame.
			if(tObj.weaponId == 1013) {
                tObj.speedX*=0.99f;
                tObj.x += tObj.speedX;
				tObj.speedY += 0.15f;
                tObj.y += tObj.speedY;
            }else if (tObj.weaponId == 19 || tObj.weaponId==1011) {
				tObj.x += tObj.speedX;
                // Weapons 19 and 1011 weave around their start Y with a sine wave whose amplitude
                // grows with age. Example: time 6 and speedX 7 give an angle of 90 degrees and an
                // amplitude of (6 + 2^0.85) * speedY ≈ 7.8 * speedY.
                tObj.y = tObj.startY + Mathf.Sin(tObj.time * 15 * 0.0174533f * (tObj.speedX / 7)) * (6 + Mathf.Pow(tObj.time / 3f, 0.85f)) * tObj.speedY;
            } else {
				tObj.x += tObj.speedX;
				tObj.y += tObj.speedY;
            }

            tObj.UpdatePos();
			tObj.time++;

			// These weapons swap sprites at frames 8, 12 and 16 and end at frame 24. Weapon 1001
			// instead lasts until frame 36.
			if (tObj.weaponId == 1 || tObj.weaponId == 1001 || tObj.weaponId== 6 || tObj.weaponId==1006 || tObj.weaponId==21) {
				if (tObj.time % 4 == 0) {
					int tTime = (int)((float)tObj.time / 4);
					if (tTime == 2) {
						tObj.SetBullet (4);
					} else {
						if (tTime == 3) {
							tObj.SetBullet (5);
						} else {
							if (tTime == 4) {
								tObj.SetBullet (6);
							} else {
								if (tTime == 6 && tObj.weaponId!=1001 || tTime == 9) {
									tKill = true;
                                }
                            }
                        }
                    }
                }
            }
			// Weapons 10000 and 10001 stay put for 8 frames, because the move is undone. They then
			// step through effect frames every 3 or 2 frames and end at frame 32 or 23. Example:
			// weapon 10000 at frame 31 shows frame (31 - 8) / 3 = 7.
			if (tObj.weaponId == 10000) {
                if (tObj.time - 5 >= 27) {
                    tKill = true;
                    tObj.SetSprite(null);
				} else {
                    if(tObj.time - 8 < 0) {
                        tObj.x -= tObj.speedX;
                    } else if((tObj.time-8)%3==0) {
                        tObj.SetSprite(effects.effectFrames["shotgun"][(tObj.time-8)/3]);
                    }
				}
			} else if (tObj.weaponId == 10001) {
                if (tObj.time - 5 >= 18) {
                    tObj.SetSprite(null);
                    tKill = true;
                } else {
                    if (tObj.time - 8 < 0) {
                        tObj.x -= tObj.speedX;
                    } else if((tObj.time-8)%2==0) {
						tObj.SetSprite(effects.effectFrames["sawedoff"][(tObj.time-8)/2]);
                    }
                }
			}
            if(tObj.changeTime != 0 && tObj.time >= tObj.changeTime) {
                tObj.ChangeToSprite();
            }
            // Alternate bullets switch between two sprites, changing every 2 frames.
            if (tObj.bulletAlt) {
                int tVal = tObj.time % 4;
                if(tVal == 0) {
                    tObj.SetBullet(tObj.bulletVer);
                }
                if(tVal == 2) {
                    tObj.SetBulletAlt(tObj.bulletVer);
                }
            }
			// Version 3 trails smoke every other frame and falls faster at higher sideways speed.
			// Falling over open space sets hitWall, so the sweep below treats material 1 as solid
			// too.
			if (tObj.bulletVer == 3) {
				if (tObj.time % 2 == 0)
					effects.AddEffect ("smoke4", 3, tObj.x - tObj.speedX, tObj.y - tObj.speedY, 1, UnityEngine.Random.Range (-0.3f, 0.3f), 1);
				tObj.speedY += 0.028f * Mathf.Abs (tObj.speedX);
				if (!IsLocGround ((int)tObj.x, (int)tY) && tObj.speedY > 0)
                    hitWall = true;
            }

            // Tests as many tiles ahead as the bullet covers per frame. Example: speed 20 with
            // tileSize 16 tests the current tile and the next. A bullet with speedX 0 runs no
            // passes, so it gets no wall or screen check here.
            for(int k = 0; k < Mathf.CeilToInt(Mathf.Abs(tObj.speedX/tileSize)); k++) {
                tX = (int)LimitVal ((int)tObj.x / tileSize + Mathf.Sign(tObj.speedX) * k, 0, maxX);
			    tLocation = (int)LimitVal ((int)tObj.y / tileSize, 0, maxY) * tileLengthX + tX;
			    tMaterial = levelMaterial [tLocation];
				// Normal bullets end 80 units outside the view. Bullets allowed off screen end
				// only 20 units out while still moving away.
				if (!tObj.liveOffScreen) {
					if (tObj.x < (camX / myRes) - 80 || tObj.x > (camX / myRes) + camWidth + 80) {
						tKill = true;
					}
				} else {
					if (tObj.x < (camX / myRes) - 20 && tObj.speedX < 0) {
						tKill = true;
					} else if (tObj.x > (camX / myRes) + camWidth + 20 && tObj.speedX > 0) {
						tKill = true;
					}
				}

				if (tMaterial > 1 || (hitWall && tMaterial == 1)) {
                    // Material 3 and bullets marked skipWall pass through.
                    if (tMaterial != 3 && !tObj.skipWall) {
                        tObj.hitWall = true;
						// The four material groups go to BulletHitRightWall as versions 1 to 4. If
						// it returns true, the bullet ends and the sweep stops. If false, the
						// bullet keeps flying, and the material check below is skipped for this
						// tile.
						if (tMaterial == 4 || tMaterial == 5 || tMaterial == 6) {
							if(BulletHitRightWall(1, tObj, k)) {
								tKill = true;
                                break;
                            }
							tKill = false;
                            continue;
						} else if (tMaterial == 30 || tMaterial == 31 || tMaterial == 32) {
							if (BulletHitRightWall(2, tObj, k)) {
								tKill = true;
								break;
							}
							tKill = false;
							continue;
						} else if (tMaterial == 33 || tMaterial == 34 || tMaterial == 35) {
							if (BulletHitRightWall(3, tObj, k)) {
								tKill = true;
								break;
							}
							tKill = false;
							continue;
						} else if (tMaterial == 36 || tMaterial == 37 || tMaterial == 38) {
							if (BulletHitRightWall(4, tObj, k)) {
								tKill = true;
								break;
							}
							tKill = false;
							continue;
						}else if(IsWall(tMaterial, false) || (hitWall && tMaterial == 1)) {
							tKill = true;
							if (tObj.direction == -1 && tObj.damage != 0) {
								float tObjX = (tX + 1) * tileSize;
								effects.AddEffect ("smoke2", 4, -8 + tObj.x, -10 + tObj.y, 1, 0, 1, null, "Enemies3");
                                
                                if(tObj.bulletVer == 18) {
                                    effects.AddEffect("blueSmoke", 4, tObjX, tObj.y, 0, 0, tObj.direction, null, "Effects", 0, 0, null, 0, 1, ((UnityEngine.Random.value > 0.5f) ? -1 : 1));
                                }else if(tObj.bulletVer == 14 || tObj.bulletVer == 17) {
                                    if(tObj.weaponId == 1013) {
                                        DoDroneBulletImpact(tObj);
                                    } else {
                                        effects.AddEffect("greenSmoke", 4, tObjX, tObj.y, 0, 0, tObj.direction, null, "Effects", 0, 0, null, 0, 1, ((UnityEngine.Random.value > 0.5f) ? -1 : 1));
                                    }
                                }else if(tObj.bulletVer != 15 && tObj.bulletVer != 16 && tObj.bulletVer != 17) {

                                    flyingObjects.StartDebris(6, tObjX, tObj.y, 0.2f + UnityEngine.Random.value * 3f, -3 + UnityEngine.Random.value * 3f, 0, 0, 480);
                                    flyingObjects.StartDebris(5, tObjX, tObj.y, 0.2f + UnityEngine.Random.value * 3f, -3 + UnityEngine.Random.value * 3f, 0, 0, 480);
                                    flyingObjects.StartDebris(6, tObjX, tObj.y, 0.2f + UnityEngine.Random.value * 3f, -3 + UnityEngine.Random.value * 3f, 0, 0, 480);
                                    effects.AddEffect("hitconcrete", 4, tObjX, tObj.y, 0, 0, tObj.direction, null, "Effects");

                                }
                                snd.PlayHitConcrete(tObj.x - GetPlayerCenterX());
                                break;
							}else {
								if(tObj.bulletVer == 14 && tObj.weaponId == 1013) {
									DoDroneBulletImpact(tObj);
                                }
                                break;
							}
                        }
                    }
                }
                // Material effects (through bulletEffects) run for bullets with a hit-material
                // version below weapon 10000. Player bullets only qualify when older than 14
                // frames and not aimed at an aim object.
                if (!tKill && tObj.hitMaterialVersion > 0 && tObj.weaponId < 10000) {
                    if (tObj.owner == null || (CheckAimAtObject(tObj.direction, tObj.x, tObj.y + 20, false) == 0 &&
                        tObj.time > 14)) {
                        tKill = bulletEffects.CheckBullet(tObj, tMaterial);
                    }
                }
			}
            tObj.UpdatePos();

            // Removal steps the index back so the bullet that moves into this slot is processed
            // next.
            if (tObj.time > tObj.maxTime || tKill == true) {
                CheckBulletExplosion(tObj);
                tObj.End ();
				bulletArray.RemoveAt (i); 
				i--;
				bulletLength--;
			}
		}

	}
    void DoDroneBulletImpact(Bullet b) {
		// Y is snapped down to a multiple of 16. Example: y 37 gives 32, the top of its 16-unit
		// row.
		int tMovY = (int)(b.y / 16) * 16;
		effects.AddEffect("greenimpact", 3, b.x, tMovY, 0, 0, b.direction, null, "Effects");
		snd.PlayLevelGameSound("DroneImpact", b.x - GetPlayerCenterX(), 1f);
		effects.AddEffect("greenBzz", 3, b.x + UnityEngine.Random.Range(-2f, 2f), tMovY - UnityEngine.Random.Range(6f, 10f), 0, 0, 1, null, "Effects", 1000, 0, null, 20);
        for(int i=0; i<8; i++) {
            flyingObjects.StartDebris(17, b.x, b.y - 6, UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(-6f, -3f), 0, 0, 480);
        }
    }

	/// <summary>
	/// Decides what a bullet does against a wall tile. It returns false, letting the bullet
	/// continue, when an enemy or player is just in front of it. Otherwise it adds holes, debris
	/// and sound by material version and returns true. Non-damaging bullets return true with no
	/// effects.
	/// </summary>
	bool BulletHitRightWall (int inVer, Bullet tObj, int inPos) {
		if (CheckEnemyOrPlayerInFrontOfBullet (tObj))
			return false;
        if (tObj.damage != 0) {
            // If the tile above is empty the bullet drops 10 units, and if the tile below is empty
            // it rises 10, so the hole lands on the solid part.
            if(GetTileMaterial((int)tObj.x / tileSize, (int)(tObj.y-8) / tileSize)==0) {
                tObj.y = tObj.y + 10;
            }else if (GetTileMaterial((int)tObj.x / tileSize, (int)(tObj.y + 8) / tileSize) == 0) {
                tObj.y = tObj.y - 10;
            }
			// The effect point is jittered around the bullet and moved along by inPos tiles of 16
			// units, matching the sweep step that found the wall.
			float tEffectX = (int)(-12 + UnityEngine.Random.value * 14 + tObj.x + inPos * 16);
			float tEffectY = (int)(-6 + UnityEngine.Random.value * 16 + tObj.y);
			if (tObj.bulletVer == 18) {
				flyingObjects.AddBulletHole(6, tEffectX, tEffectY);
                effects.AddEffect("blueSmoke", 4, tObj.x, tObj.y, 0, 0, 1, null, "Effects", 0, 0, null, 0, 1, ((UnityEngine.Random.value > 0.5f) ? -1 : 1));
                switch(inVer) {
                    case 1:
                        snd.PlayHitConcrete(tEffectX - GetPlayerCenterX());
                        flyingObjects.StartDebris(6,tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        flyingObjects.StartDebris(5, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        flyingObjects.StartDebris(6,tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        break;
                    case 2:
                        snd.PlayHitWood(tEffectX - GetPlayerCenterX());
                        flyingObjects.StartDebris(8, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        flyingObjects.StartDebris(7, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        flyingObjects.StartDebris(8, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        break;
                    case 3:
                        snd.PlayHitGlass(tEffectX - GetPlayerCenterX());
                        flyingObjects.StartDebris(3,tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        flyingObjects.StartDebris(2, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        flyingObjects.StartDebris(3,tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        break;
                    case 4:
                        snd.PlayHitMetal(tEffectX - GetPlayerCenterX());
                        flyingObjects.StartDebris(6, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        flyingObjects.StartDebris(11, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        flyingObjects.StartDebris(6, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                        break;
                }
                return true;
            }
            // Weapons 19 and 1011 only add impact effects for version 14. Other versions end
            // without debris.
            if (tObj.weaponId == 19 || tObj.weaponId==1011) {
                if(tObj.bulletVer == 14 || tObj.bulletVer == 17) {
                    effects.AddEffect("greenSmoke", 4, tObj.x, tObj.y, 0, 0, 1, null, "Effects", 0, 0, null, 0, 1, ((UnityEngine.Random.value > 0.5f) ? -1 : 1));
                }
                if(tObj.bulletVer == 14) {
                    flyingObjects.AddBulletHole(7, tEffectX, tEffectY);
                    switch (inVer) {
                        case 1:
                            snd.PlayHitConcrete(tEffectX - GetPlayerCenterX());
                            flyingObjects.StartDebris(6, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            flyingObjects.StartDebris(5, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            break;
                        case 2:
                            snd.PlayHitWood(tEffectX - GetPlayerCenterX());
                            flyingObjects.StartDebris(8, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            flyingObjects.StartDebris(7, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            flyingObjects.StartDebris(8, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            break;
                        case 3:
                            snd.PlayHitGlass(tEffectX - GetPlayerCenterX());
                            flyingObjects.StartDebris(3, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            flyingObjects.StartDebris(2, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            flyingObjects.StartDebris(3, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            break;
                        case 4:
                            snd.PlayHitMetal(tEffectX - GetPlayerCenterX());
                            flyingObjects.StartDebris(6, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            flyingObjects.StartDebris(11, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            flyingObjects.StartDebris(6, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                            break;
                    }
                    return true;
                }else {
                    return true;
                }
            }
			if (inVer == 1) {
                flyingObjects.StartDebris(6, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                flyingObjects.StartDebris(5, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                flyingObjects.StartDebris(6, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                // About 30 percent of right-moving bullets on the first material group ricochet
                // instead of making the plain impact.
                if (UnityEngine.Random.value * 100 > 70 && tObj.direction==1) {
                    effects.AddRichochet((int)tObj.x, (int)tObj.y, -1);
                    snd.PlayRicochet(tEffectX - GetPlayerCenterX());
                    flyingObjects.AddBulletHole(1, tObj.x, tObj.y);
                    effects.AddEffect("hitconcrete", 4, tObj.x, tObj.y, 0, 0, 1, null, "Effects");

                } else {
                    effects.AddEffect("smoke2", 4, -8 + tEffectX, -10 + tEffectY, -1, 0, 1, null, "GUI");
                    flyingObjects.AddBulletHole(1, tEffectX, tEffectY);
                    effects.AddEffect("hitconcrete", 4, tEffectX, tEffectY, 0, 0, 1, null, "Effects");
                    snd.PlayHitConcrete(tEffectX - GetPlayerCenterX());
				}

			} else if (inVer == 2) {
                flyingObjects.AddBulletHole(4, tEffectX, tEffectY);
                snd.PlayHitWood (tEffectX - GetPlayerCenterX());
				effects.AddEffect ("hitconcrete", 4, tObj.x, tObj.y, 0, 0, 1, null, "Effects");
				flyingObjects.StartDebris (8, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
				flyingObjects.StartDebris (7, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
				flyingObjects.StartDebris (8, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
			} else if (inVer == 3) {
                flyingObjects.AddBulletHole(5, tEffectX, tEffectY);
				snd.PlayHitGlass (tEffectX - GetPlayerCenterX());
				flyingObjects.StartDebris (3, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
				flyingObjects.StartDebris (2, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
				flyingObjects.StartDebris (3, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
			} else if (inVer == 4) {
                flyingObjects.AddBulletHole(3, tEffectX, tEffectY);
				snd.PlayHitMetal (tEffectX - GetPlayerCenterX());
				flyingObjects.StartDebris (6, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                flyingObjects.StartDebris (11, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
                flyingObjects.StartDebris (6, tEffectX, tEffectY, -0.2f - UnityEngine.Random.value * 3f, -3f + UnityEngine.Random.value * 3f, 0, 0, 480);
			}
		}
		return true;
	}

	/// <summary>
	/// Enemy bullets check the present players and player bullets check living enemies. Both use a
	/// 40-unit square starting at the bullet and extending toward larger X and Y.
	/// </summary>
	bool CheckEnemyOrPlayerInFrontOfBullet (Bullet tObj) {
        if (tObj.owner == null) {
            if ((playerOnA && player.locX > tObj.x && player.locX < tObj.x + 40 && player.locY > tObj.y && player.locY < tObj.y + 40) ||
                (playerOnB && playerB.locX > tObj.x && playerB.locX < tObj.x + 40 && playerB.locY > tObj.y && playerB.locY < tObj.y + 40)) {
                return true;
            }
		} else {
			if (CheckEnemiesInRect (new Rect (tObj.x, tObj.y, 40, 40)))
				return true;
        }
		return false;
	}

	/// <summary>
	/// Counts as an enemy only an active object with health whose type name contains "Enemy".
	/// </summary>
	bool CheckEnemiesInRect (Rect inRect) {
		GeneralObject tObj;
		Vector2 tVect;
		tVect = new Vector2 ();
		for (int i = 0; i < objectLength; i++) {
			tObj = objectArray [i];
			tVect.x = tObj.x;
			tVect.y = tObj.y;
			if (inRect.Contains (tVect) && tObj.health > 0 && tObj.GetType().ToString().Contains("Enemy")) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Horizontal test only, with a 20-unit margin.
	/// </summary>
	public bool IsInsideScreen (float inX, float inY) {
		if (inX < (camX / myRes) - 20 || inX > (camX / myRes) + camWidth + 20)
			return false;
		return true;
    }

	public bool IsWeapon (string inString) {
		if (gameValues.GetWeaponId (inString) == -1) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Fixed name-to-id table for throwables, 1 to 9. Unknown names give -1. GetThrowName is its
	/// inverse.
	/// </summary>
	public int GetThrowId (string s) {
		if (s == "grenade") {
			return 1;
		}
		if (s == "shuriken") {
			return 2;
		}
		if (s == "sentrygun") {
			return 3;
		}
		if (s == "c4") {
			return 4;
		}
		if (s == "molotov") {
			return 5;
		}
		if (s == "boomerang") {
			return 6;
		}
		if (s == "knife") {
			return 7;
		}
		if (s == "tomahawk") {
			return 8;
		}
		if (s == "cluster") {
			return 9;
		}
		return -1;
	}

    public string GetThrowName(int id) {
        if (id == 1) {
            return "grenade";
        }
        if (id == 2) {
            return "shuriken";
        }
        if (id == 3) {
            return "sentrygun";
        }
        if (id == 4) {
            return "c4";
        }
        if (id == 5) {
            return "molotov";
        }
        if (id == 6) {
            return "boomerang";
        }
        if (id == 7) {
            return "knife";
        }
        if (id == 8) {
            return "tomahawk";
        }
        if (id == 9) {
            return "cluster";
        }
        return null;
    }

	public bool IsThrow (string inString) {
		if (GetThrowId (inString) == -1) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Gives a player a weapon and updates the HUD, sound and flash. "maingun" uses the character's
	/// own rate and power and no ammo limit. Any other weapon marks "WeaponGrabbed" for the level.
	/// Clearing shootHold stops a held burst from carrying over to the new weapon.
	/// </summary>
	public void SetWeapon (Player inP, string inVer, int inAmmo, bool inShow = true) {
		int tWeaponId = gameValues.GetWeaponId (inVer);
		bool tSameVer = tWeaponId == inP.weaponId;
		if (inVer == "maingun") {
			inP.SetWeapon (tWeaponId, inAmmo, gameValues.GetPlayerWeaponRate ("main" + inP.character), gameValues.GetWeaponAutomatic (inVer), gameValues.GetPlayerWeaponPower ("main" + inP.character, 0), gameValues.GetWeaponWidth (inVer), -1, true);
		} else {
			inP.SetWeapon (tWeaponId, inAmmo, gameValues.GetPlayerWeaponRate (inVer), gameValues.GetWeaponAutomatic (inVer), gameValues.GetPlayerWeaponPower (inVer, 0), gameValues.GetWeaponWidth (inVer), gameValues.GetWeaponAmmo (inVer), true);
            if(!levelPersistentFlags.Contains("WeaponGrabbed")) {
                levelPersistentFlags.Add("WeaponGrabbed");
            }
        }
		inP.avatar.SetWeapon (inVer);
        if (inShow) {
            if (inVer == "katanamono") {
                // Two weapons have a one-time voice line per level, and only after levelTime 120,
                // so lines do not play during the level's opening.
                if (levelPersistentFlags.Contains("MonoSwordComment") == false && levelTime > 120) {
                    snd.PlayPlayerLevelClip(inP, "special", false, true, true, "MonoSword" + UnityEngine.Random.Range(1, 3));
                    levelPersistentFlags.Add("MonoSwordComment");
                }
            } else if (inVer == "mac") {
                if (levelPersistentFlags.Contains("macVoiceline") == false && levelTime > 120) {
                    snd.PlayPlayerLevelClip(inP, "special", false, true, true, "EasterEgg1");
                    levelPersistentFlags.Add("macVoiceline");
                }
            } else if (tSameVer == false && atBounty == false && (main.gameData.areaNr + 1) * 10 + (main.gameData.levelNr + 1) <= gameValues.GetWeaponPickupTrigger(inVer)) {
                if (snd.CheckWeaponCommentTime(100)) {
                    if (levelTime > 120) {
                        snd.PlayPlayerLevelClip(inP, "FindingBigGuns");
                    }
                    snd.SetWeaponCommentTime();
                }
            }

        }
        int tPlayerNr = inP.playerNr;
		hud.ShowWeapon (tPlayerNr, inVer, inAmmo);
		// Weapon sounds only reload when the weapon changes or the main gun is set.
		if (!tSameVer || inVer == "maingun") {
			snd.SetWeapon (tWeaponId, tPlayerNr);
		}
		if (inShow) {
			hud.FlashWeapon (tPlayerNr);
        } else {
			inP.StopFlash ();
        }
		if (inP.playerNr == 1) {
			shootHold = 0;
        } else {
			shootHoldB = 0;
        }
	}

	/// <summary>
	/// Cooldown grants do not mark "WeaponGrabbed". Only player one's on-screen throw button
	/// reflects whether ammo is left.
	/// </summary>
	public void SetThrowable (Player inP, string inVer, int inThrowAmmo, bool inShow = true, int inCoolDown=0) {
		int tThrowId = GetThrowId (inVer);
		int tPlayerNr = inP.playerNr;
        if(inCoolDown == 0 && !levelPersistentFlags.Contains("WeaponGrabbed")) {
            levelPersistentFlags.Add("WeaponGrabbed");
        }
		inP.SetThrowable (tThrowId, inThrowAmmo, inCoolDown);
		hud.ShowThrowable (tPlayerNr, inVer, inThrowAmmo);
		if (tPlayerNr == 1) {
			if (inThrowAmmo != 0) {
				gfx.SetThrowButtonVal (1);
			} else {
				gfx.SetThrowButtonVal (0);
			}
		}
        if (inShow) {
			hud.FlashThrowable (tPlayerNr);
        } else {
			inP.StopFlash ();
        }
	}

	/// <summary>
	/// The burst and its sound play at every gore setting. Flying gore and the spine effect need
	/// gore level 2 or more.
	/// </summary>
	public void StartGore (float inX, float inY, float inForceX = 0, float inForceY = 0) {
		effects.AddEffect ("goreexplode", 4, inX, inY, 0, 0, 1, null, "Effects", 9890);
		effects.AddEffect ("goreexplode", 4, inX, inY - 10, 0, 0, 1, null, "Effects", 9890, 0, null, 6);
		snd.PlayGoreExplode (inX - GetPlayerCenterX ());
        if (gfx.gore < 2)
            return;
		flyingObjects.AddGore (inX, inY, inForceX, inForceY);
		effects.AddEffect ("explodespine", 5, inX, inY, LimitVal (inForceX, -1, 1), 0, (inForceX < 0) ? -1 : 1, null, "Effects", 200000);
	}

    public void StartMechanicalGore(float inX, float inY, float inForceX=0, float inForceY=0) {
        effects.AddEffect("smoke3", 3, inX, inY, 0, 0, 1, null, "Effects");
        snd.PlayLevelGameSound("MowManExplode", (inX - GetPlayerCenterX())/2, 1f);
        // Twenty-two pieces of large debris in total: 8 of each of two kinds, then 6 of a third,
        // each with random speed, spin and draw order.
        for (int i = 0; i < 8; i++) {
            flyingObjects.StartLargeDebris(gfx.GetEffect2Frames(new int[] { 67, 68, 69, 70, 71, 72 }), inX, inY, UnityEngine.Random.Range(-4f, 4f), UnityEngine.Random.Range(-4f, -0.5f), (UnityEngine.Random.value > 0.5f) ? -1 : 1, UnityEngine.Random.Range(0, 2), 4, 0, 0.4f).SetAnimation(6, true, true).SetSortingOrder(UnityEngine.Random.Range(5,20));
            flyingObjects.StartLargeDebris(gfx.GetEffect2Frames(new int[] { 73, 74, 75, 76, 77, 78 }), inX, inY, UnityEngine.Random.Range(-4f, 4f), UnityEngine.Random.Range(-4f, -0.5f), (UnityEngine.Random.value > 0.5f) ? -1 : 1, UnityEngine.Random.Range(0, 2), 3, 0, 0.5f).SetAnimation(5, true, true).SetSortingOrder(UnityEngine.Random.Range(5, 20));
        }
        for (int i = 0; i < 6; i++) {
            flyingObjects.StartLargeDebris(gfx.GetEffect2Frames(new int[] { 61, 62, 63, 64, 65, 66 }), inX, inY, UnityEngine.Random.Range(-4f, 4f), UnityEngine.Random.Range(-4f, -0.5f), (UnityEngine.Random.value > 0.5f) ? -1 : 1, UnityEngine.Random.Range(0, 2), 2, 2, 0.6f).SetAnimation(4, true, true).SetSortingOrder(UnityEngine.Random.Range(5, 20));
        }
        effects.AddEffect("mowmanspine", 5, inX, inY, LimitVal(inForceX, -1, 1), 0, (inForceX < 0) ? -1 : 1, null, "Effects", 200000);
        flyingObjects.PlayEffectFromAnim(10001, inX + 16, inY + 16, true, true);
    }

	/// <summary>
	/// Does nothing with gore off. Calls within 200 ms of the last spray are skipped unless
	/// inForce, and StartOil shares that timer. Each of 4 to 7 rounds throws four drops. It then
	/// scans up to 7 tiles toward larger X for a wall material and splashes the first one found.
	/// </summary>
	public void StartBlood (float inX, float inY, int inDir, int inHurt, int inHealth = 1000, bool inForce=false) {
        if (gfx.gore == 0) return;
        float tTime = Time.time * 1000;
        if (inForce==false && tTime - bloodTime < 200) {
            return;
        }
        bloodTime = tTime;

        string tVer = "blood1";
		if (UnityEngine.Random.Range (1, 2) == 2) {
			tVer = "blood2";
		}
		bool hitWall = true;
		if (hitWall) {
			effects.AddEffect (tVer, 4, inX, inY, 0, 0, inDir, null, "Effects");
        }
		int tCount = UnityEngine.Random.Range (4, 8);
		int i;
		for (i = 0; i < tCount; i++) {
			if (hitWall) {
				flyingObjects.StartFlyingBlood (inX, inY + UnityEngine.Random.Range (-2f, 2f), inDir * UnityEngine.Random.Range (2f, 3f), -UnityEngine.Random.Range (0.1f, 2f), 188, 193);
				flyingObjects.StartFlyingBlood (inX, inY + UnityEngine.Random.Range (-2f, 2f), inDir * UnityEngine.Random.Range (2f, 3f), UnityEngine.Random.Range (0f, 1f), 188, 193);
			}
			flyingObjects.StartFlyingBlood (inX, inY + UnityEngine.Random.Range (-2f, 2f), -inDir * UnityEngine.Random.Range(1f, 2f), -UnityEngine.Random.Range (0f, 1f), 188, 193);
			flyingObjects.StartFlyingBlood (inX, inY + UnityEngine.Random.Range (-2f, 2f), -inDir * UnityEngine.Random.Range(2f, 3f), -UnityEngine.Random.Range (0.1f, 1f), 188, 193);
        }
		int tMaterial;
		int tLocX = (int)inX / tileSize;
		int tLocY = (int)inY / tileSize;
		for (i = 1; i < 8; i++) {
			tMaterial = GetTileMaterial (tLocX + i, tLocY);
			if (tMaterial > 1 && tMaterial!=3) {
                // Only the listed wall materials take a splash. The position moves down 16 when
                // the tile above differs and up 8 when the tile below differs, so the mark sits
                // inside the wall.
                if (tMaterial == 4 || tMaterial == 5 || tMaterial == 6 || (tMaterial>29 && tMaterial<39)) {
                    int tFrameId = UnityEngine.Random.Range(467, 467 + ((inHurt > 20) ? 2 : 4));
                    int movX = (tLocX + i) * tileSize - tileSize / 2 + UnityEngine.Random.Range(0, tileSize) + 2;
                    int movY = tLocY * tileSize - tileSize / 2 + UnityEngine.Random.Range(0, tileSize);
                    if(GetTileMaterial(tLocX + i, tLocY - 1) != tMaterial) {
                        movY += 16;
                    } else if(GetTileMaterial(tLocX + i, tLocY + 1) != tMaterial) {
                        movY -= 8;
                    }
                    flyingObjects.StartBloodSplash(gfx.GetEffectFrame(tFrameId), movX, movY, i);
                    bool tNoFlow = false;
                    if(GetTileMaterial(tLocX + i - 1, tLocY+1)==2) {
                        tNoFlow = true;
                    }
                    // Heavy hits, meaning hits reaching the remaining health or over 40, add 1 to
                    // 4 streams that run down from the splash, each starting later than the one
                    // before.
                    if(inHurt>=inHealth || inHurt > 40) {
                        int flowCount = UnityEngine.Random.Range(1, 5);
                        for(int t=0; t<flowCount; t++) {
                            flyingObjects.StartBloodFlow(movX + UnityEngine.Random.Range(-6, 6), movY + UnityEngine.Random.Range(-6, tNoFlow?-4:9), i, i + t * UnityEngine.Random.Range(10, 15));
                        }
                    }
                    break;
				}
			}
		}
    }

    /// <summary>
    /// Skipped on conveyor tiles. A line of 4 to 7 units is drawn only where the ground continues
    /// at that offset and the spot just above it is open.
    /// </summary>
    public void StartSmallGroundBlood(float inX, float inY, int inDir) {
        if (gfx.gore == 0) return;
        if(GetTileMoving(inX, inY + 8)!=0) return;
        int tWidth = UnityEngine.Random.Range(4, 8);
                    
        if(IsLocGround((int)inX + tWidth*inDir, (int)inY + 4) && !IsLocGround((int)inX + tWidth * inDir, (int)inY-4)) {
            flyingObjects.StartSmallBloodLine(inX, inY, tWidth, inDir);
        }
    }

    /// <summary>
    /// Finds how far ground continues each side of the body (20, 14 or 8 units) and draws a
    /// horizontal line that far. Random vertical drips are added where ground extends 14 units or
    /// more.
    /// </summary>
    public void StartGroundBlood(float inX, float inY) {
        if (gfx.gore == 0) return;
        if (GetTileMoving(inX, inY + 8) != 0) return;

        int downWidth = 0;

        if (IsLocGround((int)inX + 20, (int)inY + 4) && !IsLocGround((int)inX + 20, (int)inY-4)) {
            downWidth = 20;
        }else if (IsLocGround((int)inX + 14, (int)inY + 4) && !IsLocGround((int)inX + 14, (int)inY - 4)) {
            downWidth = 14;
        } else if (IsLocGround((int)inX + 8, (int)inY + 4) && !IsLocGround((int)inX + 8, (int)inY - 4)) {
            downWidth = 8;
        }

        if (downWidth > 0) {
            flyingObjects.StartBloodLine("hline", inX, inY, 6, downWidth, 1);
            
        }

        if (downWidth == 20 && GetRandomNumber()>0.5f) {
            flyingObjects.StartBloodLine("vline", inX+ UnityEngine.Random.Range(12, 17), inY, UnityEngine.Random.Range(140, 180), UnityEngine.Random.Range(2, 8), 1);
        }

        if (downWidth > 8) {
            flyingObjects.StartBloodLine("vline", inX + UnityEngine.Random.Range(0, 9), inY, UnityEngine.Random.Range(70, 120), UnityEngine.Random.Range(2, 8), 1);
        }

        downWidth = 0;

        if (IsLocGround((int)inX - 20, (int)inY + 4) && !IsLocGround((int)inX - 20, (int)inY - 4)) {
            downWidth = 20;
        }else if (IsLocGround((int)inX - 14, (int)inY + 4) && !IsLocGround((int)inX - 14, (int)inY - 4)) {
            downWidth = 14;
        } else if (IsLocGround((int)inX - 8, (int)inY + 4) && !IsLocGround((int)inX - 8, (int)inY - 4)) {
            downWidth = 8;
        }
        if (downWidth > 0) {
            flyingObjects.StartBloodLine("hline", inX, inY, 10, downWidth, -1);
            
        }

        if (downWidth == 20 && GetRandomNumber() > 0.5f) {
            flyingObjects.StartBloodLine("vline", inX + UnityEngine.Random.Range(-16, -11), inY, UnityEngine.Random.Range(140, 180), UnityEngine.Random.Range(2, 8), 1);
        }

        if (downWidth > 8 && GetRandomNumber() > 0.3f) {
            flyingObjects.StartBloodLine("vline", inX - UnityEngine.Random.Range(-9, -3), inY, UnityEngine.Random.Range(70, 120), UnityEngine.Random.Range(2, 8), 1);
        }
    }

	/// <summary>
	/// Oil version of StartBlood's drops, sharing its 200 ms throttle but without the force option
	/// or wall splash.
	/// </summary>
	public void StartOil (float inX, float inY, int inDir) {
		float tTime = Time.time * 1000;
		if (tTime - bloodTime < 200) {
			return;
		}
		bloodTime = tTime;

		bool hitWall = true;
		if (hitWall) {
			effects.AddEffect ((UnityEngine.Random.value < 0.5f) ? "oil1" : "oil2", 4, inX, inY, 0, 0, inDir, null, "Effects");
		}
		int tCount = UnityEngine.Random.Range (4, 8);
		int i;
		for (i = 0; i < tCount; i++) {
			if (hitWall) {
				flyingObjects.StartFlyingBlood (inX, inY + UnityEngine.Random.Range (-2f, 2f), inDir * UnityEngine.Random.Range (2f, 3f), -UnityEngine.Random.Range (0.1f, 2f), 444, 449);
				flyingObjects.StartFlyingBlood (inX, inY + UnityEngine.Random.Range (-2f, 2f), inDir * UnityEngine.Random.Range (2f, 3f), UnityEngine.Random.Range (0f, 1f), 444, 449);
			}
			flyingObjects.StartFlyingBlood (inX, inY + UnityEngine.Random.Range (-2f, 2f), -inDir * UnityEngine.Random.Range(1f, 2f), -UnityEngine.Random.Range (0f, 1f), 444, 449);
			flyingObjects.StartFlyingBlood (inX, inY + UnityEngine.Random.Range (-2f, 2f), -inDir * UnityEngine.Random.Range(2f, 3f), -UnityEngine.Random.Range (0.1f, 1f), 444, 449);
        }
	}

	/// <summary>
	/// Switches between the carried special weapon and the main gun. Holding the main gun with a
	/// stored swap weapon brings the swap back. Holding a special weapon with ammo stores it as the
	/// swap and shows it on the avatar. Dead players cannot swap.
	/// </summary>
	public void SwapCurrentWeaponForMain (Player inPlayer) {
        if (inPlayer.health < 1) { return; }
		if (inPlayer.weaponId == 0) {
			if (inPlayer.swapWeaponAmmo > 0 && inPlayer.swapWeaponId > 0) {
                string tVal = gameValues.GetWeaponName(inPlayer.swapWeaponId);
                SetWeapon (inPlayer, tVal, inPlayer.swapWeaponAmmo,false);
				snd.PlayClaimGun (inPlayer.swapWeaponId, inPlayer.character.ToString ());
				EndSwapWeapon (inPlayer);
            }
		} else {
			if (inPlayer.weaponAmmo <= 0) { return; }
            SetSwapWeapon (inPlayer, inPlayer.weaponId, inPlayer.weaponAmmo);
			SetWeapon (inPlayer, "maingun", -1, false);
			snd.PlayClaimGun (0, inPlayer.character.ToString ());	
		}
	}

	private void EndSwapWeapon (Player inPlayer) {
		inPlayer.swapWeaponId = 0;
		inPlayer.swapWeaponAmmo = 0;
		inPlayer.avatar.EndSwapWeapon ();
	}

	/// <summary>
	/// The avatar shows two frames from the weapon's pickup sheet, starting at the frame given by
	/// gameValues.
	/// </summary>
	private void SetSwapWeapon (Player inPlayer, int inSwapId, int inSwapAmmo) {
		inPlayer.swapWeaponId = inSwapId;
		inPlayer.swapWeaponAmmo = inSwapAmmo;
		string tString = gameValues.GetWeaponName (inSwapId);
		int tSwapWeaponStarFrame = gameValues.GetSwapWeaponStartFrame(tString);
		int tSortingOrder = gameValues.GetSwapWeaponSortingOrder(tString);
		inPlayer.avatar.StartSwapWeapon (gfx.GetLevelGfxFrames ("Pickups/" + tString,new int[] {tSwapWeaponStarFrame, tSwapWeaponStarFrame + 1}),tSortingOrder);
	}

	/// <summary>
	/// With the main gun out, drops the stored swap weapon, or the throwable if there is none.
	/// Otherwise drops the current weapon as a full or empty pickup and goes back to the main gun.
	/// Pickups are thrown opposite to the player's facing.
	/// </summary>
	public void DropCurrentWeaponForMain (Player inPlayer) {
        if (inPlayer.health < 1) return;
        float tDropY = inPlayer.locY;
		if (inPlayer.weaponId == 0) {
			if (inPlayer.swapWeaponAmmo > 0 && inPlayer.swapWeaponId > 0) {
				string tVer = gameValues.GetWeaponName (inPlayer.swapWeaponId);
				gfx.GetPickup (tVer, inPlayer.locX, tDropY, 0, "throw", inPlayer.swapWeaponAmmo, - inPlayer.playerDir);
				EndSwapWeapon (inPlayer);
            } else {
                DropCurrentThrow(inPlayer);
            }
        } else {
            string tVer = gameValues.GetWeaponName(inPlayer.weaponId);
            if(inPlayer.weaponAmmo>0 && tVer!=null) {
                gfx.GetPickup(tVer, inPlayer.locX, tDropY, 0, "throw", inPlayer.weaponAmmo, - inPlayer.playerDir);
                snd.PlayGameSound("DropWeapon");
            }else {
                if(tVer!=null) {
                    gfx.GetPickup(tVer, inPlayer.locX, inPlayer.locY, 0, "throwEmpty", inPlayer.weaponAmmo, - inPlayer.playerDir);
                    snd.PlayGameSound("DropWeapon");
                }
                inPlayer.SetReloading(0);
            }
            SetWeapon(inPlayer, "maingun", -1);
            snd.PlayClaimGun(0, inPlayer.character.ToString());
		}
	}

	/// <summary>
	/// Makes room for a new weapon by dropping the current one. A stored swap weapon becomes the
	/// current one first. Picking up the same weapon drops nothing, unless it is a melee weapon at
	/// full ammo or weapon id 24 or 25. The drop uses whichever of the pickup's and the player's Y
	/// is larger.
	/// </summary>
	public void DropCurrentWeaponForNew (Player inPlayer, string inVer, float inX, float inY) {
        int tWeaponId = gameValues.GetWeaponId(inVer);
		if (inPlayer.weaponId == 0) {
           if(inPlayer.swapWeaponAmmo > 0 && inPlayer.swapWeaponId>0) {
				if(inPlayer.swapWeaponId == tWeaponId && (!gameValues.GetWeaponIsMelee(inVer) || (inPlayer.swapWeaponAmmo < gameValues.GetWeaponAmmo(inVer)))) {
					if(tWeaponId != 24 && tWeaponId != 25) {
						return;
					}	
				}
				inPlayer.weaponId = inPlayer.swapWeaponId;
				inPlayer.weaponAmmo = inPlayer.swapWeaponAmmo;
				EndSwapWeapon (inPlayer);
           }else {
				return;
			}
		}
		if(inPlayer.weaponId == tWeaponId && (!gameValues.GetWeaponIsMelee(inVer) || (inPlayer.weaponAmmo < gameValues.GetWeaponAmmo(inVer)))) {
			if(tWeaponId != 24 && tWeaponId != 25) {
				return;
			}
		}
        string tVer = gameValues.GetWeaponName(inPlayer.weaponId);
        if(inPlayer.weaponAmmo>0 && tVer!=null) {
			float tDropY = inY;
			if (inPlayer.locY > tDropY) 
				tDropY = inPlayer.locY;
			gfx.GetPickup(tVer, inPlayer.locX, tDropY, 0, "throw", inPlayer.weaponAmmo, - inPlayer.playerDir);
		}else {
            if(tVer!=null) {
                gfx.GetPickup(tVer, inPlayer.locX, inPlayer.locY, 0, "throwEmpty", inPlayer.weaponAmmo, - inPlayer.playerDir);
            }
            inPlayer.SetReloading(0);
        }
    }


	/// <summary>
	/// Drops the current throwable's remaining ammo as a pickup before a different one is taken. A
	/// held remote is triggered first.
	/// </summary>
	public void DropCurrentThrowForNew (Player inPlayer, string inVer, float inX, float inY) {
        int tThrowId = GetThrowId(inVer);
		
        if (inPlayer.throwId < 1)
            return;
		if (inPlayer.throwId == tThrowId)
			return;
		if (inPlayer.holdRemote) {
			inPlayer.TriggerRemote (true);
		}
		if (inPlayer.throwAmmo > 0) {
			string tString = GetThrowName (inPlayer.throwId);
			if (tString != null) {
				gfx.GetPickup (tString, inPlayer.locX, inPlayer.locY, 0, "throw", inPlayer.throwAmmo, - inPlayer.playerDir);
            }
		}
	}

	/// <summary>
	/// Skipped when there is no throwable, when ammo is -1 or when the player is dead. Otherwise it
	/// triggers a held remote, drops the remaining ammo and resets the player to the main
	/// throwable.
	/// </summary>
	public void DropCurrentThrow (Player inPlayer) {
        if (inPlayer.throwId < 1)
			return;
		if (inPlayer.throwAmmo == -1)
			return;
        if (inPlayer.health < 1)
            return;
        if (inPlayer.holdRemote) {
			inPlayer.TriggerRemote (true);
		}
		snd.PlayGameSound ("DropWeapon");
		if (inPlayer.throwAmmo > 0) {
			string tString = GetThrowName (inPlayer.throwId);
			if (tString != null) {
				gfx.GetPickup (tString, inPlayer.locX, inPlayer.locY, 0, "throw", inPlayer.throwAmmo, - inPlayer.playerDir);
			}
		}
		inPlayer.SetMainThrowable ();
    }
    


    /// <summary>
    /// StartGameDone does the same without changing gameStatus.
    /// </summary>
    public void StartLevelDone() {
        gameStatus = "levelDone";
        snd.StopWeaponLoops();
        main.mainMenu.StartLevelComplete();
        EventCallActiveObjects("leveldone");
    }

    public void StartGameDone() {
        snd.StopWeaponLoops();
        main.mainMenu.StartLevelComplete();
        EventCallActiveObjects("leveldone");
    }

    public void ContinueLevelComplete(bool inAreaComplete) {
        ResetGame(inAreaComplete ? "areacomplete" : "levelcomplete");
    }

    public void SetPauseObject(GeneralObject o) {
        pauseObject = o;
    }

    public void ClearPauseObject() {
        pauseObject = null;
    }

	/// <summary>
	/// The returned index is the id later passed to SetCheckpoint.
	/// </summary>
	public int AddCheckpoint (GeneralObject inCheckpoint) {
		checkpointList.Add (inCheckpoint);
		return checkpointList.Count - 1;
	}

	/// <summary>
	/// Stores the players with the checkpoint flag and counts the checkpoint in a persistent int.
	/// The continue death and time counters start over from here.
	/// </summary>
	public void SetCheckpoint (int inId, bool inStoreItems = true, bool inAtBounty = false) {
		StorePlayersData (true, inStoreItems);
        AddLevelPersistentInt("checkpoint", 1);
        continueDeaths = 0;
        continueTime = 0;
        checkpointId = inId;
		atBounty = inAtBounty;
    }

    public float GetBountyHurt(string inId) {
        if (bountyHurt.ContainsKey(inId)) {
            return bountyHurt[inId];
        }
        return 1;
    }

    public void SetBountyHurt(string inId, float inVal) {
        if (bountyHurt.ContainsKey(inId)) {
            bountyHurt[inId] = inVal;
        } else {
            bountyHurt.Add(inId, inVal);
        }
    }

    public bool CheckCeaseFire(float inVal=0f) {
        return false;
    }

    public void TryStartVictoryAnim () {
        if (playerOnA) {
            player.TryStartVictoryAnim();
        }
        if (playerOnB) {
            playerB.TryStartVictoryAnim();
        }
    }

	/// <summary>
	/// Moves a value one step-th of the way to its target and snaps when within inExact. Example:
	/// from 0 toward 80 with 8 steps gives 10, then 18.75, and so on.
	/// </summary>
	public float SmoothTo (float fromVal, float toVal, float steps, float inExact = 0.2f) {
		fromVal += (toVal - fromVal) / steps;
		if (Mathf.Abs (fromVal - toVal) < inExact) {
			fromVal = toVal;
		}
		return fromVal;
	}

	/// <summary>
	/// Like SmoothTo, but each move is capped at ±inLimit.
	/// </summary>
	public float LimitSmoothTo (float inLimit, float fromVal, float toVal, float steps, float inExact = 0.2f) {
		fromVal += LimitVal ((toVal - fromVal) / steps, -inLimit, inLimit);
		if (Mathf.Abs (fromVal - toVal) < inExact) {
			fromVal = toVal;
		}
		return fromVal;
	}

	public int LimitInt (int inVal, int minVal, int maxVal) {
		if (inVal < minVal) {
			return minVal;
        }
		if (inVal > maxVal) {
			return maxVal;
        }
		return inVal;
	}

	public float LimitVal (float inVal, float minVal, float maxVal) {
		if (inVal < minVal) {
			return minVal;
        }
		if (inVal > maxVal) {
			return maxVal;
        }
		return inVal;
	}

	public void DestroyGameObject (GameObject inObj) {
		Destroy (inObj);
	}

	/// <summary>
	/// Edges that touch count as overlapping because the tests use strict greater-than. Example:
	/// a.xMax 10 and b.x 10 intersect.
	/// </summary>
	public bool Intersect (Rect a, Rect b) {
		if (a.x > b.xMax)
			return false;

		if (b.x > a.xMax)
			return false;

		if (a.y > b.yMax)
			return false;

		if (b.y > a.yMax)
			return false;

		return true;
	}

    /// <summary>
    /// Tests and hits each present player separately, so both can be hit by one call. Dashing
    /// players are skipped when inSkipIfDashing is set.
    /// </summary>
    public bool CheckHitPlayers(float inX1, float inX2, float inY1, float inY2, int inDir, float inSpeedX, float inSpeedY, int inHurt, bool inSkipDuck = false, bool inSkipCover = false, bool inSkipIfDashing=false) {
        bool tVal = false;
        if (playerOnA) {
            if (!inSkipIfDashing || !player.IsDashing(false)) {
                if (CheckHitPlayer(player, inX1, inX2, inY1, inY2, inDir, inSpeedX, inSpeedY, inHurt, inSkipDuck, inSkipCover)) {
                    tVal = true;
                }
            }
        }
        if (playerOnB) {
            if (!inSkipIfDashing || !playerB.IsDashing(false)) {
                if (CheckHitPlayer(playerB, inX1, inX2, inY1, inY2, inDir, inSpeedX, inSpeedY, inHurt, inSkipDuck, inSkipCover)) {
                    tVal = true;
                }
            }
        }
        return tVal;
    }

    /// <summary>
    /// Treats the player's position as a point inside the box. Flashing (unless inAlwaysHurt),
    /// exploding, getting-back-up, dead and covered (when inSkipCover) players are not hit. With
    /// inSkipDuck, ducking, sliding or reviving players within 32 units of the box bottom are not
    /// hit either. A hit calls SetHit.
    /// </summary>
    public bool CheckHitPlayer (Player inP, float inX1, float inX2, float inY1, float inY2, int inDir, float inSpeedX, float inSpeedY, int inHurt, bool inSkipDuck = false, bool inSkipCover=false, bool inAlwaysHurt=false) {
        if (inP.locX < inX1)return false;
        if (inP.locX > inX2)return false;
        if (inP.locY < inY1)return false;
		if (inP.locY > inY2)return false;
		if ((!inAlwaysHurt && inP.flashing > 0) || inP.gameStatus == "explosion" || inP.gameStatus=="getbackup")
            return false;
		if (inSkipCover && inP.PlayerInCover ())
			return false;
		if (inP.gameStatus == "dead")
			return false;
		if (inSkipDuck && inP.locY > inY2 - 32) {
			if (inP.IsDucking () || inP.IsSliding () || inP.IsReviving()) {
				return false;
			}
		}
		inP.SetHit (inDir, inSpeedX, inSpeedY, inHurt, inAlwaysHurt);
		return true;
	}

	/// <summary>
	/// Checks both players without stopping early, so the result is true if either collides.
	/// </summary>
	public bool CheckPointCollidePlayers (float inX, float inY, bool inAllowHiding = false, bool inSkipDash = false) {
		bool tVal = false;
		if (playerOnA) {
			if (CheckPointCollidePlayer (player, inX, inY, inAllowHiding, inSkipDash)) {
				tVal = true;
			}
        }
		if (playerOnB) {
			if (CheckPointCollidePlayer (playerB, inX, inY, inAllowHiding, inSkipDash)) {
				tVal = true;
			}
		}
		return tVal;
    }

	/// <summary>
	/// The body is 20 units wide and reaches 37 units above the position when standing, or 27 when
	/// ducking or sliding. With inAllowHiding, a player at hide level 3 is missed.
	/// </summary>
	public bool CheckPointCollidePlayer (Player inP, float inX, float inY, bool inAllowHiding = false, bool inSkipDash = false) {
		if (inSkipDash && inP.IsDashing (false))
			return false;
		if (inX > inP.locX + 10) {
			return false;
        }
		if (inX < inP.locX - 10) {
			return false;
        }
		if (inY > inP.locY) {
			return false;
        }
		if (inP.IsDucking () || inP.IsSliding ()) {
			if (inY < inP.locY - 27) {
				return false;
			}
		} else {
			if (inY < inP.locY - 37) {
				return false;
			}
		}
		if (inAllowHiding && inP.hideVal==3) {
			return false;
        }
		return true;
	}

	/// <summary>
	/// Stops at the first player that overlaps.
	/// </summary>
	public bool CheckRectCollidePlayers (Rect inRect) {
		bool tVal = false;
		if (playerOnA) {
			if (CheckRectCollidePlayer (player, inRect)) {
				return true;
			}
		}
		if (playerOnB) {
			if (CheckRectCollidePlayer (playerB, inRect)) {
				return true;
			}
		}
		return tVal;
	}

    public bool CheckRectHurtPlayers(Rect inRect, int inDir, float inSpeedX, float inSpeedY, int inHurt, int inCoverPierce = 2, bool inIgnoreSliding = false,bool inIgnoreDucking=false,  bool inAlwaysHurt = false, int inHurtSource=3, bool inSkipDash = false) {
        bool tVal = false;
        // | binds tighter than &&, so this reads as playerOnA && ((noHurt == 0) | inAlwaysHurt) &&
        // .... inCoverPierce must be at least the player's hide level. The default of 2 reaches
        // players hidden up to level 2.
        if (playerOnA && (player.noHurt == 0) | inAlwaysHurt && player.dontRevive == false && player.health > 0 && inCoverPierce >= player.hideVal) {
            if (!inIgnoreSliding || !player.IsSliding()) {
                if (!inIgnoreDucking || !player.IsDucking()) {
                    if (!inSkipDash || !player.IsDashing(false)) {
                        if (CheckRectCollidePlayer(player, inRect)) {
                            player.SetHit(inDir, inSpeedX, inSpeedY, inHurt, inAlwaysHurt, inHurtSource);
                            tVal = true;
                        }
                    }
                }
            }
        }
        if (playerOnB && (playerB.noHurt == 0) | inAlwaysHurt && playerB.dontRevive == false && playerB.health > 0 && inCoverPierce >= playerB.hideVal) {
            if (!inIgnoreSliding || !playerB.IsSliding()) {
                if (!inIgnoreDucking || !playerB.IsDucking()) {
                    if (!inSkipDash || !playerB.IsDashing(false)) {
                        if (CheckRectCollidePlayer(playerB, inRect)) {
                            playerB.SetHit(inDir, inSpeedX, inSpeedY, inHurt, inAlwaysHurt, inHurtSource);
                            tVal = true;
                        }
                    }
                }
            }
        }
        return tVal;
    }

    /// <summary>
    /// The body box is 18 by 36 above the position. Ducking, sliding or reviving lowers it to 26,
    /// with its top moved down 10.
    /// </summary>
    public bool CheckRectCollidePlayer(Player inP, Rect inRect) {
        Rect pRect = new Rect(inP.locX-9, inP.locY-36, 18, 36);
        if(inP.IsDucking() || inP.IsSliding() || inP.IsReviving()) {
            pRect.height = 26;
            pRect.y += 10;
        }
        return pRect.Overlaps(inRect);
    }

    public bool CheckPlayersHitRect(Rect inRect) {
        if (playerOnA) {
            if (CheckPlayerHitRect(player, inRect)) {
                return true;
            }
        }
        if (playerOnB) {
            if (CheckPlayerHitRect(playerB, inRect)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Point test of the player's position only, with no body size.
    /// </summary>
    public bool CheckPlayerHitRect(Player inPlayer, Rect inRect) {
        Vector2 tVec = new Vector2(inPlayer.locX, inPlayer.locY);
        if (inRect.Contains(tVec)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Quadratic ease-in-out where inEnd is the total change added to inStart. Example: with
    /// duration 60 and change 1, frames 15, 30 and 45 give 0.125, 0.5 and 0.875.
    /// </summary>
    public float EaseInOut(float inTime, float inStart, float inEnd, float inDuration) {
        float t = inTime / (inDuration / 2);
        if (t < 1) return inEnd / 2 * t * t + inStart;
        return -inEnd / 2 * ((t - 1) * (t - 3) - 1) + inStart;

    }

    /// <summary>
    /// Quadratic ease-in. Unlike EaseInOut, inEnd here is the end value.
    /// </summary>
    public float EaseIn(float inTime, float inStart, float inEnd, float inDuration) {
        float t = inTime / inDuration;
        return (inEnd - inStart) * t * t + inStart;
    }

    /// <summary>
    /// Quadratic ease-out with time clamped at the duration. Example: time 5 of 10 from 0 to 10
    /// gives 7.5.
    /// </summary>
    public float EaseOut(float inTime, float inStart, float inEnd, float inDuration) {
        if (inTime > inDuration) inTime = inDuration;
        float t = inTime / inDuration;
        return -(inEnd - inStart) * t * (t - 2) + inStart;
    }

    /// <summary>
    /// Writes the session state into progressData. Each player whose reference exists is written,
    /// slot 0 for player and slot 1 for playerB, even if no longer on. inStoreItems decides whether
    /// weapons and throwables are kept.
    /// </summary>
    public void StorePlayersData (bool inCheckpoint, bool inStoreItems) {
        var tData = main.gameData.progressData;
        tData.levelDataStored = true;
        tData.checkpoint = inCheckpoint;
        tData.storeItems = inStoreItems;
        tData.continues = continues;
        tData.time = gameTime;
        tData.unclaimedKills = unclaimedKills;
        for (int i = 0; i < stashTaken.Length; i++) {
            tData.stashTaken[i] = stashTaken[i];
        }
        if (player != null) {
            StorePlayerData(player, 0, inStoreItems);
		}
		if (playerB != null) {
            StorePlayerData(playerB, 1, inStoreItems);
		}
        tData.levelDataStored = true;
    }

    /// <summary>
    /// Health is always stored. Without items, all weapon and throwable fields are blanked, so a
    /// restart starts with the defaults. Score and kills go by slot.
    /// </summary>
    public void StorePlayerData (Player inP, int inPlayerNr, bool inStoreItems) {
        PlayerData tData = main.gameData.GetPlayerData(inPlayerNr);
        if (inP != null) {
            tData.health = inP.health;
            if (inStoreItems) {
                tData.weapon = gameValues.GetWeaponName(inP.weaponId);
                tData.ammo = inP.weaponAmmo;
                tData.throwable = this.GetThrowName(inP.throwId);
                tData.throwableAmmo = inP.throwAmmo;
                tData.swapWeaponId = inP.swapWeaponId;
                tData.swapWeaponAmmo = inP.swapWeaponAmmo;
            } else {
                tData.weapon = null;
                tData.ammo = 0;
                tData.throwable = null;
                tData.throwableAmmo = 0;
                tData.swapWeaponId = 0;
                tData.swapWeaponAmmo = 0;
            }
        } else {
            tData.ClearStoredLevelData();
        }
        if (inPlayerNr == 0) {
            tData.score = player1Score;
            tData.kills = player1Kills;
        }else {
            tData.score = player2Score;
            tData.kills = player2Kills;
        }
    }

    /// <summary>
    /// Restores stash flags unconditionally, and the rest only when data was stored. After the
    /// first fetch of a non-checkpoint store, the data is marked as a checkpoint store without
    /// items, so later fetches restore no items. killsComplete is recomputed from the restored
    /// counts.
    /// </summary>
    public void FetchPlayersData () {
        ProgressData tData = main.gameData.progressData;
        for (int i = 0; i < stashTaken.Length; i++) {
            stashTaken[i] = tData.stashTaken[i];
        }
        if (!tData.levelDataStored) return;
        if (tData.unclaimedKills > 0) {
            unclaimedKills = tData.unclaimedKills;
        }
        if (playerOnA) {
            FetchPlayerData(player, 0);
        }
        if(playerOnB) {
            FetchPlayerData(playerB, 1);
        }
        if (tData.checkpoint == false) {
            tData.storeItems = false;
        }
        tData.checkpoint = true;
        killsComplete = player1Kills + player2Kills >= killsNeeded;
        hud.UpdateKills();
    }

    /// <summary>
    /// Queues the sound clips that FetchPlayerData will need, using the same conditions, so they
    /// can load before the player's items are set.
    /// </summary>
    public void PreloadFetchPlayersData() {
        if (!main.gameData.progressData.levelDataStored) return;
        if (playerOnA) {
            PreloadFetchPlayerData(player, 0);
        }
        if (playerOnB) {
            PreloadFetchPlayerData(playerB, 1);
        }
    }


    public void PreloadFetchPlayerData(Player inP, int inPlayerNr) {
        PlayerData tData = main.gameData.GetPlayerData(inPlayerNr);
        if(main.gameData.progressData.checkpoint==false) {
            if (tData.weapon != "maingun" && tData.weapon != null) {
                snd.AddLevelClipsFromId(tData.weapon);
            }
            if(tData.throwable != null) {
                snd.AddLevelClipsFromId(tData.throwable);
            }

            if (tData.swapWeaponId > 0) {
                snd.AddLevelClipsFromId(gameValues.GetWeaponName(tData.swapWeaponId));
            }
        } else {
            if(main.gameData.progressData.storeItems) {
                if (tData.weapon != "maingun" && tData.weapon != null) {
                    snd.AddLevelClipsFromId(tData.weapon);
                }
                if (tData.throwable != null) {
                    snd.AddLevelClipsFromId(tData.throwable);
                }
                if (tData.swapWeaponId > 0) {
                    snd.AddLevelClipsFromId(gameValues.GetWeaponName(tData.swapWeaponId));
                }
            }
        }
    }

    /// <summary>
    /// Non-checkpoint data, carried over from a level start, restores the weapon, health above
    /// zero, throwable and swap weapon. Checkpoint data restores items only if they were stored and
    /// ends a swap weapon that was not stored. Boomerang, knife and tomahawk reset to the main
    /// throwable instead of being restored. Score and kills are restored only when above zero.
    /// </summary>
    public void FetchPlayerData (Player inP, int inPlayerNr) {
        PlayerData tData = main.gameData.GetPlayerData(inPlayerNr);
        if (main.gameData.progressData.checkpoint == false) {
            if (tData.weapon != "maingun" && tData.weapon!=null) {
                snd.AddLevelClipsFromId(tData.weapon);
                SetWeapon(inP, tData.weapon, tData.ammo, false);
            }
            if(tData.health > 0) {
                inP.health = tData.health;
                hud.ShowHealth(inPlayerNr + 1, inP.health);
            }
			string tVal = tData.throwable;
			if (tVal != null) {
				snd.AddLevelClipsFromId (tVal);
				if (tVal != "boomerang" && tVal != "knife" && tVal != "tomahawk") {
					SetThrowable (inP, tData.throwable, tData.throwableAmmo, false);
				} else {
					inP.SetMainThrowable ();
				}
			}

			if (tData.swapWeaponAmmo > 0 && tData.swapWeaponId > 0) {
				SetSwapWeapon (inP, tData.swapWeaponId, tData.swapWeaponAmmo);
            }
        } else {
            if (main.gameData.progressData.storeItems) {
                if (tData.ammo > 0 && tData.weapon != "maingun" && tData.weapon!=null) {
                    snd.AddLevelClipsFromId(tData.weapon);
                    SetWeapon(inP, tData.weapon, tData.ammo, false);
                }
                if (tData.swapWeaponAmmo > 0 && tData.swapWeaponId > 0) {
                    SetSwapWeapon(inP, tData.swapWeaponId, tData.swapWeaponAmmo);
                } else {
                    EndSwapWeapon(inP);
                }
                string tVal = tData.throwable;
                if (tVal != null) {
                    snd.AddLevelClipsFromId(tVal);
                    if (tVal != "boomerang" && tVal != "knife" && tVal != "tomahawk") {
                        SetThrowable(inP, tData.throwable, tData.throwableAmmo, false);
                    } else {
                        inP.SetMainThrowable();
                    }
                }
            }
        }
        if (tData.score > 0) {
            if (inPlayerNr == 0) {
                player1Score = tData.score;
            } else {
                player2Score = tData.score;
            }
        }
        if (tData.kills > 0) {
            if (inPlayerNr == 0) {
                player1Kills = tData.kills;
            } else {
                player2Kills = tData.kills;
            }
        }
    }



	public void ClearPlayersData () {
		main.gameData.progressData.ClearStoredLevelData ();
		main.gameData.GetPlayerData (0).ClearStoredLevelData ();
		main.gameData.GetPlayerData (1).ClearStoredLevelData ();
	}

	public void ClearPlayerData (int inPlayer = 0) {
		main.gameData.GetPlayerData (inPlayer).ClearStoredLevelData ();
	}

	/// <summary>
	/// Example: kicks in quick succession return 1, 2, 3, 4, 0, 1 and so on. Two seconds after the
	/// streak started, the count restarts, because lastKickTime only moves on a restart.
	/// </summary>
	public int GetKickPower() {
		if (Time.time > lastKickTime + 2) {
			kickPower = 0;
			lastKickTime = Time.time;
		}
		kickPower++;
		return kickPower % 5;
	}

    /// <summary>
    /// Steps through the 100-entry table and wraps from the last entry to the first.
    /// </summary>
    public float GetRandomNumber() {
        rndNr++;
        if (rndNr >= 100) {
            rndNr = 0;
        }
        return rnd[rndNr];
    }

    public void AddGuideCamRect(Rect inRect) {
        guideCamArray.Add(inRect);
        guideCamLength++;
    }

    public void AddReverbRect(Rect inRect, int inId) {
        reverbArray.Add(inRect);
        reverbIdArray.Add(inId);
        reverbLength++;
        
    }

    /// <summary>
    /// Paused frames are skipped. Outside a reverb area, one area per frame is tested round-robin
    /// against the closest player. Inside one, only leaving it is watched, which restores the
    /// default preset.
    /// </summary>
    void GoReverb () {
        if (reverbLength == 0) return;
        if (gameStatus == "pause") return;

        if(reverbOn) {
            Player inFocusPlayer = GetClosestPlayer(reverbRect.center.x, reverbRect.center.y);
            Vector2 inFocusVect = new Vector2(inFocusPlayer.locX, inFocusPlayer.locY);
            if (!reverbRect.Contains(inFocusVect)) {
                reverbId = reverbIdDefault;
                reverbOn = false;
                snd.SetReverb(reverbId);
            }
        } else {
            reverbNr++;
            if (reverbNr >= reverbLength) {
                reverbNr = 0;
            }
            Rect tCheckRect = reverbArray[reverbNr];
            Player inFocusPlayer = GetClosestPlayer(tCheckRect.center.x, tCheckRect.center.y);
            Vector2 inFocusVect = new Vector2(inFocusPlayer.locX, inFocusPlayer.locY);
            if (tCheckRect.Contains(inFocusVect)) {
                reverbRect = tCheckRect;
                reverbId = reverbIdArray[reverbNr];
                reverbOn = true;
                snd.SetReverb(reverbId);
            }
        }
    }

    /// <summary>
    /// Steps the point-of-interest camera, then the guide areas. One area per frame is tested until
    /// the closest player enters one. The guide then eases toward 1 over 120 frames, eases back to
    /// 0 over 180 frames once the player leaves, and turns off when that ease finishes.
    /// </summary>
    void GoCamGuide() {
        if (camPoiOn) {
            camPoi.FrameEvent();
        }
        if (guideCamLength == 0) return;
        if (guideCamOn) {
            guideCamY = guideCamEase.FrameEvent();
            Player inFocusPlayer = GetClosestPlayer(guideCamRect.center.x,guideCamRect.center.y); 
            Vector2 inFocusVect = new Vector2(inFocusPlayer.locX, inFocusPlayer.locY);
            if (guideCamEase.endVal != 0) {
                
                if (!guideCamRect.Contains(inFocusVect)) {
                    guideCamEase.Start(guideCamY, 0, 180,false);
                }
                
            } else {
                if (guideCamRect.Contains(inFocusVect)) {
                    guideCamEase.Start(guideCamY, 1, 120,false);
                }
                if (guideCamEase.IsDone()) {
                    guideCamOn = false;
                }
            }

        } else {
            guideCamNr++;
            if (guideCamNr >= guideCamLength) {
                guideCamNr = 0;
            }
            Rect tCheckRect = guideCamArray[guideCamNr];
            Player inFocusPlayer = GetClosestPlayer(tCheckRect.center.x, tCheckRect.center.y);
            Vector2 inFocusVect = new Vector2(inFocusPlayer.locX, inFocusPlayer.locY);
            if(tCheckRect.Contains(inFocusVect)) {
                guideCamRect = tCheckRect;
                guideCamEase.Start(guideCamY, 1, 120, false);
                guideCamOn = true;
            }
        }
    }

    /// <summary>
    /// Alternates 1 and 2: 0 becomes 1, then 2, then 3, which wraps to 1.
    /// </summary>
    public int GetNext3() {
        next3++;
        if (next3 >= 3) {
            next3 = 1;
        }
        return next3;
    }


    /// <summary>
    /// Calls Init with the next step number each frame until it returns false.
    /// </summary>
    IEnumerator ShowMessageInit () {
        int i = 0;
        while (showMessage.Init(i)) {
            i++;
            yield return null;
        }
    }

    /// <summary>
    /// Moves players near the first idle Enemy2's entrance, 50 units before it. Named dev levels
    /// use fixed coordinates instead, and one of them also sends "cheat" to active objects. If no
    /// spot is found, x stays 0 and the method returns true without moving anyone.
    /// </summary>
    public bool CheatToBounty() {
        if (player.gameStatus != PLAY) return false;
        float x=0, y=0;
        for(int i=0; i<idleObjectLength; i++) {
            Enemy2 e = idleObjectArray[i] as Enemy2;
            if(e!=null) {
                x = e.entranceRect.x - 50;
                y = e.entranceRect.center.y;
                break;
            }
        }

        if (main.devLevelName == "1-4_hoodlum") {
            x = 3416;
            y = 432;
        }
        if (main.devLevelName == "1-5_hoodlum") {
            x = 6900;
            y = 208;
        }
        if (main.devLevelName == "2-5_misconducts") {
            x = 2450;
            y = 832;
		}
        if (main.devLevelName == "3-4_heatseekers") {
            x = 3900;
            y = 96;
        }
        if (main.devLevelName == "3-5_heatseekers") {
            x = 7440;
            y = 240;
        }
        if (main.devLevelName == "4-5_no1_suspects") {
            x = 6802;
            y = 368;
        }
        if (main.devLevelName == "4-1_no1_suspects") {
            x = 7330;
            y = 310;
        }
        if (main.devLevelName == "4-5a_no1_suspects") {
            for(int i=0; i<objectLength; i++) {
                objectArray[i].EventCall("cheat");
            }
            x = 380;
            y = 48;
        }

        if (x == 0) return true;
        if (playerOnA) {
            player.MoveToPoint(x, y, 1);
            player.GoPlayer(0, 0, 0, 0, false);
        }
        if (playerOnB) {
            playerB.MoveToPoint(x - 10, y, 1);
            playerB.GoPlayer(0, 0, 0, 0, false);
        }
        InstantCam();
        GoObjects();

        return true;
    }

    /// <summary>
    /// Picks the checkpoint with the smallest X beyond the current checkpoint's X, or the leftmost
    /// one when there is none. Items are stored unless it is a plain Checkpoint, and it counts as a
    /// bounty when it is an Enemy2. The game then resets from that checkpoint.
    /// </summary>
    public bool CheatToNextCheckpoint() {
        int inId = -1;
        float inX = Single.MaxValue;
        for(int i=0; i<checkpointList.Count; i++) {
            float iX = checkpointList[i].GetX();
            if(iX < inX) {
                if(checkpointId == -1 || iX > checkpointList[checkpointId].GetX()) {
                    inId = i;
                    inX = iX;
                }
            }
        }

        if (inId != -1) {
            SetCheckpoint(inId, !(checkpointList[inId] is Checkpoint), checkpointList[inId] is Enemy2);
            restartFromCheckpoint = true;
            ResetGame("gameover");
            return true;
        }
        return false;
    }

    public void SyncAnims(int inSyncId) {
        for (int i = 0; i < idleObjectLength; i++) {
            idleObjectArray[i].EventCall("sync" + inSyncId);
        }
    }

    /// <summary>
    /// Every active object receives the call, even after one has returned true.
    /// </summary>
    public bool EventCallActiveObjects(string inVer, params float[] inVal) {
        bool tResult = false;
        for(int i=0; i<objectLength; i++) {
            if(objectArray[i].EventCall(inVer, inVal) && !tResult) {
                tResult = true;
            }
        }
        return tResult;
    }

    public bool EventCallPlayObjects(string inVer, params float[] inVal) {
        bool tResult = false;
        for (int i = 0; i < playLength; i++) {
            if (playArray[i].EventCall(inVer, inVal) && !tResult) {
                tResult = true;
            }
        }
        return tResult;
    }

    /// <summary>
    /// Picks the nearest aimable enemy in the facing direction, within 280 units sideways, with the
    /// shooter between 40 units above and 60 units below it. The score is dx + 3 * dy, and only
    /// scores under 1000 qualify. Example: dx 100 and dy 20 score 160.
    /// </summary>
    public GeneralObject GetBestAimTarget(float inX, float inY, int inDir) {
        float tMinVal = 1000;
        float tVal;
        GeneralObject tResult = null;
        GeneralObject tObj;
        for (int i=0; i < canBeHurtLength; i++) {
            tObj = canBeHurtArray[i];
            if((inDir == 1 && tObj.x > inX) || (inDir==-1 && tObj.x < inX)) {
                if (!tObj.noAim && tObj.moveVersion.Contains("Enemy")) {
                    if (Mathf.Abs(inX - tObj.x) < 280) {
                        if (inY < tObj.y + 60 && inY > tObj.y - 40) {
                            tVal = Mathf.Abs(inX - tObj.x) + Mathf.Abs(inY - tObj.y) * 3;
                            if (tVal < tMinVal) {
                                tResult = tObj;
                                tMinVal = tVal;
                            }
                        }
                    }
                }
            }
        }
        return tResult;
    }

    /// <summary>
    /// Counts every object in the hurtable list whose position lies in the rect, except
    /// inExcludeObject.
    /// </summary>
    public bool IsAnyEnemyInRect(Rect inRect, GeneralObject inExcludeObject=null) {
        GeneralObject tObj;
        Vector2 tVect = new Vector2(0, 0);
        for (int i = 0; i < canBeHurtLength; i++) {
            tObj = canBeHurtArray[i];
            tVect.x = tObj.x;
            tVect.y = tObj.y;
            if (inExcludeObject == null || tObj != inExcludeObject) {
                if (inRect.Contains(tVect)) {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsPlayerReviving() {
        if(playerOnA && player.IsReviving()) {
            return true;
        }
        if (playerOnB && playerB.IsReviving()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shuffles in place by swapping each position with a random one from the whole array, and
    /// returns the same array.
    /// </summary>
    public int[] ShuffleIntArray(int[] inArray) {
        int temp;
        for (int t = 0; t < inArray.Length; t++) {
            int r = UnityEngine.Random.Range(0, inArray.Length);
            temp = inArray[r];
            inArray[r] = inArray[t];
            inArray[t] = temp;
        }
        return inArray;
    }

    public void AddCamPoi(Rect inRect, string inMode, float inMoveX, float inMoveY, int inVersion, int inDuration, int inStartTime, float inX1, float inX2, int inAlt) {
        camPoi.Add(inRect, inMode, inMoveX, inMoveY, inVersion, inDuration, inStartTime, inX1, inX2,inAlt);
        if(!camPoiOn) {
            camPoiOn = true;
        }
    }

    /// <summary>
    /// Hands out rising sort values from -20000, wrapping back once past -100.
    /// </summary>
    public int GetCoverSorting() {
        coverSorting++;
        if(coverSorting>-100) {
            coverSorting = -20000;
        }
        return coverSorting;
    }

    /// <summary>
    /// Matches exact float positions, active objects first and then idle ones.
    /// </summary>
    public GeneralObject GetObjectAtPos(float inX, float inY, bool includeIdle = true) {
        foreach(GeneralObject o in objectArray) {
            if(o.x==inX && o.y==inY) {
                return o;
            }
        }

        foreach (GeneralObject o in idleObjectArray) {
            if (o.x == inX && o.y == inY) {
                return o;
            }
        }

        return null;
    }

    /// <summary>
    /// Twelve sparks in four rounds of three. Each round starts 2 frames after the one before,
    /// offset from inStartTime + 5.
    /// </summary>
    public void StartBigSparkle(float inX, float inY, int inDir = 1, int inStartTime = 0, string inLayer = "Effects", int inSortingNr = 1000, bool inSound=true) {
        effects.AddEffect("bigsparkle", 3, inX, inY, 0, 0, inDir, null, inLayer, inSortingNr, 0, null, inStartTime);
        if (inSound) {
            main.snd.PlaySpark(inX - GetPlayerCenterX());
        }
        int tLength = 4;
        int tLength2 = 3;
        for (int i = 0; i < tLength; i++) {
            for (int j = 0; j < tLength2; j++) {
                float tAddX = UnityEngine.Random.Range(-5f, 5f);
                float tAddY = UnityEngine.Random.Range(-5f, 5f);
                flyingObjects.StartDebris(12, inX + tAddX * inDir, inY + tAddY, UnityEngine.Random.Range(0.4f, 1.2f)*inDir, -UnityEngine.Random.Range(1f, 2.5f), UnityEngine.Random.Range(6, 30), (5 + inStartTime) + i * 2, 120);
            }
        }
    }
}
