using UnityEngine;

public class WallEffect : GeneralObject {

	ExplodingWall explodingWall;
	/// <summary>
	/// Guards registration so repeated activate or inactivate calls add or remove this object from
	/// the hurt list only once.
	/// </summary>
	bool isOn;

	public WallEffect(Main inMain, int inX, int inY, string inLevelName, int[] inFrames, Rect inRect, int inDir, int inGroundY) {
		SetGeneralVars (inMain, inX, inY);
		explodingWall = new ExplodingWall (main, gfx.GetLevelGfxFrames (inLevelName, inFrames), inRect, inDir, inGroundY);
	}

	public override void ActivateObject () {
		if (!isOn) {
			isOn = true;
			game.AddCanBeHurt (this);
		}
	}

	public override void InactivateObject () {
		if (isOn) {
			isOn = false;
			game.RemoveCanBeHurt (this);
		}
	}

	public override bool CheckBeHurt(Hurt.Standard inHurt) {
		if (inHurt.type == "bomb") {
			Hurt.Bomb h = (Hurt.Bomb)inHurt;
			// Hurts only if the bomb lies within its range of the point (x, y-20); a bomb 30 and
			// 40 away on each axis is 50 away and triggers when range exceeds 50.
			if (Mathf.Sqrt (Mathf.Pow (inHurt.x - x, 2) + Mathf.Pow (inHurt.y - (y - 20f), 2)) < h.range) {
				explodingWall.StartExplosion ();
				// Clearing the reference keeps Kill from killing the wall already exploding.
				explodingWall = null;
				keepInactive = false;
				isOK = false;
				InactivateObject ();
				return true;
			}
		}
		return false;
	}

	public override void Kill () {
		if (explodingWall != null) {
			explodingWall.Kill ();
			explodingWall = null;
		}
	}
}
