/*
 * Start resets a stone for a new throw and registers it with Game as a play object, guarded by
 * running so this happens once. FrameEvent then moves it each frame until it lies still, and Kill
 * clears running and destroys its object.
 */
using UnityEngine;

// A stone of an exploding wall (ExplodingWall): it flies, turning through its first two frames,
// bounces once on groundY and lies there on its third frame.
public class WallStone : PlayObject
{
	private Game game;
	private GameObject obj;
	private SpriteRenderer renderer;
	private Sprite[] frames;
	private float x;
	private float y;
	private float speedX;
	private float speedY;
	private int groundY;
	private int time;
	private bool bounced;
	private bool lying;
	private bool running;

	// inSlot orders the stones in front of each other.
	public WallStone(Main inMain, int inSlot, Sprite[] inFrames)
	{
		main = inMain;
		game = main.game;
		frames = inFrames;
		obj = new GameObject("WallStone");
		renderer = obj.AddComponent<SpriteRenderer>();
		renderer.sortingLayerName = "Effects";
		renderer.sortingOrder = 20 + inSlot;
		obj.transform.parent = main.gfx.levelSprite.transform;
		obj.SetActive(false);
	}

	public void Start(float inX, float inY, int inGroundY, int inDir, float inSpeedX, float inSpeedY)
	{
		x = inX;
		y = inY;
		groundY = inGroundY;
		speedX = inDir * inSpeedX;
		speedY = inSpeedY;
		time = 0;
		bounced = false;
		lying = false;
		renderer.sprite = frames[0];
		obj.transform.localPosition = new Vector3(x, -y, 0f);
		obj.SetActive(true);
		// A stone started again while it is still running is not registered a second time.
		if (!running)
		{
			running = true;
			game.ActivatePlayObject(this);
		}
	}

	public override bool FrameEvent()
	{
		if (!running)
		{
			return false;
		}
		if (lying)
		{
			return true;
		}
		time++;
		speedY += 0.3f;
		x += speedX;
		y += speedY;
		if (y >= groundY)
		{
			y = groundY;
			// Only a first landing faster than 2 bounces. At speedY 5 it rises again at -1.5 with
			// half its sideways speed; a second landing, or a slower one, lays it down.
			if (!bounced && speedY > 2f)
			{
				bounced = true;
				speedY = -speedY * 0.3f;
				speedX *= 0.5f;
			}
			else
			{
				lying = true;
				renderer.sprite = frames[2];
			}
		}
		if (!lying && time % 4 == 0)
		{
			// Runs every fourth frame: time 4 shows frame 1 and time 8 shows frame 0.
			renderer.sprite = frames[(time / 4) % 2];
		}
		obj.transform.localPosition = new Vector3(x, -y, 0f);
		return true;
	}

	public override void Kill()
	{
		running = false;
		if (obj)
		{
			game.DestroyGameObject(obj);
		}
	}
}
