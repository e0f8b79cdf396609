using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Stands in for the platform's achievements: the progress of each one (100 is unlocked) is kept in
// a small file under the data folder, one "name percent" a line, so it lasts across runs.
public class Achievements
{
	private string path;
	private Dictionary<Achievement, uint> progress = new Dictionary<Achievement, uint>();

	public Achievements()
	{
		path = Path.Combine(Application.persistentDataPath, "achievements.txt");
		if (!File.Exists(path)) {
			return;
		}
		foreach (string tLine in File.ReadAllLines(path)) {
			string[] tParts = tLine.Split(' ');
			Achievement tId;
			uint tPercent;
			if (tParts.Length == 2 && Enum.TryParse(tParts[0], out tId) && uint.TryParse(tParts[1], out tPercent)) {
				progress[tId] = tPercent;
			}
		}
	}

	// Progress only grows; the platform's notice shows once, when an achievement reaches 100.
	public void UnlockAchievement(Achievement inAchievementID, uint inPercentage)
	{
		uint tOld;
		progress.TryGetValue(inAchievementID, out tOld);
		inPercentage = Math.Min(inPercentage, 100U);
		if (inPercentage <= tOld) {
			return;
		}
		progress[inAchievementID] = inPercentage;
		List<string> tLines = new List<string>();
		foreach (KeyValuePair<Achievement, uint> tEntry in progress) {
			tLines.Add(tEntry.Key + " " + tEntry.Value);
		}
		try {
			File.WriteAllLines(path, tLines);
		} catch (IOException e) {
			Debug.LogError("Failed to store achievements: " + e.Message);
		}
		if (inPercentage == 100U) {
			Debug.Log("achievement unlocked: " + inAchievementID);
		}
	}
}
