/*
 * Lets player two pick a character before joining. Init shows two portraits with name labels for
 * the characters player one has not taken, plus a single cancel entry. Player two toggles between
 * the portraits with left or right and confirms with start. Confirming stores the choice, closes
 * the page and switches the game to two players; back or cancel closes the page without a change.
 * Player two's input skips InputDenied in these handlers.
 */
using UnityEngine;

/// <summary>
/// Character select menu for player two.
/// </summary>
public class SubChoosePlayerMenu : MenuPage {
	SpriteObject[] avatars;
	SpriteObject selector;
	Character[] names;
	SpriteObject[] text;
	/// <summary>
	/// Portrait sprites: 0 to 2 unselected and 3 to 5 selected, in the order UpdateAvatars maps to
	/// each character.
	/// </summary>
	Sprite[] avatarFrames;
	/// <summary>
	/// Name label sprites: i*2 is the unselected look and i*2+1 the selected look for portrait i.
	/// </summary>
	Sprite[] textFrames;

	/// <summary>
	/// Index into names of the highlighted portrait, either 0 or 1.
	/// </summary>
	int selected = 0;

	public override void Init(Main inMain) {
		menuId = "SubChoosePlayerMenu";
		outlineEnabled = true;
		headlineString = inMain.gameText.GetString("addPlayer2");

		subheading = new string[1];
		subheading[0] = inMain.gameText.GetString("characterChoose0");
		subheadingVer = 2;
		menuSubSeperation = 7;

		selectionStrings = new string[1];
		selectionStrings[0] = inMain.gameText.GetString("cancel");

		menuMinHeight = 174;

		base.Init(inMain);
		//Avatar
		avatarFrames = Resources.LoadAll<Sprite>("GUI/PlayerPortraits");
		avatars = new SpriteObject[2];
		avatars[0] = new SpriteObject(
			main,
			"Avatar1",
			null,
			0,
			0,
			content.transform,
			"Menu",
			30 + orderOffset,
			1.0f,
			1.0f,
			true);
		avatars[1] = new SpriteObject(
			main,
			"Avatar2",
			null,
			0,
			0,
			content.transform,
			"Menu",
			30 + orderOffset,
			1.0f,
			1.0f,
			true);
		

		// names holds the two characters other than player one's; any other value of
		// player1Character, including none, falls to the last pair.
		if (main.gameData.player1Character == Character.SawJaw) {
			names = new [] {
				Character.Mamba,
				Character.MowMan
			};
		} else if (main.gameData.player1Character == Character.Mamba) {
			names = new [] {
				Character.SawJaw,
				Character.MowMan
			};
		} else {
			names = new [] {
				Character.Mamba,
				Character.SawJaw
			};
		}

		selector = new SpriteObject(main, "Selector", gfx.GetTextSprite("p2", 1), 0, 0, content.transform, "Menu", 35 + orderOffset, 1.0f, 1.0f, true);
		
		text = new SpriteObject[2];
		text[0] = new SpriteObject(
			main,
			"Name1",
			null,
			0,
			0,
			content.transform,
			"Menu",
			30 + orderOffset,
			1.0f,
			1.0f,
			true);
		text[1] = new SpriteObject(
			main,
			"Name2",
			null,
			0,
			0,
			content.transform,
			"Menu",
			30 + orderOffset,
			1.0f,
			1.0f,
			true);

		textFrames = new Sprite[4];
		
		avatars[0].SetPos(-62.0f, -5.0f);
		avatars[1].SetPos(13.0f, -5.0f);

		for (int i = 0; i < 2; i++) {
			string textString = names[i] == Character.Mamba ? "anna conda" : names[i] == Character.SawJaw ? "john sawyer" : "mow man";
			int[] size = gfx.GetSmallTextSize(textString);
			textFrames[i*2] = gfx.GetSmallTextSprite(textString, 0, size);
			textFrames[i*2+1] = gfx.GetSmallTextSprite(textString, 1, size);
			// Centres the label on avatar.x + 24 and places it 57 units from the portrait's y; a
			// label 40 wide starts at avatar.x + 4.
			text[i].SetPos(avatars[i].x + 24 - size[0]/2, avatars[i].y + 57);
		}

		// The cancel entry is placed at y 83, apart from the portraits at y -5.
		selectionObjects[0].SetPosY(83.0f);

		UpdateAvatars();
	}

	public void SwapAvatar () {
		// Toggles between 0 and 1, so left and right both swap to the other portrait.
		selected = (selected + 1) % 2;
		UpdateAvatars();
	}

	public void UpdateAvatars () {
		for (int i = 0; i < 2; i++) {
			if (names[i] == Character.Mamba)
				avatars[i].SetSprite(avatarFrames[selected == i ? 3 : 0]);
			if (names[i] == Character.SawJaw)
				avatars[i].SetSprite(avatarFrames[selected == i ? 4 : 1]);
			if (names[i] == Character.MowMan)
				avatars[i].SetSprite(avatarFrames[selected == i ? 5 :2]);
			text[i].SetSprite(textFrames[i*2+(selected == i ? 1 : 0)]);
		}

		// The p2 marker sits 3 units offset from the highlighted portrait.
		selector.SetPos(avatars[selected].x + 3, avatars[selected].y + 3);
	}

	public override void SetVisible (bool inVisible) {
		base.SetVisible(inVisible);
		if (avatars != null) {
			for (int i = 0; i < avatars.Length; i++)
				avatars[i].SetVisible(inVisible);
		}
		if (text != null) {
			for (int i = 0; i < text.Length; i++)
				text[i].SetVisible(inVisible);
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
    public override void Update(bool inUpdateControls) { }


	//Player two is always going to be the one switching if any
	public override bool ClickLeft (int player) {
		// Player two's left and right only swap portraits; other players fall through to the base
		// navigation.
		if (player == 2) {
			SwapAvatar();
			snd.PlayMenuSound(mainMenu.selectSound);
			return true;
		}
		return base.ClickLeft(player);
	}

	public override bool ClickRight (int player) {
		if (player == 2) {
			SwapAvatar();
			snd.PlayMenuSound(mainMenu.selectSound);
			return true;
		}
		return base.ClickRight(player);
	}

	public override bool ClickStart (int player, int button) {
		if (player == 2) {
			// Player two confirms without an InputDenied check. The choice is stored before
			// Resume, and ChangePlayerNumber runs on a menu reference read beforehand.
			main.gameData.player2Character = names[selected];
			MainMenu menu = mainMenu;
			Resume();
			menu.ChangePlayerNumber(2);
			return true;
		}
		if (InputDenied(player) || button != 0)
			return false;
		if (selection == selectionStrings.Length - 1)
			return ClickBack(player);
		return false;
	}

	public override bool ClickBack(int player) {
		// Player two may always cancel; other players are subject to InputDenied.
		if (player != 2 && InputDenied(player))
			return false;
		Resume();
		return true;
	}

	public override void Kill () {

		// Each array and the selector are nulled after Kill, so the null checks stop a second call
		// from reaching released objects.
		if (avatars != null) {
			for (int i = 0; i < avatars.Length; i++)
				avatars[i].Kill();
			avatars = null;
		}

		if (text != null) {
			for (int i = 0; i < text.Length; i++)
				text[i].Kill();
			text = null;
		}

		if (selector != null) {
			selector.Kill();
			selector = null;
		}

		avatarFrames = null;
		textFrames = null;

		base.Kill();
	}
}
