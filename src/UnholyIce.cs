/*
 * Runs a pool of nine reusable ice peak effects for the UnholyGoalie fight. The constructor builds
 * every peak's sprite once. StartPeak reuses the slots in a ring, placing a peak at a given x with
 * an optional delay. FrameEvent does nothing until the first StartPeak; after that it counts each
 * armed peak's delay down, then throws debris and steps the sprite through five frames from the
 * goalie's frame sheet before hiding it.
 */
using System;
using UnityEngine;

[Serializable]
public class UnholyIce{
	private Main main;
	private Gfx gfx;
	private Game game;
	private UnholySystem unholySystem;
	private UnholyGoalie unholyGoalie;
	private Sprite[] frames;

	// Variables

	private bool iceOn;

	private IcePeak[] peaks;
	/// <summary>
	/// Indices into the goalie's frame sheet, shown in order four frames apart.
	/// </summary>
	private int[] peakFrames = new int[]{96, 97, 98, 99, 100};
	private int peakLength;
	private int peakNr;

	private Player player;

	public UnholyIce(Main inMain, UnholySystem inUnholySystem){
		main = inMain;
		game = main.game;
		gfx = main.gfx;

		unholySystem = inUnholySystem;
		unholyGoalie = unholySystem.unholyGoalie;

		frames = unholyGoalie.frames;

		// Variables

		peakNr = 0;
		// Pool size: up to nine peaks can animate at once, and each further StartPeak reuses the
		// slot started nine calls earlier, even if that peak is still running.
		peakLength = 9;
		peaks = new IcePeak[peakLength];
		for(int i = 0; i < peakLength; i++){
			peaks[i] = AddPeak();
		}
	}
	/// <summary>
	/// Releases every peak's sprite and nulls the pool, so FrameEvent and StartPeak must not run
	/// after this.
	/// </summary>
	public void Kill(){
		frames = null;
		unholySystem = null;
		unholyGoalie = null;
		game = null;
		gfx = null;
		main = null;
		for(int i = 0; i < peakLength; i++){
			peaks[i].spriteObject.Kill();
			peaks[i].spriteObject = null;
			peaks[i] = null;
		}
		peaks = null;
	}
	public void FrameEvent(){
		if(!iceOn){
			return;
		}
		IcePeak peak;
		int speed = 4;
		for(int i = 0; i < peakLength; i++){
			peak = peaks[i];
			if(peak.active){
				if(peak.delay > 0){
					peak.delay--;
				}else{
					// Timeline after the delay: time 1 throws debris and shows frame 0. After
					// that, time%4==1 gives ind = time/4, so times 5, 9, 13 and 17 show frames 1
					// to 4, and time 21 (ind 5) hides and frees the peak.
					peak.time++;
					if(peak.time == 1){
						float locX = peak.x;
						// Five rounds of six calls throw 30 debris pieces upward from y 394, just
						// above the peak's base at 400.
						for(int j = 0; j < 5; j++){
							game.flyingObjects.StartDebris(2, locX, 394, UnityEngine.Random.Range(-2f, 2f), -UnityEngine.Random.Range(2, 6), 0, 0, 480);
							game.flyingObjects.StartDebris(2, locX, 394, UnityEngine.Random.Range(-2f, 2f), -UnityEngine.Random.Range(2, 6), 0, 0, 480);
							game.flyingObjects.StartDebris(3, locX, 394, UnityEngine.Random.Range(-2f, 2f), -UnityEngine.Random.Range(2, 8), 0, 0, 480);
							game.flyingObjects.StartDebris(3, locX, 394, UnityEngine.Random.Range(-2f, 2f), -UnityEngine.Random.Range(2, 8), 0, 0, 480);
							game.flyingObjects.StartDebris(3, locX, 394, UnityEngine.Random.Range(-2f, 2f), -UnityEngine.Random.Range(2, 8), 0, 0, 480);
							game.flyingObjects.StartDebris(3, locX, 394, UnityEngine.Random.Range(-2f, 2f), -UnityEngine.Random.Range(2, 8), 0, 0, 480);
						}
						peak.spriteObject.SetSprite(frames[peakFrames[0]]);
						player = game.GetClosestPlayer(peak.x, 400, true);
					}else if(peak.time % speed == 1){
						int ind = peak.time / speed;
						if(ind < 5){
							peak.spriteObject.SetSprite(frames[peakFrames[ind]]);
						}else{
							peak.spriteObject.SetActive(false);
							peak.active = false;
						}
					}
				}
			}
		}
	}
	private IcePeak AddPeak(){
		IcePeak peak;
		peak = new IcePeak();
		peak.spriteObject = new SpriteObject(main, "peak", null, 0, 0, gfx.levelSprite.transform, "Enemies1", 1000, 1, 1, false);
		peak.active = false;
		return peak;
	}
	public void StartPeak(float inX, int inDelay = 0, bool inHurt = false){
		// Advances before use, so the first peak started uses slot 1, and slot 0 comes up on the
		// ninth call.
		peakNr++;
		if(peakNr >= peakLength){
			peakNr = 0;
		}
		IcePeak peak = peaks[peakNr];
		SpriteObject spr = peak.spriteObject;
		// Cleared so that no frame shows during the delay; FrameEvent sets the first frame when
		// time reaches 1.
		spr.SetSprite(null);
		spr.SetPos(inX, 400);
		spr.SetActive(true);

		peak.active = true;
		peak.delay = inDelay;
		peak.time = 0;
		peak.x = inX;
		peak.doHurt = inHurt;

		if(!iceOn){
			iceOn = true;
		}
	}
	[Serializable]
	public class IcePeak{
		public bool active;
		public SpriteObject spriteObject;
		public int delay;
		public int time;
		public float x;
		public bool doHurt;
	}
}
