// Stands in for the platform's page shown when the signed-in user signs out: a plain message, ok closes it.
public class UserSignedOut : MessageMenu
{
	public UserSignedOut() : base("")
	{
	}

	public override void Init(Main inMain)
	{
		headlineString = inMain.gameText.GetString("userSignedOut");
		base.Init(inMain);
		menuId = "UserSignedOut";
	}
}
