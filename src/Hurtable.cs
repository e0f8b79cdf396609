using UnityEngine;

// A level object that can be shot, kicked, blown up and set on fire. Game.DoBeHurt hands every hurt
// to CheckBeHurt, which picks the check by the kind of hurt; the checks test the hit box and call
// the DoHurt functions, which end in DoGetHurt. Subclasses override the parts they do differently.
// The hit box spans hitLeft/hitRight beside and hitTop/hitBottom above and below (x - xOffset,
// y - yOffset), y pointing down.
public class Hurtable : GeneralObject, IObjectInteract
{
	private const int KickDamage = 30;
	private const int KickReach = 20;
	private const int BurnFrames = 90;

	public BulletCollider bulletCollider;
	public float hitBottom;
	public float hitLeft;
	public float hitRight;
	public int hitTop;
	public int killSource = 3;
	public bool neutralMeleeHitable;
	public float xOffset;
	public float yOffset;

	private int burnTime;

	// inBullets also makes the box the one bullets hit, with DoHurtShot as the reaction.
	public void SetHitSize(int inLeft, int inRight, int inTop, int inBottom = 0, bool inBullets = true)
	{
		hitLeft = inLeft;
		hitRight = inRight;
		hitTop = inTop;
		hitBottom = inBottom;
		if (inBullets)
		{
			bulletCollider = new BulletCollider();
			bulletCollider.hitLeft = inLeft;
			bulletCollider.hitRight = inRight;
			bulletCollider.hitTop = inTop;
			bulletCollider.hitBottom = inBottom;
			bulletCollider.reactionAction = DoHurtShot;
		}
	}

	// Registers the object for hurts and, unless noAim, as something a player aims at.
	public void SetCanBeHurt(bool inVal)
	{
		if (inVal)
		{
			game.AddCanBeHurt(this);
			if (!noAim)
			{
				game.AddAimObject(this);
			}
		}
		else
		{
			game.RemoveCanBeHurt(this);
			game.RemoveAimObject(this);
		}
	}

	public virtual bool CheckIfHurtable()
	{
		return health > 0;
	}

	public bool CheckIfShootable()
	{
		return bulletCollider != null && CheckIfHurtable();
	}

	// Hostile objects take player bullets only; the others stop every bullet (cover).
	protected virtual bool CheckShot()
	{
		if (!CheckIfShootable())
		{
			return false;
		}
		bool tHit = false;
		int[] tHurt = GetShot();
		while (tHurt != null)
		{
			tHit = true;
			killSource = tHurt[8];
			bulletCollider.reactionAction(tHurt);
			if (!CheckIfShootable())
			{
				break;
			}
			tHurt = GetShot();
		}
		return tHit;
	}

	private int[] GetShot()
	{
		BulletCollider c = bulletCollider;
		float tX = x - xOffset;
		float tY = y - yOffset;
		return game.CheckGotShot(isHostile ? 1 : -1, tX - c.hitLeft, tX + c.hitRight, tY - c.hitTop, tY + c.hitBottom, true, c.minDistance, c.crate);
	}

	public override bool CheckBeHurt(Hurt.Standard inHurt)
	{
		if (!CheckIfHurtable())
		{
			return false;
		}
		if (inHurt is Hurt.Melee)
		{
			if (!isHostile && !neutralMeleeHitable)
			{
				return false;
			}
			Hurt.Melee tMelee = (Hurt.Melee)inHurt;
			int tDir = CheckHitMelee(tMelee);
			if (tDir == 0)
			{
				return false;
			}
			if (tMelee.player != null)
			{
				killSource = tMelee.player.playerNr;
			}
			return DoHurtMelee(tMelee, tDir);
		}
		if (inHurt.source > 0)
		{
			killSource = inHurt.source;
		}
		if (inHurt is Hurt.Bomb)
		{
			return CheckHurtBomb((Hurt.Bomb)inHurt);
		}
		if (inHurt is Hurt.Flame)
		{
			return CheckHurtFlame((Hurt.Flame)inHurt);
		}
		if (inHurt is Hurt.Laser)
		{
			return CheckHurtLaser((Hurt.Laser)inHurt);
		}
		if (inHurt is Hurt.Throwable)
		{
			return CheckHurtThrowableAsBullet((Hurt.Throwable)inHurt);
		}
		return CheckHurtStandard(inHurt);
	}

	// "checkhit" only asks whether the point is on the object; a kick reaches past the box.
	protected virtual bool CheckHurtStandard(Hurt.Standard inHurt)
	{
		if (inHurt.type == "checkhit")
		{
			return CheckStandardHit(inHurt.x, inHurt.y);
		}
		if (inHurt.type == "kick")
		{
			float tX = x - xOffset;
			float tY = y - yOffset;
			if (inHurt.x < tX - hitLeft - KickReach || inHurt.x > tX + hitRight + KickReach || inHurt.y < tY - hitTop - KickReach || inHurt.y > tY + hitBottom + KickReach)
			{
				return false;
			}
			DoGetHurt("kick", KickDamage, (inHurt.x < tX) ? 1 : -1);
			snd.PlayKick();
			return true;
		}
		if (inHurt.type == "fire")
		{
			if (!CheckStandardHit(inHurt.x, inHurt.y))
			{
				return false;
			}
			burnTime = BurnFrames;
			DoGetHurt("fire", 5, 0);
			return true;
		}
		return false;
	}

	protected virtual bool CheckStandardHit(float inX, float inY)
	{
		float tX = x - xOffset;
		float tY = y - yOffset;
		return inX >= tX - hitLeft && inX <= tX + hitRight && inY >= tY - hitTop && inY <= tY + hitBottom;
	}

	// Power falls from full within a third of the range to none at the range, measured to the box.
	protected virtual bool CheckHurtBomb(Hurt.Bomb inHurt)
	{
		float tX = x - xOffset;
		float tY = y - yOffset;
		float tDistX = Mathf.Max(tX - hitLeft - inHurt.x, 0f, inHurt.x - (tX + hitRight));
		float tDistY = Mathf.Max(tY - hitTop - inHurt.y, 0f, inHurt.y - (tY + hitBottom));
		float tDist = Mathf.Sqrt(tDistX * tDistX + tDistY * tDistY);
		if (tDist >= inHurt.range)
		{
			return false;
		}
		return DoHurtBomb(inHurt, game.LimitVal(1.5f - tDist / inHurt.range * 1.5f, 0f, 1f), tDist);
	}

	protected virtual bool DoHurtBomb(Hurt.Bomb inHurt, float inPower, float inRange = 0f)
	{
		return DoGetHurt("bomb", Mathf.CeilToInt(inHurt.damage * inPower), (inHurt.x < x) ? 1 : -1);
	}

	protected virtual bool CheckHurtFlame(Hurt.Flame inHurt)
	{
		if (!CheckStandardHit(inHurt.x, inHurt.y))
		{
			return false;
		}
		DoHurtFlame(inHurt);
		return true;
	}

	public void DoHurtFlame(Hurt.Flame inHurt)
	{
		burnTime = BurnFrames;
		DoGetHurt("flame", inHurt.damage, 0);
	}

	protected virtual bool CheckHurtLaser(Hurt.Laser inHurt)
	{
		float tX = x - xOffset;
		float tY = y - yOffset;
		if (tX + hitRight >= inHurt.minX && tX - hitLeft <= inHurt.maxX && inHurt.y < tY + hitBottom && inHurt.y > tY - hitTop)
		{
			return DoHurtLaser(inHurt);
		}
		return false;
	}

	protected virtual bool DoHurtLaser(Hurt.Laser inHurt)
	{
		return DoGetHurt(inHurt.type, inHurt.damage, (inHurt.x < x - xOffset) ? 1 : -1);
	}

	// A thrown weapon hits like a bullet in the bullet box (or the hit box without one).
	protected virtual bool CheckHurtThrowableAsBullet(Hurt.Throwable inHurt)
	{
		float tX = x - xOffset;
		float tY = y - yOffset;
		BulletCollider c = bulletCollider;
		int[] tHurt = (c != null)
			? inHurt.throwable.GetBulletHurtArray(isHostile ? 1 : -1, tX - c.hitLeft, tX + c.hitRight, tY - c.hitTop, tY + c.hitBottom, true, c.minDistance)
			: inHurt.throwable.GetBulletHurtArray(isHostile ? 1 : -1, tX - hitLeft, tX + hitRight, tY - hitTop, tY + hitBottom, true, 0);
		if (tHurt == null)
		{
			return false;
		}
		if (inHurt.throwable.targetsHit != null)
		{
			inHurt.throwable.targetsHit.Add(this);
		}
		killSource = tHurt[8];
		if (c != null)
		{
			c.reactionAction(tHurt);
		}
		else
		{
			DoHurtShot(tHurt);
		}
		return true;
	}

	// The push direction of a melee hit on the box (1 to the right, -1 to the left), 0 for a miss.
	protected virtual int CheckHitMelee(Hurt.Melee inHurt)
	{
		float tX = x - xOffset;
		float tY = y - yOffset;
		if (inHurt.x < tX - hitLeft - KickReach || inHurt.x > tX + hitRight + KickReach || inHurt.y < tY - hitTop - 10f || inHurt.y > tY + hitBottom + 10f)
		{
			return 0;
		}
		return (inHurt.x < tX) ? 1 : -1;
	}

	protected virtual bool DoHurtMelee(Hurt.Melee inHurt, int inDir)
	{
		DoGetHurt(inHurt.type, (inHurt.player != null) ? inHurt.player.GetMeleeHitEnemy() : KickDamage, inDir);
		snd.PlayPunch();
		return true;
	}

	// inHurtArray is the record of Game.CheckGotShot: [0] damage, [1] direction.
	protected virtual void DoHurtShot(int[] inHurtArray)
	{
		DoGetHurt("bullet", inHurtArray[0], inHurtArray[1]);
	}

	protected virtual bool DoGetHurt(string inVer, int inVal = 0, int inDir = 0)
	{
		health -= inVal;
		return true;
	}

	// Called each frame by burning objects: flames show while the fire lasts.
	public void DoBurning()
	{
		if (burnTime <= 0)
		{
			return;
		}
		burnTime--;
		if (burnTime % 6 == 0)
		{
			FlameEffect();
		}
		if (burnTime == 0)
		{
			StopBurning();
		}
	}

	protected virtual void FlameEffect()
	{
		game.effects.AddEffect("flame", 3, x - xOffset + Random.Range(-hitLeft, hitRight), y - yOffset - Random.Range(0f, hitTop), 0f, 0f, 1);
	}

	// Objects that change colour while burning put it back here.
	protected virtual void StopBurning()
	{
	}

	// Objects with sprites show the electric hit here (inVer picks the colour).
	protected virtual void StartBzz(int inVer = 0)
	{
	}

	// The player is in line with the object and faces it; 0 when not (see Game.CheckAimAtObject).
	public override int GetAim(int inDir, float inX, float inY, bool inNotClose = false)
	{
		float tX = x - xOffset;
		if ((inDir == 1 && inX > tX + hitRight) || (inDir == -1 && inX < tX - hitLeft))
		{
			return 0;
		}
		if (inY < y - yOffset - hitTop || inY > y - yOffset + hitBottom + 40f)
		{
			return 0;
		}
		if (inNotClose && Mathf.Abs(inX - tX) < 60f)
		{
			return 0;
		}
		return CheckIfHurtable() ? 1 : 0;
	}

	// Nothing to work by default; objects with an action override it. Returns the hold-status.
	public virtual bool Interact(int inPlayerNr)
	{
		return false;
	}

	// Objects with key signs redraw them when the key or button set changes.
	public virtual void UpdateSigns()
	{
	}
}
