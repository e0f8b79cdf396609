/*
 * Models a destructible crate or barrel that takes damage in stages, swaps to a more damaged
 * sprite at each stage, and breaks once accumulated hurt reaches five times its health. The
 * constructor sets health, sprite block and explosiveness from the version and area, and builds a
 * hidden sprite. ActivateObject registers the crate with the game, and RemoveRun undoes that
 * registration. Each frame DoFrameEvent runs the slide bounce, any pending delayed explosion, and
 * then DoRun. Every damage path ends in DoGetHurt or a scheduled explosion, and ShowKill then
 * spawns debris or a big explosion according to the version.
 */
using UnityEngine;

public class Crate : Hurtable
{
	/// <summary>
	/// Left edge x, base y and side tag 1 (the right array uses tag 2). These same array instances
	/// are later passed to RemoveHidePosition.
	/// </summary>
	private int[] leftHideArray;
	private int[] rightHideArray;
	/// <summary>
	/// Set to "run" while active, "kill" once broken (DoGetHurt then ignores further damage), and
	/// "killed" after Kill.
	/// </summary>
	private string status;
	protected Sprite[] gfxArray;
	private GameObject crate;
	protected SpriteRenderer renderer;
	private int diffX;
	private int diffY;
	/// <summary>
	/// Number of frames the hit colour has left to show. DoRun counts it down and restores the
	/// normal colour when it reaches zero.
	/// </summary>
	private int hitInt;
	private int version;
	private bool canExplode;
	private bool goingToExplode;
	private int explodeTime;
	private int explodeDir;
	/// <summary>
	/// Damage stage, equal to hurt / health. Stages 0 to 4 have their own sprites.
	/// </summary>
	private int frameNr;
	/// <summary>
	/// Accumulated damage. The crate breaks at health * 5, so health works as the damage needed for
	/// each stage.
	/// </summary>
	private int hurt;
	/// <summary>
	/// Index of this crate's first sprite in gfxArray. Stages use +0..+4, the loop animation +4..+7
	/// and the broken sprite +8. Version 7 uses sprites 48 and 49 instead.
	/// </summary>
	protected int startFrame;
	protected bool animate;
	protected int animFrame;
	protected int animTime;
	private bool bounce;
	private Boing boing;
	protected bool useTint;
	private bool killedByLaser;

	/// <summary>
	/// A nonzero inTriggerX sets a trigger. A positive inDamage starts the crate already damaged by
	/// that many stages.
	/// </summary>
	public Crate(Main inMain, int inX, int inY, int inVer, int inTriggerX = 0, int inTriggerY = 0, int inDamage = 0)
	{
		this.SetGeneralVars(inMain, inX, inY);
		this.SetHitSize(8, 8, 22, 0, true);
		this.bulletCollider.crate = true;
		this.bulletCollider.minDistance = 5;
		this.snd.AddLevelClip("MolotovBurn", "Audio/Enemies/Enemies/Molotov_Burn");
		this.SetMargins(100, 100);
		this.moveVersion = "crate";
		this.version = inVer;
		this.status = "run";
		if (inTriggerX != 0)
		{
			this.SetTrigger(inTriggerX, inTriggerY);
		}
		this.hurt = 0;
		this.frameNr = 0;
		// Each version owns a block of 9 sprites: version 1 starts at 0 and version 5 at 36.
		// Version 7 overrides this to 48 below.
		this.startFrame = 9 * (this.version - 1);
		this.gfxArray = this.gfx.GetLevelGfx("LevelObjects/Crates/CratesArea" + (this.main.gameData.areaNr + 1));
		int crateVersion = this.version;
		switch (crateVersion)
		{
		case 7:
			this.health = 1;
			this.startFrame = 48;
			break;
		case 3:
		case 4:
			this.health = 30;
			break;
		case 1:
			// Health grows with the area number. For example, version 2 in area index 1 gets 80
			// health and breaks at 400 hurt.
			this.health = 40 + this.main.gameData.areaNr * 6;
			break;
		case 2:
			this.health = 70 + this.main.gameData.areaNr * 10;
			break;
		case 5:
			this.health = 100 + this.main.gameData.areaNr * 15;
			break;
		default:
			this.health = 1000;
			break;
		}
		this.diffX = 22;
		crateVersion = this.version;
		// Matches versions 3 and 4 only (crateVersion-3 as unsigned is 0 or 1), plus 7. These are the
		// explosive barrels with a narrower body.
		if ((uint)(crateVersion - 3) <= 1u || crateVersion == 7)
		{
			this.diffX = 18;
			this.canExplode = true;
		}
		this.diffY = 23;
		this.crate = new GameObject("Crate" + this.version);
		this.renderer = this.crate.AddComponent<SpriteRenderer>();
		this.renderer.sprite = this.gfxArray[this.startFrame];
		this.crate.transform.parent = this.gfx.levelSprite.transform;
		this.crate.transform.localScale = this.gfx.resetVector;
		this.crate.transform.localPosition = new Vector3(this.x, -this.y);
		this.renderer.sortingLayerName = "Enemies2";
		this.crate.SetActive(false);
		// Spans x ± diffX horizontally and from diffY above the base y to 5 below it.
		this.hitRect = new Rect(this.x - this.diffX, this.y - this.diffY, this.diffX * 2f, this.diffY + 5f);
		this.leftHideArray = new int[] { (int)(this.x - this.diffX), (int)this.y, 1 };
		this.rightHideArray = new int[] { (int)(this.x + this.diffX), (int)this.y, 2 };
		this.boing = new Boing(0.1f, 0.7f);
		if (inDamage > 0)
		{
			this.frameNr = inDamage;
			// Setting hurt to a whole number of stages keeps frameNr consistent with later hurt /
			// health. For example, inDamage 2 gives hurt 2 * health and frameNr 2.
			this.hurt += inDamage * this.health;
			this.updateFrame();
		}
		if (this.game.useTint)
		{
			this.useTint = true;
			// The tint is sampled 15 units above the base.
			this.game.SetTint(this.renderer, this.game.GetTint(this.x, this.y - 15f));
			this.SetNormalColor();
		}
	}

	public override void Kill()
	{
		// Runs only once, because crate is set to null. After this call main, game and gfx are
		// null.
		if (this.crate)
		{
			this.game.DestroyGameObject(this.crate);
			this.crate = null;
			this.leftHideArray = null;
			this.rightHideArray = null;
			this.gfxArray = null;
			this.main = null;
			this.game = null;
			this.gfx = null;
			this.status = "killed";
		}
	}

	/// <summary>
	/// Counterpart of RemoveRun. It adds the crate to the move list, both hide positions and hurt
	/// checks.
	/// </summary>
	public override void ActivateObject()
	{
		this.status = "run";
		this.crate.SetActive(true);
		this.game.AddMoveObject(this);
		this.game.AddHidePosition(this.leftHideArray);
		this.game.AddHidePosition(this.rightHideArray);
		this.SetCanBeHurt(true);
	}

	public override void DoFrameEvent()
	{
		if (this.bounce)
		{
			// The bounce only shifts the drawn x by the Boing offset. x and hitRect stay
			// unchanged.
			this.crate.transform.localPosition = new Vector3((int)(this.x + this.boing.FrameEvent()), -this.y);
			if (this.boing.IsDone())
			{
				this.bounce = false;
			}
		}
		if (this.goingToExplode)
		{
			this.explodeTime--;
			if (this.explodeTime < 1)
			{
				// Deals health * 5, which reaches the break threshold. If the crate is already at
				// "kill", DoGetHurt ignores it.
				this.DoGetHurt("explode", this.health * 5, this.explodeDir);
				this.goingToExplode = false;
			}
		}
		if (this.status == "run")
		{
			this.DoRun();
		}
	}

	protected override void FlameEffect()
	{
		// a is half the sprite width in world units and a2 is 70% of its height. The flame is
		// placed within ±a/2 of centre and up to a2 above, parented to the crate object.
		float a = this.renderer.bounds.size.x / this.myRes * 0.5f;
		float a2 = this.renderer.bounds.size.y / this.myRes * 0.7f;
		this.game.effects.AddEffect("flame", 3, -a / 2f + Random.Range(0f, a), -Random.Range(0f, a2), 0f, 0f, 1, this.crate, "Effects", 0, 0, null, 0, 1f, 1f);
	}

	protected override void StopBurning()
	{
		this.SetNormalColor();
	}

	protected void SetNormalColor()
	{
		if (this.useTint)
		{
			this.gfx.SetNormalTintColor(this.renderer);
		}
		else
		{
			this.gfx.SetNormalColor(this.renderer);
		}
	}

	protected virtual void DoRun()
	{
		if (this.animate)
		{
			this.animTime++;
			// Advances every 9th frame. animFrame cycles 0..3, which shows sprites startFrame+4 to
			// +7.
			if (this.animTime > 8)
			{
				this.animTime = 0;
				this.animFrame++;
				if (this.animFrame > 3)
				{
					this.animFrame = 0;
				}
				this.renderer.sprite = this.gfxArray[this.startFrame + 4 + this.animFrame];
			}
		}
		this.DoBurning();
		if (this.hitInt > 0)
		{
			this.hitInt--;
			if (this.hitInt == 0)
			{
				this.SetNormalColor();
			}
		}
		if (this.health > 0 && this.status != "kill")
		{
			this.CheckShot();
		}
	}

	protected void PlayHitSound()
	{
		if (this.version == 1)
		{
			// Only version 1 uses the wood sound. The argument is the crate's horizontal offset
			// from the player centre.
			this.snd.PlayHitWood(this.x - this.game.GetPlayerCenterX());
		}
		else
		{
			this.snd.PlayHitMetal(this.x - this.game.GetPlayerCenterX());
		}
	}

	public override void PlayerSlideToCover(Player inPlayer, float inX, float inY)
	{
		// Reacts only to a slide on the same y within 30 units. It then starts the bounce in the
		// player's direction and plays the barrel or crate sound.
		if (inY != this.y)
		{
			return;
		}
		if (Mathf.Abs(inX - this.x) > 30f)
		{
			return;
		}
		this.game.AddLandEffect((int)inX + 8 * inPlayer.playerDir, (int)this.y - 5, 1, false, true);
		this.bounce = true;
		this.boing.Start(inPlayer.playerDir * 3f);
		this.game.AddLandEffect2((int)this.x, (int)this.y, 1, true, true);
		int crateVersion = this.version;
		if ((uint)(crateVersion - 3) <= 1u || crateVersion == 7)
		{
			this.snd.PlayAudioNoDuck("SlideBarrel", 1f);
		}
		else
		{
			this.snd.PlayAudioNoDuck("SlideCrate", 1f);
		}
	}

	public override void CheckMoveObject(float inTempX, float inTempY, float inX, float inY, Player inPlayer)
	{
		// Ignores moves whose target point lies outside hitRect. Only moves that are level or
		// downward (inY >= inTempY) are handled.
		if (!this.hitRect.Contains(new Vector2(inX, inY)))
		{
			return;
		}
		if (inY >= inTempY)
		{
			// A landing from more than 20 units above the base, within 13 units of centre, puts
			// the player on the top surface.
			if (inTempY < this.y - 20f && Mathf.Abs(inX - this.x) <= 13f)
			{
				inY = this.y - this.diffY;
				if (inPlayer.gameStatus == "explosion")
				{
					this.killSource = inPlayer.playerNr;
					// Forcing health to 1 makes the 150 damage far exceed health * 5, so the crate
					// breaks. The status check then returns without placing the player on it.
					this.health = 1;
					this.DoGetHurt("playerLand", 150, (!(inPlayer.speedX < 0f)) ? 1 : -1);
				}
				if (this.status != "run")
				{
					return;
				}
				inPlayer.MovePlayer(inX, inY, 0f, 0f, "crate");
				return;
			}
			if (inX < this.x)
			{
				// Coming from the left while not moving left: the player snaps to the left edge
				// when less than 1 unit away, otherwise steps back 1 unit.
				if (inTempX - inX <= 0f)
				{
					if (inX - (this.x - this.diffX) < 1f)
					{
						inX = this.x - this.diffX;
					}
					else
					{
						inX -= 1f;
					}
					if (inPlayer.gameStatus == "explosion")
					{
						this.killSource = inPlayer.playerNr;
						// A side hit deals a flat 150 without lowering health. Tougher crates
						// survive it, for example version 1 in area 0 needs 200.
						this.DoGetHurt("playerLand", 150, 0);
					}
					if (this.status != "run")
					{
						return;
					}
					inPlayer.MovePlayer(inX, inY, 0f, 0f, "crate");
					return;
				}
			}
			else if (inTempX - inX >= 0f)
			{
				if (this.x + this.diffX - inX < 1f)
				{
					inX = this.x + this.diffX;
				}
				else
				{
					inX += 1f;
				}
				if (inPlayer.gameStatus == "explosion")
				{
					this.killSource = inPlayer.playerNr;
					this.DoGetHurt("playerLand", 150, 0);
				}
				if (this.status != "run")
				{
					return;
				}
				inPlayer.MovePlayer(inX, inY, 0f, 0f, "crate");
			}
		}
	}

	/// <summary>
	/// Returns 0 when the crate is on the other side of the facing direction, more than 32 units
	/// away vertically, within 60 units while inNotClose is set, or not running. Explosive versions
	/// within 180 units return 4, and all others return 2.
	/// </summary>
	public override int GetAim(int inDir, float inX, float inY, bool inNotClose = false)
	{
		if (inDir == 1 && inX > this.x)
		{
			return 0;
		}
		if (inDir == -1 && inX < this.x)
		{
			return 0;
		}
		if (Mathf.Abs(inY - this.y) > 32f)
		{
			return 0;
		}
		if (inNotClose && Mathf.Abs(inX - this.x) < 60f)
		{
			return 0;
		}
		if (this.status != "run")
		{
			return 0;
		}
		if (this.version == 4 || this.version == 3 || this.version == 7)
		{
			if (Mathf.Abs(inX - this.x) < 180f)
			{
				return 4;
			}
		}
		return 2;
	}

	protected override void DoHurtShot(int[] inHurtArray)
	{
		// Indices used: 0 damage, 1 direction, 2 and 3 ricochet position, 8 kill source. Damage is
		// doubled unless index 8 is 3.
		this.killSource = inHurtArray[8];
		this.PlayHitSound();
		this.game.effects.AddRichochet(inHurtArray[2], inHurtArray[3], inHurtArray[1]);
		this.DoGetHurt("bullet", inHurtArray[0] * ((inHurtArray[8] != 3) ? 2 : 1), inHurtArray[1]);
	}

	protected override bool CheckHurtBomb(Hurt.Bomb inHurt)
	{
		// Measured to a point 20 above the base and scaled by 0.6, so the blast reaches further
		// than its nominal range.
		float distance = Mathf.Sqrt(Mathf.Pow(inHurt.x - this.x, 2f) + Mathf.Pow(inHurt.y - (this.y - 20f), 2f)) * 0.6f;
		if (distance >= inHurt.range * 1.3f)
		{
			return false;
		}
		// Precedence gives 2 - (distance/range)*2.6, clamped to 0..1. Example: range 100 and distance 50
		// give 0.7. Full power applies up to about 38% of the range.
		float inPower = this.game.LimitVal(2f - distance / inHurt.range * 1.3f * 2f, 0f, 1f);
		this.DoHurtBomb(inHurt, inPower, distance);
		return true;
	}

	protected override bool DoHurtBomb(Hurt.Bomb inHurt, float inPower, float inRange = 0f)
	{
		// Each unit is one damage stage. For example, damage 80 at power 0.7 gives ceil(5.6) = 6
		// units, which breaks any crate.
		int hurtUnits = Mathf.CeilToInt(inHurt.damage / 10f * inPower);
		if (this.canExplode && (this.hurt + this.health * hurtUnits >= this.health * 5 || this.version == 7))
		{
			this.goingToExplode = true;
			// A blast that would break an explosive barrel, or any blast on version 7, only
			// schedules the explosion. The delay is half the scaled distance in frames, so farther
			// barrels go off later. With inRange 0 the explosion fires on the next DoFrameEvent.
			this.explodeTime = (int)(inRange / 2f);
			this.explodeDir = 0;
			return true;
		}
		return this.DoGetHurt("bomb", this.health * hurtUnits, 0);
	}

	protected override bool DoHurtLaser(Hurt.Laser inHurt)
	{
		// Set before any damage is dealt, so ShowKill doubles debris power and adds 15 extra
		// pieces.
		this.killedByLaser = true;
		if (this.canExplode && (this.hurt + this.health * (inHurt.damage * 5) >= this.health * 5 || this.version == 7))
		{
			this.goingToExplode = true;
			// x mod 12 staggers barrels along one beam by up to 11 frames. explodeDir points away
			// from the laser's source.
			this.explodeTime = (int)this.x % 12;
			this.explodeDir = ((!(inHurt.x < this.x - this.xOffset)) ? -1 : 1);
			return true;
		}
		// If inHurt.type is "laser", DoGetHurt breaks the crate whatever the amount.
		return this.DoGetHurt(inHurt.type, inHurt.damage * 5, (inHurt.x < this.x - this.xOffset) ? 1 : -1);
	}

	protected override bool CheckHurtStandard(Hurt.Standard inHurt)
	{
		if (this.status != "run")
		{
			return false;
		}
		if (inHurt.type == "killcrate")
		{
			if (Mathf.Abs(inHurt.x - this.x) < 32f && Mathf.Abs(inHurt.y - this.y) < 32f)
			{
				// A "killcrate" hurt within a 32-unit box deals health * 5, which breaks the
				// crate.
				this.DoGetHurt("killcrate", this.health * 5, 0);
				return true;
			}
			return false;
		}
		return base.CheckHurtStandard(inHurt);
	}

	protected override bool CheckHurtThrowableAsBullet(Hurt.Throwable inHurt)
	{
		// Throwables are ignored while inHurt.time is below 5.
		if (inHurt.time < 5)
		{
			return false;
		}
		return base.CheckHurtThrowableAsBullet(inHurt);
	}

	protected override bool DoGetHurt(string inVer, int inVal, int inDir = 0)
	{
		if (this.status == "kill")
		{
			return false;
		}
		this.hurt += inVal;
		// Breaks immediately on a laser type, on reaching health * 5, or on any hit to version 7.
		if (inVer == "laser" || this.hurt >= this.health * 5 || this.version == 7)
		{
			this.ShowKill(inDir, (!(inVer == "bomb")) ? 0.8f : 1f);
			return true;
		}
		int oldFrameNr = this.frameNr;
		// Integer division gives the stage. For example, health 40 and hurt 90 give frameNr 2.
		this.frameNr = this.hurt / this.health;
		if (this.frameNr > 4)
		{
			this.animate = false;
			this.ShowKill(inDir, (!(inVer == "bomb")) ? 0.8f : 1f);
			return true;
		}
		// The sprite is changed only when the stage changes.
		if (this.frameNr != oldFrameNr)
		{
			this.updateFrame();
		}
		if (this.version == 1)
		{
			// Wood crates throw two debris pieces per 5 damage. For example, 20 damage throws 8
			// pieces, with horizontal speed scaled by inDir (0 gives none).
			for (int i = 0; i < inVal / 5; i++)
			{
				this.game.flyingObjects.StartDebris(7, this.x + Random.Range(-12f, 12f), this.y - Random.Range(2f, 22f), Random.Range(1f, 5f) * inDir, 0f - Random.Range(1f, 3f), 0, 0, 480);
				this.game.flyingObjects.StartDebris(8, this.x + Random.Range(-12f, 12f), this.y - Random.Range(2f, 22f), Random.Range(1f, 5f) * inDir, 0f - Random.Range(1f, 3f), 0, 0, 480);
			}
		}
		this.gfx.SetHitColor(this.renderer);
		this.hitInt = 3;
		return true;
	}

	public override bool EventCall(string inVer, params float[] inVal)
	{
		if (inVer == "Tomahawk1" || inVer == "Tomahawk2")
		{
			// Tomahawk1 sets kill source 1 and Tomahawk2 sets 2. Both deal a flat 150 damage.
			this.killSource = ((!(inVer == "Tomahawk1")) ? 2 : 1);
			this.DoGetHurt(inVer, 150, 0);
			return true;
		}
		// Hides crates whose x is left of inVal[0]. True means the event was handled.
		if (inVer == "HideTrashBefore" && this.x < inVal[0])
		{
			this.InactivateObject();
			return true;
		}
		return false;
	}

	protected virtual void updateFrame()
	{
		if (this.version == 7)
		{
			this.renderer.sprite = this.gfxArray[48];
			return;
		}
		this.renderer.sprite = this.gfxArray[this.startFrame + this.frameNr];
		// Reaching stage 4 starts the looping animation that DoRun plays.
		if (this.frameNr == 4)
		{
			this.animate = true;
			this.animTime = 0;
			this.animFrame = 0;
		}
	}

	private void ShowKill(int inDir, float killPower)
	{
		if (this.version == 7)
		{
			this.renderer.sprite = this.gfxArray[49];
		}
		else
		{
			this.renderer.sprite = this.gfxArray[this.startFrame + 8];
		}
		// RemoveRun runs before status becomes "kill". After that, InactivateObject skips removal
		// and does not unregister twice.
		this.keepInactive = false;
		this.RemoveRun();
		this.status = "kill";
		this.SetNormalColor();
		this.hitInt = 0;
		if (this.version == 1)
		{
			// Wood passes a fixed power and doubles its last argument for a laser kill. Versions 2
			// and 5 pass killPower, which is 1 for bombs and 0.8 otherwise, doubled for a laser
			// kill.
			this.game.flyingObjects.StartDebrisExplosion(2, this.x - 14f, this.x + 14f, this.y - 20f, this.y, 4, inDir, true, 1f, 0.5f * ((!this.killedByLaser) ? 1 : 2));
			this.game.effects.AddEffect("smoke1", 4, this.x + 2f, this.y - 16f, 1f, -0.5f, 1, null, "Effects", -1, 0, null, 0, 1f, 1f);
			this.game.effects.AddEffect("smoke1", 4, this.x + 2f, this.y - 16f, -1f, -0.5f, 1, null, "Effects", -1, 0, null, 0, 1f, 1f);
		}
		else if (this.version == 2)
		{
			this.game.flyingObjects.StartDebrisExplosion(6, this.x - 14f, this.x + 14f, this.y - 20f, this.y, 4, inDir, true, killPower * ((!this.killedByLaser) ? 1 : 2), 1f);
			this.game.effects.AddEffect("smoke1", 4, this.x + 2f, this.y - 16f, 1f, -0.5f, 1, null, "Effects", -1, 0, null, 0, 1f, 1f);
			this.game.effects.AddEffect("smoke1", 4, this.x + 2f, this.y - 16f, -1f, -0.5f, 1, null, "Effects", -1, 0, null, 0, 1f, 1f);
		}
		else if (this.version == 5)
		{
			this.game.flyingObjects.StartDebrisExplosion(7, this.x - 14f, this.x + 14f, this.y - 20f, this.y, 4, inDir, true, killPower * ((!this.killedByLaser) ? 1 : 2), 1f);
			this.game.effects.AddEffect("smoke1", 4, this.x + 2f, this.y - 16f, 1f, -0.5f, 1, null, "Effects", -1, 0, null, 0, 1f, 1f);
			this.game.effects.AddEffect("smoke1", 4, this.x + 2f, this.y - 16f, -1f, -0.5f, 1, null, "Effects", -1, 0, null, 0, 1f, 1f);
		}
		else if (this.version == 3)
		{
			// Version 3 adds fire at its base after a blast of range 80. Versions 4 and 7 use
			// range 100 and no fire. Other versions only get the shared smoke below.
			this.game.StartBigExplosion(new Hurt.Bomb(this.x, this.y - 16f, 80, this.killSource, 0, -1f, true), 2 * ((!this.killedByLaser) ? 1 : 2), 0f, 0f, "Effects", true, 0, 0, 1f, true);
			this.game.StartMolotovFire(this.x, this.y, this.killSource, 0, 380, true, false);
		}
		else if (this.version == 4 || this.version == 7)
		{
			this.game.StartBigExplosion(new Hurt.Bomb(this.x, this.y - 16f, 100, this.killSource, 0, -1f, true), 1, 0f, 0f, "Effects", true, 0, 0, 1f, true);
		}
		this.game.effects.AddEffect("smoke1", 4, this.x, this.y - 16f, 0f, -0.5f, 1, null, "Effects", -1, 0, null, 0, 1f, 1f);
		if (this.killedByLaser)
		{
			for (int i = 0; i < 15; i++)
			{
				this.game.flyingObjects.StartDebris(19, this.x, this.y - 18f, inDir * 2f + Random.Range(-5f, 5f), Random.Range(-5f, 2f), 0, 0, 480);
			}
		}
	}

	public override void InactivateObject()
	{
		this.crate.SetActive(false);
		// Only a running crate is still registered, because ShowKill has already called RemoveRun.
		if (this.status == "run")
		{
			this.RemoveRun();
		}
	}

	private void RemoveRun()
	{
		this.SetCanBeHurt(false);
		this.game.RemoveMoveObject(this);
		this.game.RemoveHidePosition(this.leftHideArray);
		this.game.RemoveHidePosition(this.rightHideArray);
	}

	/// <summary>
	/// Names for the version values used in the switch and comparisons above.
	/// </summary>
	protected class CrateType
	{
		public const int undefined = 0;

		public const int wood = 1;

		public const int composite = 2;

		public const int burning = 3;

		public const int explosive = 4;

		public const int metal = 5;

		public const int indestructible = 6;

		public const int instantExplosive = 7;
	}
}
