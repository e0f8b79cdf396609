using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Achievement
{
	BadassMaxed,
	BossDeath,
	GameComplete,
	HardMaxed,
	NoWeapons,
	NormalMaxed,
	RetryLevel,
}
