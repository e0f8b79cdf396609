/*
 * Serializable record of one area's unlock state, intro flags and level progress.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AreaData
{
	public string state;

	public bool briefPlayed;

	public bool areaShown;

	public List<LevelData> levels;
}
