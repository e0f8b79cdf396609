using UnityEngine;

// The crowd in the stands of the 2-5a arena: the back rows sway and jump up on a cheer (or a boo);
// the front rows (crowd 2) play the named moves of the intro (SetCrowd2Anim) and hold the goalie
// when he jumps into the stands (GetFrontCrowdTransform: x is level x, local y 0 is level y 294).
// From the end of the intro the crowd chants with a looping sound until the goalie falls.
public class UnholyCrowd
{
	private const int FrontY = 294;
	private const int BackY = 230;
	private const int CheerFrames = 90;
	private Main main;
	private Snd snd;
	private Sprite[] frames;
	private SpriteObject backCrowd;
	private SpriteObject frontCrowd;
	private AudioSource chantSource;
	private string crowd2Anim = "CrowdIdle";
	private int time;
	private int cheerTime;
	private int shownBack = -1;
	private int shownFront = -1;

	// Sheet frames: 0-1 sitting, 2 half up, 3 on their feet, 4-5 cheering.
	private static readonly int[] idleAnim = { 0, 24, 1, 24 };
	private static readonly int[] cheerAnim = { 4, 6, 5, 6 };
	private static readonly int[] chantAnim = { 2, 15, 3, 15 };
	private static readonly int[] halfAnim = { 2, 1000 };
	private static readonly int[] fullAnim = { 3, 1000 };

	public UnholyCrowd(Main inMain)
	{
		main = inMain;
		snd = main.snd;
		Gfx tGfx = main.gfx;
		frames = tGfx.GetLevelGfx("LevelObjects/Anims/UnholyCrowd");
		snd.AddLevelClip("UnholyCrowd", "Audio/Enemies/UnholyGoalie/UnholyCrowd");
		backCrowd = new SpriteObject(main, "CrowdBack", Frame(0), 0, BackY, tGfx.levelSprite.transform, "Level", 10, 1f, 1f, true);
		frontCrowd = new SpriteObject(main, "CrowdFront", Frame(0), 0, FrontY, tGfx.levelSprite.transform, "Level", 20, 1f, 1f, true);
	}

	private Sprite Frame(int inNr)
	{
		return (inNr < frames.Length) ? frames[inNr] : null;
	}

	public void FrameEvent()
	{
		time++;
		int tBack = main.gfx.GetAnimFrame((cheerTime > 0) ? cheerAnim : (chantSource != null ? chantAnim : idleAnim), time);
		if (cheerTime > 0)
		{
			cheerTime--;
		}
		if (tBack != shownBack)
		{
			shownBack = tBack;
			backCrowd.SetSprite(Frame(tBack));
		}
		int tFront = main.gfx.GetAnimFrame(Crowd2Anim(), time);
		if (tFront != shownFront)
		{
			shownFront = tFront;
			frontCrowd.SetSprite(Frame(tFront));
		}
	}

	private int[] Crowd2Anim()
	{
		switch (crowd2Anim)
		{
		case "CrowdUpHalf":
			return halfAnim;
		case "CrowdUpFull":
			return fullAnim;
		case "CrowdCheer":
			return cheerAnim;
		}
		return (chantSource != null) ? chantAnim : idleAnim;
	}

	// The back rows jump up for a moment (a hit on a player, or a boo at the goalie).
	public void Cheer()
	{
		cheerTime = CheerFrames;
	}

	public void SetCrowd2Anim(string inName)
	{
		crowd2Anim = inName;
	}

	public Transform GetFrontCrowdTransform()
	{
		return frontCrowd.GetTransform();
	}

	public void StartChant()
	{
		if (chantSource == null)
		{
			chantSource = snd.StartEnemyLoop("UnholyCrowd", 0.6f, "level", 0f, null);
		}
		crowd2Anim = "CrowdIdle";
	}

	public void StopChant()
	{
		snd.ReturnEnemyLoop(chantSource, true);
		chantSource = null;
	}

	public void Kill()
	{
		StopChant();
		backCrowd.Kill();
		frontCrowd.Kill();
	}
}
