/*
 * Runs the scripted entrance of a road boss as a frame-driven state machine that moves from
 * "intro" through "showname" and "gameon" to "done". The constructor stops the timer, shows black
 * bars, blocks movement and pauses the game. Starting fresh, it pans the camera over 120 frames.
 * On a continue, it jumps straight to "gameon" with the camera at its target. The intro plays
 * music, voice, the vortex frames and turn animations. The name step fills the boss health bar and
 * refills the players. The last step unpauses, moves the camera to the boss camera, returns
 * control and calls `EndIntro`.
 */
using UnityEngine;

public class RingoIntro
{
	private Main main;

	private Game game;

	private Gfx gfx;

	private Snd snd;

	private int myRes;

	private RingoSystem ringoSystem;

	private RingoRoadRage ringoRoadRage;

	private string status;

	private int time;

	private float toCamX;

	private float toCamY;

	private Easing camEaseY;

	private Easing camEaseX;

	private Vector2 camPos;

	private AudioClip introClip;

	private bool continued;

	public RingoIntro(Main inMain, RingoSystem inRingoSystem, bool inContinue)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		snd = main.snd;
		myRes = gfx.myRes;
		ringoSystem = inRingoSystem;
		ringoRoadRage = ringoSystem.ringoRoadRage;
		continued = inContinue;
		game.timerActive = false;
		main.GetBlackbars().ShowBars();
		game.SetMoveOK(false, true);
		game.objectMoveCam = true;
		// Centers the view on x 3500 scaled by `myRes`: with `myRes` 2 and a 1920 screen, this
		// gives 7000 - 960 = 6040.
		int camTargetX = 3500 * myRes - gfx.screenWidth / 2;
		int camTargetY = 220 - game.camHeight / 2;
		camEaseX = new Easing(camTargetX);
		introClip = Resources.Load<AudioClip>("Audio/Music/RingoIntro2");
		game.ResetPlayersKeys();
		game.PauseGame(ringoSystem, false);
		if (inContinue)
		{
			// The eases are not started, so reading them once below puts the camera directly at
			// the targets.
			camEaseY = new Easing(camTargetY);
			game.camX = camEaseX.FrameEvent();
			game.camY = camEaseY.FrameEvent();
			ringoRoadRage.StartBossContinueHealthbar();
			ringoRoadRage.SetAnim("idle", false);
			ringoRoadRage.SetVortexFrame(6);
			status = "gameon";
			// A negative start delays the first "gameon" step by 91 frames.
			time = -90;
			ringoSystem.ExplodeCart(2);
		}
		else
		{
			camEaseY = new Easing(0f);
			status = "intro";
			time = 0;
			camEaseX.Start(game.camX, camTargetX, 120, false, false, false);
			camEaseY.Start(game.camY, camTargetY, 120, false, false, false);
			ringoRoadRage.StartBossHealthbar(true);
			ringoRoadRage.StartEngineSound();
		}
	}

	public void Kill()
	{
		ringoSystem = null;
		main = null;
		game = null;
		gfx = null;
		snd = null;
		camEaseY = null;
		introClip = null;
	}

	public void FrameEvent()
	{
		ringoRoadRage.DoEngineSound();
		if (status == "intro")
		{
			DoIntro();
		}
		else if (status == "showname")
		{
			DoShowName();
		}
		else if (status == "gameon")
		{
			DoGameOn();
		}
	}

	private void DoIntro()
	{
		time++;
		game.camX = camEaseX.FrameEvent();
		game.camY = camEaseY.FrameEvent();
		// The cases are out of order in the listing: the turn at frame 177 runs before the voice
		// at 200, and the vortex opens through frames 1 to 6 between 540 and 592.
		switch (time)
		{
		case 1:
			snd.StopMusic();
			snd.PlayOneShotOnMusic(introClip);
			break;
		case 200:
			ringoRoadRage.PlayVoice("IntroEnemyRingo", true, false, main.gameText.GetSubtitle("bounty3-5"));
			break;
		case 540:
			ringoRoadRage.SetVortexFrame(1);
			snd.PlayLevelGameSound("VortexAppear", 1f, 1f);
			break;
		case 558:
			ringoRoadRage.SetVortexFrame(2);
			break;
		case 566:
			ringoRoadRage.SetVortexFrame(3);
			break;
		case 574:
			ringoRoadRage.SetVortexFrame(4);
			break;
		case 582:
			ringoRoadRage.SetVortexFrame(5);
			break;
		case 592:
			ringoRoadRage.SetVortexFrame(6);
			break;
		case 177:
			ringoRoadRage.SetAnim("turning", false);
			break;
		case 611:
			ringoRoadRage.SetAnim("turningBack", false);
			break;
		case 700:
			status = "showname";
			time = 0;
			ringoRoadRage.bountyName.StartMessage();
			break;
		}
	}

	private void DoShowName()
	{
		time++;
		ringoRoadRage.bountyName.FrameEvent();
		if (time == 50)
		{
			ringoRoadRage.enemyHealthbar.SetAlpha(0f);
			ringoRoadRage.enemyHealthbar.SetHealth(0f, false);
		}
		// Frames 51 to 60 fade the bar in, with alpha 0.1 at frame 51 and 1.0 at frame 60.
		if (time > 50 && time < 61)
		{
			ringoRoadRage.enemyHealthbar.SetAlpha((float)(time - 50) / 10f);
		}
		if (time == 60)
		{
			ringoRoadRage.StartHealthBoostSound();
		}
		// Fills the bar every 5 frames from 65 to 180, with fractions 0.04, then 0.5 at 120 and
		// 1.0 at 180.
		if (time > 60 && time < 181 && (time - 60) % 5 == 0)
		{
			ringoRoadRage.enemyHealthbar.SetPart((float)(time - 60) / 120f, 20, true);
		}
		if (time == 176)
		{
			ringoRoadRage.StopHealthBoostSound();
		}
		// Both players are refilled to full health before the checkpoint is saved.
		if (time == 200)
		{
			if (game.playerOnA)
			{
				game.player.health = game.player.startHealth;
				game.hud.ShowHealth(1, game.player.startHealth);
			}
			if (game.playerOnB)
			{
				game.playerB.health = game.playerB.startHealth;
				game.hud.ShowHealth(2, game.playerB.startHealth);
			}
			game.SetCheckpoint(ringoRoadRage.checkpointId, true, true);
			status = "gameon";
			time = 0;
		}
	}

	private void DoGameOn()
	{
		time++;
		game.camX = camEaseX.FrameEvent();
		game.camY = camEaseY.FrameEvent();
		if (time == 1)
		{
			game.hud.HideKills();
			// On a continue the music starts here, while a fresh start waits for frame 110. The
			// flag stops a second start.
			if (continued && !snd.playingBountyMusic)
			{
				snd.StartGameMusicFromAddress("Audio/Music/BountyArea3/BountyLoop", 1f, true, false, 0f);
				snd.playingBountyMusic = true;
			}
			if (game.playerOnA)
			{
				game.player.MovePausedPlayerToPoint(3235f, 256f, 1);
			}
			if (game.playerOnB)
			{
				game.playerB.MovePausedPlayerToPoint(3215f, 256f, 1);
			}
			game.UnPauseGame();
		}
		if (time == 2)
		{
			ringoRoadRage.ActivateObject();
			ringoRoadRage.PlayVoice("Intro2EnemyRingo", true, false, null);
		}
		if (time == 80)
		{
			ringoRoadRage.SetCannonState("fire");
		}
		// Eases the camera over 60 frames, from frame 50 to 110, to the boss camera position.
		if (time == 50)
		{
			ringoRoadRage.StartCamera();
			camPos = ringoRoadRage.GetCamPos();
			camEaseX.Start((int)game.camX, (int)camPos.x, 60, false, false, false);
			camEaseY.Start((int)game.camY, (int)camPos.y, 60, false, false, false);
		}
		if (time == 100)
		{
			main.GetBlackbars().FadeOut(null, 30);
		}
		if (time == 110 && !continued && !snd.playingBountyMusic)
		{
			snd.StartGameMusicFromAddress("Audio/Music/BountyArea3/BountyLoop", 1f, true, false, 0f);
			snd.playingBountyMusic = true;
		}
		if (time == 130)
		{
			// Sets material 3 on two columns of 20 tiles each, at x 2576 and 2592, with y running
			// from 320 down to 16 in steps of 16.
			for (int i = 0; i < 20; i++)
			{
				game.SetTileMaterialFromLoc(2576, 320 - i * 16, 3);
				game.SetTileMaterialFromLoc(2592, 320 - i * 16, 3);
			}
			ringoRoadRage.bountyName.SetBossPos(false);
			ringoRoadRage.enemyHealthbar.SetBossBarTop(false);
			game.SetMoveOK(true, true);
			game.timerActive = true;
			main.mainMenu.canChangePlayers = true;
			status = "done";
			ringoRoadRage.SetCanBeHurt(true);
			game.AddMoveObject(ringoRoadRage);
			ringoSystem.EndIntro();
		}
	}
}
