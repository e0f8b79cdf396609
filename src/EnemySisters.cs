/*
 * Runs a boss fight against two sisters. It waits until the nearest player enters an entrance
 * rectangle, plays a scripted intro with fades, camera easing, bounty music and a voice line, and
 * then forwards every frame to both EnemySister objects and the trap controller. The boss's health
 * is the sum of both sisters' health; SisterGetHurt keeps the two equal at first and splits them
 * once the total drops far enough. The status string picks the per-frame handler: waitEntrance,
 * then intro, then startPlay, then play, or straight to startPlay when resuming from the
 * checkpoint. All voice playback goes through one shared AudioSource, which ActivateObject
 * fetches.
 */
using System;
using UnityEngine;
using Rewired;

public class EnemySisters : GeneralObject {
  /// <summary>
  /// Compared against this object's status, each sister's status and a player's gameStatus, so all
  /// of them must use the same spelling.
  /// </summary>
  private static string PLAY = "play";
  public string status;
  private string introStatus;
  public int time;
  public int checkpointId;
  private float playerStartX;
  private float playerStartY;
  public int startHealth;
  private Player player;
  /// <summary>
  /// Stays 1 unless the constructor finds the game resuming at this boss's own checkpoint.
  /// </summary>
  private float healthModifier = 1;

  protected Rect entranceRect;
  protected Vector2 entrancePoint;
  /// <summary>
  /// AddStartWall registers this as a hidden area and Kill removes it; Rect.zero marks it as
  /// already removed, so Kill does the removal only once.
  /// </summary>
  private Rect hiddenRect;

  private AudioSource audiosource;
  public BountyName bountyName;
  public EnemyHealthbar enemyHealthbar;
  protected AudioSource voice;
  /// <summary>
  /// 0 means both sisters speak and the voice is centred; 1 or 2 makes PanVoice follow that
  /// sister's x.
  /// </summary>
  private int voiceSource;

  protected int healthbarY = 60;
  /// <summary>
  /// Delays the black-bar fade, the unpause and the hand-off to startPlay in the last intro phase
  /// by this many frames.
  /// </summary>
  protected int extraIntroTime = 0;
  
  protected Vector2 camPos;
  protected Vector2 smoothCamPos;
  protected float toCamX;
  protected float toCamY;
  protected Easing easeX;
  protected Easing easeY;
  protected bool introDone;
  protected bool controlCam;
  /// <summary>
  /// Keeps IntroStartBountyFound from restarting the intro music if it is called again.
  /// </summary>
  private bool introPlayed;

  private EnemySister enemySister1;
  private EnemySister enemySister2;
  public EnemySister lastSister;
  
  /// <summary>
  /// 0 while the sisters share health equally, 1 after the split at 40%, 2 at or below 30%; any
  /// value above 1 turns on the top-platform check in FrameEvent.
  /// </summary>
  private int stageNr;
  
  private bool rageMode;
  /// <summary>
  /// commentNr cycles through 1 to 5 and rageNr through 1 to 7; both are raised before use, so the
  /// first clip played is number 1.
  /// </summary>
  private int commentNr = 0;
  private int rageNr = 0;
  
  private float lastComment;

  public int leftWallX = 7550;

  /// <summary>
  /// posArray holds (x offset, y) pairs read by GetPosNrX and GetPosNrY; posType is indexed by the
  /// same position number.
  /// </summary>
  private int[] posArray;
  private int[] posType;
  
  public bool playerCommentPlayed;

  /// <summary>
  /// Counts frames that a player spends on the top platform; it is cleared only when arrows fire.
  /// </summary>
  private int playerTopPlatformTime = 0;
  
  public EnemySistersTrap traps;

  public EnemySisters (Main inMain) : base () {
    main = inMain; 
    game = main.game;
    snd = main.snd;
    gfx = main.gfx;
    myRes = gfx.myRes;

    x = 7500;
    y = 288;
    playerStartX = 7580;
    playerStartY = 416;
    hiddenRect = new Rect(7467, 0, 64, 512);
    SetEntranceRect(new Rect(7402, 0, 1000, 512));
    status = "waitEntrance";
    string audioPath = "Audio/Voices/EnemySisters/";
    
    snd.AddLevelClip("BountyLanding", "Audio/Enemies/Enemies/BountyLanding");
    snd.AddLevelClip("IntroSisters", audioPath + "Sister1/Intro");
    snd.AddLevelClip("DyingSisters", audioPath + "Sister1/Dying");
    
    snd.AddLevelClip("MonoKatanaSwoosh", "Audio/Weapons/MonoKatanaSwoosh");
    snd.AddLevelClip("MonoKatanaHit", "Audio/Weapons/MonoKatanaHit");
    
    snd.AddLevelClip("Dash", audioPath + "Movement/Dash");
    snd.AddLevelClip("JumpFast", audioPath + "Movement/JumpFast");

    snd.AddLevelClipsFromId("shuriken");
    
    // Reading the persistent flag means the twins' player comment plays at most once per level,
    // even across continues.
    playerCommentPlayed = game.levelPersistentFlags.Contains("SistersSpecialComment");

    enemyHealthbar = new EnemyHealthbar(main, 0, 0);
    
    checkpointId = game.AddCheckpoint(this);
    // The difficulty multiplier applies only when the game is resuming at this boss's own
    // checkpoint.
    if(game.checkpointId == checkpointId) {
      healthModifier = main.gameValues.GetDynamicMultiplier(game.continueDeaths, game.continueTime);
    }
    // Each sister's base HP is scaled and truncated separately before the two are added, so
    // startHealth can fall one or two points below the scaled total.
    health = (int)(main.gameValues.GetEnemyHP("Sister1", true) * healthModifier) + (int)(main.gameValues.GetEnemyHP("Sister2", true) * healthModifier);
    startHealth = health;
    bountyName = new BountyName(main, "the dudson twins", (int)x, (int)y - (healthbarY + 10));
    easeX = new Easing(0);
    easeY = new Easing(0);
    
    enemySister1 = new EnemySister(main, 1, 7760, 288, this);
    enemySister2 = new EnemySister(main, 2, 7800, 288, this);

    // Each sister's health is scaled by the same modifier, and SetStartHealth is updated to match
    // so her health fraction starts at 1.
    enemySister1.health = (int)(enemySister1.health * healthModifier);
    enemySister1.SetStartHealth(enemySister1.health);
    enemySister2.health = (int)(enemySister2.health * healthModifier);
    enemySister2.SetStartHealth(enemySister2.health);

    enemySister1.keepActive = true;
    enemySister2.keepActive = true;

    posArray = new int[] {340, 154, 264, 288, 150, 288, 110, 352, 50, 352, 380, 352, 380, 416, 50, 416, 0, 308, 114, 154};
    posType = new int[] {0, 7, 1, 2, 1, 6, 8, 9, 4, 5, 2};
      
    enemyHealthbar.StartBossBar(true);
    bountyName.SetBossPos(true);
    
    traps = new EnemySistersTrap(main, this);
  }

  public override void ChangedPlayerNumber (int inCount) {
    UpdateMaxHp();
  }

  /// <summary>
  /// Recomputes both sisters' maximum HP for the current player count and keeps each sister's
  /// health fraction. Example: a sister at 300 of 600 has a fraction of 0.5; if her new maximum is
  /// 800, she gets 400. The boss totals are then rebuilt from the two sisters.
  /// </summary>
  public virtual void UpdateMaxHp () {
    Debug.Log ("Alert: " + game.AllPlayersAlive () + ", " + (main.gameData.players == 2));
    
    float hpFactor1 = (float)enemySister1.health / (float)enemySister1.GetStartHealth();
    float hpFactor2 = (float)enemySister2.health / (float)enemySister2.GetStartHealth();
    
    enemySister1.SetStartHealth((int)(main.gameValues.GetEnemyHP("Sister1", game.AllPlayersAlive()) * healthModifier));
    enemySister2.SetStartHealth((int)(main.gameValues.GetEnemyHP("Sister2", game.AllPlayersAlive()) * healthModifier));
    startHealth = enemySister1.GetStartHealth() + enemySister2.GetStartHealth();
    
    enemySister1.health = Mathf.RoundToInt(enemySister1.GetStartHealth() * hpFactor1);
    enemySister2.health = Mathf.RoundToInt(enemySister2.GetStartHealth() * hpFactor2);
    health = enemySister1.health + enemySister2.health;
  }

  /// <summary>
  /// Stage 0: if the combined health minus this hit would reach 40% of startHealth, the hurt sister
  /// is set to 1 and the other to half of startHealth. Example: startHealth 1000 and healths 250 +
  /// 200 with a hit of 60 gives 390 ≤ 400, so the sisters get 1 and 500. Otherwise both sisters get
  /// the average of their current health; for 300 and 260 each gets 280. Stage 1 changes no health
  /// and only moves to stage 2 at 30%.
  /// </summary>
  public void SisterGetHurt(int inSisterNr, int inHurt) {
    var lastSisterHealth = enemySister1.health;
    var secondSisterHealth = enemySister2.health;
    if(stageNr == 0) {      
      if(lastSisterHealth + secondSisterHealth - inHurt <= startHealth * 0.4f) {
        stageNr = 1;
        (inSisterNr == 1 ? enemySister1 : enemySister2).health = 1;
        (inSisterNr == 1 ? enemySister2 : enemySister1).health = startHealth/2;
        
        PlayVoice(inSisterNr, "Sister"+inSisterNr+"Hurt"+UnityEngine.Random.Range(1,6),1, false);
      }
      else {
        enemySister1.health = enemySister2.health = (lastSisterHealth + secondSisterHealth) / 2;
      }        
    }
    else if(stageNr == 1) {
      if(lastSisterHealth + secondSisterHealth - inHurt <= startHealth * 0.3f) {
        stageNr = 2;
      }
    }
  }
  
  public void TriggerPlayerVoiceline () {
    // Rolls only while both sisters still share health and the boss is below 95% health. The
    // chance grows with continueTime: at 1800 it is 0.15 + 0.35 × 0.5 = 0.325.
    if (!playerCommentPlayed && stageNr == 0 && UnityEngine.Random.value < 0.15f + 0.35f * (game.continueTime/3600f) && ((float)health/startHealth) < 0.95f) {
      if(!snd.PlayerVoiceIsPlaying()) {
        var randomPlayer = game.GetRandomPlayer();
        if(randomPlayer.InPlay()) {
          // The flag is set even when the chosen player's gameStatus is not PLAY and no clip
          // plays, so the chance is used up either way.
          playerCommentPlayed = true;
          game.levelPersistentFlags.Add("SistersSpecialComment");
          if(randomPlayer.gameStatus == PLAY) {      
            snd.PlayPlayerLevelClip(randomPlayer, "special", false, true, true, "Twins1", null);
          }
        }        
      }
    }
  }
  
  public void UpdateHealthbar() {
    health = enemySister1.health + enemySister2.health ;
    // The boss bar shows health as a fraction of startHealth; the multiply by 1f avoids integer
    // division.
    enemyHealthbar.SetHealth(health / (startHealth * 1f), true);
  }

  /// <summary>
  /// Round 1 mirrors positions from the right side and other rounds measure from the left. Example:
  /// index 0 has an offset of 340, which gives 7984 − 340 = 7644 in round 1 and 7550 + 340 = 7890
  /// otherwise.
  /// </summary>
  public int GetPosNrX(int inNr, int inRoundNr) {
    if(inRoundNr == 1) {
      return 7984 - posArray[inNr * 2];
    }
    else {
      return 7550 + posArray[inNr * 2];
    }
  }

  public int GetPosNrY(int inNr) {
    return posArray[inNr * 2 + 1];
  }

  public int GetPosNrType(int inNr) {
    return posType[inNr];
  }

  /// <summary>
  /// Moves the boss anchor x, reports the current health ratio to the bounty display and fetches
  /// the voice source once, which PlayVoice and PanVoice need.
  /// </summary>
  public override void ActivateObject () {
    x = 7780;
    game.SetBountyHurt("bounty", health / (startHealth * 1f));
    if (voice == null) {
      voice = snd.GetEnemyAudioSource();
    }
  }

  protected void SetEntranceRect(Rect inRect) {
    entranceRect = inRect;
    entrancePoint = new Vector2(0, 0);
    // The trigger sits at the rectangle's left edge and vertical middle; for (7402, 0, 1000, 512)
    // that is (7402, 256).
    SetTrigger((int)entranceRect.x, (int)entranceRect.y + (int)entranceRect.height/2);
  }

  protected virtual void DoWaitEntrance() { // Override for custom trigger calculations
    player = game.GetClosestPlayer(x, y, true);
    entrancePoint.x = player.locX;
    entrancePoint.y = player.locY;
    // When the nearest player is inside the rectangle, the sisters and traps become active and the
    // intro begins. Resetting time to 0 makes DoIntro see time 1 on the next frame, because
    // FrameEvent increments time before dispatching.
    if(entranceRect.Contains(entrancePoint)) {
      enemySister1.ActivateObject();
      enemySister2.ActivateObject();
      traps.ActivateObject();
      status = "intro"; 
      introStatus = "fadeOut";
      time = 0;
      game.StopEnemiesHuntMode();
      game.EventCallPlayObjects("thunderstop");
      game.revivePlayer.Kill();
      game.hud.skipButton.Enable();
      main.GetFade().FadeIn(null, 100);
    }
  }
  
  /// <summary>
  /// Skipped while any voice clip is playing, so hurt cries never cut off a line; the clip number
  /// is random from 1 to 5, since the integer Range excludes 6.
  /// </summary>
  public void HurtSound(int inSisterNr, float inX) {
    if(voice.isPlaying) {
      return;
    }
    PlayVoice(inSisterNr, "Sister"+inSisterNr+"Hurt"+UnityEngine.Random.Range(1,6), 1, false);
  }
  
  public void SayAttack(int inSisterNr, float inX) {
    if(voice.isPlaying) {
      return;
    }
    PlayVoice(inSisterNr, "Sister"+inSisterNr+"Attack"+UnityEngine.Random.Range(1,6), 1, false);
  }
  
  public void SayComment(int inSisterNr, float inX, bool inForce = false) {
    // Unless forced, comments wait at least 10 seconds after the last one and never overlap a
    // player voice line.
    if(!inForce && (Time.time < lastComment + 10 || snd.PlayerVoiceIsPlaying())) {
      return;
    }
    lastComment = Time.time;
    if(rageMode) {
      rageNr++;
      if(rageNr > 7) {
        rageNr = 1;
      }
      PlayVoice(inSisterNr, "Sister"+inSisterNr+"Rage"+rageNr, 1, true);
    }
    else {
      commentNr++;
      if(commentNr > 5) {
        commentNr = 1;
      }
      PlayVoice(inSisterNr, "Sister"+inSisterNr+"Comment"+commentNr, 1, true);
    }
  }

  /// <summary>
  /// The sisters and traps update every frame, whatever the status, before the status handler runs;
  /// PanVoice runs last so the voice pan follows this frame's positions.
  /// </summary>
  public override bool FrameEvent() {
    time++;
    enemySister1.FrameEvent();
    enemySister2.FrameEvent();
    traps.DoFrameEvent();
    
    // Once the twins are on the top platform, make sure that the player follows.
    if(stageNr > 1) {
      CheckPlayerTopPlatform();
    }

    if (status == PLAY) {
      DoPlay();
    }
    else if (status == "startPlay") {
      DoStartPlay();
    }
    else if (status == "waitEntrance") {
      DoWaitEntrance();
    }
    else if (status == "intro") {
      DoIntro();
    }
    
    PanVoice();
    return isOK;
  }
  
  private void CheckPlayerTopPlatform () {
    // Check if a player is on the top platform, if so start arrows after 2 seconds
    if((game.GetClosestPlayer(7760, 208, true).locY) <= 288) {
      playerTopPlatformTime++;
      if(playerTopPlatformTime > 120) {
        traps.StartArrows();
        playerTopPlatformTime = 0;
      }
    }
  }

  private void DoPlay() {
    // With both sisters alive, the anchor takes sister 1's position on even frames and sister 2's
    // on odd frames; if one sister is dead it follows the other; if both are dead it stays put.
    if(time % 2 == 0 && enemySister1.status != "dead") {
      y = enemySister1.y;
      x = enemySister1.x;
    }
    else if(enemySister2.status != "dead") {
      y = enemySister2.y;
      x = enemySister2.x;
    }
    enemyHealthbar.BossFrameEvent();
  }

  //The last character that is still alive.
  public bool IsLastDying(EnemySister inSister) {
    rageMode = true;
    if(enemySister1 != inSister) {
      if(enemySister1.status != PLAY) {
        return true;
      }
      enemySister1.StartRage();
    }
    else {
      if(enemySister2.status != PLAY) {
        return true;
      }
      enemySister2.StartRage();
    }
    return false;
  }

  public void StartTraps(EnemySister inLastSister) {
    lastSister = inLastSister;
    traps.StartTraps();
  }

  private void DoStartPlay() {
    // time is 1 on the first frame after the switch to startPlay; the sisters' start waits of 60
    // and 90 frames stagger their first moves.
    if (time == 1) {
      game.EventCallPlayObjects("thunderstop");
      enemySister1.StartPlayWait(60);
      enemySister2.StartPlayWait(90);
      status = PLAY;
    }
  }

  /// <summary>
  /// Each release is guarded and its field is cleared afterwards, so repeated calls do no double
  /// release; both sisters are released together under the first sister's check.
  /// </summary>
  public override void Kill() {
    game.RemoveCanBeHurt(this);
    
    if (traps != null) {
      traps.Kill();
      traps = null;
    }
    
    if (hiddenRect != Rect.zero) {
      game.RemoveHiddenAreaX(hiddenRect);
      hiddenRect = Rect.zero;
      hitRect = Rect.zero;
    }

    easeX = null;
    easeY = null;

    if(bountyName != null) {
      bountyName.Kill();
      bountyName = null;
    }
    
    if(enemyHealthbar != null) {
      enemyHealthbar.Kill();
      enemyHealthbar = null;
    }

    if(voice) {
      snd.ReturnEnemyLoop(voice);
      voice = null;
    }

    if (enemySister1 != null) {
      enemySister1.Kill();
      enemySister2.Kill();
      enemySister1 = null;
      enemySister2 = null;
    }
    lastSister = null;
    
    if (audiosource != null) {
      snd.ReturnEnemyLoop(audiosource);
      audiosource = null;
    }
  }

  protected virtual void DoIntro() {
    if (introStatus == "fadeOut") {
      if (game.playerOnA) {
        game.player.GoPlayer(1, 0, 0, 0, false);
        game.player.AnimPlayer();
      }
      if (game.playerOnB) {
        game.playerB.GoPlayer(1, 0, 0, 0, false);
        game.playerB.AnimPlayer();
      }
      if (time == 1) {
        IntroStart();
      }
      // Music volume fades linearly over 120 frames; at time 60 it is 0.5.
      if (time < 120) {
        snd.SetMusicVolume(1 - (time / 120f));
      }
      if (time == 120) {
        // The camera target is clamped so its x never goes past the level's right edge. The
        // 200-frame ease starts 30 × myRes to the left and 60 below the target and ends 30 below
        // it.
        float moveY = y - 48 - game.camHeight/2;
        float moveX = Mathf.Min((int)(x * myRes - gfx.screenWidth/2), (gfx.levelWidth*myRes) - gfx.screenWidth);
        easeX.Start(moveX - 30*myRes, (int)moveX, 200);
        easeY.Start(moveY + 60, (int)moveY + 30, 200);
        if (game.playerOnA) {
          game.player.SetFullHealth(false);
          // GetX and GetY return the player start point, so the players walk to 10 units on either
          // side of it.
          game.player.MoveToPoint(GetX() + 10, GetY(), GetDir());
        }
        if (game.playerOnB) {
          game.playerB.SetFullHealth(false);
          game.playerB.MoveToPoint(GetX() - 10, GetY(), GetDir());
        }

        main.GetBlackbars().ShowBars();
        AddStartWall();
        // The checkpoint is stored here, after the players get full health, so a continue restarts
        // at this boss through StartFromCheckpoint.
        game.SetCheckpoint(checkpointId, true, true);
        main.GetFade().FadeOut(null, 120);
        introStatus = "moveIn";
        time = 0;
        game.camX = easeX.FrameEvent();
        game.camY = easeY.FrameEvent();
      }
    }
    else if (introStatus == "moveIn") {
      game.camX = easeX.FrameEvent();
      game.camY = easeY.FrameEvent();
      if (time >= 140) {
        IntroStartBountyFound((main.gameData.GetAreaNr() + 1));
        introStatus = "bountyFound";
        time = 0;
      }
    }
    else if (introStatus == "bountyFound") {
      game.camX = easeX.FrameEvent();
      game.camY = easeY.FrameEvent();
      // Waits until the intro music, started by IntroStartBountyFound, has played for one second
      // before showing the message.
      if(audiosource.time >= 1.0f) {
        game.showMessage.Show("BountyFound", 0);
        introStatus = "startBountyMusic";
        time = 0;
      }
    }
    else if (introStatus == "startBountyMusic") {
      if (time == 29) {
        snd.PlayMenuSound("BountyFound", 1);
      }
      if (time == 120) {
        bountyName.StartMessage();
      }
      if (time == 180) {
        enemyHealthbar.Show(0, x, y - healthbarY, false);
        enemyHealthbar.SetAlpha(0);
      }
      if(time > 180 && time < 191) {
        // The bar fades in over frames 181 to 190, with alpha (time − 180) / 10.
        enemyHealthbar.SetAlpha((time - 180)/10f);
      }
      if(time == 191) {
        snd.PlayGameSound("HealthBoost", 0f, 1f);
      }
      // Every fourth frame from 194 to 270 the bar fills to (time − 190) / 80; at time 230 it
      // shows 0.5.
      if(time > 190 && time < 271 && (time-190)%4 == 0) {
        enemyHealthbar.SetPart((time - 190)/80f, 25, true);
      }
      bountyName.FrameEvent();
      enemyHealthbar.BossFrameEvent();
      if (time == 310) {
        PlayVoice(0, "IntroSisters",1, true, main.gameText.GetSubtitle("bounty4-1"));
      }

      if (time == 470 + extraIntroTime) {
        main.GetBlackbars().FadeOut(null, 30);
      }
      if (time == 500 + extraIntroTime) {
        game.UnPauseGame();
        camPos = GetCamPos(true);
        smoothCamPos = camPos;
        easeX.Start((int)game.camX, (int)camPos.x, 80);
        easeY.Start((int)game.camY, (int)camPos.y, 80);
      }
      if (time > 500 + extraIntroTime) {
        camPos = GetCamPos(true);
        easeX.UpdateEndValue(camPos.x);
        easeY.UpdateEndValue(camPos.y);
        game.camX = easeX.FrameEvent();
        game.camY = easeY.FrameEvent();
      }
      if (!introDone) {
        // The intro clip counts as done once it reaches 9 seconds, or when it has stopped after
        // frame 400. Bounty music then starts and the borrowed source is returned and cleared.
        if (audiosource.time >= 9f || (time > 400 && !audiosource.isPlaying)) {
          introDone = true;
          snd.StartBountyMusic(false, 1);
          snd.ReturnEnemyLoop(audiosource);
          audiosource = null;
        }
      }
      // Play begins only when both the timeline and the intro music are finished, so
      // extraIntroTime cannot skip the music.
      if (time > 580 + extraIntroTime && introDone) {
        game.objectMoveCam = controlCam;
        game.hud.skipButton.Disable();
        status = "startPlay"; 
        time = 0;
        appear = false;
        enemySister1.emoticon.SetPortrait("Sister1", 2);
        enemySister2.emoticon.SetPortrait("Sister2", 2);
      }
    }
  }
  
  /// <summary>
  /// Pauses the game with this object as the owner but unpauses the players so they can still be
  /// scripted. The camera is handed to this object and eased over 50 frames to the boss, clamped at
  /// the level's right edge.
  /// </summary>
  protected void IntroStart() {
    audiosource = snd.GetEnemyAudioSource();
    game.PauseGame(this);
    if (game.playerOnA) {
      game.player.UnPause();
    }
    if (game.playerOnB) {
      game.playerB.UnPause();
    }

    game.objectMoveCam = true;
    toCamX = game.camX;
    toCamY = game.camY;
    easeX.Start((int)game.camX, Mathf.Min((int)(x * myRes - gfx.screenWidth/2), (gfx.levelWidth*myRes) - gfx.screenWidth), 50);
    easeY.Start((int)game.camY, (int)(y - 48 - game.camHeight/2), 50);
  }

  protected void IntroMoveInCamera() {
    // Music speed drops linearly with time; at time 25 it is 0.5.
    snd.SetMusicSpeed(1 - time/50f);

    game.camX = easeX.FrameEvent();
    game.camY = easeY.FrameEvent();
  }
  
  protected void IntroStartBountyFound(int inVer) {
    if(introPlayed) {
      return;
    }
    introPlayed = true;
    snd.PreloadBountyMusic(inVer);
    // The intro music is loaded from the area folder named by inVer, which DoIntro passes as the
    // area number plus one.
    AudioClip clip = Resources.Load<AudioClip>("Audio/Music/BountyArea"+inVer+"/BountyIntro") as AudioClip;
    audiosource.clip = clip;
    audiosource.volume = snd.GetBaseMusicVolume();
    audiosource.Play();
  }

  private void AddStartWall() {
    if (hiddenRect != Rect.zero) {
      game.AddHiddenAreaX(hiddenRect);
    }
  }

  /// <summary>
  /// inSource 0 shows the emoticon on both sisters, and 1 or 2 on that sister alone. The emoticon
  /// lasts the clip length in frames, for example 120 frames for a 2 s clip. Passing showEmoji
  /// false clears both emoticons instead.
  /// </summary>
  public void PlayVoice(int inSource, string inAudio, float inVolume = 1, bool showEmoji = true, GameText.Subtitle[] inSubtitles = null) {
    AudioClip clip = snd.levelClips[inAudio];
    voice.clip = clip;
    voice.volume = inVolume;
    if(showEmoji) {
      if(inSource == 0 || inSource == 1) {
        enemySister1.emoticon.Start("!", enemySister1.enemy.sprite, enemySister1.emoX, enemySister1.emoY, (int)(clip.length * 60), inSubtitles);
      }
      if(inSource == 0 || inSource == 2) {
        enemySister2.emoticon.Start("!", enemySister2.enemy.sprite, enemySister2.emoX, enemySister2.emoY, (int)(clip.length * 60), inSubtitles);
      }
    }
    else {
      enemySister1.emoticon.Stop();
      enemySister2.emoticon.Stop();
    }

    voiceSource = inSource;
    PanVoice ();
    // The music ducks for the clip's length in frames: a 2.7 s clip ducks for 162 frames.
    snd.DuckMusic((int)(voice.clip.length*60));
    voice.Play();
  }

  public void PanVoice() {
    if(voice.isPlaying) {
      if(voiceSource == 0) {
        voice.panStereo = 0;
      }
      else {
        // The pan is the sister's horizontal distance from the players' centre divided by 150,
        // clamped to ±0.5: 60 units to the right gives 0.4, and 150 or more gives 0.5.
        voice.panStereo = game.LimitVal((((voiceSource == 1 ? enemySister1.x : enemySister2.x) - game.GetPlayerCenterX()) / 150.0f), -0.5f, 0.5f);
      }
    }
  }

  public void StopVoice() {
    if (voice != null) {
      voice.Stop();
    }
  }

  /// <summary>
  /// Here inInstant has no effect; the camera values come from the game for one target.
  /// </summary>
  protected virtual Vector2 GetCamPos(bool inInstant = false) {
    return game.GetCamValues(1, 0, 0);
  }

  /// <summary>
  /// Resuming skips the whole intro. The wall, the sisters and the traps are set up directly, and
  /// the name and boss bar appear at once with a full bar.
  /// </summary>
  public override void StartFromCheckpoint () {
    status = "startPlay"; 
    time = 0;
    AddStartWall();
    enemySister1.ActivateObject();
    enemySister2.ActivateObject();
    traps.ActivateObject();

    game.RemoveContinue();

    snd.SetGameMusicVolume(1);
    game.InstantCamWalls();
    enemyHealthbar.StartBossBar(false);
    bountyName.SetBossPos(false);
    bountyName.StartMessageInstant();
    bountyName.SetBossPos(false);
    enemyHealthbar.SetHealth(1, false);
    enemySister1.emoticon.SetPortrait("Sister1", 2);
    enemySister2.emoticon.SetPortrait("Sister2", 2);
    main.mainMenu.canChangePlayers = true;
    
    game.timerActive = true;
  }

  public override float GetX () {
    return playerStartX;
  }

  public override float GetY () {
    return playerStartY;
  }
  
  /// <summary>
  /// Forwards sentry aim and turn queries to the traps, with the third value cast to int; it
  /// answers false after Kill has cleared the traps or for any other event.
  /// </summary>
  public override bool EventCall (string inVer, params float[] inVal) {
    if(inVer == "sentryaim" && traps != null) {
      return traps.CheckSentryAim(inVal[0], inVal[1], (int)inVal[2]);
    }
    if(inVer == "sentryturn" && traps != null) {
      return traps.CheckSentryTurn(inVal[0], inVal[1], (int)inVal[2]);
    }
    return false;      
  }
}
