using System;
using UnityEngine;

/// <summary>
/// Achievement unlock menu.
/// </summary>
public class AchievementMenu : MenuPage {

	public override void Init(Main inMain) {
		menuId = "AchievementMenu";
		outlineEnabled = true;
		headlineString = "achievement menu";
		main = inMain;
		
		menuWidth = 2;
		
		Array achievments = Enum.GetValues(typeof(Achievement));
		
		// One entry per Achievement value, with back as the last entry.
		selectionStrings = new string[achievments.Length+1];
		for (int i = 0; i < achievments.Length; i++) {
			selectionStrings[i] = achievments.GetValue(i).ToString().Replace('I','i').ToLower();
		}
		
		selectionStrings[selectionStrings.Length - 1] = main.gameText.GetString("back");
		base.Init(inMain);
	}

	/// <summary>
	/// Pressed a button
	/// </summary>
	/// <returns><c>true</c> if input was successful, <c>false</c> if not</returns>
	/// <param name="player">Player pressing</param>
	/// <param name="button">Button pressed</param>
	public override bool ClickStart (int player, int button) {
		if (InputDenied(player) || button != 0)
			return false;
		
		if (selection != selectionStrings.Length -1) {
			// The cast applies to selection before 1 is added, so entry selection unlocks enum value selection + 1,
			// with 100 passed as the second argument.
			main.gameData.UnlockAchievement((Achievement)selection+1, 100);
		} else {
			return ClickBack(player);
		}

		return true;
	}

	
	
	/// <summary>
	/// Pressed back
	/// </summary>
	/// <returns><c>true</c> if input was successful, <c>false</c> if not</returns>
	/// <param name="player">Player pressing</param>
	public override bool ClickBack(int player) {
		if (InputDenied(player))
			return false;
		
		Resume();
		return true;
	}
}
