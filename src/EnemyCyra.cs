using UnityEngine;

// 4-4: Cyra on the roof of her tower, the plain bounty of Enemy2 (the players walk in, her intro,
// then she fires her kg9). Hit down to 65% she calls up her snake (EnemyCyraSnake): out of reach
// herself, she lets it crawl through the three lanes of the roof (y 208, 272, 336; middleX splits
// the roof in its two sides); shots on the snake hurt her (DoGetHurtSnake) but cannot finish her.
// When it has gone (StartSnake2, after five runs or below 30%) she fights on, quicker, to the end.
public class EnemyCyra : Enemy2
{
	private const float SnakeHealth = 0.65f;
	private const int SummonTime = 60;
	public float middleX = 3000f;
	private EnemyCyraSnake snake;
	private int stage;

	public EnemyCyra(Main inMain)
	{
		SetBounty(inMain, 4, 4, 3200, 300, "EnemyCyra", "kg9");
		anims.Add("summon", new int[] { 7, 12, 8, 12 });
		string tPath = "Audio/Enemies/EnemyCyra/";
		snd.AddLevelClip("BigSnakeAppear1", tPath + "BigSnakeAppear1");
		snd.AddLevelClip("BigSnakeCrawl", tPath + "BigSnakeCrawl");
		snd.AddLevelClip("BigSnakeEnter", tPath + "BigSnakeEnter");
		for (int i = 1; i <= 4; i++)
		{
			snd.AddLevelClip("CommentSnakeA" + i, voiceAddress + "CommentSnakeA" + i);
		}
	}

	protected override void DoFight()
	{
		if (stage == 1)
		{
			DoSnake();
			return;
		}
		base.DoFight();
		if (stage == 0 && health < startHealth * SnakeHealth)
		{
			StartSnake();
		}
	}

	// She stands back out of reach and calls the snake; it comes up SummonTime later.
	private void StartSnake()
	{
		stage = 1;
		time = 0;
		SetCanBeHurt(false);
		SetAnim("summon", true);
		snake = new EnemyCyraSnake(main, this);
		// It has no health of its own (its hits are hers) but takes hits only while it has some.
		snake.health = 1;
		snake.StartSnakeSound();
	}

	private void DoSnake()
	{
		time++;
		CheckHitFlash();
		player = game.GetClosestPlayer(x, y, true);
		UpdateAnim();
		enemyHealthbar.BossFrameEvent();
		if (time == SummonTime)
		{
			snake.StartSnake();
		}
		if (snake != null)
		{
			snake.DoFrameEvent();
		}
	}

	// The snake has gone (it takes itself down after this call).
	public void StartSnake2()
	{
		snake = null;
		stage = 2;
		time = 0;
		fireRate = 60;
		fireTime = 30;
		SetAnim("idle", true);
		SetCanBeHurt(true);
	}

	public bool DoGetHurtSnake(string inVer, int inVal, int inDir)
	{
		return DoGetHurt(inVer, inVal, inDir);
	}

	public float GetHealthPercentage()
	{
		return (float)health / startHealth;
	}

	public override void Kill()
	{
		base.Kill();
		if (snake != null)
		{
			snake.Kill();
			snake = null;
		}
	}
}
