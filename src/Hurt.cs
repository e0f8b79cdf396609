using System;
using System.Collections.Generic;
using UnityEngine;

// The records of one hurt event, handed to Game.DoBeHurt and on to every object and player that can be hurt.
public class Hurt
{
	// target: 0 hurts objects and players, 1 players only, 2 objects only. source: the player number, or 3 for the level.
	public class Standard
	{
		public string type;
		public float x;
		public float y;
		public int target;
		public int source;
		public bool alwaysHurt;
		public List<GeneralObject> ignoreTargets;

		public Standard(string inType, float inX, float inY, int inTarget = 0, int inSource = 0, bool inAlwaysHurt = false, List<GeneralObject> inIgnoreTargets = null)
		{
			type = inType;
			x = inX;
			y = inY;
			target = inTarget;
			source = inSource;
			alwaysHurt = inAlwaysHurt;
			ignoreTargets = inIgnoreTargets;
		}
	}

	public class Bomb : Standard
	{
		public float range;
		public float damage;

		// A damage below 0 means the blast does as much damage as its range.
		public Bomb(float inX, float inY, int inRange, int inSource, int inTarget, float inDamage, bool inAlwaysHurt)
			: base("bomb", inX, inY, inTarget, inSource, inAlwaysHurt)
		{
			range = inRange;
			damage = inDamage < 0f ? inRange : inDamage;
		}
	}

	public class Flame : Standard
	{
		public int damage;

		public Flame(int inDamage, float inX, float inY, int inTarget, int inSource)
			: base("flame", inX, inY, inTarget, inSource)
		{
			damage = inDamage;
		}
	}

	public class Laser : Standard
	{
		public int damage;
		public float minX;
		public float maxX;

		public Laser(float inMinX, float inMaxX, float inY, int inDamage, int inTarget, int inSource)
			: base("laser", (inMinX + inMaxX) / 2f, inY, inTarget, inSource)
		{
			minX = inMinX;
			maxX = inMaxX;
			damage = inDamage;
		}
	}

	public class Melee : Standard
	{
		public Player player;
		public float speedX;
		public float speedY;

		public Melee(string inType, float inX, float inY, float inSpeedX, float inSpeedY)
			: base(inType, inX, inY)
		{
			speedX = inSpeedX;
			speedY = inSpeedY;
		}
	}

	public class Throwable : Standard
	{
		public ThrowableObject throwable;
		public int time;

		public Throwable(ThrowableObject inThrowable, float inX, float inY, int inTime, int inTarget, int inSource)
			: base("throwable", inX, inY, inTarget, inSource)
		{
			throwable = inThrowable;
			time = inTime;
		}
	}
}
