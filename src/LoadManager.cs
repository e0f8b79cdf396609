using System.Collections.Generic;
using UnityEngine;

// Loads the sounds: the global menu sounds once at start, and the level clips that pages and
// levels queue with snd.AddLevelClip. Everything loads at once, so a queue is done when
// StartLoadLevelClipBundles returns.
public class LoadManager
{
	public bool globalAudioLoaded;			//The menu sounds are in snd.audioClips

	private const string GlobalAudioPath = "Audio/Gui/Global";	//One clip per menu sound, named as it is played
	private Main main;

	public LoadManager(Main inMain)
	{
		main = inMain;
		AudioClip[] tClips = Resources.LoadAll<AudioClip>(GlobalAudioPath);
		foreach (AudioClip tClip in tClips)
		{
			main.snd.audioClips[tClip.name] = tClip;
		}
		globalAudioLoaded = true;
		Debug.Log("LoadManager: " + tClips.Length + " global sounds");
	}

	// Loads every queued level clip into snd.levelClips. A path that does not exist is logged
	// and skipped, so its key stays missing.
	public void StartLoadLevelClipBundles()
	{
		Snd tSnd = main.snd;
		foreach (KeyValuePair<string, string> tClip in tSnd.pendingLevelClips)
		{
			AudioClip tLoaded = Resources.Load<AudioClip>(tClip.Value);
			if (tLoaded == null)
			{
				Debug.LogWarning("LoadManager: no clip " + tClip.Value + " for " + tClip.Key);
				continue;
			}
			tSnd.levelClips[tClip.Key] = tLoaded;
		}
		tSnd.pendingLevelClips.Clear();
	}

	public bool IsLevelClipsLoaded()
	{
		return main.snd.pendingLevelClips.Count == 0;
	}

	public void AddLoadTime(string text)
	{
		Debug.Log("Load time " + text);
	}

	public string GetMs(float seconds)
	{
		return Mathf.RoundToInt(seconds * 1000f) + " ms";
	}
}
