// Tells that a save failed and offers to run it again: "retry" starts the same save, "cancel" closes.
public class RetryMessageMenu : MenuPage
{
	private AsyncActionCode action;

	public RetryMessageMenu(AsyncActionCode inAction, string inMessage)
	{
		action = inAction;
		headlineString = inMessage;
	}

	public override void Init(Main inMain)
	{
		menuId = "RetryMessageMenu";
		outlineEnabled = true;
		headlineVer = 2;
		selectionStrings = new string[] { inMain.gameText.GetString("retry"), inMain.gameText.GetString("cancel") };
		base.Init(inMain);
	}

	public override bool ClickStart(int player, int button)
	{
		if (InputDenied(player)) {
			return false;
		}
		if (selection == 1) {
			return ClickBack(player);
		}
		// Resume kills this page and clears main, so a copy is kept to start the save.
		GameData tGameData = main.gameData;
		Resume();
		if (action == AsyncActionCode.SaveInfo) {
			tGameData.StartSaveInfo();
		} else if (action == AsyncActionCode.SaveSlot) {
			tGameData.StartSaveSlot();
		}
		return true;
	}

	public override bool ClickBack(int player)
	{
		if (InputDenied(player)) {
			return false;
		}
		Resume();
		return true;
	}
}
