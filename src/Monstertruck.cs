using UnityEngine;

// The bounty of level 3-4 ("sonny rooster" in his truck; GameValues has no entry of that name, it
// takes "Takeo"): the plain fight of Enemy2 on the ground below inX, inY, with a law.
public class Monstertruck : Enemy2
{
	public Monstertruck(Main inMain, int inX, int inY)
	{
		SetBounty(inMain, 3, 4, inX, inY, "Monstertruck", "law", "Takeo");
	}
}
