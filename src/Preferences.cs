using UnityEngine;

// Settings kept as keys and values through PlayerPrefs. Writes go to PlayerPrefs at once, but
// they reach the disk only through SaveCheck (every page Kill), and only when something changed.
public class Preferences
{
	public bool prefrencesInitialized;		//LoadSettings has run; some pages wait for it

	private Main main;
	private bool changed;					//Something was set since the last save
	private bool crtOn;						//The CRT post-effect is on now (there is no renderer: state only)

	//Pad roles in the order of their keys, e.g. "JUMP_p0"
	private static readonly string[] buttonRoles = { "JUMP", "FIRE", "ACTION", "THROW", "DASH", "START", "BACK" };

	public Preferences(Main inMain)
	{
		main = inMain;
	}

	public bool HasKey(string inKey)
	{
		return PlayerPrefs.HasKey(inKey);
	}

	public string GetString(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public void SetString(string inKey, string inValue)
	{
		if (HasKey(inKey) && GetString(inKey) == inValue)
		{
			return;
		}
		PlayerPrefs.SetString(inKey, inValue);
		changed = true;
	}

	public int GetInt(string inKey, int inDefault = 0)
	{
		return PlayerPrefs.GetInt(inKey, inDefault);
	}

	public void SetInt(string inKey, int inValue)
	{
		if (GetInt(inKey, inValue + 1) == inValue)
		{
			return;
		}
		PlayerPrefs.SetInt(inKey, inValue);
		changed = true;
	}

	// Writes the settings to disk when something changed since the last save.
	public void SaveCheck()
	{
		if (!changed)
		{
			return;
		}
		PlayerPrefs.Save();
		changed = false;
	}

	// Applies the stored settings: language, pad bindings, rumble, subtitles, gore and the CRT
	// effect. The key bindings are read by the GamePad constructor itself.
	public void LoadSettings()
	{
		// A stored language whose file is missing falls back to the one of the system.
		if (!HasKey("Language") || (!main.gameText.Load(GetString("Language")) && !main.gameText.loaded))
		{
			main.gameText.LoadDefaultLanguage();
		}

		GamePad tPad = main.gamepad;
		for (int p = 0; p < 2; p++)
		{
			bool tPlayerOne = p == 0;
			for (int i = 0; i < buttonRoles.Length; i++)
			{
				string tKey = buttonRoles[i] + "_p" + p;
				if (!HasKey(tKey))
				{
					continue;
				}
				string tButton = GetString(tKey);
				switch (i)
				{
				case 0: tPad.AssignJumpButton(tPlayerOne, tButton); break;
				case 1: tPad.AssignFireButton(tPlayerOne, tButton); break;
				case 2: tPad.AssignActionButton(tPlayerOne, tButton); break;
				case 3: tPad.AssignThrowButton(tPlayerOne, tButton); break;
				case 4: tPad.AssignDashButton(tPlayerOne, tButton); break;
				case 5: tPad.AssignStartButton(tPlayerOne, tButton); break;
				case 6: tPad.AssignBackButton(tPlayerOne, tButton); break;
				}
			}
		}
		tPad.SetRumble(1, GetInt("rumble1", 100));
		tPad.SetRumble(2, GetInt("rumble2", 100));

		main.gameText.subtitles = GetInt("Subtitles", 1) == 1;
		main.gfx.gore = GetInt("Gore", main.gfx.gore);
		crtOn = GetInt("CRT") == 1;
		prefrencesInitialized = true;
	}

	// Turns the CRT effect off while videos play.
	public void InactivateCRTifEnabled()
	{
		if (crtOn)
		{
			crtOn = false;
			Debug.Log("CRT effect off");
		}
	}

	// Turns the CRT effect back on if the "CRT" setting asks for it.
	public void ReActivateCRTifEnabled()
	{
		if (!crtOn && GetInt("CRT") == 1)
		{
			crtOn = true;
			Debug.Log("CRT effect on");
		}
	}
}
