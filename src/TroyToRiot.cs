using UnityEngine;

// Level 1-5: "troy lawman" behind his shield (GameValues "TroyShield"), the plain fight of Enemy2 at the
// end of the level; beaten, he runs to the riot: the boss part 1-5a (Game.GoToBoss, "Hoodlum").
public class TroyToRiot : Enemy2
{
	public TroyToRiot(Main inMain)
	{
		SetBounty(inMain, 1, 5, 6100, 416, "EnemyTroyShield", "pistol");
		nextBoss = "Hoodlum";
	}
}
