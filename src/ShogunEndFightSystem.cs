using UnityEngine;

// The last part of level 4-5 (4-5b): the end fight with "the shogun" (GameValues "ShogunEndFight"),
// the plain fight of Enemy2, throwing shuriken.
public class ShogunEndFightSystem : Enemy2
{
	public ShogunEndFightSystem(Main inMain)
	{
		SetBounty(inMain, 4, 5, 700, 416, "EnemyShogunEndFight", "shuriken");
	}
}
