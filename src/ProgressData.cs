using System;

// The progress inside a level that a checkpoint restart or the next level takes over.
public class ProgressData
{
	public bool levelDataStored;
	public bool checkpoint;
	public bool storeItems;
	public int continues;
	public int time;
	public int unclaimedKills;
	public bool[] stashTaken = new bool[32];

	public void ClearStoredLevelData()
	{
		levelDataStored = false;
		checkpoint = false;
		storeItems = false;
		continues = 0;
		time = 0;
		unclaimedKills = 0;
		Array.Clear(stashTaken, 0, stashTaken.Length);
	}
}
