/*
 * Plays a looping portrait animation for one area and level by walking a flat list of (frame,
 * duration) pairs. The anims table holds one list per level, grouped by area. SetAnim() picks the
 * list for the stored area and level, or does nothing if either index is past the table.
 * SetAnim(int[]) shows the first frame and resets the counters. Animate must then be called once
 * per tick. Each frame number indexes photos, so each list needs photos long enough for its
 * largest frame number.
 */
using UnityEngine;

public class BountyPortraitAnimatior {
	
	/// <summary>
	/// Indexed as anims[area][level]. Each inner array alternates a photo index with the number of
	/// Animate calls that photo stays up. For example, {1,4, 2,4, 3,4} shows photo 1 for four
	/// ticks, then photos 2 and 3 for four ticks each, then wraps.
	/// </summary>
	private static readonly int[][][] anims =
	{
		new int[][]
		{
			new int[]{ 1,59, 2,3, 3,3, 2,3, 1,21, 2,3, 3,3, 2,3, 1,8, 2,4, 3,9, 2,4, 1,11, 2,4, 3,28, 2,3, 1,4, 2,2, 3,3, 2,2 },
            new int[]{ 1,15, 2,8, 3,15, 2,8 },
            new int[]{ 1,59, 2,9, 3,24, 2,9, 1,32, 2,9, 3,9, 2,5, 3,5, 2,5, 3,5, 2,4, 3,4, 2,4, 3,3, 2,3, 3,3, 2,3, 3,3, 2,3, 3,3, 2,3, 3,3, 2,3, 3,4, 2,7 },
            new int[]{ 1,4, 2,4, 3,4 },
			new int[]{ 1,9, 2,10, 3,8, 2,8 }
		},
		new int[][]
		{
			new int[]{ 1,5, 2,5, 3,5 },
			new int[]{ 1,39, 2,7, 3,19, 2,7 },
			new int[]{ 1,13, 2,10, 3,12, 2,10 },
			new int[]{ 1,59, 2,8, 3,51, 2,8, 1,21, 2,8, 3,14, 2,31, 1,12, 2,11 },
			new int[]{ 1,32, 2,8, 3,32, 2,8 }
		},
		new int[][]
		{
			new int[]{ 1,77, 2,2, 3,5, 2,2, 1,41, 2,2, 3,5, 2,2, 1,8, 2,2, 3,13, 2,2 },
			new int[]{ 1,14, 2,10, 3,8 },
            new int[]{ 1,10, 2,10, 3,10 },
			new int[]{ 1,89, 2,8, 3,13 },
			new int[]{ 1,9, 2,10, 3,8, 2,8 }
		},
		new int[][]
		{
			new int[]{ 1,59, 3,6, 1,23, 3,6, 1,15, 3,12, 1,41, 2,16 },
			new int[]{ 1,15, 2,8, 3,15, 2,8 },
			new int[]{ 1,8, 2,8, 3,8, 2,8 },
            new int[]{ 1,5, 2,5, 3,5 },
            new int[]{ 1,8, 2,8, 3,8 }
		}
	};

 	private SpriteObject sprite;
	private Sprite[] photos;
	private int areaNr;
	private int levelNr;
	private string name;

	private int[] anim;
	private int animIndex;
	private int animTime;

	public BountyPortraitAnimatior( SpriteObject inSpriteObject, Sprite[] inFrames, int inAreaNr, int inLevelNr ) {
		sprite = inSpriteObject;
		photos = inFrames;
		areaNr = inAreaNr;
		levelNr = inLevelNr;
	}
	
	public void SetAnim() {
		if( areaNr < anims.Length && levelNr < anims[areaNr].Length ) {
			SetAnim( anims[areaNr][levelNr] );
		}
	}

	/// <summary>
	/// Takes any pair list, not only one from the table. anim[0] must be a valid photos index, and
	/// the list needs at least one pair.
	/// </summary>
	public void SetAnim( int[] inAnim ) {
		anim = inAnim;
		sprite.SetSprite( photos[ anim[0] ] );
		animTime = 0;
		animIndex = 0;
	}

	/// <summary>
	/// animTime counts ticks on the current pair. For {1,4, 2,4, 3,4}, the fourth call reaches 4
	/// and moves to pair 1 (photo 2). After pair 2, the index wraps to 0. anim.Length / 2 is the
	/// pair count, so an odd trailing value is ignored.
	/// </summary>
	public void Animate() {
		if( anim != null ) {
			animTime ++;
			if( animTime >= anim[ animIndex * 2 + 1 ] ) {
				animTime = 0;
				animIndex ++;
				if( animIndex >= anim.Length / 2 ) {
					animIndex = 0;
				}
				sprite.SetSprite( photos[ anim[ animIndex * 2 ] ] );
			}
		}
	}

}
