using UnityEngine;

// The bounty of level 2-4 ("teddy taxman", GameValues "Teddy"): the plain fight of Enemy2 at the end
// of the level, with a sawed-off.
public class EnemyTeddy : Enemy2
{
	public EnemyTeddy(Main inMain)
	{
		SetBounty(inMain, 2, 4, 6100, 432, "EnemyTeddy", "sawedoff_1");
	}
}
