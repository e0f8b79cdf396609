/// <summary>
/// The demo's level select (the fade callback "DemoSelectStart"): the dev list with only the first
/// bounty of each area.
/// </summary>
public class DemoSelect : DevLevelList
{
	public DemoSelect(Main inMain) : base(inMain)
	{
	}

	protected override string[] GetLevels()
	{
		return new string[] { "1-1_hoodlum", "2-1_misconducts", "3-1_heatseekers", "4-1_no1_suspects" };
	}

	public override void Init(Main inMain)
	{
		base.Init(inMain);
		menuId = "DemoSelect";
	}
}
