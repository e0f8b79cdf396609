using UnityEngine;

// What special tiles do to a bullet that is not stopped by a wall (Game.GoBullets asks CheckBullet
// on each tile it crosses): a bullet dies in water with a splash. Splashes are limited to a few a
// step (Update starts the count again).
public class BulletEffects
{
	private const int MaxSplashes = 3;

	private Main main;
	private Game game;
	private Effects effects;
	private int splashes;

	public BulletEffects(Main inMain, Game inGame, Effects inEffects)
	{
		main = inMain;
		game = inGame;
		effects = inEffects;
	}

	public void Update()
	{
		splashes = 0;
	}

	// True when the bullet ends on this material.
	public bool CheckBullet(Bullet inBullet, int inMaterial)
	{
		if (!game.IsWaterMaterial(inMaterial) || game.checkInWater == 0)
		{
			return false;
		}
		if (splashes < MaxSplashes)
		{
			splashes++;
			effects.AddEffect("smoke4", 3, inBullet.x, (int)(inBullet.y / game.tileSize) * game.tileSize, 0f, -0.5f, inBullet.direction, null, "Effects");
			game.flyingObjects.StartDebris(6, inBullet.x, inBullet.y, -inBullet.direction * Random.Range(0.2f, 1.5f), -Random.Range(1f, 3f), 0, 0, 60);
			main.snd.PlayGameSound("Splash", inBullet.x - game.GetPlayerCenterX());
		}
		return true;
	}
}
