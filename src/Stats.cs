using UnityEngine;

// Small values the menus keep between visits, such as the cursor of the options page
// ("OptionSelection"). Kept in PlayerPrefs with the settings, so they reach the disk with them.
public static class Stats
{
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
