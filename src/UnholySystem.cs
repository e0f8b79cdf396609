/*
 * Sets up and runs the UnholyGoalie boss encounter, owning the goalie, crowd, ice and club and
 * choosing how the opening plays. If the playBossIntro flag is set, it is cleared and the full
 * intro runs. If the dev flag is set instead, it waits 60 frames and starts the speech music 30
 * seconds in before the full intro. Otherwise the short continue intro runs. During the intro only
 * the intro, the goalie animation, the crowd and the ice update; EndIntro switches to play, where
 * the goalie, crowd, ice and club all update.
 */
using System;
using UnityEngine;

[Serializable]
public class UnholySystem : GeneralObject{

	public UnholyIntro intro;
	public UnholyGoalie unholyGoalie;
	public UnholyCrowd crowd;
	public UnholyIce ice;
	public UnholyClub club;
	private static string PLAY = "play";

	private string status;
	private int time;

    public UnholySystem(Main inMain)
    {
        SetGeneralVars(inMain, 0, 0);
		keepActive = true;

		// The goalie is built first because UnholyIce and UnholyIntro read it from this object in
		// their constructors.
		unholyGoalie = new UnholyGoalie(main, this);
		crowd = new UnholyCrowd(main);
		ice = new UnholyIce(main, this);
		club = new UnholyClub(main, this);

		game.timerActive = false;
		if(game.gameValues.playBossIntro){
			game.gameValues.playBossIntro = false;
			StartIntro(false);
		}else if(game.gameValues.DEV_simulateWaitBossIntro){
			game.gameValues.DEV_simulateWaitBossIntro = false;
			status = "devwaitintro";
			time = 0;
		}else{
			StartIntro(true);
		}
    }

	public override void Kill(){
		snd.SetMusicMixerGroup(snd.musicGroup);
		KillIntro();

		if(crowd != null){
			crowd.Kill();
			crowd = null;
		}
		if(unholyGoalie != null){
			unholyGoalie.Kill();
			unholyGoalie = null;
		}
		if(ice != null){
			ice.Kill();
			ice = null;
		}
		if(club != null){
			club.Kill();
			club = null;
		}
		status = "killed";
		// FrameEvent returns isOK, so from here on it reports false.
		isOK = false;
	}

	public override void ChangedPlayerNumber(int inCount){
		unholyGoalie.ChangedPlayerNumber(inCount);
	}

	public void KillIntro(){
		if(intro != null){
			intro.Kill();
			intro = null;
		}
	}

	private void StartIntro(bool inContinue = false){
		intro = new UnholyIntro(main, this, inContinue);
		status = "intro";
		time = 0;
		game.hud.ShowGameTime(false);
	}
	public void EndIntro(){
		KillIntro();
		status = PLAY;
	}

    public override bool FrameEvent()
    {
		if(status == PLAY){
			unholyGoalie.FrameEvent();
			crowd.FrameEvent();
			ice.FrameEvent();
			club.FrameEvent();
		}else if(status == "intro"){
			intro.FrameEvent();
			unholyGoalie.UpdateAnim();
			crowd.FrameEvent();
			ice.FrameEvent();
		}else if(status == "devwaitintro"){
			time++;
			if(time == 60){
				main.GetFade().FadeOut(null, 40);
				snd.SetMusicMixerGroup(snd.effectsGroup);
				snd.StartGameMusicFromAddress("Audio/Music/UnholySpeech", 1, false, true);
				// Starting the speech at 30 s puts the intro at about frame 1800, the first cue in
				// its timeline.
				snd.SetMusicTime(30);
				StartIntro();
			}
		}
		return isOK;
    }
}
