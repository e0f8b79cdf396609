using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music and sounds. One music source and one source for menu one-shots live on main.go, with a
/// small pool of menu sources that pages borrow for loops. Clips are AudioClips under Resources:
/// music "Audio/Music/<name>", global menu sounds "Audio/Gui/Global/<name>" (see LoadManager).
/// The music and effects volumes come from the settings "MusicVolume" and "EffectsVolume" (0-10).
/// </summary>
public class Snd
{
	public Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();		//Global menu sounds by name
	public UnityEngine.Audio.AudioMixerGroup effectsGroup;
	public Dictionary<string, AudioClip> levelClips = new Dictionary<string, AudioClip>();		//Clips queued by AddLevelClip, by key
	public Dictionary<string, string> pendingLevelClips = new Dictionary<string, string>();	//Key to path, waiting for the LoadManager
	public UnityEngine.Audio.AudioMixerGroup musicGroup;
	public bool playingBountyMusic;

	private const string MenuMusic = "Audio/Music/MenuTheme";
	private Main main;
	private AudioSource musicSource;
	private AudioSource menuSource;			//Menu one-shots
	private List<AudioSource> freeMenuSources = new List<AudioSource>();
	private Dictionary<string, AudioClip> bundleClips = new Dictionary<string, AudioClip>();
	private HashSet<string> missingClips = new HashSet<string>();	//Each missing clip is logged once
	private float musicVolume;				//Setting, 0-1
	private float effectsVolume;			//Setting, 0-1
	private float musicFade = 1f;			//SetMusicVolume
	private float gameMusicFade = 1f;		//SetGameMusicVolume, back to 1 with each new track
	private bool musicPaused;

	public Snd(Main inMain)
	{
		main = inMain;
		musicVolume = Mathf.Clamp(main.preferences.GetInt("MusicVolume", 10), 0, 10) / 10f;
		effectsVolume = Mathf.Clamp(main.preferences.GetInt("EffectsVolume", 10), 0, 10) / 10f;
		musicSource = main.go.AddComponent<AudioSource>();
		musicSource.playOnAwake = false;
		menuSource = main.go.AddComponent<AudioSource>();
		menuSource.playOnAwake = false;
	}

	private void Missing(string inWhat)
	{
		if (missingClips.Add(inWhat))
		{
			Debug.LogWarning("Snd: no clip " + inWhat);
		}
	}

	private void UpdateMusicVolume()
	{
		musicSource.volume = musicVolume * musicFade * gameMusicFade;
	}

	/// <summary>
	/// Queues a clip for the LoadManager under inKey. A key already loaded is kept unless
	/// inReplace.
	/// </summary>
	public void AddLevelClip(string inKey, string inPath, bool inReplace = false)
	{
		if (!inReplace && levelClips.ContainsKey(inKey))
		{
			return;
		}
		pendingLevelClips[inKey] = inPath;
	}

	public void AddLevelClipsFromId(string weapon)
	{
		throw new NotImplementedException();
	}

	public bool CheckWeaponCommentTime(int a0)
	{
		throw new NotImplementedException();
	}

	public void ClearMusic()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Drops the level clips whose key starts with inPrefix ("P1_", "P2_").
	/// </summary>
	public void ClearPlayerLevelClips(string inPrefix)
	{
		foreach (string tKey in new List<string>(levelClips.Keys))
		{
			if (tKey.StartsWith(inPrefix))
			{
				levelClips.Remove(tKey);
			}
		}
		foreach (string tKey in new List<string>(pendingLevelClips.Keys))
		{
			if (tKey.StartsWith(inPrefix))
			{
				pendingLevelClips.Remove(tKey);
			}
		}
	}

	/// <summary>
	/// Goes on with the current track: unpauses it, or starts it again if it stopped.
	/// </summary>
	public void ContinueMusic()
	{
		ResumeMusic();
		if (!musicSource.isPlaying && musicSource.clip != null)
		{
			musicSource.Play();
		}
	}

	public void DuckMusic(int a0)
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public float GetBaseMusicVolume()
	{
		throw new NotImplementedException();
	}

	public float GetDistanceVolume(float num, float a1, float a2, float a3)
	{
		throw new NotImplementedException();
	}

	public AudioSource GetEnemyAudioSource()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Lends a free menu source, stopped and empty, at the effects volume. Give it back with
	/// ReturnMenuLoop.
	/// </summary>
	public AudioSource GetMenuAudioSource()
	{
		AudioSource tSource;
		if (freeMenuSources.Count > 0)
		{
			tSource = freeMenuSources[freeMenuSources.Count - 1];
			freeMenuSources.RemoveAt(freeMenuSources.Count - 1);
		}
		else
		{
			tSource = main.go.AddComponent<AudioSource>();
			tSource.playOnAwake = false;
		}
		tSource.loop = false;
		tSource.volume = effectsVolume;
		return tSource;
	}

	public float GetMusicTime()
	{
		return musicSource.time;
	}

	public void GotoLevelMusic()
	{
		throw new NotImplementedException();
	}

	public void InitCharacterSound()
	{
		throw new NotImplementedException();
	}

	public void InitGameSound(bool a0)
	{
		throw new NotImplementedException();
	}

	public void InitTwoPlayerSound()
	{
		throw new NotImplementedException();
	}

	public bool IsMusicPlaying()
	{
		return musicSource.isPlaying;
	}

	/// <summary>
	/// true pauses the music where it is (ResumeMusic goes on from there), false resumes it.
	/// </summary>
	public void PauseMusic(bool inPause)
	{
		if (!inPause)
		{
			ResumeMusic();
			return;
		}
		if (musicSource.isPlaying)
		{
			musicSource.Pause();
			musicPaused = true;
		}
	}

	public void PlayAudioNoDuck(string a0, float a1)
	{
		throw new NotImplementedException();
	}

	public void PlayClaimGun(int swapWeaponId, string a1)
	{
		throw new NotImplementedException();
	}

	public void PlayClaimThrowable(int a0)
	{
		throw new NotImplementedException();
	}

	public int PlayerTalkTimeLeft()
	{
		throw new NotImplementedException();
	}

	public bool PlayerVoiceIsPlaying()
	{
		throw new NotImplementedException();
	}

	public void PlayGameSound(string a0, float a1 = default, float a2 = default)
	{
		throw new NotImplementedException();
	}

	public void PlayGoreExplode(float a0)
	{
		throw new NotImplementedException();
	}

	public void PlayHitConcrete(float a0)
	{
		throw new NotImplementedException();
	}

	public void PlayHitGlass(float a0)
	{
		throw new NotImplementedException();
	}

	public void PlayHitMetal(float a0)
	{
		throw new NotImplementedException();
	}

	public void PlayHitWood(float a0)
	{
		throw new NotImplementedException();
	}

	public void PlayKick()
	{
		throw new NotImplementedException();
	}

	public void PlayLevelGameSound(string inVer, float a1 = default, float a2 = default)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Plays a global menu sound by name (snd.audioClips).
	/// </summary>
	public void PlayMenuSound(string clipName, float volume = 1f)
	{
		AudioClip tClip;
		if (audioClips.TryGetValue(clipName, out tClip))
		{
			PlayMenuSound(tClip, volume);
			return;
		}
		Missing(clipName);
	}

	public void PlayMenuSound(AudioClip clip, float volume = 1f)
	{
		if (clip != null)
		{
			menuSource.PlayOneShot(clip, volume * effectsVolume);
		}
	}

	public void PlayOneShotOnMusic(AudioClip introClip)
	{
		throw new NotImplementedException();
	}

	public void PlayPickup(string a0)
	{
		throw new NotImplementedException();
	}

	public void PlayPlayerLevelClip(Player inP, string a1, bool a2 = default, bool a3 = default, bool a4 = default, string a5 = default, GameText.Subtitle[] a6 = default)
	{
		throw new NotImplementedException();
	}

	public void PlayPunch()
	{
		throw new NotImplementedException();
	}

	public void PlayRicochet(float a0)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Plays the clip inClip of the folder inBundle, e.g. ("Audio/GUI/ComputerMap/Voice",
	/// "Welcome"). The clip is kept for the next time unless inUnload.
	/// </summary>
	public void PlaySoundFromAssetBundle(string inBundle, string inClip, float inVolume = 1f, bool inUnload = false)
	{
		string tPath = inBundle + "/" + inClip;
		AudioClip tClip;
		if (!bundleClips.TryGetValue(tPath, out tClip))
		{
			tClip = Resources.Load<AudioClip>(tPath);
			if (tClip == null)
			{
				Missing(tPath);
				return;
			}
			if (!inUnload)
			{
				bundleClips[tPath] = tClip;
			}
		}
		else if (inUnload)
		{
			bundleClips.Remove(tPath);
		}
		PlayMenuSound(tClip, inVolume);
	}

	public void PlaySoundfx(string a0, int a1)
	{
		throw new NotImplementedException();
	}

	public void PlaySpark(float a0)
	{
		throw new NotImplementedException();
	}

	public void PreloadBountyMusic(int inVer)
	{
		throw new NotImplementedException();
	}

	public void ResetCommentTime()
	{
		throw new NotImplementedException();
	}

	public void ResumeMusic()
	{
		if (musicPaused)
		{
			musicSource.UnPause();
			musicPaused = false;
		}
	}

	public void ReturnEnemyLoop(AudioSource audiosource, bool a1 = default)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Takes back a source from GetMenuAudioSource and stops it. null is ignored.
	/// </summary>
	public void ReturnMenuLoop(AudioSource source)
	{
		if (source == null)
		{
			return;
		}
		source.Stop();
		source.clip = null;
		if (!freeMenuSources.Contains(source))
		{
			freeMenuSources.Add(source);
		}
	}

	/// <summary>
	/// A second fade on top of SetMusicVolume, 0-1, for the level music. A new track resets it.
	/// </summary>
	public void SetGameMusicVolume(float inVolume)
	{
		gameMusicFade = Mathf.Clamp01(inVolume);
		UpdateMusicVolume();
	}

	public void SetMusicMixerGroup(UnityEngine.Audio.AudioMixerGroup musicGroup)
	{
		throw new NotImplementedException();
	}

	public void SetMusicSpeed(float a0)
	{
		throw new NotImplementedException();
	}

	public void SetMusicTime(float inTime)
	{
		musicSource.time = inTime;
	}

	/// <summary>
	/// Fades the music, 0-1, on top of the music volume setting.
	/// </summary>
	public void SetMusicVolume(float inVolume)
	{
		musicFade = Mathf.Clamp01(inVolume);
		UpdateMusicVolume();
	}

	public void SetMuteEffects(bool a0)
	{
		throw new NotImplementedException();
	}

	public void SetMuteMusic(bool inMute)
	{
		musicSource.mute = inMute;
	}

	public void SetReverb(int reverbId)
	{
		throw new NotImplementedException();
	}

	public void SetReverbInstant(int reverbIdDefault)
	{
		throw new NotImplementedException();
	}

	public void SetWeapon(int tWeaponId, int tPlayerNr)
	{
		throw new NotImplementedException();
	}

	public void SetWeaponCommentTime()
	{
		throw new NotImplementedException();
	}

	public void StartBountyMusic(bool a0, int a1)
	{
		throw new NotImplementedException();
	}

	public AudioSource StartEnemyLoop(string path, float volume, string a2, float a3, object a4)
	{
		throw new NotImplementedException();
	}

	public void StartGameMusicFromAddress(string a0, float a1 = default, bool a2 = default, bool a3 = default, float a4 = default)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Starts the menu theme at inVolume; 0 (the default) for callers that fade it in.
	/// </summary>
	public void StartMenuMusic(float inVolume = 0f)
	{
		StartMusic(MenuMusic, inVolume, true);
	}

	/// <summary>
	/// Starts the track at inPath from the beginning at inVolume (see SetMusicVolume). A missing
	/// track is logged and leaves the music stopped.
	/// </summary>
	public void StartMusic(string inPath, float inVolume = 1f, bool inLoop = true)
	{
		StopMusic();
		AudioClip tClip = Resources.Load<AudioClip>(inPath);
		if (tClip == null)
		{
			Missing(inPath);
			return;
		}
		musicSource.clip = tClip;
		musicSource.loop = inLoop;
		musicFade = Mathf.Clamp01(inVolume);
		gameMusicFade = 1f;
		UpdateMusicVolume();
		musicSource.Play();
	}

	public void StopEnemyLoopInstant(AudioSource loopSource)
	{
		throw new NotImplementedException();
	}

	public void StopJetSound()
	{
		throw new NotImplementedException();
	}

	public void StopMusic()
	{
		musicSource.Stop();
		musicPaused = false;
	}

	public void StopTrapSound()
	{
		throw new NotImplementedException();
	}

	public void StopWeaponLoops()
	{
		throw new NotImplementedException();
	}
}
