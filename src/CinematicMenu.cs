using UnityEngine;

/// <summary>
/// Cinematic menu.
/// </summary>
public class CinematicMenu : MenuPage {
	
	/// <summary>
	/// Pressed back
	/// </summary>
	/// <returns><c>true</c> if input was successful, <c>false</c> if not</returns>
	/// <param name="player">Player pressing</param>
	public override bool ClickBack(int player) {
		// Only back is handled; it resumes the cutscene.
		if (InputDenied(player))
			return false;
		
		Resume();
		return true;
	}
}
