/*
 * Simulates a thrown molotov as a falling, spinning sprite that bounces off walls and becomes fire
 * where it lands. The constructor builds a hidden sprite once, Start places and launches it, and
 * FrameEvent is then called each frame, returning false once the bottle has landed or been killed
 * so the caller can drop it.
 */
using UnityEngine;

public class Molotov : PlayObject
{
	// object
    Gfx gfx;
    Game game;

	// var
	string status;
	float x;
	float y;
	float speedX;
	float speedY;
	float minHitHeight;

	GameObject sprite;
	SpriteRenderer renderer;
	Vector3 pos;

	int frameNr;
	int frameTime;
	int time;

	// anim
	Sprite[] frames;



    public Molotov(Main inMain)
    {
        main = inMain;
        gfx = main.gfx;
		game = main.game;

        // anims
        frames = gfx.GetLevelGfxFrames("Pickups/molotov", new int[] { 10, 11, 12, 13, 14, 15, 16, 17 });

        sprite = new GameObject("Molotov");
        renderer = sprite.AddComponent<SpriteRenderer>();
        sprite.transform.parent = gfx.levelSprite.transform;
        sprite.transform.localScale = gfx.resetVector;
        renderer.sortingLayerName = "Effects";

		pos = new Vector3(1f,1f,1f);

		sprite.SetActive(false);
	}

    public void Start(float inX, float inY, int inDir, float inSpeedX, float inSpeedY, float inMinHitHeight = 0f)
    {
		x = inX;
		y = inY;
		minHitHeight = inMinHitHeight;
		speedX = inSpeedX;
		speedY = inSpeedY;

		renderer.sprite = frames[0];

		UpdatePos();
		sprite.SetActive(true);

		frameNr = 0;
		frameTime = 0;

		// Start runs one step at once; frameTime 0 drops below zero, so the first sprite shown is
		// already frames[1].
		status = "air";
		FrameEvent();
    }

    public override void Kill()
    {
		sprite.SetActive(false);
		game.DestroyGameObject(sprite);
		sprite = null;
		renderer = null;
		main = null;
		game = null;
		gfx = null;
		status = "killed";
    }

	private void UpdatePos() {
		pos.x = x;
		pos.y = -y;
		sprite.transform.localPosition = pos;
	}

    public override bool FrameEvent ()
    {
		if(status == "air") {
			// air anim
			frameTime--;
			if(frameTime <= 0) {
				frameTime = 5;
				frameNr++;
				if(frameNr > 7) {
					frameNr = 0;
				}
				renderer.sprite = frames[frameNr];
			}

			// Gravity adds 0.1 per frame with y growing downward, so a launch speedY of -3 reaches
			// its peak after 30 frames.
			speedY += 0.1f;
			y += speedY;
			x += speedX;

			if(speedY > 0f) {
				// Only a falling bottle ignites, and only at or below minHitHeight; Kill nulls the
				// renderer, so returning at once is required.
				if(game.IsLocGround((int)x, (int)y) && y >= minHitHeight) {
					game.StartMolotovFire(x, y, 3, (speedX > 0)?1:-1, 150);
					Kill();
					// remove
					return false;
				}
			} else {
				// A rising bottle that enters a wall undoes its vertical step and reverses both
				// speeds.
				if(game.IsLocWall(x, y)) {
					y -= speedY;
					speedY = -speedY;
					speedX = -speedX;
				}
			}

			if(speedX != 0f && game.IsLocWall(x, y)) {
				x -= speedX;
				speedX = -speedX * 0.5f;
			}

			UpdatePos ();
		} else if(status == "killed") {
			// remove
			return false;
		}
		return true;
    }
}
