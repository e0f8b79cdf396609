/*
 * Runs a skippable cutscene. Each FrameEvent call polls the HUD skip button until a skip or outro
 * has begun. It then advances a 30-tick skip, which fades, ramps the intro audio and finishes, or
 * an outro that keeps refreshing camPos. The intro audio source goes back to the sound system when
 * the skip completes or on Kill.
 */
using UnityEngine;

public class CineMaticBase : GeneralObject {

	protected Easing camEaseX;
	protected Easing camEaseY;

	protected Vector2 camPos;

	protected string status;
	protected int time;

	protected bool outro;
	protected bool skip;
	protected int outroTime;
	protected int skipTime;

	protected AudioSource introSource;

	public CineMaticBase( Main inMain ) {
		SetGeneralVars( inMain, 250, 250 );
		keepActive = true;

		// StartOutro disables this button again.
		game.hud.skipButton.Enable();
	}

	protected void ReturnIntroSource() {
		if ( introSource == null ) {
			return;
		}

		introSource.outputAudioMixerGroup = snd.effectsGroup;
		snd.ReturnEnemyLoop( introSource, true );
		// Clearing the field makes a later call, such as from Kill after a finished skip, return
		// early.
		introSource = null;
	}

	public virtual void StartOutro( bool skipUnpauseGame = false ) {
		outro = true;

		game.hud.skipButton.Disable();
		if ( !skipUnpauseGame ) {
			game.UnPauseGame();
		}

		camPos = game.GetCamValues( 1, 0, 0, false, 1f, -1 );
	}
	public virtual void DoOutro() {
		outroTime++;

		camPos = game.GetCamValues( 1, 0, 0, false, 1f, -1 );
	}

	public virtual void StartSkip() {
		skip = true;

		game.UnPauseGame();
	}
	public virtual void DoSkip() {
		skipTime++;

		if ( introSource != null ) {
			// The volume rises linearly, so skipTime 15 gives 0.5 and tick 30 reaches 1.
			introSource.volume = skipTime / 30f;
		}

		if ( skipTime==1 ) {
			main.GetFade().FadeIn("introSkipped", 30);
		}

		if ( skipTime==30 ) {
			Finish();
			main.GetFade().FadeOut(null, 40);

			ReturnIntroSource();
		}
	}

	public virtual void Finish() {
		game.hud.ClearPortraits();
	}

	public override bool FrameEvent() {

		if ( !outro ) {
			// Skip wins over outro below, even if an outro started after the skip.
			if ( !skip && game.hud.skipButton.FrameEvent() ) {
				StartSkip();
			}
		}

		if ( skip ) {
			DoSkip();
		}
		else if ( outro ) {
			DoOutro();
		}

		return isOK;
	}

	public override void Kill() {
		ReturnIntroSource();

		base.Kill();
	}
}
