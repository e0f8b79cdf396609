using UnityEngine;

// The mark on the road where a missile of Ringo's air strike will land (Missile): it blinks,
// faster as the missile comes closer.
public class TargetMarker
{
	private SpriteObject mark;
	private int time;

	public TargetMarker(Main inMain)
	{
		mark = new SpriteObject(inMain, "TargetMarker", inMain.gfx.GetLevelGfxFrame("LevelObjects/Anims/TargetMarker", 0), 0, 0, inMain.gfx.levelSprite.transform, "Effects", 0, 1f, 1f, false);
	}

	public void Start(float inX, float inY)
	{
		time = 0;
		mark.SetPos(inX, inY);
		mark.SetActive(true);
	}

	// inLeft is the share of the fall still to come, 1 to 0.
	public void FrameEvent(float inLeft)
	{
		time++;
		mark.SetVisible(time % Mathf.Max(2, (int)(16 * inLeft)) < Mathf.Max(1, (int)(8 * inLeft)));
	}

	public void Stop()
	{
		mark.SetActive(false);
	}

	public void Kill()
	{
		mark.Kill();
	}
}
