/*
 * Plays a short effect: Show places a sprite under the level sprite and registers with the game
 * only when it is not already running, so a second Show mid-effect restarts the timer without a
 * second registration. FrameEvent then drives it until Reset hides it and it returns false.
 */
using UnityEngine;

// The stash opening where a continue is taken: the last two frames of the continue sheet, shown in
// turn at the spot while rising and fading out.
public class StashOpen : PlayObject
{
	private const int ShowFrames = 60;

	private Game game;
	private GameObject obj;
	private SpriteRenderer renderer;
	private Sprite[] frames;
	private float x;
	private float y;
	private int time;
	private bool running;

	public StashOpen(Main inMain)
	{
		main = inMain;
		game = main.game;
		obj = new GameObject("StashOpen");
		renderer = obj.AddComponent<SpriteRenderer>();
		renderer.sortingLayerName = "Effects";
		renderer.sortingOrder = 300;
		obj.SetActive(false);
	}

	public void Reset()
	{
		running = false;
		obj.SetActive(false);
	}

	public void Show(float inX, float inY, Sprite[] inFrames)
	{
		frames = inFrames;
		x = inX;
		y = inY;
		time = 0;
		obj.transform.SetParent(main.gfx.levelSprite.transform, false);
		renderer.sprite = frames[frames.Length - 2];
		main.gfx.SetAlpha(renderer, 1f);
		obj.transform.localPosition = new Vector3(x, -y, 0f);
		obj.SetActive(true);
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
		time++;
		// Alternates every 8 steps: time 0 to 7 shows index Length-2 and time 8 to 15 shows
		// Length-1, so frames needs at least two sprites.
		renderer.sprite = frames[frames.Length - 2 + (time / 8) % 2];
		obj.transform.localPosition = new Vector3(x, -(y - time * 0.3f), 0f);
		if (time > ShowFrames / 2)
		{
			// Fades over the second half: at time 45 the alpha is (60-45)/30 = 0.5.
			main.gfx.SetAlpha(renderer, (ShowFrames - time) / (ShowFrames / 2f));
		}
		if (time >= ShowFrames)
		{
			Reset();
			return false;
		}
		return true;
	}

	public override void Kill()
	{
		Reset();
	}
}
