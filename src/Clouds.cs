using UnityEngine;

// A band of clouds below or around the rooftops, drifting left. inKind (1-3) picks the frame of
// the sheet, inDark its dark row (the storm of 4-2). The band stays at world y inY (it does not
// rise or sink with the camera) and moves sideways at half the camera's speed. inHeights, in
// threes: from x, to x, y: the band's y while the camera's centre is in that stretch.
public class Clouds : BackgroundLayer
{
	private int[] heights;

	public Clouds(Main inMain, int inKind, int inY, bool inDark, int[] inHeights) : base(inMain, "Clouds", inKind - 1 + (inDark ? 3 : 0), 0.5f, 0, 0, true, 12)
	{
		anchorY = inY;
		parallaxY = 1f;
		speedX = -0.25f;
		heights = inHeights;
		Place();
	}

	public override bool FrameEvent()
	{
		if (isOK && heights != null)
		{
			float tCenterX = game.camX / gfx.myRes + game.camWidth / 2f;
			for (int i = 0; i + 2 < heights.Length; i += 3)
			{
				if (tCenterX >= heights[i] && tCenterX <= heights[i + 1])
				{
					anchorY = heights[i + 2];
				}
			}
		}
		return base.FrameEvent();
	}
}
