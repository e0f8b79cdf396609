/*
 * Shows the info window for an area. Start creates the hidden sprites, and Show fills them in:
 * area picture, turf name and a completion percentage summed from level data. It then starts a
 * short noise animation. FrameEvent must be called each frame. It returns true while the noise
 * plays. At the end it reveals the text, shows the picture only for unlocked areas, starts typing
 * the gang name through ComputerMap.StartPrint, and goes idle. Hide clears everything. Kill calls
 * Stop only if the sprites still exist.
 */
using UnityEngine;

public class ComputerAreaWindow {

	private Main main; 
	
	private ComputerMap computerMap;

	private Gfx gfx;
	private Snd snd;
	
	private SpriteObject window;
	private SpriteObject image;
 	private SpriteObject noise;
	private SpriteObject gang;
	private SpriteObject line;
	private SpriteObject location;
	private SpriteObject completion;
	 
	private Sprite[] sprites; 
	
 	private Transform parent;
 	private int animTime;
	private int animNr;
 	private int[] anims;
	private int animLength;

 	private int[] frames;
	
	private bool isOK;
	private bool locked;
	private int area;
	
	public ComputerAreaWindow( Main inMain, ComputerMap inComputerMap ) {
		main = inMain;
		gfx = main.gfx;
		snd = main.snd;

		computerMap = inComputerMap;
		sprites = computerMap.sprites;
		parent = computerMap.screen.transform;

		// Pairs of (slot in frames, frame duration). FrameEvent steps through them three pairs at
		// a time.
		anims =  new int[]{  
			0,1,  1,2,  2,1, 3,2,  
			0,1,  1,2,  2,1, 3,2,  
			0,1,  1,1,  2,1, 3,2,  
			0,1,  1,1,  2,1, 3,2,  
			0,1,  1,1,  2,1, 3,2,  
			0,1,  1,2,  2,1, 3,2,  
			0,1,  1,1,  2,1, 3,2,  
			0,1,  1,1,  2,1, 3,2
		};
		// 64 values give 32 pairs.
		animLength = anims.Length / 2;

		frames = new int[]{ 47,48,49,50 };
	}
	
	public void Start() {
		bool chineseFont = ( main.gameText.language == "chinese" || main.gameText.language == "japanese" );		

		window = new SpriteObject( main, "window", null, 18, 17, parent, "Menu", 60, 1, 1, false );
		image = new SpriteObject( main, "AreaImage", null, 0, 0, window.sprite.transform, "Menu", 61, 1, 1, false );	
		noise = new SpriteObject( main, "SmalNoise", sprites[ frames[0] ], 0, 0, window.sprite.transform, "Menu", 62, 77, 1, false );
		gang = new SpriteObject( main, "gangText", null, 86, 0, window.sprite.transform, "Menu", 62, 1, 1, false );
		line = new SpriteObject( main, "lineSeperator", sprites[ 185 ], 86, 10, window.sprite.transform, "Menu", 62, 1, 1, false );
		// Chinese and Japanese text is pushed down a little for its taller glyphs.
		location = new SpriteObject( main, "locationText", null, 86, 14 + (chineseFont?1:0), window.sprite.transform, "Menu", 62, 1, 1, false );
		completion = new SpriteObject( main, "completionText", null, 86, 23 + (chineseFont?4:0), window.sprite.transform, "Menu", 62, 1, 1, false );

		isOK = false;
	}
	
	public void Stop() {
		image.Kill();
		image = null;
		
		window.Kill();
		window = null;

		noise.Kill();
		noise = null;

		gang.Kill();
		gang = null;

		line.Kill();
		line = null;

		location.Kill();
		location = null;

		completion.Kill();
		completion = null;
	}
	
	public void Show( int inArea, bool inLocked ) {
		locked = inLocked;
		
		window.SetActive( true );
		
		isOK = true;
		
		noise.SetActive( true );
		
		animNr = 0;
		animTime = 1;
		
		snd.PlayMenuSound( "InterferenceShort" );
		
		// Window and picture sprites are chosen by area, 31+area and 36+area.
		window.SetSprite( sprites[ 31 + inArea ] ); 
		image.SetSprite( sprites[ 36 + inArea ] );
		
		area = inArea;

		gang.SetSprite( null );
		location.SetSprite( gfx.GetSmallTextSprite( main.gameText.GetString( "turf-" + ( inArea + 1 ) ), 3 ) );
		
		// Each level with a nonzero time adds 8, plus 4 for each of kills, survive and stash. A
		// level with time, kills and stash adds 16.
		int total = 0;
		LevelData stageData;
		for( int i = 0; i < main.gameData.areaData[inArea].levels.Count; i ++ ) {
			stageData = main.gameData.areaData[ inArea ].levels[ i ];
			if( stageData.time != 0 ) {
				total += 8;
				if( stageData.kills ) {
					total += 4;
				}
				if( stageData.survive ) {
					total += 4;
				}
				if( stageData.stash ) {
					total += 4;
				}
			}
		}
		
		if( total != 0 ) {
			completion.SetSprite( gfx.GetSmallTextSprite( total + "% " + main.gameText.GetString( "complete" ), 5 ) );
		}
		else {
			completion.SetSprite( null );
		}
	}
	
	public void Hide() {
		window.SetActive( false );
		image.SetActive( false );
		noise.SetActive( false );
		gang.SetActive( false );
		line.SetActive( false );
		location.SetActive( false );
		completion.SetActive( false );

		isOK = false;
	}
	
	/// <summary>
	/// animTime starts at 1, so the first call steps at once. animNr goes 3, 6, ..., 30, giving ten
	/// noise frames, each held for its pair's duration. At 33 (past 32 pairs) the content is
	/// revealed and the method returns false.
	/// </summary>
	public bool FrameEvent() {
		
		if( !isOK ) {
			return false;
		}

		animTime --;
		if( animTime < 1 ) {
			animNr += 3;

			if( animNr >= animLength ) {
		
				// A locked area keeps its picture hidden; only the text is revealed.
				image.SetActive( !locked );
				
				gang.SetActive( true );
				string temp = "";
				switch( area ) {
					case 0: {
						temp = "the hoodlum dolls";
						break;
					}
					case 1: {
						temp = "the misconducts";
						break;
					}
					case 2: {
						temp = "the heatseekers";
						break;
					}
					case 3: {
						temp = "the no.1 suspects";
						break;
					}
					case 4: {
						temp = "the warlords";
						break;
					}
					default: {
						temp = "not implimented area, " + area;
						break;
					}
				}
				computerMap.StartPrint( gang, temp, true );

				line.SetActive( true );
				location.SetActive( true );
				completion.SetActive( true );

				noise.SetActive( false );

				isOK = false;
				
				return false;
			}

			noise.SetSprite( sprites[ frames[ anims[ animNr * 2 ] ] ] ); 
			animTime = anims[ animNr * 2 + 1 ]; 
		}
		
		return true;
	}
	
	/// <summary>
	/// image is null after Stop, so this avoids stopping twice.
	/// </summary>
	public void Kill() {
		if( image != null ) {
			Stop();
		}
		
		anims = null;
		frames = null;

		sprites = null;
	}

}
