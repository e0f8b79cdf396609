/*
 * Runs the area-selection screen of the computer map. Start builds a large map sprite holding five
 * location sprites and their looping background animations. It then scrolls to the saved area and,
 * if the map status says an area was just completed, locks the next area and scrolls right to
 * replay its unlock. FrameEvent must run every frame. It forwards to the info window, turns left
 * and right key presses into moves, and steps a string state machine ("selectStage", "moveToArea",
 * "unlockArea"). It also updates the animations and fades out the area just left. ClickStart
 * starts the briefing or level, or refuses entry.
 */
using UnityEngine;

public class ComputerArea {

	private Main main;
	private Gfx gfx;
	private Snd snd;

	private Transform parent;

	private SpriteObject screenOverlay;
	private SpriteObject area;

 	private ComputerMap.BcAnim[] backgroundAnimations; 
	/// <summary>
	/// Shorthand that fills in this screen's Main and the map's sprite sheet. The coordinates and
	/// the params list go to the BcAnim constructor unchanged.
	/// </summary>
	private ComputerMap.BcAnim BcAnim ( Transform inTransform, int inX, int inY, params int[] inAnim ) {
		return new ComputerMap.BcAnim( main, computerMap.sprites, inTransform, inX, inY, inAnim );
	}

	/// <summary>
	/// Eases the map position during a move. Only easeX.IsDone() is checked, both to finish a move
	/// and to allow a new one; both run for the same 40 frames.
	/// </summary>
	private Easing easeX;
	private Easing easeY;

	/// <summary>
	/// Time.time of the last refused start, used for a one-second debounce in ClickStart.
	/// </summary>
	private float accessDeniedTime;
	private int accessAttempts;
	
	private string status;
	private int time;

	/// <summary>
	/// Lets ClickStart enter the level. It is cleared on every move and set again only when the
	/// area reached is not locked or has just been unlocked.
	/// </summary>
	private bool access = true;	

	private ComputerMap computerMap;
	private ComputerAreaWindow computerAreaWindow;

	public int areaNr;
	/// <summary>
	/// The area moved away from. FrameEvent darkens its overlay a step each frame until Fade
	/// reports done, then drops it.
	/// </summary>
	private ComputerAreaLocation fadingArea;
	private int areaLenght;
	private ComputerAreaLocation[] areas;

	private bool rightButtonActive;
	private bool leftButtonActive;
	
	public ComputerArea( Main inMain, ComputerMap inComputerMap ) {
		main = inMain;
		gfx = main.gfx;
		snd = main.snd;

		computerMap = inComputerMap;
		parent = computerMap.screen.transform;

		easeX = new Easing( 0 );
		easeY = new Easing( 0 );

		computerAreaWindow = new ComputerAreaWindow( main, inComputerMap );
	}
	
	public void Kill() {
		if( area != null ) {
			Stop();
		}
		
		computerAreaWindow.Kill();
		computerAreaWindow = null;

		computerMap = null;
	}

	public void Start() {
 		// Limits navigation to areas 0 to 3, although Start builds five locations.
 		areaLenght = 4;

 		// Parent of every location sprite, so moving this one sprite scrolls the whole map and its
 		// animations together.
 		area = new SpriteObject( main, "area", computerMap.sprites[ 22 ], -111, 21, parent, "Menu", 0, 1, 1, false );  

		screenOverlay = new SpriteObject( main, "overlay", computerMap.sprites[29], 0, 0, parent, "Menu", 50, 1, 1, false );

		// Each location gets its saved state from gameData. Its last two numbers are the map
		// offset the area sprite is moved to when that location is selected.
		areas = new ComputerAreaLocation[]{
			new ComputerAreaLocation( main, area.sprite.transform,  29, 14,  73, -15, computerMap.sprites[25],  58, 183, main.gameData.GetAreaState(0) ), 
			new ComputerAreaLocation( main, area.sprite.transform, 175, 76, -57, -52, computerMap.sprites[26], 155,  81, main.gameData.GetAreaState(1) ),
			new ComputerAreaLocation( main, area.sprite.transform, 288, 24,-182, -19, computerMap.sprites[27], 275, 183, main.gameData.GetAreaState(2) ), 
			new ComputerAreaLocation( main, area.sprite.transform, 514, 207,-335, -29, computerMap.sprites[28], 359,  85, main.gameData.GetAreaState(3) ),
			new ComputerAreaLocation( main, area.sprite.transform, 519, 197,-519, -78, computerMap.sprites[30], 508, 187, main.gameData.GetAreaState(4) )
		};
		
		// Each animation is parented to a location sprite, so it scrolls with that location.
		backgroundAnimations = new ComputerMap.BcAnim[]{
			BcAnim( areas[0].sprite.GetTransform(), 92, 109, -1,26, 129,2, 128,5, 129,3, -1,6, 127,2, 19,5, 127,3 ).SetOrder(9),
			BcAnim( areas[0].sprite.GetTransform(), 38, 115, 132,2, 133,5, 132,3, -1,6, 130,2, 131,5, 130,3, -1,25 ), 
			BcAnim( areas[0].sprite.GetTransform(), 55,  58, 249,3, 250,3, 251,3 ), 
			BcAnim( areas[0].sprite.GetTransform(), 77,  67, 252,3, 253,3 ), 
			
			BcAnim( areas[1].sprite.GetTransform(),  5,  59, 188,3,189,3,190,3,191,3,192,3,193,3,194,3,195,3,196,3,197,3,198,3,199,3, 200,3,201,3,202,3,203,3,204,3,205,3,206,3,207,3,208,3,209,3,210,3,211,3,212,3,213,3,214,3, 215,3,216,3,217,3,218,3,219,3,220,3,221,3,222,3,223,3,224,3,225,3,226,3,227,3,228,3,229,3,230,3,231,3,   232,3,233,3,234,3,235,3,236,3,237,3,238,3 ),
			BcAnim( areas[1].sprite.GetTransform(), 81,  19, 239,2, 240,2, 239,2, -1,22, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, -1,17, 239,2, 240,2, 239,2, -1,4, 239,2, 240,2, 239,2, -1,13, 239,2, 240,2, 239,2, -1,13, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, 239,2, 240,2, -1,20 ), 
			BcAnim( areas[1].sprite.GetTransform(), 50, 125, 241,6, 242,6, 243,6, 244,6, 245,6, 246,6, 247,6, 248,6 ),  
			
			BcAnim( areas[2].sprite.GetTransform(),  67,   0, 254,7,255,7,256,7,257,7 ), 
			BcAnim( areas[2].sprite.GetTransform(), 102, 109, 258,4,259,4,260,4,261,4 ), 
			
			BcAnim( areas[3].sprite.GetTransform(), -27, -122, 262,10, 263,8,264,7,265,6,266,5,267,5,268,5,269,5,270,6,271,8,272,10,271,8,270,6,269,5,268,5,267,5,266,5,265,6,264,7,263,8 ),
			BcAnim( areas[3].sprite.GetTransform(), -84, -117, -1,15, 273,60, -1,45 ), 
			BcAnim( areas[3].sprite.GetTransform(),  31,  -98, -1,30, 274,60, -1,30 ), 
			BcAnim( areas[3].sprite.GetTransform(),  30,  -55, -1,60, 275,60 ), 
			BcAnim( areas[3].sprite.GetTransform(),   3, -133, 276,60, -1,60 ), 
			BcAnim( areas[3].sprite.GetTransform(),  11, -100, -1,40, 277,20,  278,20,  279,20,  280,20,  281,20,  282,20,  -1,20,  282,20,  -1,20,  282,20 ),
			BcAnim( areas[3].sprite.GetTransform(), -52, -113, 283,15, 284,15,  285,15,  286,15,  287,15,  288,15,  289,45,  -1,15 ), 
			BcAnim( areas[3].sprite.GetTransform(), -60,  -45, 290,20, 291,20,  292,20,  293,20,  294,60,  -1,20 ),  
			BcAnim( areas[3].sprite.GetTransform(), -77,  -83, 295,60, -1,15,   295,15,  -1,15 ), 
			BcAnim( areas[3].sprite.GetTransform(), -21,  -42, 296,30, -1,30 ), 
			BcAnim( areas[3].sprite.GetTransform(),  29,  -95, 297,60, -1,11,   297,11,  -1,11,   297,11,  -1,11,   297,11,  -1,11 ), 
			BcAnim( areas[3].sprite.GetTransform(),   2, -126, -1,40, 298,40 ), 
			BcAnim( areas[3].sprite.GetTransform(), -44,  -75, 299,20, 300,20,  301,40,  -1,40 ), 
			BcAnim( areas[3].sprite.GetTransform(),  37,  -89, 302,29, 303,7,   304,7,   305,7,   306,7,   305,7,   304,7,   303,7 ),
			BcAnim( areas[3].sprite.GetTransform(), -12, -169, 307,8, 308,8,    309,8,   310,8,   311,8,   312,8,   313,8,   314,8,   313,8,   312,8,   311,8,   310,8,   309,8,   308,8 ),
			BcAnim( areas[3].sprite.GetTransform(), -14, -189, 315,5, 316,5,    315,5 )
		};

		area.SetActive( true );
		screenOverlay.SetActive( true );

		computerAreaWindow.Start();

		areaNr = main.gameData.GetAreaNr();
		area.SetPos( areas[areaNr].camX, areas[areaNr].camY );

		// Saved area 0 disables left and area 3 disables right; middle areas enable both.
		rightButtonActive = ( areaNr != areaLenght - 1 );
		leftButtonActive = ( areaNr != 0 );

		computerMap.computerKeys.SetActiveKeys( leftButtonActive, rightButtonActive, true, true, false, false );
		
		status = "selectStage";
		time = 0;

		area.SetPos( areas[areaNr].camX, areas[areaNr].camY );

		// After a completion, the next area is relocked so its unlock can be shown. The map status
		// stays "areacomplete" until DoMoveToArea reaches the target and switches to the unlock
		// sequence. StartMoveRight works here because status was set to "selectStage" just above.
		if( main.gameData.GetMapStatus() == "areacomplete" ) {
			if( areaNr < areaLenght - 1 ) {
				areas[ areaNr + 1 ].Lock();
			}
			StartMoveRight();
		}
		else {
			main.gameData.SetMapStatus( "area" );
		}
	}

	public void Stop() {
		computerAreaWindow.Stop();

		screenOverlay.Kill();
		screenOverlay = null;

		// Resetting areaLenght to 0 keeps a later move request from passing the range check while
		// areas is null.
		for( int i = 0; i < areaLenght; i ++ ) {
			areas[i].Kill();
			areas[i] = null;
		}
		areas = null;
		areaLenght = 0;

		if( backgroundAnimations != null ) {
			for( int i = 0, n = backgroundAnimations.Length; i < n; i ++ ) {
				if( backgroundAnimations[i].obj != null ) {
					backgroundAnimations[i].obj.Kill();
				}
			}
			backgroundAnimations = null;
		}
		
		area.Kill();
		area = null;
		
		status = "idle";
	}

	/// <summary>
	/// Key presses are handled before the state step. StartMoveToArea ignores them unless the
	/// screen is in "selectStage" and the previous ease is finished.
	/// </summary>
	public void FrameEvent() {		
		computerAreaWindow.FrameEvent();

		if( computerMap.rightKeyDown ) {
			StartMoveRight();
		}

		if( computerMap.leftKeyDown ) {
			StartMoveLeft();
		}

		if( status == "selectStage" ) {
			DoSelectStage();
		}

		else if( status == "moveToArea" ) {
			DoMoveToArea();
		}

		else if( status == "unlockArea" ) {
			DoUnlockArea();
		}

		if( backgroundAnimations != null ) {
			for( int i = 0; i < backgroundAnimations.Length; i ++ ) {
				backgroundAnimations[i].Update();
			}
		}

		// Fade returns true once the overlay reaches full darkness, so each left area fades only
		// once.
		if( fadingArea != null && fadingArea.Fade() ) {
			fadingArea = null;
		}
		
	}
	
	private int shineTime;
	/// <summary>
	/// Keyed on the frame counter. Frame 1 resets the access counters, enables keys and clears the
	/// area's overlay. Frame 30 opens the info window. After an unlock, time is set to 100 so
	/// neither step repeats.
	/// </summary>
	public void DoSelectStage() {
		time ++;
		if( time == 1 ) {
			// access is only raised here. For a locked area it stays false from the move that
			// reached it.
			if( areas[areaNr].areaState != "locked" ) {
				access = true;
			}
			accessDeniedTime = 0;
			accessAttempts = 0;
			computerMap.computerKeys.SetActiveKeys( leftButtonActive, rightButtonActive, true, access, false, false );
			areas[areaNr].Show();
		} 
		else if( time == 30 ) {
			computerAreaWindow.Show( areaNr, areas[areaNr].areaState == "locked" );
		}

		if( shineTime > 8 ) {
			shineTime = 0;
		}
		shineTime ++;
	}
	
	/// <summary>
	/// Fixed timeline: frame 1 unlocks the location and frame 30 opens the window with a sound.
	/// Frame 44 grants access, re-enables the keys and hands back to "selectStage".
	/// </summary>
	private void DoUnlockArea() {
		time ++;
		if( time == 1 ) {
			areas[areaNr].Unlock();
			accessDeniedTime = 0;
			accessAttempts = 0;
		}
		else if( time == 30 ) {
			computerAreaWindow.Show( areaNr, false );
			snd.PlayMenuSound( "MapAccess" );
		}
		else if( time == 44 ) {
			access = true;			
			snd.PlaySoundFromAssetBundle( "Audio/GUI/ComputerMap/Voice", "AccessGranted" );
			computerMap.computerKeys.SetActiveKeys( leftButtonActive, rightButtonActive, true, access, false, false );
			status = "selectStage";
			time = 100;
		}
	}

	private void StartMoveLeft() {
		StartMoveToArea( areaNr - 1 );	
	}

	private void StartMoveRight() {
		StartMoveToArea( areaNr + 1 );
	}

	private void StartMoveToArea( int inTarget ) {
		// Rejects targets outside 0..areaLenght-1, the current area, and any request while a move
		// or unlock is in progress.
		if( inTarget < 0 || inTarget > areaLenght - 1 || inTarget == areaNr || !easeX.IsDone() || status != "selectStage" ){
			return;
		}
		
		computerMap.StopPrint();
		
		access = false;
		areas[ areaNr ].Hide();

		computerAreaWindow.Hide();

		// Captured before areaNr changes. Hide has just re-enabled its overlay at alpha 0 (from
		// Show), and Fade raises it by 0.02 per frame, so it darkens over about 33 frames.
		fadingArea = areas[ areaNr ];

		areaNr = inTarget;
		// Saves the new area in gameData so reopening the map returns to it.
		main.gameData.SetAreaNr( areaNr );

		leftButtonActive = ( areaNr != 0 );
		rightButtonActive = ( areaNr != areaLenght - 1 );

		status = "moveToArea";
		time = 0;

		easeX.Start( area.x, areas[areaNr].camX, 40 ); 
		easeY.Start( area.y, areas[areaNr].camY, 40 ); 

		// Keys stay disabled for the whole move. They come back on frame 1 of "selectStage" or
		// frame 44 of the unlock.
		computerMap.computerKeys.InActivateKeys();
	}
	
	private void DoMoveToArea() {
		time ++;

		area.SetPos( easeX.FrameEvent(), easeY.FrameEvent() );
			
		if( !easeX.IsDone() ) {
			return;
		}
		
		snd.PlayMenuSound( "MapSelectionBeep" );
		
		status = "selectStage";
		time = 0;

		// Reaching the target after a completion starts the unlock sequence instead of plain
		// selection, and clears the completion flag so it runs once.
		if( main.gameData.GetMapStatus() == "areacomplete" ) {
			main.gameData.SetMapStatus( "area" );

			status = "unlockArea";
			time = 0;
		}
	}

	/// <summary>
	/// Without access, this only has an effect in "selectStage". The first refused press plays the
	/// denial voice. A later press, more than a second after it, scrolls back to the nearest lower
	/// area that is not locked.
	/// </summary>
	public void ClickStart() {
		if( access ) {
			computerMap.StopPrint();

			main.gameData.SetLevelNr( 0 );

			computerMap.computerKeys.InActivateKeys();
			computerMap.computerKeys.SetExitButton( false );

			snd.PlayMenuSound( main.mainMenu.startSound );

			// The briefing plays only the first time; after that, starting goes straight to the
			// level.
			if( main.gameData.GetBriefPlayed() ) {
				if( computerMap.musicPlaying != "map" ) {
					computerMap.swapMusic = true;
				}
	 			computerMap.StartToLevel();
			}
			else {
				computerMap.StartToBrief();			
				main.gameData.SetBriefPlayed();
			}

			// Tears the screen down right after starting the transition, so nothing here runs
			// again.
			Stop();
		}
		else if( status == "selectStage" ) {
			// Presses within one second of a denial are ignored, so the voice cannot be spammed.
			if( Time.time - accessDeniedTime < 1 ) {
				return;
			}
		
			// Example: on locked area 3 with area 2 open, the first press plays "AccessDenied".
			// The next press a second later moves to area 2. If every lower area is locked,
			// nothing happens.
			if( accessAttempts > 0 ) {
				for( int i = areaNr - 1; i >= 0; i -- ) {
					if( main.gameData.GetAreaState( i ) != "locked" ) {
						StartMoveToArea( i );
						break;
					}
				}
				return;
			}

			accessDeniedTime = Time.time;
			snd.PlaySoundFromAssetBundle( "Audio/GUI/ComputerMap/Voice", "AccessDenied" );
			accessAttempts ++;
		}
	}

}
