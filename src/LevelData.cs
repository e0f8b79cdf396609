using System;

// The state and best results of one level in a save slot.
public struct LevelData
{
	public string state;
	public int time;
	public bool kills;
	public bool survive;
	public bool stash;
}
