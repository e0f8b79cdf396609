using UnityEngine;

/// <summary>
/// One bounty marker on an area map: the bounty's portrait with a lock icon while locked or a
/// skull once killed, a dark shade while not selected, and its name typed beside it on selection.
/// The portrait sheet has five frames a bounty: 0 is the still, 1-3 the animation
/// (BountyPortraitAnimatior) and 4 the confirmed kill.
/// </summary>
public class ComputerLevelBounty
{
	public float camX;
	public float camY;
	public string levelState;

	private Gfx gfx;
	private ComputerMap computerMap;

	private SpriteObject face;
	private SpriteObject shade;
	private SpriteObject icon;
	private SpriteObject label;
	private Sprite[] photos;
	private BountyPortraitAnimatior animator;
	private string bountyName;

	private bool selected;
	private bool iconFlash;
	private int iconTime;
	private float alpha = 0.65f;

	public ComputerLevelBounty(Main inMain, ComputerMap inComputerMap, Transform inParent, int inX, int inY, int inCamX, int inCamY, Sprite[] inPortraits, int inNr)
	{
		gfx = inMain.gfx;
		computerMap = inComputerMap;
		camX = inCamX;
		camY = inCamY;

		int tArea = inMain.gameData.GetAreaNr();
		levelState = inMain.gameData.GetLevelState(tArea, inNr);
		// After a clear the next stage is already open in the data, but it is shown locked until
		// ComputerLevel's unlock sequence opens it (SetOpenState).
		if (inMain.gameData.GetMapStatus() == "stagecomplete" && inNr == inMain.gameData.GetLevelNr() + 1) {
			levelState = "locked";
		}
		bountyName = inMain.gameText.bountyName[tArea][inNr];

		int tFirst = inNr * 5;
		photos = gfx.GetSpriteFrames(inPortraits, new int[] { tFirst, tFirst + 1, tFirst + 2, tFirst + 3, tFirst + 4 });

		// The marker is centred on (inX, inY).
		face = new SpriteObject(inMain, "bounty", photos[levelState == "killed" ? 4 : 0], inX - 24, inY - 24, inParent, "Menu", 12);
		shade = new SpriteObject(inMain, "bountyShade", photos[0], 0, 0, face.GetTransform(), "Menu", 13);
		shade.renderer.color = new Color(0, 0, 0, alpha);
		icon = new SpriteObject(inMain, "bountyIcon", null, 36, -6, face.GetTransform(), "Menu", 14);
		label = new SpriteObject(inMain, "bountyName", null, 0, 52, face.GetTransform(), "Menu", 14, 1f, 1f, false);
		SetIcon();

		animator = new BountyPortraitAnimatior(face, photos, tArea, inNr);
	}

	private void SetIcon()
	{
		if (levelState == "locked") {
			icon.SetSprite(computerMap.GetLockSprite());
		} else if (levelState == "killed") {
			icon.SetSprite(computerMap.GetSkullSprite());
		} else {
			icon.SetSprite(null);
		}
	}

	public void Select()
	{
		selected = true;
		face.SetActive(true);
		shade.SetActive(false);
		alpha = 0;
		if (levelState == "open") {
			animator.SetAnim();
		}
		label.SetActive(true);
		computerMap.StartPrint(label, bountyName, false);
	}

	public void UnSelect()
	{
		selected = false;
		label.SetActive(false);
		face.SetSprite(photos[levelState == "killed" ? 4 : 0]);
		shade.SetActive(true);
		shade.SetAlpha(alpha);
	}

	/// <summary>
	/// The shade darkens back to 0.65 after UnSelect, 0.02 a frame; true once it is there.
	/// </summary>
	public bool Fade()
	{
		alpha = Mathf.Min(0.65f, alpha + 0.02f);
		shade.SetAlpha(alpha);
		return alpha == 0.65f;
	}

	public void Animate()
	{
		if (selected && levelState == "open") {
			animator.Animate();
		}
		if (iconFlash) {
			iconTime++;
			icon.SetActive(iconTime % 4 < 2);
		}
	}

	public void StartFlash()
	{
		gfx.SetWhiteColor(face.renderer);
	}

	public void EndFlash()
	{
		gfx.SetNormalColor(face.renderer);
	}

	public void StartIconFlash()
	{
		iconFlash = true;
		iconTime = 0;
	}

	public void RemoveIcon()
	{
		iconFlash = false;
		icon.SetSprite(null);
		icon.SetActive(true);
	}

	public void SetOpenState()
	{
		levelState = "open";
		if (selected) {
			animator.SetAnim();
		}
	}

	/// <summary>
	/// Hidden for the area's first download intro, which reveals each bounty with Select.
	/// </summary>
	public void SetHidden()
	{
		face.SetActive(false);
	}

	public void StartShow()
	{
		face.SetActive(true);
		if (!selected) {
			shade.SetActive(true);
			shade.SetAlpha(alpha);
		}
	}

	public Sprite[] GetPhotos()
	{
		return photos;
	}

	public void Kill()
	{
		// The shade, icon and label hang under the face and go with it.
		face.Kill();
		face = null;
		shade = null;
		icon = null;
		label = null;
		animator = null;
		photos = null;
		gfx = null;
		computerMap = null;
	}
}
