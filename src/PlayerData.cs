using System;

// What one player carries from a level into a checkpoint restart or the next level.
// A health of 100 stands for the player's start health.
public class PlayerData
{
	public int health = 100;
	public string weapon;
	public int ammo;
	public string throwable;
	public int throwableAmmo;
	public int swapWeaponId;
	public int swapWeaponAmmo;
	public int score;
	public int kills;

	public void ClearStoredLevelData()
	{
		health = 100;
		weapon = null;
		ammo = 0;
		throwable = null;
		throwableAmmo = 0;
		swapWeaponId = 0;
		swapWeaponAmmo = 0;
		score = 0;
		kills = 0;
	}
}
