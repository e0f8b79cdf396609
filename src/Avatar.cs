using System.Collections.Generic;
using UnityEngine;

// The picture of a player in the level: the body from the sheet "Players/<character>/Body" (frames
// 64x64, standing on their bottom centre), the weapon in hand and the stored weapon on the back.
// Game.InitPlayer loads the tiles one step a frame (InitTiles) until initiated.
public class Avatar
{
	// Animation name to frames of the body sheet, and frames each is held.
	private static readonly Dictionary<string, int[]> anims = new Dictionary<string, int[]>
	{
		{ "stand", new int[] { 10, 0, 1, 2, 3 } },
		{ "run", new int[] { 5, 4, 5, 6, 7, 8, 9, 10, 11 } },
		{ "jump", new int[] { 6, 12, 13 } },
		{ "fall", new int[] { 6, 14 } },
		{ "duck", new int[] { 6, 15 } },
		{ "slide", new int[] { 6, 16 } },
		{ "dash", new int[] { 6, 17 } },
		{ "cover", new int[] { 6, 18 } },
		{ "kick", new int[] { 6, 19, 20, 21 } },
		{ "melee", new int[] { 5, 22, 23, 24 } },
		{ "explosion", new int[] { 6, 26, 27 } },
		{ "getbackup", new int[] { 20, 28, 29 } },
		{ "dead", new int[] { 12, 30, 31 } },
		{ "victory", new int[] { 15, 32, 33 } }
	};

	public bool initiated;

	private Main main;
	private Gfx gfx;
	private Player player;
	private GameObject body;
	private SpriteRenderer renderer;
	private SpriteRenderer weaponRenderer;
	private SpriteRenderer swapRenderer;
	private Sprite[] frames;
	private string anim;
	private int animTime;
	private int layerNr;
	private int swapOrder;
	private Vector3 pos = new Vector3(0f, 0f, 0f);

	public Avatar(Main inMain, Player inPlayer)
	{
		main = inMain;
		gfx = main.gfx;
		player = inPlayer;
		body = new GameObject("Player" + player.playerNr);
		renderer = body.AddComponent<SpriteRenderer>();
		renderer.sortingLayerName = "Players";
		body.transform.parent = gfx.levelSprite.transform;
		body.transform.localScale = gfx.resetVector;
		weaponRenderer = MakePart("Weapon");
		swapRenderer = MakePart("SwapWeapon");
		swapRenderer.gameObject.SetActive(false);
		SetLayerNr(0);
	}

	private SpriteRenderer MakePart(string inName)
	{
		GameObject tPart = new GameObject(inName);
		tPart.transform.SetParent(body.transform, false);
		SpriteRenderer tRenderer = tPart.AddComponent<SpriteRenderer>();
		tRenderer.sortingLayerName = "Players";
		return tRenderer;
	}

	// Step 0 loads the body sheet, step 1 finishes.
	public void InitTiles(int i)
	{
		if (i == 0)
		{
			frames = gfx.GetLevelGfx("Players/" + player.character + "/Body");
		}
		else
		{
			initiated = true;
		}
	}

	public void SetWeapon(string inVer)
	{
		Sprite[] tFrames = gfx.GetLevelGfx("Pickups/" + inVer);
		// Frame 8 of a pickup sheet is the weapon as held.
		weaponRenderer.sprite = (tFrames.Length > 8) ? tFrames[8] : null;
	}

	public void StartSwapWeapon(Sprite[] inFrames, int inSortingOrder)
	{
		swapRenderer.sprite = inFrames[0];
		swapOrder = inSortingOrder;
		swapRenderer.gameObject.SetActive(true);
		SetLayerNr(layerNr);
	}

	public void EndSwapWeapon()
	{
		swapRenderer.gameObject.SetActive(false);
	}

	// Sorting within the players' layer: cover lifts one player over the other (Game.checkCoverLocZ).
	public void SetLayerNr(int inNr)
	{
		layerNr = inNr;
		renderer.sortingOrder = 10 + inNr * 10;
		weaponRenderer.sortingOrder = renderer.sortingOrder + 1;
		swapRenderer.sortingOrder = renderer.sortingOrder + swapOrder;
	}

	public int GetLayerNr()
	{
		return layerNr;
	}

	// The top of the player's head.
	public float GetPlayerTopY()
	{
		return player.locY - ((player.IsDucking() || player.IsSliding()) ? 26f : 36f);
	}

	public void Animate(string inAnim)
	{
		// A player taken out of the game (Kill) may still end the step it was taken out in.
		if (body == null)
		{
			return;
		}
		if (inAnim != anim)
		{
			anim = inAnim;
			animTime = 0;
		}
		else
		{
			animTime++;
		}
		int[] tAnim;
		if (frames != null && frames.Length > 0 && anims.TryGetValue(anim, out tAnim))
		{
			int tNr = tAnim[1 + (animTime / tAnim[0]) % (tAnim.Length - 1)];
			renderer.sprite = frames[tNr % frames.Length];
		}
		gfx.SetDirX(body, player.playerDir);
		// Blinks while the player cannot be hit after a hit.
		renderer.enabled = player.flashing == 0 || (player.flashing / 4) % 2 == 0;
		weaponRenderer.enabled = renderer.enabled && player.gameStatus == "play";
		UpdatePos();
	}

	public void UpdatePos()
	{
		if (body == null)
		{
			return;
		}
		pos.x = player.locX;
		pos.y = -player.locY;
		body.transform.localPosition = pos;
	}

	public void SetVisible(bool inVal)
	{
		body.SetActive(inVal);
	}

	public void SetNormalColor()
	{
		gfx.SetNormalColor(renderer);
	}

	public void SetHitColor()
	{
		gfx.SetHitColor(renderer);
	}

	public void SetPickupColor()
	{
		gfx.SetPickupColor(renderer);
	}

	public void SetBzz(bool inOn, int inVer)
	{
		if (inOn)
		{
			gfx.SetBzzColor(renderer, inVer);
		}
		else
		{
			gfx.SetNormalColor(renderer);
		}
	}

	public void Kill()
	{
		if (body != null)
		{
			main.game.DestroyGameObject(body);
			body = null;
		}
	}
}
