using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// AchievementMenu unlocks row i as value i + 1, so the values start at 1.
public enum Achievement
{
	BadassMaxed = 1,
	BossDeath,
	GameComplete,
	HardMaxed,
	NoWeapons,
	NormalMaxed,
	RetryLevel,
}
