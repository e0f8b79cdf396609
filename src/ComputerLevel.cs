/*
 * Runs one area's bounty map on the computer screen as a frame-based state machine keyed by the
 * status string. FrameEvent calls the handler for the current state, then animates the bounties,
 * the background animations and any fading bounty. Start builds the area's map, backgrounds,
 * animations and bounty markers from fixed coordinates. It then either plays the first-visit
 * intro, a typed download log while the camera pans from the last bounty to the first, or picks a
 * state from the saved map status. The Click and Change methods take input, act only in certain
 * states, and move between states by setting status and resetting time; Stop releases what Start
 * built.
 */
using UnityEngine;

public class ComputerLevel
{
	private Main main;

	private Gfx gfx;

	private Snd snd;

	private Transform parent;

	/// <summary>
	/// Loaded by Start from the area's folder. Index 0 is the map and the backgrounds start at 1.
	/// Stop sets it to null, and Kill treats that null as the sign that Stop has already run.
	/// </summary>
	public Sprite[] sprites;

	private Sprite[] portraits;

	private SpriteObject map;

	/// <summary>
	/// One overlay per bounty, shown only when its stage is not "locked". Area 4 leaves it null, so
	/// every use checks for null first.
	/// </summary>
	private SpriteObject[] bountieBackground;

	/// <summary>
	/// Built per area by Start and stepped once per frame by FrameEvent. Area 4 leaves it null.
	/// </summary>
	private ComputerMap.BcAnim[] backgroundAnimations;

	private Texture2D downloadTex;

	private SpriteObject downloadText;

	/// <summary>
	/// Three groups of lines, one for each typed stage of the intro (downloadStage 0, 1 and 2).
	/// </summary>
	private string[][] downloadTexts;

	public ComputerMap computerMap;

	/// <summary>
	/// Frame counter inside the current intro stage. Each stage sets it back to 0 when it hands
	/// over to the next.
	/// </summary>
	private int downloadTime;

	/// <summary>
	/// Intro stage: 0 to 2 type text, and from 3 on DoIntro types nothing while the pan goes on.
	/// </summary>
	private int downloadStage;

	private Sprite downloadSprite;

	private SpriteRenderer sr2;

	/// <summary>
	/// State key read by FrameEvent and by every Click method. The values must match those case
	/// labels exactly, or FrameEvent runs no handler.
	/// </summary>
	private string status;

	/// <summary>
	/// Set when Start is pressed on the brief, just before Stop. A later Start on this instance
	/// sees it, reopens the brief at once and clears it.
	/// </summary>
	private bool doneBrief;

	/// <summary>
	/// Frames spent in the current state. Each state change resets it to 0 so that handlers can act
	/// on fixed frame numbers.
	/// </summary>
	private int time;

	/// <summary>
	/// Frames spent panning between bounties in the intro. It drives the click sound and the screen
	/// flash every 10 frames.
	/// </summary>
	private int panTime;

	/// <summary>
	/// Time.time of the last "access denied" reply. ClickStart ignores presses on a locked stage
	/// for 1 second after it, and StartShow resets it to 0.
	/// </summary>
	private float accessDeniedTime;

	private int accessAttempts;

	/// <summary>
	/// Shared by every pan (intro, to a bounty, to the brief), so only one pan runs at a time. The
	/// handlers check only easeX for completion, and both easings are always started with the same
	/// length.
	/// </summary>
	private Easing easeX;

	private Easing easeY;

	/// <summary>
	/// Copied from bounties.Length: 5 for areas 0–3 and 4 for area 4.
	/// </summary>
	private int bountyLength;

	/// <summary>
	/// Index of the focused bounty. The callers that move it keep it between 0 and bountyLength -
	/// 1.
	/// </summary>
	public int bountyNr;

	private ComputerLevelBounty selectedBounty;

	/// <summary>
	/// The bounty last unselected. FrameEvent calls Fade on it every frame until Fade returns true,
	/// and a new UnSelectBounty replaces it.
	/// </summary>
	private ComputerLevelBounty fadingBounty;

	private ComputerLevelBounty[] bounties;

	public int areaNr;

	/// <summary>
	/// Cycles from 0 to 24 in DoBrief to choose the brief panel's shine frame.
	/// </summary>
	private int shineTime;

	private SpriteObject brief;

	private SpriteObject briefText;

	/// <summary>
	/// Map position the camera eases to when showing the brief; set per area in Start.
	/// </summary>
	private int briefCamX;

	private int briefCamY;

	private ComputerLevelInfo computerLevelInfo;

	/// <summary>
	/// Clear pixels the size of the whole download texture, used to wipe the whole texture and
	/// single text rows.
	/// </summary>
	private Color[] clearPixels2;

	/// <summary>
	/// Passes main and the area's sprites along, so each table entry supplies only the parent, the
	/// offset and the animation values.
	/// </summary>
	private ComputerMap.BcAnim BcAnim(Transform inTransform, int inX, int inY, params int[] inAnim)
	{
		return new ComputerMap.BcAnim(main, sprites, inTransform, inX, inY, inAnim);
	}

	/// <summary>
	/// Only stores references and creates the easings at 0. Start must run before FrameEvent or any
	/// Click method.
	/// </summary>
	public ComputerLevel(Main inMain, ComputerMap inComputerMap)
	{
		main = inMain;
		gfx = main.gfx;
		snd = main.snd;
		computerMap = inComputerMap;
		easeX = new Easing(0f);
		easeY = new Easing(0f);
		computerLevelInfo = new ComputerLevelInfo(main, computerMap, this);
	}

	public void Start()
	{
		// The folder suffix is the area number plus one, so area 0 loads LevelsArea1 and
		// FacesArea1.
		areaNr = main.gameData.GetAreaNr();
		// Marks the level map as open. Other statuses such as "stagecomplete" are left as they are
		// for the branches further down.
		if (main.gameData.GetMapStatus() == "area")
		{
			main.gameData.SetMapStatus("level");
		}
		sprites = Resources.LoadAll<Sprite>("Menu/ComputerMap/LevelsArea" + (areaNr + 1));
		portraits = Resources.LoadAll<Sprite>("Menu/ComputerMap/FacesArea" + (areaNr + 1));
		// The map sits at (0,0) on the screen and is the parent of every other piece. Moving the
		// map with SetPos pans all of them together.
		map = new SpriteObject(main, "map", sprites[0], 0, 0, computerMap.screen.transform, "Menu", 0);
		map.SetActive(inActive: true);
		parent = map.sprite.transform;
		switch (areaNr)
		{
		case 0:
			bountieBackground = new SpriteObject[5]
			{
				new SpriteObject(main, "bountyBc", sprites[1], 98, 119, parent, "Menu", 1),
				new SpriteObject(main, "bountyBc", sprites[2], 402, 14, parent, "Menu", 2),
				new SpriteObject(main, "bountyBc", sprites[3], 428, 179, parent, "Menu", 3),
				new SpriteObject(main, "bountyBc", sprites[4], 582, 13, parent, "Menu", 4),
				new SpriteObject(main, "bountyBc", sprites[5], 753, 29, parent, "Menu", 5)
			};
			// A background is visible only when its own stage is not "locked".
			for (int j = 0; j < 5; j++)
			{
				bountieBackground[j].SetActive(main.gameData.GetLevelState(areaNr, j) != "locked");
			}
			// Each entry is attached to one background's transform with an offset relative to it.
			// The values after the offset go unchanged to ComputerMap.BcAnim.
			backgroundAnimations = new ComputerMap.BcAnim[10]
			{
				BcAnim(bountieBackground[0].GetTransform(), 93, 39, 6, 7, 7, 7, 8, 7, 9, 8),
				BcAnim(bountieBackground[0].GetTransform(), 197, 23, 10, 7, 11, 7, 12, 7, 13, 8),
				BcAnim(bountieBackground[0].GetTransform(), 82, 76, 14, 7, -1, 7, 15, 7, -1, 7, 16, 7, -1, 7, 17, 7, -1, 7),
				BcAnim(bountieBackground[1].GetTransform(), 41, 114, 18, 5, 19, 5, 20, 5),
				BcAnim(bountieBackground[1].GetTransform(), 72, 46, 21, 10, 22, 10, 23, 10),
				BcAnim(bountieBackground[2].GetTransform(), 7, 24, 24, 7, 25, 7, 26, 7, 27, 7),
				BcAnim(bountieBackground[3].GetTransform(), 24, 5, 28, 7, 29, 7, 30, 7, 31, 7),
				BcAnim(bountieBackground[3].GetTransform(), 88, 117, 32, 10, -1, 10, 33, 10, -1, 10, 34, 10, -1, 10, 35, 10, -1, 10),
				BcAnim(bountieBackground[4].GetTransform(), 48, 24, 36, 7, 37, 7, 38, 7, 39, 7),
				BcAnim(bountieBackground[4].GetTransform(), 58, 109, 40, 7, 41, 7, 42, 7, 43, 7, 44, 7, 45, 7)
			};
			// The array index of each bounty is its stage number, and the same number is passed
			// last together with the portraits.
			bounties = new ComputerLevelBounty[5]
			{
				new ComputerLevelBounty(main, computerMap, parent, 286, 193, -132, -84, portraits, 0),
				new ComputerLevelBounty(main, computerMap, parent, 424, 109, -271, 0, portraits, 1),
				new ComputerLevelBounty(main, computerMap, parent, 522, 193, -369, -86, portraits, 2),
				new ComputerLevelBounty(main, computerMap, parent, 674, 118, -520, -10, portraits, 3),
				new ComputerLevelBounty(main, computerMap, parent, 829, 108, -676, 0, portraits, 4)
			};
			// The brief panel starts on the shared computerMap sprite 51, the first of the three
			// frames DoBrief cycles through.
			brief = new SpriteObject(main, "brief", computerMap.sprites[51], 127, 66, parent, "Menu", 11);
			briefCamX = 0;
			briefCamY = 0;
			break;
		case 1:
			bountieBackground = new SpriteObject[6]
			{
				new SpriteObject(main, "TeddyBackground", sprites[1], 174, 71, parent, "Menu", 1),
				new SpriteObject(main, "NadjaBackground", sprites[2], 377, 57, parent, "Menu", 2),
				new SpriteObject(main, "RandyBackground", sprites[3], 496, 49, parent, "Menu", 3),
				new SpriteObject(main, "MurdockBackground", sprites[4], 646, 3, parent, "Menu", 4),
				new SpriteObject(main, "UnholyBackground2", sprites[5], 781, 33, parent, "Menu", 6),
				new SpriteObject(main, "UnholyBackground1", sprites[6], 886, 39, parent, "Menu", 5)
			};
			// The first four are tied to their own stage. Index 4 follows stage 3, and index 5
			// stage 4.
			for (int k = 0; k < 4; k++)
			{
				bountieBackground[k].SetActive(main.gameData.GetLevelState(areaNr, k) != "locked");
			}
			bountieBackground[4].SetActive(main.gameData.GetLevelState(areaNr, 3) != "locked");
			bountieBackground[5].SetActive(main.gameData.GetLevelState(areaNr, 4) != "locked");
			backgroundAnimations = new ComputerMap.BcAnim[23]
			{
				BcAnim(bountieBackground[0].GetTransform(), 155, 104, 17, 5, 18, 5, 19, 5),
				BcAnim(bountieBackground[0].GetTransform(), 17, 46, 13, 7, 14, 7, 15, 7, 16, 7),
				BcAnim(bountieBackground[0].GetTransform(), 172, 54, 10, 7, 12, 7, 11, 7, 12, 7),
				BcAnim(bountieBackground[0].GetTransform(), 73, 102, -1, 6, 9, 6, -1, 11, 9, 6, -1, 7, 9, 6, -1, 7, 9, 7, -1, 3, 9, 6, -1, 9, 9, 6, -1, 14, 9, 6, -1, 20),
				BcAnim(bountieBackground[0].GetTransform(), 60, 102, -1, 19, 9, 4, -1, 6, 9, 28, -1, 3, 9, 34, -1, 3, 9, 7, -1, 3, 9, 13),
				BcAnim(bountieBackground[0].GetTransform(), 30, 102, 9, 6, -1, 3, 9, 4, -1, 3, 9, 5, -1, 3, 9, 3, -1, 3, 9, 3, -1, 4, 9, 6, -1, 4, 9, 9, -1, 3, 9, 34, -1, 3, 9, 7, -1, 3, 9, 13),
				BcAnim(bountieBackground[0].GetTransform(), 83, 79, -1, 60, 7, 5, 8, 2, -1, 23, 7, 5, 8, 2, -1, 23),
				BcAnim(bountieBackground[0].GetTransform(), 145, 79, 7, 5, 8, 2, -1, 23, 7, 5, 8, 2, -1, 83),
				BcAnim(bountieBackground[1].GetTransform(), 99, 103, 20, 6, 21, 6, 22, 6, 23, 6),
				BcAnim(bountieBackground[1].GetTransform(), 27, 83, 24, 7, 25, 7, 26, 7, 27, 7),
				BcAnim(bountieBackground[1].GetTransform(), 37, 73, 28, 6, 29, 6, 30, 6, 31, 6),
				BcAnim(bountieBackground[1].GetTransform(), 26, 0, 32, 3, 33, 2, -1, 54, 32, 3, 33, 2, -1, 2, 32, 3, 33, 2, -1, 2, 32, 3, 33, 2, -1, 66),
				BcAnim(bountieBackground[1].GetTransform(), 94, -2, -1, 9, 34, 3, 35, 2, -1, 90, 34, 3, 35, 2, -1, 2, 34, 3, 35, 2, -1, 2, 34, 3, 35, 2, -1, 2, 34, 3, 35, 2, -1, 2, 34, 3, 35, 2, -1, 2, 34, 3, 35, 2, -1, 2),
				BcAnim(bountieBackground[2].GetTransform(), 43, 204, 36, 6, 37, 6, 38, 6, 39, 6, 40, 6, 41, 6, 42, 6, 43, 6),
				BcAnim(bountieBackground[2].GetTransform(), 44, 181, 44, 5, 45, 5, 46, 5, 47, 5).SetOrder(11),
				BcAnim(bountieBackground[2].GetTransform(), 151, 177, 48, 5, 49, 5, 50, 5, 51, 5).SetOrder(11),
				BcAnim(bountieBackground[2].GetTransform(), 150, 118, 52, 2, 53, 3, 52, 2, -1, 3, 52, 2, 53, 3, 52, 2, -1, 3),
				BcAnim(bountieBackground[3].GetTransform(), 17, 85, 54, 4, 55, 4, 56, 4, 57, 4, 58, 4, 59, 4, 57, 4, 58, 4, 59, 4, 60, 4, 61, 4, 62, 4, 63, 4, 64, 4, 65, 4, -1, 60),
				BcAnim(bountieBackground[3].GetTransform(), 116, 68, -1, 60, 54, 4, 55, 4, 56, 4, 57, 4, 58, 4, 59, 4, 57, 4, 58, 4, 59, 4, 60, 4, 61, 4, 62, 4, 63, 4, 64, 4, 65, 4),
				BcAnim(bountieBackground[4].GetTransform(), 51, 27, 66, 4, -1, 4),
				BcAnim(bountieBackground[4].GetTransform(), 74, 106, 67, 5, 68, 5, 69, 5),
				BcAnim(bountieBackground[4].GetTransform(), 104, 106, 68, 5, 69, 5, 67, 5),
				BcAnim(bountieBackground[4].GetTransform(), 160, 106, 69, 5, 67, 5, 68, 5)
			};
			bounties = new ComputerLevelBounty[5]
			{
				new ComputerLevelBounty(main, computerMap, parent, 305, 137, -152, -32, portraits, 0),
				new ComputerLevelBounty(main, computerMap, parent, 463, 142, -310, -38, portraits, 1),
				new ComputerLevelBounty(main, computerMap, parent, 595, 218, -441, -112, portraits, 2),
				new ComputerLevelBounty(main, computerMap, parent, 716, 131, -563, -23, portraits, 3),
				new ComputerLevelBounty(main, computerMap, parent, 880, 133, -727, -28, portraits, 4)
			};
			brief = new SpriteObject(main, "brief", computerMap.sprites[51], 127, 66, parent, "Menu", 11);
			briefCamX = 0;
			briefCamY = 0;
			break;
		case 2:
			bountieBackground = new SpriteObject[5]
			{
				new SpriteObject(main, "bountyBc", sprites[1], 87, 88, parent, "Menu", 1),
				new SpriteObject(main, "bountyBc", sprites[2], 197, 0, parent, "Menu", 2),
				new SpriteObject(main, "bountyBc", sprites[3], 340, 95, parent, "Menu", 3),
				new SpriteObject(main, "bountyBc", sprites[4], 501, 0, parent, "Menu", 4),
				new SpriteObject(main, "bountyBc", sprites[5], 706, 69, parent, "Menu", 5)
			};
			for (int i = 0; i < 5; i++)
			{
				bountieBackground[i].SetActive(main.gameData.GetLevelState(areaNr, i) != "locked");
			}
			backgroundAnimations = new ComputerMap.BcAnim[6]
			{
				BcAnim(bountieBackground[0].GetTransform(), 61, 52, -1, 8, 6, 8, 7, 8, 8, 8),
				BcAnim(bountieBackground[1].GetTransform(), 56, 3, -1, 8, 9, 8, 10, 8, 11, 8),
				BcAnim(bountieBackground[2].GetTransform(), 55, 0, -1, 8, 12, 8, 13, 8, 14, 8),
				BcAnim(bountieBackground[2].GetTransform(), 158, 90, 21, 4, 22, 2, 21, 4, -1, 19, 21, 4, 22, 2, 21, 2, 22, 2, 21, 2, 22, 2, 21, 2, 22, 2, 21, 4, -1, 30, 21, 4, 22, 2, 21, 2, 22, 2, 21, 2, 22, 2, 21, 2, 22, 2, 21, 2, 22, 2, 21, 2, 22, 2, 21, 2, 22, 2, 21, 2, 22, 2, 21, 2, 22, 2, 21, 2, 22, 4, -1, 19, 22, 4, 21, 2, 22, 4, -1, 34),
				BcAnim(bountieBackground[3].GetTransform(), 83, 37, -1, 8, 15, 8, 16, 8, 17, 8),
				BcAnim(bountieBackground[4].GetTransform(), 58, 0, -1, 8, 18, 8, 19, 8, 20, 8)
			};
			bounties = new ComputerLevelBounty[5]
			{
				new ComputerLevelBounty(main, computerMap, parent, 230, 198, -77, -96, portraits, 0),
				new ComputerLevelBounty(main, computerMap, parent, 357, 90, -203, 0, portraits, 1),
				new ComputerLevelBounty(main, computerMap, parent, 464, 209, -310, -104, portraits, 2),
				new ComputerLevelBounty(main, computerMap, parent, 630, 121, -477, -18, portraits, 3),
				new ComputerLevelBounty(main, computerMap, parent, 812, 184, -659, -78, portraits, 4)
			};
			// This area places the brief lower on the map, so the camera stops 8 units down to
			// bring it into view.
			brief = new SpriteObject(main, "brief", computerMap.sprites[51], 76, 78, parent, "Menu", 11);
			briefCamX = 0;
			briefCamY = -8;
			break;
		case 3:
			bountieBackground = new SpriteObject[5]
			{
				new SpriteObject(main, "SistersBackground", sprites[1], 16, 50, parent, "Menu", 1),
				new SpriteObject(main, "MarloBackground", sprites[2], 224, 16, parent, "Menu", 2),
				new SpriteObject(main, "YuudaiBackground", sprites[3], 428, 34, parent, "Menu", 3),
				new SpriteObject(main, "CyraBackground", sprites[4], 613, 35, parent, "Menu", 4),
				new SpriteObject(main, "ShogunBackground", sprites[5], 789, 0, parent, "Menu", 5)
			};
			for (int l = 0; l < 5; l++)
			{
				bountieBackground[l].SetActive(main.gameData.GetLevelState(areaNr, l) != "locked");
			}
			backgroundAnimations = new ComputerMap.BcAnim[26]
			{
				BcAnim(bountieBackground[0].GetTransform(), 58, 21, -1, 13, 6, 2, -1, 2, 6, 2, -1, 2, 6, 7, -1, 3, 6, 3, -1, 66, 6, 4, -1, 3, 6, 2, -1, 130),
				BcAnim(bountieBackground[0].GetTransform(), 78, 149, 7, 40, -1, 3, 7, 5, -1, 2, 7, 15, -1, 2, 7, 3, -1, 2, 7, 5, -1, 2, 7, 47, -1, 7, 7, 4, -1, 2, 7, 4, -1, 2, 7, 92),
				BcAnim(bountieBackground[0].GetTransform(), 209, 112, 8, 20, -1, 40, 8, 19, -1, 17, 8, 18, -1, 17, 8, 18, -1, 16, 8, 69),
				BcAnim(bountieBackground[0].GetTransform(), 229, 99, 9, 9, -1, 10),
				BcAnim(bountieBackground[0].GetTransform(), 279, 152, 10, 30, -1, 30),
				BcAnim(bountieBackground[0].GetTransform(), 74, 133, 11, 10, -1, 30),
				BcAnim(bountieBackground[0].GetTransform(), 83, 134, -1, 10, 12, 10, -1, 20),
				BcAnim(bountieBackground[0].GetTransform(), 99, 143, -1, 20, 13, 10, -1, 10),
				BcAnim(bountieBackground[0].GetTransform(), 111, 143, -1, 30, 14, 10),
				BcAnim(bountieBackground[0].GetTransform(), 118, 145, 15, 10, -1, 30),
				BcAnim(bountieBackground[0].GetTransform(), 132, 141, -1, 10, 16, 10, -1, 20),
				BcAnim(bountieBackground[0].GetTransform(), 143, 136, -1, 20, 17, 10, -1, 10),
				BcAnim(bountieBackground[1].GetTransform(), 30, 73, 18, 4, -1, 4),
				BcAnim(bountieBackground[1].GetTransform(), 65, 87, 18, 4, -1, 4),
				BcAnim(bountieBackground[1].GetTransform(), 81, 87, 18, 4, -1, 4),
				BcAnim(bountieBackground[1].GetTransform(), 77, 114, 18, 4, -1, 4),
				BcAnim(bountieBackground[1].GetTransform(), 33, 29, 19, 5, -1, 115),
				BcAnim(bountieBackground[1].GetTransform(), 71, 38, -1, 20, 19, 5, -1, 95),
				BcAnim(bountieBackground[1].GetTransform(), 192, 42, -1, 40, 19, 5, -1, 75),
				BcAnim(bountieBackground[1].GetTransform(), 190, 111, 20, 90, -1, 30),
				BcAnim(bountieBackground[1].GetTransform(), 204, 111, -1, 30, 20, 60, -1, 30),
				BcAnim(bountieBackground[1].GetTransform(), 191, 129, -1, 60, 20, 30, -1, 30),
				BcAnim(bountieBackground[2].GetTransform(), 8, 0, 21, 8, 22, 8, 23, 8, 24, 8),
				BcAnim(bountieBackground[3].GetTransform(), -1, 37, 25, 8, 26, 8, 27, 8, 28, 8),
				BcAnim(bountieBackground[3].GetTransform(), 4, 48, 29, 5, 30, 5, 31, 5, 32, 5, 33, 5, 34, 5, 35, 18, 29, 10, 35, 18, 29, 10, 35, 18),
				BcAnim(bountieBackground[4].GetTransform(), 2, 4, 36, 8, 37, 8, 38, 8, 39, 8)
			};
			bounties = new ComputerLevelBounty[5]
			{
				new ComputerLevelBounty(main, computerMap, parent, 198, 208, -45, -105, portraits, 0),
				new ComputerLevelBounty(main, computerMap, parent, 360, 120, -207, -18, portraits, 1),
				new ComputerLevelBounty(main, computerMap, parent, 535, 140, -382, -33, portraits, 2),
				new ComputerLevelBounty(main, computerMap, parent, 702, 179, -549, -77, portraits, 3),
				new ComputerLevelBounty(main, computerMap, parent, 867, 104, -714, 0, portraits, 4)
			};
			brief = new SpriteObject(main, "brief", computerMap.sprites[51], 128, 63, parent, "Menu", 11);
			briefCamX = 0;
			briefCamY = 0;
			break;
		case 4:
			// Area 4 defines no backgrounds or animations, so bountieBackground and
			// backgroundAnimations stay null for it. It also has only four bounties. The intro
			// branch and FrameEvent index only the bounties that exist.
			bounties = new ComputerLevelBounty[4]
			{
				new ComputerLevelBounty(main, computerMap, parent, 213, 182, -57, -105, portraits, 0),
				new ComputerLevelBounty(main, computerMap, parent, 396, 184, -239, -107, portraits, 1),
				new ComputerLevelBounty(main, computerMap, parent, 566, 140, -410, -61, portraits, 2),
				new ComputerLevelBounty(main, computerMap, parent, 732, 76, -574, 0, portraits, 3)
			};
			brief = new SpriteObject(main, "brief", computerMap.sprites[51], 69, 95, parent, "Menu", 11);
			briefCamX = 0;
			briefCamY = -26;
			break;
		}
		bountyLength = bounties.Length;
		// Centres the label on x = 25 of the brief panel: a label 30 pixels wide starts at 25 - 15
		// = 10.
		briefText = new SpriteObject(main, "breif text", null, 25 - gfx.GetSmallTextSize(main.gameText.GetString("brief"), 0, useCodeChars: true)[0] / 2, 34, brief.GetTransform(), "Menu", 21);
		accessAttempts = 0;
		// A shown area skips the intro. The saved map status then decides between the brief, an
		// unlock sequence, a move to the next bounty or a plain show.
		if (main.gameData.GetAreaShown())
		{
			if (doneBrief)
			{
				doneBrief = false;
				map.SetPos(briefCamX, briefCamY);
				// The brief is opened directly here without printing its text, unlike
				// DoMoveToBrief, which calls StartPrint.
				computerMap.computerKeys.SetActiveKeys(false, true, true, false, false, false);
				status = "brief";
				time = 0;
				brief.SetActive(inActive: true);
				briefText.SetActive(inActive: true);
			}
			else
			{
				// The saved level number picks the starting bounty and must be below bountyLength.
				bountyNr = main.gameData.GetLevelNr();
				selectedBounty = bounties[bountyNr];
				selectedBounty.Select();
				map.SetPos(bounties[bountyNr].camX, bounties[bountyNr].camY);
				string mapStatus = main.gameData.GetMapStatus();
				bool isFirstBounty = bountyNr == 0;
				// Returning from a cleared stage: the next stage's background is hidden here, so
				// the unlock sequence can reveal it at frame 30 after the pan.
				if (mapStatus == "stagecomplete" || mapStatus == "areacomplete")
				{
					if (bountieBackground != null && bountyNr + 1 < bountieBackground.Length)
					{
						bountieBackground[bountyNr + 1].SetActive(inActive: false);
					}
					// In area 1, stage 4's unlock also reveals index 5, which has to be hidden
					// too.
					if (bountyNr == 3 && areaNr == 1)
					{
						bountieBackground[bountyNr + 2].SetActive(inActive: false);
					}
					// StartShow must come first, because ClickRight only moves while status is
					// "show". On the last bounty, or when the whole area is complete, ClickBack
					// leaves for the area map, and it too needs status "show".
					if (bountyNr < bountyLength - 1 && mapStatus != "areacomplete")
					{
						StartShow();
						ClickRight();
					}
					else
					{
						status = "show";
						ClickBack();
					}
				}
				else if (mapStatus == "stagealreadycomplete")
				{
					// A replayed stage moves on to the next bounty without an unlock sequence. If
					// it is the last bounty, ClickRight does nothing and the map simply shows.
					main.gameData.SetMapStatus("level");
					StartShow();
					ClickRight();
				}
				else if (isFirstBounty && main.gameData.CheckUnlockingLevel(bountyNr))
				{
					computerMap.StopPrint();
					status = "unlockStage";
					time = 0;
				}
				else
				{
					StartShow();
				}
			}
			// Each bounty runs StartShow, whichever branch was taken above.
			int bountyCount = bounties.Length;
			for (int m = 0; m < bountyCount; m++)
			{
				bounties[m].StartShow();
			}
			main.mainMenu.PromptPlayerTwo(false);
		}
		else
		{
			// First visit: the intro sound, the typed log and a 120-frame pan to the last bounty
			// all start on the same frame.
			status = "intro";
			time = 0;
			downloadTime = 0;
			downloadStage = 0;
			snd.PlaySoundFromAssetBundle("Audio/GUI/ComputerMap/Voice", "DownloadingCoordinates");
			easeX.Start(map.x, bounties[bountyLength - 1].camX, 120, loop: true, speed: false, reset: false);
			easeY.Start(map.y, bounties[bountyLength - 1].camY, 120, loop: true, speed: false, reset: false);
			// The intro walks from the last bounty down to bounty 0, one step at a time, in
			// DoIntroToNextBounty.
			bountyNr = bountyLength - 1;
			// One pass per bounty. Backgrounds are hidden only when the area defines them.
			for (int n = 0; n < bountyLength; n++)
			{
				bounties[n].SetHidden();
				if (bountieBackground != null)
				{
					bountieBackground[n].SetActive(inActive: false);
				}
			}
			// Group 2 lists bounties 4 down to 0, the pan order, with a blank line between
			// bounties: 5 × 5 - 1 = 24 lines.
			downloadTexts = new string[3][]
			{
				new string[5] { "4mb ram......................................ok", "external device......................ok", "uplink systsem v2.88..............ok", "safety protocol......................ok", "video display..........................ok" },
				new string[3] { "downloading network system data....", "accessing bounty profiles...............", "downloading coordinates.................." },
				new string[24]
				{
					"bounty " + main.gameText.bountyName[areaNr][4],
					"retrieving position................",
					"confirmed.",
					main.gameText.bountyLocation[areaNr][4],
					"",
					"bounty " + main.gameText.bountyName[areaNr][3],
					"retrieving position................",
					"confirmed.",
					main.gameText.bountyLocation[areaNr][3],
					"",
					"bounty " + main.gameText.bountyName[areaNr][2],
					"retrieving position................",
					"confirmed.",
					main.gameText.bountyLocation[areaNr][2],
					"",
					"bounty " + main.gameText.bountyName[areaNr][1],
					"retrieving position................",
					"confirmed.",
					main.gameText.bountyLocation[areaNr][1],
					"",
					"bounty " + main.gameText.bountyName[areaNr][0],
					"retrieving position................",
					"confirmed.",
					main.gameText.bountyLocation[areaNr][0]
				}
			};
			// The log is drawn into its own 200×100 texture, and this sprite shows it above the
			// map on the screen.
			downloadText = new SpriteObject(main, "downloadText", null, 18, 0, computerMap.screen.transform, "Menu", 42, 1f, 1f, inTop: true);
			sr2 = downloadText.renderer;
			sr2.sortingLayerName = "Menu";
			// Point filtering keeps the small pixel font sharp.
			downloadTex = new Texture2D(200, 100, TextureFormat.ARGB32, mipChain: false, linear: false);
			downloadTex.filterMode = FilterMode.Point;
			downloadTex.wrapMode = TextureWrapMode.Clamp;
			clearPixels2 = gfx.GetClearPixels(downloadTex.width, downloadTex.height, Color.clear);
			downloadTex.SetPixels(clearPixels2);
			downloadTex.Apply();
			// The pivot is the top-left corner at one pixel per unit, so the texture hangs down
			// from (18, 0).
			downloadSprite = Sprite.Create(downloadTex, new Rect(0f, 0f, downloadTex.width, downloadTex.height), new Vector2(0f, 1f), 1f);
			sr2.sprite = downloadSprite;
			// Four fixed header lines at rows 72, 64, 58 and 42. Unity textures count rows from
			// the bottom, so larger rows sit higher.
			gfx.AddSmallText(downloadTex, "shimamoto network connect", 0, downloadTex.height - 28);
			gfx.AddSmallText(downloadTex, "code. 7b666dfjf0fxd", 0, downloadTex.height - 36);
			gfx.AddSmallText(downloadTex, "connecting..................................", 0, downloadTex.height - 42);
			gfx.AddSmallText(downloadTex, "shimamoto network system v8.01", 0, downloadTex.height - 58);
		}
	}

	/// <summary>
	/// Builds a line for the key bar: the gang name, the word "level" and the area-stage number
	/// (area 1 bounty 0 gives "2-1"), or the brief word in the brief state. It pads the line with ●
	/// up to 272 pixels and then appends the translated ending.
	/// </summary>
	public string GetLevelEngageString(string ending = "")
	{
		string text;
		if (status == "brief")
		{
			text = main.gameText.GetString("brief");
		}
		else
		{
			switch (areaNr)
			{
			case 0:
				text = "the hoodlum dolls " + main.gameText.GetString("level") + " 1-" + (GetBountyNumber() + 1);
				break;
			case 1:
				text = "the misconducts " + main.gameText.GetString("level") + " 2-" + (GetBountyNumber() + 1);
				break;
			case 2:
				text = "the heatseekers " + main.gameText.GetString("level") + " 3-" + (GetBountyNumber() + 1);
				break;
			case 3:
				text = "the no.1 suspects " + main.gameText.GetString("level") + " 4-" + (GetBountyNumber() + 1);
				break;
			case 4:
				text = "the warlords " + main.gameText.GetString("level") + " 5-" + (GetBountyNumber() + 1);
				break;
			default:
				text = "not implimented area, " + areaNr;
				break;
			}
		}
		// The cursor glyph is counted in the measured width, though it is not appended. If the
		// text plus ending is already wider than 272 pixels, only the ending is returned.
		int x = 272 - gfx.GetTextSize(text + main.gameText.GetString(ending) + "■")[0];
		if (x < 0)
		{
			return main.gameText.GetString(ending);
		}
		// Adds one ● for every started 4 pixels of space: with 10 pixels to spare, i takes the
		// values 0, 4 and 8, so three are added.
		for (int i = 0; i < x; i += 4)
		{
			text += "●";
		}
		return text + main.gameText.GetString(ending);
	}

	/// <summary>
	/// Destroys every object Start built and drops the references. Anything touched after this must
	/// check for null, and Start has to run again before the map is used.
	/// </summary>
	public void Stop()
	{
		sprites = null;
		portraits = null;
		map.Kill();
		map = null;
		sr2 = null;
		downloadSprite = null;
		downloadTex = null;
		// The download text exists only if the intro ran.
		if (downloadText != null)
		{
			downloadText.Kill();
			downloadText = null;
		}
		if (bountieBackground != null)
		{
			int i = 0;
			for (int backgroundCount = bountieBackground.Length; i < backgroundCount; i++)
			{
				bountieBackground[i].Kill();
			}
			bountieBackground = null;
		}
		if (backgroundAnimations != null)
		{
			int j = 0;
			for (int animationCount = backgroundAnimations.Length; j < animationCount; j++)
			{
				if (backgroundAnimations[j].obj != null)
				{
					backgroundAnimations[j].obj.Kill();
				}
			}
			backgroundAnimations = null;
		}
		// bounties is never null here, because Kill only calls Stop while sprites is still set.
		int k = 0;
		for (int bountyCount = bounties.Length; k < bountyCount; k++)
		{
			bounties[k].Kill();
		}
		bounties = null;
		selectedBounty = null;
		computerLevelInfo.Stop();
	}

	/// <summary>
	/// Skipping Stop when sprites is null avoids a second Stop, which would call Kill on the map
	/// that is already null.
	/// </summary>
	public void Kill()
	{
		if (sprites != null)
		{
			Stop();
		}
		main = null;
		gfx = null;
		computerMap = null;
		computerLevelInfo.Kill();
		computerLevelInfo = null;
	}

	public void FrameEvent()
	{
		// A handler can call Stop in this same frame, which sets bounties and backgroundAnimations
		// to null; the null checks below allow for that.
		switch (status)
		{
		case "intro":
			DoIntro();
			break;
		case "show":
			DoShow();
			break;
		case "info":
			DoInfo();
			break;
		case "moveToBounty":
			DoMoveToBounty();
			break;
		case "brief":
			DoBrief();
			break;
		case "moveToBrief":
			DoMoveToBrief();
			break;
		case "unlockStage":
			DoUnlockStage();
			break;
		}
		// Animate runs for every entry in bounties.
		if (bounties != null)
		{
			for (int i = 0; i < bounties.Length; i++)
			{
				bounties[i].Animate();
			}
		}
		if (backgroundAnimations != null)
		{
			for (int j = 0; j < backgroundAnimations.Length; j++)
			{
				backgroundAnimations[j].Update();
			}
		}
		// Fade returns true once the fade is over, and then the reference is dropped.
		if (fadingBounty != null && fadingBounty.Fade())
		{
			fadingBounty = null;
		}
	}

	/// <summary>
	/// Returns true only when the info panel took the input. Down moves the panel right and up
	/// moves it left.
	/// </summary>
	public bool ChangeDown()
	{
		if (status == "info")
		{
			computerLevelInfo.ClickRight();
			return true;
		}
		return false;
	}

	public bool ChangeUp()
	{
		if (status == "info")
		{
			computerLevelInfo.ClickLeft();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fixed timeline. Frame 1 plays the unlock sound. Frame 30 shows the stage's background,
	/// hidden earlier by Start. Frame 60 sets the bounty open and flashes it. Frame 66 removes its
	/// icon. Frame 80 goes to the show state.
	/// </summary>
	private void DoUnlockStage()
	{
		time++;
		switch (time)
		{
		case 1:
			snd.PlayMenuSound("LevelUnlock");
			// Area 1's stage 4 shows index 5 as well, the extra background hidden for the unlock.
			if (bountieBackground != null && bountyNr == 4 && areaNr == 1)
			{
				bountieBackground[bountyNr + 1].SetActive(inActive: true);
			}
			break;
		case 6:
			selectedBounty.EndFlash();
			break;
		// Reveals the background Start hid for bountyNr + 1 before the pan that arrived here.
		case 30:
			if (bountieBackground != null)
			{
				bountieBackground[bountyNr].SetActive(inActive: true);
			}
			break;
		case 60:
			snd.PlayMenuSound("MapAccess");
			selectedBounty.SetOpenState();
			selectedBounty.StartFlash();
			selectedBounty.StartIconFlash();
			break;
		case 66:
			selectedBounty.EndFlash();
			selectedBounty.RemoveIcon();
			break;
		// The "access granted" voice is skipped for bounty 0.
		case 80:
			if (bountyNr != 0)
			{
				snd.PlaySoundFromAssetBundle("Audio/GUI/ComputerMap/Voice", "AccessGranted");
			}
			StartShow();
			break;
		}
	}

	/// <summary>
	/// Resetting accessDeniedTime opens the 1-second gate in ClickStart again.
	/// </summary>
	public void StartShow()
	{
		status = "show";
		time = 0;
		accessDeniedTime = 0f;
	}

	/// <summary>
	/// Runs the move keys before counting the frame. A move that is accepted ends this frame early,
	/// and the new state resets time.
	/// </summary>
	private void DoShow()
	{
		if (computerMap.rightKeyDown && ClickRight())
		{
			return;
		}
		if (computerMap.leftKeyDown && ClickLeft())
		{
			return;
		}
		time++;
		// Keys and buttons are set up once, on the first frame of the state.
		if (time == 1)
		{
			selectedBounty.Select();
			bool inCanGoCancel = true;
			if (bounties[bountyNr].levelState == "locked")
			{
				inCanGoCancel = false;
			}
			// The second argument is true only while another bounty lies to the right, and
			// inCanGoCancel only when this stage is not locked.
			computerMap.computerKeys.SetActiveKeys(true, bountyNr < bountyLength - 1, true, inCanGoCancel);
			if (bounties[bountyNr].levelState != "locked")
			{
				computerMap.interactButtons[2].SetActive(inActive: true);
			}
		}
	}

	/// <summary>
	/// Passes the move keys to the info panel and lets it run its frame. The bounty flashes from
	/// frame 1 to frame 9.
	/// </summary>
	private void DoInfo()
	{
		time++;
		if (computerMap.rightKeyDown)
		{
			computerLevelInfo.ClickRight();
		}
		if (computerMap.leftKeyDown)
		{
			computerLevelInfo.ClickLeft();
		}
		computerLevelInfo.FrameEvent();
		if (time == 1)
		{
			selectedBounty.StartFlash();
		}
		else if (time == 10)
		{
			selectedBounty.EndFlash();
		}
	}

	/// <summary>
	/// Hands the current bounty to fadingBounty for FrameEvent to fade, and stops any text still
	/// printing. It does nothing if no bounty is selected.
	/// </summary>
	public void UnSelectBounty()
	{
		if (selectedBounty != null)
		{
			fadingBounty = selectedBounty;
			selectedBounty.UnSelect();
			selectedBounty = null;
			computerMap.StopPrint();
		}
	}

	public Sprite[] GetBountyPhotos()
	{
		return selectedBounty.GetPhotos();
	}

	public int GetBountyNumber()
	{
		return bountyNr;
	}

	public int GetAreaNumber()
	{
		return areaNr;
	}

	/// <summary>
	/// Types the three log stages in turn. DoIntroToNextBounty runs every frame regardless of the
	/// stage, so the text and the pan play at the same time.
	/// </summary>
	private void DoIntro()
	{
		switch (downloadStage)
		{
		case 0:
		{
			downloadTime++;
			// Stage 0 draws one boot line every 6 frames. Lines 1–5 come at frames 6–35, and each
			// is typed out over 5 frames. Row y = 100 - line*8 - 58, so line 1 is drawn at y=34.
			int line = downloadTime / 6;
			int lineFrame = downloadTime % 6;
			if (line > 0 && line < 6)
			{
				int rowY = downloadTex.height - line * 8 - 58;
				string text = downloadTexts[0][line - 1];
				// Shows a share of the line equal to lineFrame/5 and puts a ■ cursor in place of the
				// last visible character until the line is complete.
				text = text.Substring(0, (int)(text.Length * Mathf.Min(lineFrame / 5f, 1f)));
				// At frame t = 8 the line is 1 and lineFrame is 2, so 40% of the first line shows
				// and its last character becomes ■. At lineFrame 0 nothing is visible, and the
				// length check keeps Remove off an empty string.
				if (lineFrame != 5 && text.Length > 0)
				{
					text = text.Remove(text.Length - 1, 1) + "■";
				}
				// Wipes the 6-pixel-high row before redrawing, so the partly typed text does not
				// pile up.
				downloadTex.SetPixels(0, rowY, downloadTex.width, 6, clearPixels2);
				gfx.AddSmallText(downloadTex, text, 0, rowY);
				downloadTex.Apply();
			}
			// Clears the screen 14 frames after the last boot line finishes.
			if (downloadTime == 49)
			{
				downloadTex.SetPixels(clearPixels2);
				downloadTex.Apply();
			}
			// Stage 1 begins with a single header line at row 72.
			if (downloadTime == 60)
			{
				downloadTime = 0;
				downloadStage++;
				gfx.AddSmallText(downloadTex, "executing dos 11.2", 0, downloadTex.height - 28);
			}
			break;
		}
		case 1:
		{
			downloadTime++;
			// Stage 1 gives each of its 3 lines 15 frames. They are typed over 10 frames and drawn
			// at y = 100-(line+1)*8-28. The screen clears at 60 and moves on at 69.
			int line = downloadTime / 15;
			int lineFrame = downloadTime % 15;
			if (line < 3)
			{
				int rowY = downloadTex.height - (line + 1) * 8 - 28;
				string text = downloadTexts[1][line];
				text = text.Substring(0, (int)(text.Length * Mathf.Min(lineFrame / 10f, 1f)));
				// The text is complete at lineFrame 10, but the cursor stays until lineFrame 14.
				if (lineFrame != 14 && text.Length > 0)
				{
					text = text.Remove(text.Length - 1, 1) + "■";
				}
				downloadTex.SetPixels(0, rowY, downloadTex.width, 6, clearPixels2);
				gfx.AddSmallText(downloadTex, text, 0, rowY);
				downloadTex.Apply();
			}
			if (downloadTime == 60)
			{
				downloadTex.SetPixels(clearPixels2);
				downloadTex.Apply();
			}
			if (downloadTime == 69)
			{
				downloadTime = 0;
				downloadStage++;
			}
			break;
		}
		// Stage 2 types every line at row 60. Each new line first scrolls the earlier ones up, so
		// the text reads like a terminal.
		case 2:
		{
			downloadTime++;
			int line = downloadTime / 11;
			int lineFrame = downloadTime % 11;
			// 24 lines × 11 frames = 264 frames of typing. The stage then waits until frame 280.
			if (line < 24)
			{
				int rowY = downloadTex.height - 40;
				// At the start of each line, frames 11, 22 and so on, the block from row 60 up is
				// copied 8 rows higher, moving the last line out of the typing row.
				if (lineFrame == 0)
				{
					downloadTex.SetPixels(0, rowY + 8, downloadTex.width, downloadTex.height - (rowY + 8), downloadTex.GetPixels(0, rowY, downloadTex.width, downloadTex.height - rowY));
				}
				string text = downloadTexts[2][line];
				text = text.Substring(0, (int)(text.Length * Mathf.Min(lineFrame / 10f, 1f)));
				// The cursor is dropped at lineFrame 10, when the text is complete.
				if (lineFrame != 10 && text.Length > 0)
				{
					text = text.Remove(text.Length - 1, 1) + "■";
				}
				downloadTex.SetPixels(0, rowY, downloadTex.width, 6, clearPixels2);
				gfx.AddSmallText(downloadTex, text, 0, rowY);
				downloadTex.Apply();
			}
			// Frame 280 replaces the log with the success line and moves to stage 3, where no case
			// matches, so only the pan carries on.
			if (downloadTime == 280)
			{
				downloadTex.SetPixels(clearPixels2);
				gfx.AddSmallText(downloadTex, "download successful", 0, downloadTex.height - 28);
				downloadTex.Apply();
				downloadTime = 0;
				downloadStage++;
			}
			break;
		}
		}
		DoIntroToNextBounty();
	}

	/// <summary>
	/// Moves the map along the current ease. When a pan ends, it counts frames: at 1 it selects the
	/// bounty, from 10 to 13 it flashes it, and at 30 it starts a 40-frame pan to the previous
	/// bounty. At bounty 0 it instead waits until frame 90 and hands over to the brief.
	/// </summary>
	private void DoIntroToNextBounty()
	{
		map.SetPos(easeX.FrameEvent(), easeY.FrameEvent());
		if (easeX.IsDone())
		{
			time++;
			switch (time)
			{
			case 1:
				// The bounty reached by the last pan is unselected first; on the first arrival
				// there is none.
				if (selectedBounty != null)
				{
					selectedBounty.UnSelect();
				}
				selectedBounty = bounties[bountyNr];
				selectedBounty.Select();
				break;
			case 10:
				selectedBounty.StartFlash();
				snd.PlayMenuSound("LevelPop");
				break;
			case 14:
				selectedBounty.EndFlash();
				break;
			// Frame 30 with bountyNr 0 does nothing, so time goes on to 90.
			case 30:
				if (bountyNr > 0)
				{
					time = 0;
					panTime = 0;
					bountyNr--;
					easeX.Start(map.x, bounties[bountyNr].camX, 40, loop: true, speed: false, reset: false);
					easeY.Start(map.y, bounties[bountyNr].camY, 40, loop: true, speed: false, reset: false);
				}
				break;
			// Marks the area as shown so that the next Start skips the intro. Stop runs last,
			// because it sets the map and bounties to null.
			case 90:
				main.gameData.SetAreaShown(true);
				computerMap.StartToBrief();
				Stop();
				break;
			}
		}
		else if (selectedBounty != null)
		{
			// The first 120-frame pan has no selected bounty, so it plays no clicks or flashes.
			// During later pans, panTime 1, 11, 21 and so on click, and 6, 16 and so on flash.
			panTime++;
			if (panTime % 10 == 1)
			{
				snd.PlayMenuSound("PanningClick");
			}
			if (panTime % 10 == 6)
			{
				computerMap.computerFlash.Start(0.66f);
			}
		}
	}

	/// <summary>
	/// Pans the map to the brief position over 40 frames with the keys switched off. DoMoveToBrief
	/// finishes the move.
	/// </summary>
	private void StartMoveToBrief()
	{
		status = "moveToBrief";
		time = 0;
		easeX.Start(map.x, briefCamX, 40, loop: true, speed: false, reset: false);
		easeY.Start(map.y, briefCamY, 40, loop: true, speed: false, reset: false);
		computerMap.computerKeys.InActivateKeys();
	}

	/// <summary>
	/// When the pan ends, it shows the brief panel and starts printing its text.
	/// </summary>
	private void DoMoveToBrief()
	{
		time++;
		map.SetPos(easeX.FrameEvent(), easeY.FrameEvent());
		if (easeX.IsDone())
		{
			snd.PlayMenuSound("MapSelectionBeep");
			status = "brief";
			brief.SetActive(inActive: true);
			briefText.SetActive(inActive: true);
			computerMap.StartPrint(briefText, main.gameText.GetString("brief"));
			time = 0;
		}
	}

	/// <summary>
	/// The right key leaves the brief for bounty 0. The keys are set on the first frame, and then
	/// the panel cycles its shine frames.
	/// </summary>
	private void DoBrief()
	{
		if (computerMap.rightKeyDown && ClickRight())
		{
			return;
		}
		time++;
		if (time == 1)
		{
			computerMap.computerKeys.SetActiveKeys(false, true, true, true, false, false);
		}
		// shineTime runs from 0 to 24. Values 0–7 show sprite 51, 8–15 sprite 52, 16–23 sprite 53,
		// and 24 wraps back to 51.
		shineTime++;
		if (shineTime > 24)
		{
			shineTime = 0;
		}
		brief.SetSprite(computerMap.sprites[51 + shineTime / 8 % 3]);
	}

	/// <summary>
	/// The caller must already have moved bountyNr. Clearing accessAttempts means the next Start on
	/// a locked stage plays the refusal again.
	/// </summary>
	private void StartMoveToNextBounty()
	{
		accessAttempts = 0;
		int panFrames = 40;
		status = "moveToBounty";
		time = 0;
		easeX.Start(map.x, bounties[bountyNr].camX, panFrames, loop: true, speed: false, reset: false);
		easeY.Start(map.y, bounties[bountyNr].camY, panFrames, loop: true, speed: false, reset: false);
		computerMap.computerKeys.InActivateKeys();
		// Passes the target stage to game data; what happens there for a locked stage is up to
		// game data.
		main.gameData.SetActiveLevelIfUnlocked(bountyNr);
	}

	/// <summary>
	/// Same as StartMoveToNextBounty but for a given bounty. bountyNr is not changed here, so
	/// callers set it first.
	/// </summary>
	private void StartMoveToBounty(int inBounty)
	{
		accessAttempts = 0;
		status = "moveToBounty";
		time = 0;
		easeX.Start(map.x, bounties[inBounty].camX, 40, loop: true, speed: false, reset: false);
		easeY.Start(map.y, bounties[inBounty].camY, 40, loop: true, speed: false, reset: false);
		computerMap.computerKeys.InActivateKeys();
		main.gameData.SetActiveLevelIfUnlocked(inBounty);
	}

	/// <summary>
	/// When the pan ends, it selects the bounty reached. Returns from a cleared stage, or bounty 0
	/// still unlocking, go to the unlock sequence; anything else goes to show.
	/// </summary>
	private void DoMoveToBounty()
	{
		time++;
		map.SetPos(easeX.FrameEvent(), easeY.FrameEvent());
		if (easeX.IsDone())
		{
			snd.PlayMenuSound("MapSelectionBeep");
			selectedBounty = bounties[bountyNr];
			// Setting the map status back to "level" makes sure later pans do not start the unlock
			// sequence again.
			if (main.gameData.GetMapStatus() == "stagecomplete" || main.gameData.GetMapStatus() == "areacomplete" || (bountyNr == 0 && main.gameData.CheckUnlockingLevel(bountyNr)))
			{
				main.gameData.SetMapStatus("level");
				status = "unlockStage";
				time = 0;
			}
			else
			{
				StartShow();
			}
		}
	}

	/// <summary>
	/// Returns true when the input started a pan. In show it moves to the next bounty unless this
	/// is the last one. In the brief it closes the panel and pans to bounty 0.
	/// </summary>
	public bool ClickRight()
	{
		if (status == "show")
		{
			if (bountyNr < bountyLength - 1)
			{
				if (BountyRight())
				{
					UnSelectBounty();
					StartMoveToNextBounty();
					return true;
				}
				return false;
			}
		}
		else if (status == "brief")
		{
			brief.SetActive(inActive: false);
			briefText.SetActive(inActive: false);
			// The brief always leads to bounty 0.
			bountyNr = 0;
			StartMoveToNextBounty();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when the input started a pan. Left from bounty 0 goes to the brief; any other
	/// bounty moves one step left.
	/// </summary>
	public bool ClickLeft()
	{
		if (status != "show")
		{
			return false;
		}
		if (bountyNr > 0)
		{
			if (BountyLeft())
			{
				UnSelectBounty();
				StartMoveToNextBounty();
				return true;
			}
			return false;
		}
		UnSelectBounty();
		StartMoveToBrief();
		return true;
	}

	/// <summary>
	/// In show, an unlocked stage starts the game. A locked one is refused once, and the next press
	/// after 1 second jumps to the highest unlocked stage. In the brief, Start hands over to the
	/// next screen and sets doneBrief.
	/// </summary>
	public void ClickStart()
	{
		if (status == "show")
		{
			if (main.gameData.GetLevelState(areaNr, bountyNr) == "locked")
			{
				// Example: a refusal at time 5.0 means a press at 5.4 is ignored and a press at
				// 6.2 jumps.
				if (Time.time - accessDeniedTime < 1f)
				{
					return;
				}
				if (accessAttempts > 0)
				{
					// If every stage is locked, BountyLast returns false and nothing moves.
					if (BountyLast())
					{
						UnSelectBounty();
						StartMoveToBounty(bountyNr);
					}
				}
				else
				{
					accessDeniedTime = Time.time;
					snd.PlaySoundFromAssetBundle("Audio/GUI/ComputerMap/Voice", "AccessDenied");
					accessAttempts++;
				}
			}
			else
			{
				computerMap.StartGame();
			}
		}
		else
		{
			if (status == "brief")
			{
				// The area is marked as not shown, and doneBrief makes the next Start open the
				// brief again instead of selecting a bounty.
				main.gameData.SetAreaShown(false);
				computerMap.StartToBrief();
				doneBrief = true;
				Stop();
				return;
			}
			if (status == "info")
			{
				computerLevelInfo.ClickStart();
			}
		}
	}

	/// <summary>
	/// Opens the info panel only for an unlocked stage in show, the same case where DoShow turns on
	/// interactButtons[2].
	/// </summary>
	public void ClickIntel()
	{
		if (status == "show" && main.gameData.GetLevelState(areaNr, bountyNr) != "locked")
		{
			computerLevelInfo.Start();
			status = "info";
			time = 0;
			snd.PlayMenuSound(main.mainMenu.startSound);
		}
	}

	/// <summary>
	/// Show and brief leave for the area map and call Stop. The info state passes Back to its panel
	/// instead.
	/// </summary>
	public void ClickBack()
	{
		if (status == "show" || status == "brief")
		{
			// Asks ComputerMap to change the music if the level track is playing.
			if (computerMap.musicPlaying == "level")
			{
				computerMap.swapMusic = true;
			}
			computerMap.StartToArea();
			Stop();
		}
		else if (status == "info")
		{
			computerLevelInfo.ClickBack();
		}
	}

	/// <summary>
	/// Always succeeds. The callers check the bounds before calling it.
	/// </summary>
	private bool BountyLeft()
	{
		bountyNr--;
		return true;
	}

	private bool BountyRight()
	{
		bountyNr++;
		return true;
	}

	/// <summary>
	/// Scans stages 4 down to 0 of the area in game data and moves bountyNr to the first one that
	/// is not "locked". Returns false and leaves bountyNr unchanged if all are locked.
	/// </summary>
	public bool BountyLast()
	{
		for (int stage = 4; stage >= 0; stage--)
		{
			if (main.gameData.GetLevelState(main.gameData.GetAreaNr(), stage) != "locked")
			{
				bountyNr = stage;
				return true;
			}
		}
		return false;
	}
}
