using System.Collections.Generic;
using UnityEngine;

// One player's corner of the HUD (player 1 top left, player 2 top right): the character, a health
// piece per point of the difficulty's max health (full or empty), the kill count with its skull
// (lit once the level's kill target is met), the weapon's ammo and the throwable with its ammo.
// Objects are named "Hud<player><part>", e.g. "Hud1Health0", "Hud1Kills1". Flashes tint a part for
// a few steps; fades are in percent.
public class PlayerHud
{
	public bool fadeOn;

	private Main main;
	private Hud hud;
	private Gfx gfx;
	private int myRes;
	private string name;
	private int side;					// 1 from the left edge, -1 from the right
	private int anchorX;
	private int anchorY;
	private bool visible = true;
	private float fade = 100f;
	private float fadeFrom;
	private float fadeTo;
	private int fadeTime;
	private int fadeLength;

	private GameObject avatar;
	private List<GameObject> health = new List<GameObject>();
	private int healthShown;
	private bool endlessAmmo;
	private GameObject skull;
	private GameObject[] kills = new GameObject[2];
	private GameObject bullet;
	private GameObject[] ammo = new GameObject[3];
	private GameObject throwIcon;
	private GameObject throwMask;
	private GameObject[] throwAmmo = new GameObject[2];
	private GameObject portrait;
	private int portraitTime;
	private GameObject critical;
	private int criticalTime;
	private List<GameObject> parts = new List<GameObject>();
	private Dictionary<GameObject, int> flashes = new Dictionary<GameObject, int>();

	// inIndex 0 is player 1's corner, 1 player 2's.
	public PlayerHud(Main inMain, Hud inHud, int inIndex)
	{
		main = inMain;
		hud = inHud;
		gfx = main.gfx;
		myRes = gfx.myRes;
		name = "Hud" + (inIndex + 1);
		side = inIndex == 0 ? 1 : -1;
		avatar = Make("avatar", "Avatar");
		skull = Make("skull0", "Skull");
		for (int i = 0; i < kills.Length; i++)
		{
			kills[i] = Make("kill", "Kills" + i);
		}
		bullet = Make("bullet", "Bullet");
		for (int i = 0; i < ammo.Length; i++)
		{
			ammo[i] = Make("ammo", "Ammo" + i);
		}
		throwIcon = Make("throw", "Throw");
		throwMask = Make("throwmask", "ThrowMask");
		for (int i = 0; i < throwAmmo.Length; i++)
		{
			throwAmmo[i] = Make("ammo", "ThrowAmmo" + i);
		}
		portrait = Make("portrait", "Portrait");
		portrait.SetActive(false);
		critical = Make("critical", "Critical");
		critical.SetActive(false);
	}

	private GameObject Make(string inVer, string inPart)
	{
		GameObject tObj = hud.MakeHud(inVer, 0, 0, name + inPart);
		parts.Add(tObj);
		return tObj;
	}

	private SpriteRenderer R(GameObject inObj)
	{
		return inObj.GetComponent<SpriteRenderer>();
	}

	// Places a part inX, inY game pixels in from the anchor (player 2's corner is mirrored).
	private void Place(GameObject inObj, int inX, int inY)
	{
		int tX = side > 0 ? anchorX + inX * myRes : anchorX - (inX + 8) * myRes;
		Vector3 tPos = inObj.transform.localPosition;
		inObj.transform.localPosition = new Vector3(tX, -(anchorY + inY * myRes), tPos.z);
	}

	// A number's digits, 7 pixels apart; on player 2's side the row is mirrored as a whole, so the
	// number still reads left to right.
	private void PlaceDigits(GameObject[] inDigits, int inX, int inY)
	{
		for (int i = 0; i < inDigits.Length; i++)
		{
			Place(inDigits[side > 0 ? i : inDigits.Length - 1 - i], inX + i * 7, inY);
		}
	}

	// The corner's anchor on the screen: x 0 for player 1, the screen width for player 2.
	public void StartHealth(int inX, int inY)
	{
		anchorX = inX;
		anchorY = inY;
		Place(avatar, 6, 6);
		Place(skull, 26, 16);
		PlaceDigits(kills, 36, 16);
		Place(bullet, 26, 26);
		PlaceDigits(ammo, 36, 26);
		Place(throwIcon, 60, 22);
		Place(throwMask, 60, 22);
		PlaceDigits(throwAmmo, 76, 26);
		Place(portrait, 6, 38);
		Place(critical, 6, 6);
		UpdateMaxHealth();
	}

	public void UpdateMaxHealth()
	{
		int tMax = Mathf.Max(0, hud.GetMaxHp());
		while (health.Count < tMax)
		{
			GameObject tPiece = Make("health", "Health" + health.Count);
			health.Add(tPiece);
		}
		while (health.Count > tMax)
		{
			GameObject tPiece = health[health.Count - 1];
			health.RemoveAt(health.Count - 1);
			parts.Remove(tPiece);
			flashes.Remove(tPiece);
			UnityEngine.Object.Destroy(tPiece);
		}
		for (int i = 0; i < health.Count; i++)
		{
			Place(health[i], 26 + i * 7, 6);
			health[i].SetActive(visible);
		}
		ShowHealth(healthShown);
	}

	public void ShowHealth(int inVal)
	{
		healthShown = Mathf.Clamp(inVal, 0, health.Count);
		for (int i = 0; i < health.Count; i++)
		{
			R(health[i]).sprite = hud.GetGfx(i < healthShown ? "playerbar" : "playerbg");
		}
	}

	// inVer 1 once the kill target is met.
	public void ShowKills(int inKills, int inVer)
	{
		string tText = Mathf.Clamp(inKills, 0, 99).ToString("00");
		for (int i = 0; i < kills.Length; i++)
		{
			R(kills[i]).sprite = hud.GetNumberGfx(tText[i] - '0', inVer);
		}
		R(skull).sprite = hud.GetGfxFrame(inVer == 1 ? 28 : 29);
	}

	// The main gun's ammo never ends: its counter shows the endless sign.
	public void ShowWeapon(string inWeapon, int inAmmo)
	{
		endlessAmmo = inWeapon == "maingun";
		ammo[1].SetActive(visible && !endlessAmmo);
		ammo[2].SetActive(visible && !endlessAmmo);
		if (endlessAmmo)
		{
			R(ammo[0]).sprite = hud.GetGfx("eternal");
			return;
		}
		ShowAmmo(inAmmo);
	}

	public void ShowAmmo(int inAmmo)
	{
		if (endlessAmmo)
		{
			return;
		}
		string tText = Mathf.Clamp(inAmmo, 0, 999).ToString("000");
		for (int i = 0; i < ammo.Length; i++)
		{
			R(ammo[i]).sprite = hud.GetNumberGfx(tText[i] - '0');
		}
	}

	public void ShowThrowable(string inThrow, int inThrowAmmo)
	{
		DefaultThrowableGfx(inThrow);
		ShowThrowAmmo(inThrowAmmo);
	}

	public void ShowThrowAmmo(int inThrowAmmo)
	{
		string tText = Mathf.Clamp(inThrowAmmo, 0, 99).ToString("00");
		for (int i = 0; i < throwAmmo.Length; i++)
		{
			R(throwAmmo[i]).sprite = hud.GetNumberGfx(tText[i] - '0');
		}
	}

	// The throwable's icon is the first frame of its pickup.
	public void DefaultThrowableGfx(string inThrow)
	{
		Sprite[] tFrames = inThrow == null ? null : gfx.GetLevelGfx("Pickups/" + inThrow);
		SetThrowableGfx(tFrames != null && tFrames.Length > 0 ? tFrames[0] : null);
	}

	public void SetThrowableGfx(Sprite inGfx)
	{
		R(throwIcon).sprite = inGfx;
		R(throwMask).sprite = inGfx;
		SetCoolDown(0f);
	}

	// inVal 0-1: the part of the cooldown left, shown as a mask over the throwable.
	public void SetCoolDown(float inVal)
	{
		gfx.SetAlpha(R(throwMask), Mathf.Clamp01(inVal) * 0.7f * fade / 100f);
	}

	public void SetCharachter(string inCharachter)
	{
		R(avatar).sprite = hud.GetGfx(inCharachter);
	}

	public void ShowPortrait(Sprite inSprite, int inTime)
	{
		R(portrait).sprite = inSprite;
		portraitTime = inTime;
		portrait.SetActive(visible && inSprite != null);
	}

	public void ClearPortrait()
	{
		portraitTime = 0;
		R(portrait).sprite = null;
		portrait.SetActive(false);
	}

	// A player in play shows their HUD with their character; without inAvatar it is hidden.
	public void ResetHud(bool inAvatar = true)
	{
		StopFlash();
		visible = inAvatar && !main.gameData.HideHud;
		foreach (GameObject tObj in parts)
		{
			tObj.SetActive(visible && tObj != portrait && tObj != critical);
		}
		ammo[1].SetActive(visible && !endlessAmmo);
		ammo[2].SetActive(visible && !endlessAmmo);
		if (inAvatar)
		{
			Character tCharacter = side > 0 ? main.gameData.player1Character : main.gameData.player2Character;
			SetCharachter(tCharacter.ToString());
		}
		SetHudFade(fade);
	}

	public void FlashHurt()
	{
		Flash(health, false);
	}

	public void FlashAddHealth()
	{
		Flash(health, true);
	}

	public void FlashAddKill()
	{
		Flash(new List<GameObject>(kills), true);
	}

	public void FlashWeapon()
	{
		Flash(new List<GameObject>(ammo), true);
	}

	public void FlashThrowable()
	{
		Flash(new List<GameObject> { throwIcon }, true);
	}

	public void FlashCritical()
	{
		criticalTime = 60;
		critical.SetActive(visible);
	}

	private void Flash(List<GameObject> inParts, bool inPickup)
	{
		foreach (GameObject tObj in inParts)
		{
			if (inPickup)
			{
				gfx.SetPickupColor(R(tObj));
			}
			else
			{
				gfx.SetHitColor(R(tObj));
			}
			flashes[tObj] = 10;
		}
	}

	public void StopFlash()
	{
		foreach (GameObject tObj in flashes.Keys)
		{
			gfx.SetNormalColor(R(tObj));
		}
		flashes.Clear();
		criticalTime = 0;
		critical.SetActive(false);
	}

	public void StartFade(int inTo, int inTime)
	{
		fadeFrom = fade;
		fadeTo = inTo;
		fadeTime = 0;
		fadeLength = Mathf.Max(1, inTime);
		fadeOn = true;
	}

	public void SetHudFade(float inFade)
	{
		fade = inFade;
		foreach (GameObject tObj in parts)
		{
			if (tObj != throwMask)
			{
				gfx.SetAlpha(R(tObj), fade / 100f);
			}
		}
	}

	public void FrameEvent()
	{
		if (fadeOn)
		{
			fadeTime++;
			SetHudFade(fadeFrom + (fadeTo - fadeFrom) * fadeTime / fadeLength);
			fadeOn = fadeTime < fadeLength;
		}
		if (flashes.Count > 0)
		{
			foreach (GameObject tObj in new List<GameObject>(flashes.Keys))
			{
				flashes[tObj]--;
				if (flashes[tObj] <= 0)
				{
					gfx.SetNormalColor(R(tObj));
					flashes.Remove(tObj);
				}
			}
		}
		if (portraitTime > 0)
		{
			portraitTime--;
			if (portraitTime == 0)
			{
				ClearPortrait();
			}
		}
		if (criticalTime > 0)
		{
			criticalTime--;
			// Blinks between its two frames every 8 steps.
			R(critical).sprite = hud.GetGfx(criticalTime / 8 % 2 == 0 ? "criticalA" : "criticalB");
			if (criticalTime == 0)
			{
				critical.SetActive(false);
			}
		}
	}
}
