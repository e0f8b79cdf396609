/*
 * Lists the languages with the one in use selected; on confirm it loads the chosen one and
 * rebuilds the open menu pages in it. Rows map by index onto the languages array. Rows 5 and 6
 * have no text and show images from GUI/LanguageChars, and the last row is back.
 */
using UnityEngine;

public class LanguageMenu : MenuPage
{
	public override void Init(Main inMain)
	{
		this.menuId = "LanguageMenu";
		this.outlineEnabled = true;
		this.langSprites = Resources.LoadAll<Sprite>("GUI/LanguageChars");
		this.headlineString = inMain.gameText.GetString("language");
		this.actions = new string[]
		{
			"english",
			"français",
			"deutsch",
			"italiano",
			"español",
			"",
			"",
			inMain.gameText.GetString("back")
		};
		// Rows 0 to 6 are checked against the language in use so the page opens with it selected.
		// If none matches, the selection keeps its starting value.
		for (int i = 0; i < this.actions.Length - 1; i++)
		{
			if (this.languages[i] == inMain.gameText.language)
			{
				this.selection = i;
				break;
			}
		}
		base.Init(inMain);
		// Replaces the blank sprites base.Init made for rows 5 and 6. Images 0 and 1 are row 5's
		// normal and highlighted pair, and 2 and 3 are row 6's; each row is centred by half its
		// image width.
		this.selectionSprites[10] = this.langSprites[0];
		this.selectionSprites[11] = this.langSprites[1];
		this.selectionSprites[12] = this.langSprites[2];
		this.selectionSprites[13] = this.langSprites[3];
		this.selectionObjects[5].SetPosX(-(float)this.langSprites[0].textureRect.width / 2f);
		this.selectionObjects[6].SetPosX(-(float)this.langSprites[2].textureRect.width / 2f);
		this.UpdateList();
	}

	public override bool ClickStart(int player, int button)
	{
		if (base.InputDenied(player) || button != 0)
		{
			return false;
		}
		if (this.selection == this.actions.Length - 1)
		{
			this.ClickBack(player);
			return true;
		}
		// Switching happens only when preferences and global audio are ready and the choice
		// differs from the current language. Otherwise, or if Load fails, false is returned and
		// nothing changes.
		if (this.main.preferences.prefrencesInitialized && this.main.loadManager.globalAudioLoaded && this.main.gameText.language != this.languages[this.selection])
		{
			if (this.main.gameText.Load(this.languages[this.selection]))
			{
				this.Translate(this.languages[this.selection]);
				// New pages are pushed so their text is fetched in the loaded language, chosen by
				// the bottom page. Over the pause menu the game is paused again; the computer map
				// restarts from its saved state; otherwise the option menu restarts.
				if (this.mainMenu.paused[0].menuId == "PauseMenu")
				{
					this.gfx.ReGenerateSigns();
					Main main = this.main;
					this.mainMenu.CompleteResume();
					if (main.game.PauseGame(false))
					{
						main.mainMenu.AddSubMenu(new SubOptionMenu(), true);
						main.mainMenu.AddSubMenu(new LanguageMenu(), true);
					}
				}
				else if (this.mainMenu.paused[0].menuId == "ComputerMap")
				{
					this.main.gameData.SetMapStatus((this.mainMenu.paused[0] as ComputerMap).GetCallbackState());
					MainMenu mainMenu = this.mainMenu;
					this.mainMenu.StartComputerMap(true);
					mainMenu.AddSubMenu(new SubOptionMenu(), true);
					mainMenu.AddSubMenu(new LanguageMenu(), true);
				}
				else
				{
					Main currentMain = this.main;
					this.mainMenu.StartOptionMenu();
					currentMain.mainMenu.AddSubMenu(new LanguageMenu(), true);
					currentMain.GetFade().FadeOut(null, 40);
				}
				return true;
			}
		}
		return false;
	}

	public override bool ClickBack(int player)
	{
		if (base.InputDenied(player))
		{
			return false;
		}
		this.Resume();
		return true;
	}

	/// <summary>
	/// Saves the choice under "Language", passes it to the graphics, and re-renders text held by a
	/// running game.
	/// </summary>
	public void Translate(string inLanguage)
	{
		this.preferences.SetString("Language", inLanguage);
		this.main.gfx.SetLanguage(inLanguage);
		if (this.main.game != null)
		{
			this.main.game.showMessage.RenderMessages();
			this.main.game.revivePlayer.ReGenerateText();
		}
	}

	private Sprite[] langSprites;

	private string[] languages = new string[]
	{
		"english",
		"french",
		"german",
		"italian",
		"spanish",
		"chinese",
		"japanese"
	};
}
