using UnityEngine;

/// <summary>
/// End of beta build menu.
/// </summary>
public class AlphaEndingMenu : MenuPage {

	public override void Init(Main inMain) {
		menuId = "AlphaEndingMenu";
		outlineEnabled = true;
		headlineString = "thanks for playing";
		subheading = new string[] {
			"you have now completed the beta build.",
			"help us by filling the short survey"
		};
		selectionStrings = new string[] {
			"2 min survey",
			"join discord",
			"keep playing"
		};
		base.Init(inMain);
	}

	public override void Update(bool inUpdateControls) {
		time++;
	}

	/// <summary>
	/// Pressed a button
	/// </summary>
	/// <returns><c>true</c> if input was successful, <c>false</c> if not</returns>
	/// <param name="player">Player pressing</param>
	/// <param name="button">Button pressed</param>
	public override bool ClickStart (int player, int button) {
		if (InputDenied(player))
			return false;
		
		// Start is ignored for the first 30 updates, so a press carried over from before the menu
		// opened doesn't pick an entry.
		if (time < 30)
			return false;

		if (selection == selectionStrings.Length - 3) {
			return true;
		} else if (selection == selectionStrings.Length - 2) {
			Application.OpenURL("http://studio.example/discordsteam");
		} else if (selection == selectionStrings.Length - 1) {
			// "keep playing" closes the menu and resumes the game.
			Resume();
			return true;
		}
		return true;
	}
}
