/*
 * Draws a static level sprite that shifts against the camera by a parallax factor and can fade out
 * while a player or enemy stands near it. The constructor builds and hides the sprite and sets
 * trigger and margins from its size; ActivateObject and InactivateObject show and hide it,
 * DoFrameEvent moves and fades it each frame, and Kill frees it.
 */
using UnityEngine;

public class ParallaxObject : GeneralObject {

    SpriteObject sprite;
	float parallaxX;
	float parallaxY;
	bool isActive;
	int camWidth;
	int camHeight;

	int fadeOutX;
	int fadeOutY;
	bool fade;
	int fadeTime;

	public ParallaxObject(Main inMain, float inParallaxX, float inParallaxY, string inSpriteSheet, int inFrame, int inX, int inY, string inLayerName = "Walls", int inSortOrder = 0, int inFadeOutX = 0, int inFadeOutY = 0, int inFlipX = 0, int inFlipY = 0)
	{
		SetGeneralVars(inMain, inX, inY);

		// Factors arrive as percentages, so 50 becomes 0.5.
		parallaxX = (float)inParallaxX / 100f;
		parallaxY = (float)inParallaxY / 100f;

		if(parallaxX < 0) {
			inLayerName = "Enemies3";
		}

		sprite = new SpriteObject(main, "ParallaxObject");
        sprite.Start(inX, inY, 0f, 0f, 0, inLayerName, 0, 0, 0, 4, false, 1f, 1f, 480);
        sprite.SetSortingOrder(inSortOrder + (int)inParallaxX);
        
        Sprite setSprite = gfx.GetLevelGfxFrame("LevelObjects/Anims/" + inSpriteSheet, inFrame);
        sprite.SetSprite(setSprite);
        sprite.SetActive(false);
        
        if(inFlipY == -1) {
        	sprite.SetRotation(180);
        	sprite.SetDir(-sprite.direction, false);
        }

        if(inFlipX == -1) {
        	sprite.SetDir(-sprite.direction, false);
        }

		// set trigger and margins
		SetTrigger ((int)(x + (setSprite.bounds.size.x / myRes)), (int)(y + (setSprite.bounds.size.y / myRes)));
        SetMargins((int)setSprite.bounds.size.x, (int)setSprite.bounds.size.y);

		camWidth = game.camWidth / 2;
		camHeight = game.camHeight / 2;

		fadeOutX = inFadeOutX;
		// A zero or negative vertical fade range reuses the horizontal one.
		fadeOutY = (inFadeOutY > 0)?inFadeOutY:fadeOutX;
	}

	public override void DoFrameEvent()
	{
		if(parallaxX != 0f || parallaxY != 0f) {
	        // The offset is the distance from the camera centre scaled by the factor: x 500,
	        // centre 400 and factor 0.5 draw the sprite at 550.
	        float deltaX = (((float)x - ((float)game.camX / (float)myRes + (float)camWidth)) * parallaxX);
	        float deltaY = (((float)y - ((float)game.camY + (float)camHeight)) * parallaxY);
	        sprite.SetPos(x + deltaX, y + deltaY);
	    }

	    if(fadeOutX > 0) {
	        Vector2 distV = game.GetDistToClosestPlayerOrEnemy(x, y);
	        // The separate < and > tests give hysteresis: once fading, the object only comes back
	        // after the nearest distance exceeds the range, and fadeTime steps alpha over 40
	        // frames, so 20 gives 0.5.
	        if(fade) {
	        	if(fadeTime < 40) {
        			fadeTime++;
        			sprite.SetAlpha(1f -(((float)fadeTime) / 40f));
				}
				if (distV.x > fadeOutX || distV.y > fadeOutY)
				{
					fade = false;
					return;
				}
	        } else {
				if(fadeTime > 0) {
					fadeTime--;
					sprite.SetAlpha(1f -(((float)fadeTime) / 40f));
				}
				if(distV.x < fadeOutX && distV.y < fadeOutY) {
					fade = true;
				}
	        }
	    }
	}

	public override void ActivateObject()
	{
		if (!isActive)
		{
			isActive = true;
			sprite.SetActive(true);
		}
	}
	public override void InactivateObject()
	{
		if (isActive)
		{
			isActive = false;
			sprite.SetActive(false);
		}
	}

    public override void Kill()
    {
        if (sprite != null)
        {
            sprite.Kill();
            sprite = null;
        }
    }
}
