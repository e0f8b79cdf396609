using UnityEngine;

// The boss part of level 4-5 (4-5a): "the shogun" in his mech (GameValues "ShogunMech"), the plain fight
// of Enemy2 with its minigun; beaten, the end fight follows (4-5b: Game.GoToBoss, "ShogunEndFight").
public class EnemyShogunMechSystem : Enemy2
{
	public EnemyShogunMechSystem(Main inMain)
	{
		SetBounty(inMain, 4, 5, 900, 2016, "EnemyShogunMech", "shogunminigun");
		nextBoss = "ShogunEndFight";
	}
}
