using System;

// The box a Hurtable is shot in, around its x and y, and what it does with a hit: reactionAction gets
// the hit record of Game.CheckGotShot. crate marks bullets that fly over it (cover), minDistance is the
// bullet age below which the box is not hit.
public class BulletCollider
{
	public bool crate;
	public float hitBottom;
	public float hitLeft;
	public float hitRight;
	public int hitTop;
	public int minDistance;
	public Action<int[]> reactionAction;
}
