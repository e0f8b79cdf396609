using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Achievements
{
	public void UnlockAchievement(Achievement inAchievementID, uint inPercentage)
	{
		throw new NotImplementedException();
	}
}
