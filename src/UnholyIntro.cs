/*
 * Drives the UnholyGoalie boss opening as a frame-counted state machine that goes from intro to
 * showname to gameon, then hands back to UnholySystem through EndIntro. The full intro keys its
 * timeline to the music clock at 60 frames per second and reseeks the music when the two drift
 * apart. The goalie's animations, subtitles and crowd reactions fire at fixed frame offsets. A
 * continue start, or pressing skip, jumps straight to gameon with a negative time, so the goalie
 * greets the players before the count reaches the shared handover at time 130.
 */
using System;
using UnityEngine;

[Serializable]
public class UnholyIntro{
	private Main main;
	private Game game;
	private Gfx gfx;
	private Snd snd;
	private int myRes;
	private UnholySystem unholySystem;
	private UnholyGoalie unholyGoalie;
	private UnholyCrowd unholyCrowd;

	// Variables

	private string status;
	private int time;

	// Cam Easer
	private float toCamX;
	private float toCamY;
	private Easing camEaseY;
	private Easing camEaseX;

	// Goalie easers
	private Easing unholyEaseX;
	private Easing unholyEaseY;
	private int introNr;

	private int[] timeSync;
	private int subtitleIndex;
	private GameText.Subtitle[] subtitles;
	private string[] anims;

	// Cam boing
	private Boing camBoingX;
	private Boing camBoingY;

	private Vector2 camPos;

	public UnholyIntro(Main inMain, UnholySystem inUnholySystem, bool inContinue){
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		snd = main.snd;
		myRes = gfx.myRes;

		unholySystem = inUnholySystem;
		unholyGoalie = unholySystem.unholyGoalie;
		unholyCrowd = unholySystem.crowd;

		main.GetBlackbars().ShowBars();
		game.SetMoveOK(false, true);
		game.objectMoveCam = true;
		camBoingX = new Boing(0.2f, 0.9f);
		camBoingY = new Boing(0.4f, 0.8f);
		// These locals shadow the toCamX and toCamY fields; only the locals feed the camera easers
		// below.
		int toCamX = 300*myRes - main.gfx.screenWidth/2;
		int toCamY = 246 - game.camHeight/2;
		camEaseX = new Easing(toCamX);

		game.ResetPlayersKeys();
		 
		if(inContinue){
			camEaseY = new Easing(320 - game.camHeight/2);
			game.camX = camEaseX.FrameEvent();
			game.camY = camEaseY.FrameEvent();

			unholyGoalie.StartBossContinueHealthbar();
			unholyGoalie.SetDir(-1, false);
			unholyGoalie.SetPos(440, 400);
			unholyGoalie.SetAnim("idle", false);
			unholyGoalie.enemy.SetLayer("Enemies1");

			status = "gameon";
			// Starting at -90 lands on the -89 step of DoGameOn, which activates the goalie and
			// walks the players to their start. The music fade there needs time below -110, so
			// this path skips it.
			time = -90;
			game.hud.skipButton.Disable();
		}else{
			game.hud.skipButton.Enable();
			camEaseY = new Easing(0);
			unholyEaseX = new Easing(300);
			unholyEaseY = new Easing(315);
			status = "intro";
			time = 0;
			game.camX = toCamX;
			// The camera starts above the arena and eases down to toCamY, finishing at 52 seconds
			// of music. A music time past 52 is treated as 51, which leaves a one-second ease.
			// With the music at 10 seconds, the ease lasts (52-10)*60 = 2520 frames.
			game.camY = -100 - game.camHeight/2;
			float musicTime = snd.GetMusicTime();
			float MT = 52;
			if(musicTime > MT){
				// Skip ahead in faster mode to make sure sync
				musicTime = MT-1;
			}
			camEaseY.Start(game.camY, toCamY, (int)((MT - musicTime) * 60), false, false, true);

			subtitles = main.gameText.GetSubtitle("bounty2-5");
			subtitleIndex = 0;
			// Frame stamps at 60 per second, paired by index with anims: at 1800 frames (30 s)
			// intro0 plays. The null paired with 6924 ends the animation list and switches to
			// showname.
			timeSync = new int[]{1800, 2298, 2895, 3375, 3745, 4591, 4890, 5286, 5622, 5868, 6282, 6450, 6732, 6924};
			anims = new string[]{"intro0", "intro1", "intro2", "intro3", "intro4", "intro5", "introidle", "intro6", "intro7", "idle", "intro8", "idle", "intro9", null};
			introNr = 0;
			unholySystem.unholyGoalie.StartBossHealthbar(true);
		}
	}
	public void Kill(){
		unholySystem = null;
		main = null;
		game = null;
		gfx = null;
		snd = null;
		camEaseY = null;
	}

	public void FrameEvent(){
		if(game.hud.skipButton.FrameEvent()){
			// Skip intro
			if(game.playerOnA){game.player.SetFullHealth(false);}
			if(game.playerOnB){game.playerB.SetFullHealth(false);}
			game.SetCheckpoint(unholyGoalie.checkpointId, true, true);
			camEaseY = new Easing(320 - game.camHeight/2);
			game.camX = camEaseX.FrameEvent();
			game.camY = camEaseY.FrameEvent();
			main.GetFade().FadeOut(null, 40);

			unholyGoalie.StartBossContinueHealthbar();
			unholyGoalie.SetDir(-1, false);
			unholyGoalie.SetPos(440, 400);
			unholyGoalie.SetAnim("idle", false);
			unholyGoalie.enemy.SetLayer("Enemies1");
			unholyGoalie.StopHealthBoostSound();
			game.hud.skipButton.Disable();

			status = "gameon";
			// Using -130 rather than -90 leaves 20 frames in which DoGameOn fades the music out,
			// with volume falling from 0.95 at -129 to 0.05 at -111.
			time = -130;
		}
		if(status == "intro"){
			DoIntro();
		}else if(status == "showname"){
			DoShowName();
		}else if(status == "gameon"){
			DoGameOn();
		}
	}

	private void DoIntro(){
		// Delay first frame to make sure music is synced
		if(time == 0){
			// Joins the timeline where the music already is, so a late start skips early cues.
			// With the music at 30 s, time becomes 1800 and intro0 plays on this same frame. The
			// 2200 cap keeps the start at most 400 frames past intro0.
			time = Mathf.Min((int)(snd.GetMusicTime() * 60), 2200);
		}
		time++;
		game.camX = camEaseX.FrameEvent() + camBoingX.FrameEvent();
		game.camY = camEaseY.FrameEvent() + camBoingY.FrameEvent();
		// Make sure music is synced
		if(time > 1740 && Mathf.Abs(snd.GetMusicTime() * 60 - time) > 30){
			snd.SetMusicTime(time / 60f);
		}
		float swapTime;
		// Subtitles are taken in array order, at most one per frame.
		if(subtitleIndex < subtitles.Length && time >= subtitles[subtitleIndex].startTime * 60){
			swapTime = subtitles[subtitleIndex].startTime;
			// Use star time 0 for unholyGoalie voice PlayVoice processes this as a voice object that plays from StartVoice
			subtitles[subtitleIndex].startTime = 0;
			unholyGoalie.voice.Start((int)(subtitles[subtitleIndex].displayTime * 60), new GameText.Subtitle[]{subtitles[subtitleIndex]});
			subtitles[subtitleIndex].startTime = swapTime;
			subtitleIndex++;
		}
		// Each threshold passed plays the next animation and resets the second crowd to idle, one
		// step per frame.
		if(time >= timeSync[introNr]){
			if(anims[introNr] != null){
				unholySystem.unholyGoalie.SetAnim(anims[introNr], false);
				introNr++;
				unholyCrowd.SetCrowd2Anim("CrowdIdle");
			}else{
				status = "showname";
				time = 0;
				unholyGoalie.bountyName.StartMessage();
				return;
			}
		}
		// Extra crowd animations
		switch(introNr){
			case 1:
				switch(time - timeSync[introNr-1]){
					case 352: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 360: unholyCrowd.SetCrowd2Anim("CrowdCheer"); break;
				}
				break;
			case 2:
				switch(time - timeSync[introNr-1]){
					case 538: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 547: unholyCrowd.SetCrowd2Anim("CrowdUpFull"); break;
					case 562: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 571: unholyCrowd.SetCrowd2Anim("CrowdUpFull"); break;
					case 598: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
				}
				break;
			case 3:
				switch(time - timeSync[introNr-1]){
					case 366: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 377: unholyCrowd.SetCrowd2Anim("CrowdUpFull"); break;
					case 388: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 399: unholyCrowd.SetCrowd2Anim("CrowdUpFull"); break;
					case 412: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 420: unholyCrowd.SetCrowd2Anim("CrowdIdle"); break;
				}
				break;
			case 4:
				switch(time - timeSync[introNr-1]){
					case 295: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 305: unholyCrowd.SetCrowd2Anim("CrowdUpFull"); break;
					case 315: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 325: unholyCrowd.SetCrowd2Anim("CrowdUpFull"); break;
					case 350: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 360: unholyCrowd.SetCrowd2Anim("CrowdIdle"); break;
				}
				break;
			case 5:
				switch(time - timeSync[introNr-1]){
					case 572: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
					case 581: unholyCrowd.SetCrowd2Anim("CrowdCheer"); break;
					case 847: unholyCrowd.SetCrowd2Anim("CrowdUpHalf"); break;
				}
				break;
			case 6:
				switch(time - timeSync[introNr-1]){
					// After intro5, the camera eases down to the arena view over 180 frames.
					case 1: camEaseY.Start(game.camY, 320 - game.camHeight/2, 180, false, false, false); break;
				}
				break;
			case 8:
				switch(time - timeSync[introNr-1]){
					// At frame 5541 the goalie rises from y 300 to 100 in 40 frames while sliding
					// from x 300 to 440 in 70.
					case 255: unholyEaseY.Start(300, 100, 40, false, false, true); unholyEaseX.Start(300, 440, 70, true, false); break;
				}
				break;
			case 9:
				switch(time - timeSync[introNr-1]){
					case 240: break;
					// Brings the goalie down to the floor at y 400 in 30 frames; the camera bounce
					// 30 frames later falls just after it lands.
					case 1: unholyEaseY.Start(100, 400, 30, false, true, false); break;
					case 10: unholyGoalie.enemy.SetLayer("Enemies1"); break;
					case 31: BounceCam(2, 10); break;
					case 224: unholySystem.unholyGoalie.SetDir(-1, false); break;
				}
				break;
			case 12:
				switch(time - timeSync[introNr-1]){
					// The subtitle key has the first player's character appended, which picks that
					// character's line.
					case 30: snd.PlayPlayerLevelClip(game.player, "PlayerComment", true, true, false, null, main.gameText.GetSubtitle("bounty2-5" + main.gameData.player1Character)); break;
				}
				break;
		}
		// Throughout the intro, the goalie's position comes only from these two easers.
		unholySystem.unholyGoalie.SetPos(unholyEaseX.FrameEvent(), unholyEaseY.FrameEvent());
	}

	private void DoShowName(){
		time++;
		unholyGoalie.bountyName.FrameEvent();
		// Healthbar reveal: hidden and empty at 50, fading in by 0.1 per frame to full at 60, then
		// filled in 5-frame steps from 65 to 140 (for example (100-60)/80 = 0.5 at 100). The boost
		// sound runs from 60 to 140.
		if(time == 50){
			unholyGoalie.enemyHealthbar.SetAlpha(0);
			unholyGoalie.enemyHealthbar.SetHealth(0);
		}
		if(time > 50 && time < 61){
			unholyGoalie.enemyHealthbar.SetAlpha((time-50)/10f);
		}
		if(time == 60){
			unholyGoalie.StartHealthBoostSound();
		}
		if(time == 110){
			// The full intro activates the goalie here; continue and skip starts do it at time -89
			// in DoGameOn instead.
			unholyGoalie.ActivateObject();
			unholyGoalie.PlayVoice("IntroEnemyUnholyGoalie", true, false, null);
		}
		if(time > 60 && time < 60+81 && (time-60)%5 == 0){
			unholyGoalie.enemyHealthbar.SetPart((time-60)/80f, 25);
		}
		if(time == 140){
			unholyGoalie.StopHealthBoostSound();
		}
		if(time == 160){
			// Start game
			game.hud.skipButton.Disable();
			if(game.playerOnA){game.player.SetFullHealth(false);}
			if(game.playerOnB){game.playerB.SetFullHealth(false);}
			game.SetCheckpoint(unholyGoalie.checkpointId, true, true);
			status = "gameon";
			// Enters gameon at 0, so the -89 step in DoGameOn is never reached on this path.
			time = 0;
		}
	}

	private void DoGameOn(){
		time++;
		game.camX = camEaseX.FrameEvent();
		game.camY = camEaseY.FrameEvent();

		if(time < -110){
			snd.SetMusicVolume(1-(time+130) / 20f);
		}

		if(time == -89){

			unholyGoalie.ActivateObject();
			unholyGoalie.PlayVoice("IntroEnemyUnholyGoalie", true, false, null);

			// With two players, each is placed 10 units to one side of their start point.
			if(main.gameData.players == 2){
				if(game.playerOnA){game.player.MoveToPoint(game.player.startX+10, game.player.startY, 1);}
				if(game.playerOnB){game.playerB.MoveToPoint(game.playerB.startX-10, game.playerB.startY, 1);}
			}else {if(game.playerOnA){game.player.MoveToPoint(game.player.startX, game.player.startY, 1);}
				if(game.playerOnB){game.playerB.MoveToPoint(game.playerB.startX, game.playerB.startY, 1);}
			}
		}

		if(time == 1){
			unholySystem.unholyGoalie.SetAnim("gameon", false);
			game.hud.HideKills();
		}
		// At 50 the camera starts a 60-frame ease toward the play view; after that, the ease
		// target follows the live camera values every frame.
		if(time == 50){
			camPos = game.GetCamValues(1);
			camEaseX.Start((int)game.camX, (int)camPos.x, 60, false, false);
			camEaseY.Start((int)game.camY, (int)camPos.y, 60, false, false);
		}
		if(time > 50){
			camPos = game.GetCamValues(1);
			camEaseX.UpdateEndValue(camPos.x);
			camEaseY.UpdateEndValue(camPos.y);
		}
		if(time == 100){
			main.GetBlackbars().FadeOut(null, 30);
		}
		if(time == 130){
			unholyGoalie.bountyName.SetBossPos(false);
			unholyGoalie.enemyHealthbar.SetBossBarTop(false);
			snd.SetMusicMixerGroup(snd.musicGroup);
			snd.StartGameMusicFromAddress("Audio/Music/UnholyLoop", 1, true);
			unholyCrowd.StartChant();
			game.SetMoveOK(true, true);
			game.timerActive = true;
			main.mainMenu.canChangePlayers = true;
			unholyGoalie.SetCanBeHurt(true);
			// EndIntro kills this object and nulls its references, so nothing after this call may
			// use them; DoGameOn returns right after.
			status = "done";
			unholySystem.EndIntro();
		}
	}

	private void BounceCam(float inX, float inY){
		camBoingX.Start(inX);
		camBoingY.Start(inY);
	}
}
