/*
 * Shows a small marker sprite for a set number of frames, either at a position or parented to an
 * object, and can also put a portrait on the HUD for the same span. Every constructor builds the
 * sprite through Init. Start picks the frame and tint from `version`, registers with the game
 * once, and resets the timer. FrameEvent then counts frames: it clears the tint at frame 6, fades
 * over the last 10 frames and hides the sprite at `endTime`. Stop only hides the sprite. Kill
 * either resets it for reuse or destroys it, and Start rebuilds a destroyed sprite.
 */
using UnityEngine;

public class Emoticon : PlayObject
{
	protected Gfx gfx;

	protected Game game;

	public GameObject gameobject;

	protected string status;

	protected bool active;

	public int time;

	public int endTime;

	public float posX;

	public float posY;

	public bool keepOnKill;

	protected SpriteObject emoticon;

	protected Sprite portraitSprite;

	protected int portraitLocation;

	public string version = "!";

	/// <summary>
	/// Passes the field's current `version`, which is "!" here, so Init just assigns it back.
	/// </summary>
	public Emoticon(Main inMain, Sprite inPortraitSprite = null, int inPortraitLocation = 2)
	{
		Init(inMain, version, inPortraitSprite, inPortraitLocation);
	}

	public Emoticon(Main inMain, float inX, float inY, string inVer = "!", Sprite inPortraitSprite = null, int inPortraitLocation = 2)
	{
		Init(inMain, inVer, inPortraitSprite, inPortraitLocation);
		SetPos(inX, inY);
	}

	public Emoticon(Main inMain, GameObject inObject, float inX = 0f, float inY = -40f, string inVer = "!", Sprite inPortraitSprite = null, int inPortraitLocation = 2)
	{
		Init(inMain, inVer, inPortraitSprite, inPortraitLocation);
		// Only the parent is set here; `posX` and `posY` are applied to the sprite at the next
		// SetPos, which Start and every running frame call.
		emoticon.SetParent(inObject.transform, false);
		gameobject = inObject;
		posX = inX;
		posY = inY;
	}

	/// <summary>
	/// `posX` and `posY` are not set, so they keep their default of 0 relative to the enemy.
	/// </summary>
	public Emoticon(Main inMain, Enemy2 inObject, Sprite inPortraitSprite = null, int inPortraitLocation = 2)
	{
		Init(inMain, "!", inPortraitSprite, inPortraitLocation);
		emoticon.SetParent(inObject.enemy.GetTransform(), false);
		gameobject = inObject.enemy.sprite;
	}

	private void Init(Main inMain, string inVer = "!", Sprite inPortraitSprite = null, int inPortraitLocation = 2)
	{
		main = inMain;
		gfx = main.gfx;
		game = main.game;
		version = inVer;
		portraitSprite = inPortraitSprite;
		portraitLocation = inPortraitLocation;
		emoticon = new SpriteObject(main, "emoticon");
		status = "idle";
		time = 0;
	}

	public void SetPortraitLocation(int inPortraitLocation = 2)
	{
		portraitLocation = inPortraitLocation;
	}

	public void SetPortrait(int inPortraitFrame, int inPortraitLocation = 2)
	{
		portraitSprite = game.hud.GetPortrait(inPortraitFrame);
		portraitLocation = inPortraitLocation;
	}

	public void SetPortrait(string inPortraitName, int inPortraitLocation = 2)
	{
		portraitSprite = game.hud.GetPortrait(inPortraitName);
		portraitLocation = inPortraitLocation;
	}

	public void ReplaceGameObject(GameObject inObject)
	{
		emoticon.SetParent(inObject.transform, false);
		gameobject = inObject;
	}

	public void Start(string inVer, GameObject inObject, float inPosX = 0f, float inPosY = -40f, int inEndTime = 60, GameText.Subtitle[] inSubtitle = null)
	{
		// Must run before the parenting below, because that overload clears `gameobject` to null.
		Start(inVer, inPosX, inPosY, inEndTime, inSubtitle);
		emoticon.SetParent(inObject.transform, false);
		gameobject = inObject;
	}

	public void Start(string inVer, float inPosX = 0f, float inPosY = -40f, int inEndTime = 60, GameText.Subtitle[] inSubtitle = null)
	{
		if (emoticon == null)
		{
			emoticon = new SpriteObject(main, "emoticon");
		}
		gameobject = null;
		posX = inPosX;
		posY = inPosY;
		version = inVer;
		Start(inEndTime, inSubtitle);
	}

	public void Start(int inEndTime, GameText.Subtitle[] inSubtitle = null)
	{
		if (emoticon == null)
		{
			emoticon = new SpriteObject(main, "emoticon");
		}
		// Any other version leaves the sprite's current frame and tint as they are.
		if (version == "!")
		{
			emoticon.SetSprite(gfx.GetEffectFrame(244));
			gfx.SetHitColor(emoticon.renderer);
		}
		else if (version == "P!")
		{
			emoticon.SetSprite(gfx.GetEffectFrame(245));
			gfx.SetPickupColor(emoticon.renderer);
		}
		// Guards against registering with the game a second time when Start is called while the
		// marker is still running.
		if (!active)
		{
			emoticon.SetActive(true);
			active = true;
			game.ActivatePlayObject(this);
		}
		emoticon.SetAlpha(1f);
		if (portraitSprite != null)
		{
			game.hud.ShowPortrait(portraitLocation, portraitSprite, inEndTime, inSubtitle);
		}
		time = 0;
		endTime = inEndTime;
		status = "run";
		SetPos();
	}

	public override bool FrameEvent()
	{
		if (status == "run")
		{
			time++;
			// The hit or pickup tint lasts for frames 1 to 5 only.
			if (time == 6)
			{
				gfx.SetNormalColor(emoticon.renderer);
			}
			SetPos();
			// With `endTime` 60, alpha steps from (60-50)/10 = 1 at frame 50 to 0.1 at frame 59,
			// then the sprite is hidden at 60.
			if (time >= endTime - 10)
			{
				emoticon.SetAlpha((float)(endTime - time) / 10f);
			}
			if (time == endTime)
			{
				active = false;
				emoticon.SetActive(false);
				status = "idle";
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike Kill, this leaves `time` and the sprite object as they are.
	/// </summary>
	public virtual void Stop()
	{
		active = false;
		if (emoticon != null)
		{
			emoticon.SetActive(false);
		}
		status = "idle";
	}

	public void SetPos(float inPosX, float inPosY)
	{
		posX = inPosX;
		posY = inPosY;
		SetPos();
	}

	public void SetDir(int inDir)
	{
		if (emoticon == null)
		{
			return;
		}
		emoticon.SetDir(inDir, false);
	}

	public void SetPos()
	{
		if (emoticon == null)
		{
			return;
		}
		emoticon.SetPos(posX, posY);
	}

	public override void Kill()
	{
		if (active)
		{
			active = false;
			emoticon.SetActive(false);
		}
		// Keeps the sprite object so a later Start can reuse it without rebuilding.
		if (keepOnKill)
		{
			status = "idle";
			time = 0;
			return;
		}
		if (emoticon != null)
		{
			// After this, SetPos and SetDir return early until Start creates a new sprite.
			emoticon.Kill();
			emoticon = null;
		}
		gameobject = null;
		status = "killed";
	}
}
