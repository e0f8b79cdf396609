/*
 * Level object that leads into the UnholyGoalie fight. It fades in a looping crowd sound as the
 * player nears the arena. Once StartElevator is called, it plays the speech music for 28 seconds,
 * fades the screen and sets playBossIntro before going to the boss. ActivateObject must run before
 * FrameEvent, because the wait step writes to the audio source that ActivateObject fetches.
 */
using System;
using UnityEngine;

[Serializable]
public class UnholyToElevator : GeneralObject{
	private string status;
	private int time;
	private Player player;
	private AudioSource audioSource;
	private UnholyElevator elevator;
	private SpriteObject arena;
	private bool stoppedHunt;
	private bool completed;

    public UnholyToElevator(Main inMain)
    {
        SetGeneralVars(inMain, 2450, 900);
		snd.AddLevelClip("UnholyCrowd", "Audio/Enemies/UnholyGoalie/UnholyCrowd");
		status = "waitElevator";
		time = 0;
		elevator = new UnholyElevator(main, this);
		game.AddLevelObject(elevator);

		arena = new SpriteObject(main, "Arena", Resources.Load<Sprite>("LevelObjects/Level2-4_ArenaBg"), 976, 0, gfx.midSprite.transform, "Enemies3", 0, 1, 1, false);
    }
	public override void Kill(){
		if(audioSource != null){
			snd.ReturnEnemyLoop(audioSource, true);
			audioSource = null;
		}
		if(arena != null){
			arena.Kill();
			arena = null;
		}
		// Once completed, the speech is left on the effects group; UnholyIntro's gameon step
		// restores the music group at handover.
		if(!completed){
			snd.SetMusicMixerGroup(snd.musicGroup);
		}
		player = null;
	}
	public override void ActivateObject(){
		audioSource = snd.GetEnemyAudioSource();
		audioSource.clip = snd.levelClips["UnholyCrowd"];
		audioSource.loop = true;
		audioSource.volume = 0;
		audioSource.Play();
		keepActive = true;
		arena.SetActive(true);
	}
	public void StartElevator(){
		snd.SetMusicMixerGroup(snd.effectsGroup);
		snd.StartGameMusicFromAddress("Audio/Music/UnholySpeech", 1, false);
		status = "doElevator";
		time = 0;
		game.StopEnemiesHuntMode();
		game.timerActive = false;
	}

    public override bool FrameEvent()
    {
		if(status == "waitElevator"){
			DoWaitElevator();
		}else if(status == "doElevator"){
			DoElevator();
		}else if(status == "fadeOut"){
			DoFadeOut();
		}
		return isOK;
    }
	private void DoWaitElevator(){
		player = game.GetClosestPlayer(4000, 900, true);
		if(player.locX > 2340 && player.locX < 3460){
			// Crowd volume rises with x while music falls to match: at x 2900 both sit at 0.5, and
			// they reach 1 and 0 at x 3400.
			float vol = game.LimitVal((player.locX-2400) / 1000, 0, 1);
			audioSource.volume = vol;
			snd.SetMusicVolume(1-vol);
		}
		if(!stoppedHunt && player.locX > 3500){
			game.StopEnemiesHuntMode();
			stoppedHunt = true;
		}
	}
	private void DoElevator(){
		time++;
		if(!snd.IsMusicPlaying()){
			snd.StartGameMusicFromAddress("Audio/Music/UnholySpeech", 1, false);
		}
		// Keeps the speech aligned to the frame count, reseeking after more than 30 frames of
		// drift.
		if(Mathf.Abs(snd.GetMusicTime() * 60 - time) > 30){
			snd.SetMusicTime(time / 60f);
		}
		// After 28 s (1680 frames) the screen fades over 60 frames; by then the crowd loop has
		// faded out over the first 500 frames and stopped.
		if(time >= 60 * 28){
			time = 0;
			status = "fadeOut";
			main.GetFade().FadeIn(null, 60);
		}
		if(time <= 500){
			audioSource.volume = 1 - (time / 500f);
			if(time == 500){
				audioSource.Stop();
			}
		}
	}
	private void DoFadeOut(){
		time++;
		// Waits just past the 60-frame fade before switching to the boss.
		if(time == 62){
			completed = true;
			game.gameValues.SetBossVersion("UnholyGoalie");
			game.gameValues.playBossIntro = true;
			game.GoToBoss();
		}
	}
}
