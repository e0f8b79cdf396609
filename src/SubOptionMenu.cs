/// <summary>
/// Option menu shown on top of another menu.
/// </summary>
public class SubOptionMenu : OptionMenu {
	/// <summary>
	/// Passes true to the OptionMenu constructor for the overlay variant.
	/// </summary>
	public SubOptionMenu () : base (true) {}
	
	public override void Init(Main inMain) {
		outlineEnabled = true;
		base.Init(inMain);
	}
	/// <summary>
	/// Pressed back
	/// </summary>
	/// <returns><c>true</c> if input was successful, <c>false</c> if not</returns>
	/// <param name="player">Player pressing</param>
	public override bool ClickBack(int player) {
		if (InputDenied(player))
			return false;
		
		// Closes the overlay and returns to the menu underneath.
		Resume();
		return true;
	}
}
