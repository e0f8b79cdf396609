/*
 * One area on the map. A base sprite is visible only when the area is not locked. A darkened copy
 * of the same sprite sits above it as an overlay. Show removes the overlay and resets its alpha to
 * 0. Hide turns it back on at the current alpha. Fade then darkens it 0.02 per call up to 0.65 and
 * reports when done. Lock and Unlock switch areaState and the base sprite's visibility; Unlock
 * also clears the overlay.
 */
using UnityEngine;

public class ComputerAreaLocation {

	public int camX;
	public int camY;
	public int x;
	public int y;
	
	private Main main;
	private Gfx gfx;

	private Transform parent;
	private ComputerMap computerMap;
	private ComputerArea computerArea;

	public SpriteObject sprite;
	private SpriteObject fade;
	private float alpha = 0.65f;
	public string areaState;


	public ComputerAreaLocation( Main inMain, Transform inParent, int inX, int inY, int inCamX, int inCamY, Sprite inSprite, int inNameX, int inNameY, string inAreaState = "locked" ) {
		main = inMain;
		gfx = main.gfx;
		
		x = inX;
		y = inY;
		camX = inCamX;
		camY = inCamY;

		parent = inParent;
		sprite = new SpriteObject( main, "Area", inSprite, x, y, parent, "Menu", 1, 1, 1, inAreaState != "locked" );
		fade = new SpriteObject( main, "AreaFade", inSprite, x, y, parent, "Menu", 20, 1, 1, true );
		fade.renderer.color = new Color( 0, 0, 0, alpha );

		areaState = inAreaState;
	}
	
	public void Lock() {
		areaState = "locked";
		sprite.SetActive( false );
	}
	
	public void Unlock() {
		areaState = "open";
		sprite.SetActive( true );
		
		Show();
	}
	
	public void Show() {
		fade.SetActive( false );
		alpha = 0;
	}

	public void Hide() {
		fade.SetActive( true );
		fade.SetAlpha( alpha );	
	}

	public bool Fade() {
		// Mathf.Min clamps to exactly 0.65, so the equality test below holds. Starting from 0, the
		// 33rd call would pass 0.65 and is clamped.
		alpha = Mathf.Min( 0.65f, alpha + 0.02f );	
		fade.SetAlpha( alpha );	
		
		if( alpha == 0.65f ) {
			return true;
		}
		return false;
	}

	public void Kill() {
		sprite.Kill();
		sprite = null;

		if( fade != null ) {
			fade.Kill();
			fade = null;		
		}

		parent = null;
	}
}
