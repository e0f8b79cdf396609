using UnityEngine;

// The health bar of an enemy: a small bar over a standard enemy in the level (Show), or the boss bar
// on the screen (StartBossBar). Health is a part of 1. armor is the share of the bar that is armour:
// armorOn stays on while the health is above 1 - armor (RingoRoadRage changes stage when it goes).
public class EnemyHealthbar
{
	private const int BossVersion = 0;

	public bool armorOn;
	public float armor;

	private Gfx gfx;
	private Hud hud;
	private GameObject bg;
	private GameObject bar;
	private SpriteRenderer bgR;
	private SpriteRenderer barR;
	private int version = -1;
	private bool boss;
	private bool top;
	private float health = 1f;
	private float shown = 1f;
	private float alpha;
	private int flashTime;
	private float x;
	private float y;

	public EnemyHealthbar(Main inMain, int inX, int inY)
	{
		gfx = inMain.gfx;
		hud = inMain.game.hud;
		x = inX;
		y = inY;
	}

	// inIntro: the bar waits hidden in the cutscene place until it is shown (SetAlpha, Show); else it
	// is shown full at once in its place on the screen.
	public void StartBossBar(bool inIntro)
	{
		boss = true;
		MakeBar(BossVersion);
		SetBossBarTop(inIntro);
		SetHealth(1f, false);
		SetAlpha(inIntro ? 0f : 1f);
	}

	// true: the place during cutscenes (on the top black bar), false: the place in play.
	public void SetBossBarTop(bool inVal)
	{
		top = inVal;
		Place();
	}

	// A standard enemy's bar over its head at x, y in the level; inArmor shows the armour frame.
	public void Show(int inVersion, float inX, float inY, bool inArmor)
	{
		if (!boss)
		{
			x = inX;
			y = inY;
		}
		MakeBar(inVersion);
		bgR.sprite = inArmor ? hud.GetArmorBg(version) : hud.GetHealthbarBg(version);
		Place();
		SetAlpha(1f);
	}

	public void SetHealth(float inPart, bool inFlash = false)
	{
		health = Mathf.Clamp01(inPart);
		armorOn = armor > 0f && health > 1f - armor;
		if (inFlash)
		{
			flashTime = 4;
		}
		else
		{
			shown = health;
		}
		Draw();
	}

	// The intro fill: the bar shows inPart in inSteps steps; inFlash lights it on each step.
	public void SetPart(float inPart, int inSteps = 20, bool inFlash = false)
	{
		inPart = Mathf.Clamp01(inPart);
		health = (inSteps > 0) ? Mathf.Round(inPart * inSteps) / inSteps : inPart;
		shown = health;
		armorOn = armor > 0f && health > 1f - armor;
		if (inFlash)
		{
			flashTime = 2;
		}
		Draw();
	}

	public void SetAlpha(float inAlpha)
	{
		alpha = Mathf.Clamp01(inAlpha);
		if (bg == null)
		{
			return;
		}
		bg.SetActive(alpha > 0f);
		bar.SetActive(alpha > 0f);
		gfx.SetAlpha(bgR, alpha);
		gfx.SetAlpha(barR, alpha);
	}

	// Each step of the fight: a hit shows white a moment, the lost part drains after it.
	public void BossFrameEvent()
	{
		if (bar == null)
		{
			return;
		}
		if (flashTime > 0)
		{
			flashTime--;
			if (flashTime == 0)
			{
				gfx.SetNormalColor(barR);
			}
			else
			{
				gfx.SetWhiteColor(barR);
			}
		}
		if (shown > health)
		{
			shown = Mathf.Max(health, shown - 0.01f);
			Draw();
		}
	}

	public void Kill()
	{
		if (bg != null)
		{
			Object.Destroy(bg);
			Object.Destroy(bar);
			bg = null;
			bar = null;
		}
	}

	private void MakeBar(int inVersion)
	{
		if (version == inVersion && bg != null)
		{
			return;
		}
		Kill();
		version = inVersion;
		if (boss)
		{
			bg = hud.MakeHud("enemybar", 0, 0, "BossBarBg");
			bar = hud.MakeHud("enemybar", 0, 0, "BossBar");
		}
		else
		{
			bg = gfx.MakeGameObject("EnemyBarBg", null, 0, 0, gfx.levelSprite.transform, "Effects", 0);
			bar = gfx.MakeGameObject("EnemyBar", null, 0, 0, gfx.levelSprite.transform, "Effects", 1);
		}
		bgR = bg.GetComponent<SpriteRenderer>();
		barR = bar.GetComponent<SpriteRenderer>();
		bgR.sprite = hud.GetHealthbarBg(version);
		barR.sprite = hud.GetHealthbar(version);
		barR.sortingOrder = bgR.sortingOrder + 1;
		SetAlpha(alpha);
	}

	// Boss bars sit centred on the screen, standard ones centred over x, y in the level.
	private void Place()
	{
		if (bg == null)
		{
			return;
		}
		int tWidth = hud.GetHealthbarWidth(version);
		if (boss)
		{
			int tX = gfx.screenWidth / 2 - tWidth * gfx.myRes / 2;
			int tY = top ? 10 * gfx.myRes : gfx.screenHeight - 16 * gfx.myRes;
			bg.transform.localPosition = new Vector3(tX, -tY, 0f);
			bar.transform.localPosition = new Vector3(tX, -tY, 0f);
		}
		else
		{
			bg.transform.localPosition = new Vector3(x - tWidth / 2, -y, 0f);
			bar.transform.localPosition = new Vector3(x - tWidth / 2, -y, 0f);
		}
		Draw();
	}

	// The bar sprite is the full bar; it is shrunk to the part shown.
	private void Draw()
	{
		if (bar == null)
		{
			return;
		}
		float tUnit = boss ? gfx.myRes : 1f;
		bar.transform.localScale = new Vector3(tUnit * shown, tUnit, 1f);
	}
}
