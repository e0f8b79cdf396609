// Stands in for the platform's page shown when the save storage goes away: a plain message, ok closes it.
public class StorageDisconnected : MessageMenu
{
	public StorageDisconnected() : base("")
	{
	}

	public override void Init(Main inMain)
	{
		headlineString = inMain.gameText.GetString("storageDisconnected");
		base.Init(inMain);
		menuId = "StorageDisconnected";
	}
}
