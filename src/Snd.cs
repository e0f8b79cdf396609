using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Music and sounds. One music source and one source for menu one-shots live on main.go, with a
// small pool of menu sources that pages borrow for loops. Clips are AudioClips under Resources:
// music "Audio/Music/<name>", global menu sounds "Audio/Gui/Global/<name>" (see LoadManager).
// The music and effects volumes come from the settings "MusicVolume" and "EffectsVolume" (0-10).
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
	private AudioClip levelMusic;			//The track of the level's area (InitGameSound)
	private int reverb = 1;					//SetReverb
	private int reverbFade;
	private int commentTime;				//Game steps since the last player comment
	private bool effectsMuted;				//SetMuteEffects: game sounds are silent in the pause menu

	public Snd(Main inMain)
	{
		main = inMain;
		musicVolume = Mathf.Clamp(main.preferences.GetInt("MusicVolume", 10), 0, 10) / 10f;
		effectsVolume = Mathf.Clamp(main.preferences.GetInt("EffectsVolume", 10), 0, 10) / 10f;
		musicSource = main.go.AddComponent<AudioSource>();
		musicSource.playOnAwake = false;
		menuSource = main.go.AddComponent<AudioSource>();
		menuSource.playOnAwake = false;
		musicGroup = new UnityEngine.Audio.AudioMixerGroup("Music");
		effectsGroup = new UnityEngine.Audio.AudioMixerGroup("Effects");
		musicSource.outputAudioMixerGroup = musicGroup;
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
		musicSource.volume = musicVolume * musicFade * gameMusicFade * ((duckTime > 0) ? DuckVolume : 1f);
	}

	// Queues a clip for the LoadManager under inKey. A key already loaded is kept unless
	// inReplace.
	public void AddLevelClip(string inKey, string inPath, bool inReplace = false)
	{
		if (!inReplace && levelClips.ContainsKey(inKey))
		{
			return;
		}
		pendingLevelClips[inKey] = inPath;
	}

	// Game sounds: one-shots on gameSource, the players' weapons on weaponSource (StopWeaponLoops
	// cuts them), voices on voiceSource. Their clips are loaded once by path.
	private AudioSource gameSource;
	private AudioSource weaponSource;
	private AudioSource voiceSource;
	private Dictionary<string, AudioClip> gameClips = new Dictionary<string, AudioClip>();

	private AudioSource MakeSource(ref AudioSource inSource)
	{
		if (inSource == null)
		{
			inSource = main.go.AddComponent<AudioSource>();
			inSource.playOnAwake = false;
		}
		return inSource;
	}

	private AudioClip GetGameClip(string inPath)
	{
		AudioClip tClip;
		if (!gameClips.TryGetValue(inPath, out tClip))
		{
			tClip = Resources.Load<AudioClip>(inPath);
			if (tClip == null)
			{
				Missing(inPath);
			}
			gameClips[inPath] = tClip;
		}
		return tClip;
	}

	// A level clip by key; a queued one is loaded now.
	private AudioClip GetLevelClip(string inKey)
	{
		AudioClip tClip;
		if (levelClips.TryGetValue(inKey, out tClip))
		{
			return tClip;
		}
		string tPath;
		if (pendingLevelClips.TryGetValue(inKey, out tPath))
		{
			pendingLevelClips.Remove(inKey);
			tClip = GetGameClip(tPath);
			if (tClip != null)
			{
				levelClips[inKey] = tClip;
			}
			return tClip;
		}
		Missing(inKey);
		return null;
	}

	// inPan is the distance from the players: sounds far off the screen are quieter.
	private void PlayEffect(AudioSource inSource, AudioClip inClip, float inPan = 0f, float inVolume = 1f)
	{
		if (inClip == null || effectsMuted)
		{
			return;
		}
		float tDistance = Mathf.Clamp01(1f - Mathf.Abs(inPan) / 600f);
		inSource.PlayOneShot(inClip, inVolume * tDistance * effectsVolume);
	}

	private void PlayEffect(string inPath, float inPan = 0f, float inVolume = 1f)
	{
		PlayEffect(MakeSource(ref gameSource), GetGameClip(inPath), inPan, inVolume);
	}

	// Queues the sound of a weapon or throwable that may come into play ("Audio/Weapons/<name>").
	public void AddLevelClipsFromId(string weapon)
	{
		if (weapon != null)
		{
			AddLevelClip(weapon, "Audio/Weapons/" + weapon);
		}
	}

	// A weapon comment may come when no player has spoken for inFrames game steps.
	public bool CheckWeaponCommentTime(int inFrames)
	{
		return commentTime >= inFrames;
	}

	// Stops the music and drops the track, so the next level starts its own from the beginning.
	public void ClearMusic()
	{
		StopMusic();
		musicSource.clip = null;
		playingBountyMusic = false;
	}

	// Drops the level clips whose key starts with inPrefix ("P1_", "P2_").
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

	// Goes on with the current track: unpauses it, or starts it again if it stopped.
	public void ContinueMusic()
	{
		ResumeMusic();
		if (!musicSource.isPlaying && musicSource.clip != null)
		{
			musicSource.Play();
		}
	}

	// The music goes down to DuckVolume for inFrames game steps (under a voice line).
	public void DuckMusic(int inFrames)
	{
		duckTime = Mathf.Max(duckTime, inFrames);
		UpdateMusicVolume();
	}

	private const float DuckVolume = 0.5f;
	private int duckTime;
	private string bountyMusic;

	// Per game step: counts the steps since the last player comment, ends a duck of the music and
	// fades between reverbs.
	public void FrameEvent()
	{
		commentTime++;
		if (duckTime > 0 && --duckTime == 0)
		{
			UpdateMusicVolume();
		}
		if (reverbFade > 0)
		{
			reverbFade--;
		}
	}

	// The music volume setting, 0-1.
	public float GetBaseMusicVolume()
	{
		return musicVolume;
	}

	// A sound inDistance away: inNear at the players, down to inFar at inRange and beyond.
	public float GetDistanceVolume(float inDistance, float inRange, float inNear, float inFar)
	{
		return Mathf.Lerp(inNear, inFar, Mathf.Abs(inDistance) / inRange) * effectsVolume;
	}

	/// <summary>
	/// Lends a free enemy source (voices, loops), stopped and empty, at the effects volume. Give it
	/// back with ReturnEnemyLoop.
	/// </summary>
	public AudioSource GetEnemyAudioSource()
	{
		AudioSource tSource;
		if (freeEnemySources.Count > 0)
		{
			tSource = freeEnemySources[freeEnemySources.Count - 1];
			freeEnemySources.RemoveAt(freeEnemySources.Count - 1);
		}
		else
		{
			tSource = main.go.AddComponent<AudioSource>();
			tSource.playOnAwake = false;
		}
		tSource.loop = false;
		tSource.time = 0f;
		tSource.panStereo = 0f;
		tSource.volume = effectsMuted ? 0f : effectsVolume;
		return tSource;
	}

	private List<AudioSource> freeEnemySources = new List<AudioSource>();

	// Lends a free menu source, stopped and empty, at the effects volume. Give it back with
	// ReturnMenuLoop.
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

	// Puts the level's track back on the music source, stopped (ContinueMusic plays it), unless it
	// is on already. A boss track is dropped.
	public void GotoLevelMusic()
	{
		playingBountyMusic = false;
		// A cutscene track on the effects group goes on into the next part (UnholyToElevator).
		if (levelMusic == null || musicSource.clip == levelMusic || (musicSource.outputAudioMixerGroup == effectsGroup && musicSource.isPlaying))
		{
			return;
		}
		StopMusic();
		musicSource.clip = levelMusic;
		musicSource.loop = true;
		musicFade = 1f;
		gameMusicFade = 1f;
		UpdateMusicVolume();
	}

	// The players' voice clips: every clip under "Audio/Player/<character>/Comments/Game", kept in
	// levelClips as "P1_<name>" and "P2_<name>".
	public void InitCharacterSound()
	{
		AddPlayerClips("P1_", main.gameData.player1Character);
		if (main.gameData.players == 2)
		{
			AddPlayerClips("P2_", main.gameData.player2Character);
		}
	}

	private void AddPlayerClips(string inPrefix, Character inCharacter)
	{
		foreach (AudioClip tClip in Resources.LoadAll<AudioClip>("Audio/Player/" + inCharacter + "/Comments/Game"))
		{
			levelClips[inPrefix + tClip.name] = tClip;
		}
	}

	// The sounds of a level: the track of its area ("Audio/Music/Area<n>"), the players' voices, no
	// comment or reverb carried over. inMusic puts the track on (ContinueMusic plays it).
	public void InitGameSound(bool inMusic)
	{
		string tPath = "Audio/Music/Area" + (main.gameData.areaNr + 1);
		levelMusic = Resources.Load<AudioClip>(tPath);
		if (levelMusic == null)
		{
			Missing(tPath);
		}
		InitCharacterSound();
		ResetCommentTime();
		SetReverbInstant(1);
		SetMuteEffects(false);
		if (inMusic)
		{
			GotoLevelMusic();
		}
	}

	// A second player joined: their voices are loaded again for the character now chosen.
	public void InitTwoPlayerSound()
	{
		ClearPlayerLevelClips("P2_");
	}

	public bool IsMusicPlaying()
	{
		return musicSource.isPlaying;
	}

	// true pauses the music where it is (ResumeMusic goes on from there), false resumes it.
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

	// A game sound that leaves the music as it is.
	public void PlayAudioNoDuck(string inName, float inVolume)
	{
		PlayEffect("Audio/Effects/Game/" + inName, 0f, inVolume);
	}

	// Taking a weapon: the hunter's own call for the main gun (inCharacter), else the weapon's click.
	public void PlayClaimGun(int swapWeaponId, string inCharacter)
	{
		AudioClip tClip;
		if (swapWeaponId == 0 && audioClips.TryGetValue("Main" + inCharacter, out tClip))
		{
			PlayEffect(MakeSource(ref gameSource), tClip);
			return;
		}
		PlayEffect("Audio/Effects/Game/ClaimGun");
	}

	public void PlayClaimThrowable(int inThrowId)
	{
		PlayEffect("Audio/Effects/Game/ClaimThrowable");
	}

	// Whole seconds left of the player's voice line.
	public int PlayerTalkTimeLeft()
	{
		if (!PlayerVoiceIsPlaying())
		{
			return 0;
		}
		return Mathf.CeilToInt(voiceSource.clip.length - voiceSource.time);
	}

	public bool PlayerVoiceIsPlaying()
	{
		return voiceSource != null && voiceSource.isPlaying;
	}

	// A game sound by name ("Audio/Effects/Game/<name>"), inPan from the players.
	public void PlayGameSound(string inName, float inPan = 0f, float inVolume = 1f)
	{
		PlayEffect("Audio/Effects/Game/" + inName, inPan, inVolume);
	}

	public void PlayGoreExplode(float inPan)
	{
		PlayEffect("Audio/Effects/Hits/GoreExplode", inPan);
	}

	public void PlayHitConcrete(float inPan)
	{
		PlayEffect("Audio/Effects/Hits/Concrete", inPan);
	}

	public void PlayHitGlass(float inPan)
	{
		PlayEffect("Audio/Effects/Hits/Glass", inPan);
	}

	public void PlayHitMetal(float inPan)
	{
		PlayEffect("Audio/Effects/Hits/Metal", inPan);
	}

	public void PlayHitWood(float inPan)
	{
		PlayEffect("Audio/Effects/Hits/Wood", inPan);
	}

	public void PlayKick()
	{
		PlayEffect("Audio/Effects/Hits/Kick");
	}

	// A level clip by its key (AddLevelClip); the players' weapons ("P1_Shot", "P2_Shot", set by
	// SetWeapon) sound on the weapon source.
	public void PlayLevelGameSound(string inVer, float inPan = 0f, float inVolume = 1f)
	{
		AudioSource tSource = inVer.EndsWith("_Shot") ? MakeSource(ref weaponSource) : MakeSource(ref gameSource);
		PlayEffect(tSource, GetLevelClip(inVer), inPan, inVolume);
	}

	// Plays a global menu sound by name (snd.audioClips).
	public void PlayMenuSound(string inName, float inVolume = 1f)
	{
		AudioClip tClip;
		if (audioClips.TryGetValue(inName, out tClip))
		{
			PlayMenuSound(tClip, inVolume);
			return;
		}
		Missing(inName);
	}

	public void PlayMenuSound(AudioClip inClip, float inVolume = 1f)
	{
		if (inClip != null)
		{
			menuSource.PlayOneShot(inClip, inVolume * effectsVolume);
		}
	}

	// A clip played once on the music source, over whatever it holds.
	public void PlayOneShotOnMusic(AudioClip inClip)
	{
		if (inClip != null)
		{
			musicSource.PlayOneShot(inClip, musicVolume);
		}
	}

	// The sound of a score item ("bronze", "silver", "gold").
	public void PlayPickup(string inName)
	{
		PlayEffect("Audio/Effects/Pickups/" + inName);
	}

	// A player's voice line: the level clip "P<nr>_<name>" (inClip, else inName). It waits for no
	// line that is playing unless inForce; inPortrait shows the speaker with inSubtitle on the HUD;
	// inComment counts it as a comment (CheckWeaponCommentTime).
	public void PlayPlayerLevelClip(Player inP, string inName, bool inForce = false, bool inPortrait = false, bool inComment = false, string inClip = null, GameText.Subtitle[] inSubtitle = null)
	{
		if (inP == null || (!inForce && PlayerVoiceIsPlaying()))
		{
			return;
		}
		AudioClip tClip = GetLevelClip("P" + inP.playerNr + "_" + (inClip ?? inName));
		if (tClip == null || effectsMuted)
		{
			return;
		}
		MakeSource(ref voiceSource);
		voiceSource.Stop();
		voiceSource.clip = tClip;
		voiceSource.volume = effectsVolume;
		voiceSource.loop = false;
		voiceSource.Play();
		if (inPortrait && main.game != null)
		{
			main.game.hud.ShowPortrait(inP.playerNr, inP.character.ToString(), (int)(tClip.length * 60f), inSubtitle);
		}
		if (inComment || inForce)
		{
			commentTime = 0;
		}
	}

	public void PlayPunch()
	{
		PlayEffect("Audio/Effects/Hits/Punch");
	}

	public void PlayRicochet(float inPan)
	{
		PlayEffect("Audio/Effects/Hits/Ricochet", inPan);
	}

	// Plays the clip inClip of the folder inBundle, e.g. ("Audio/GUI/ComputerMap/Voice",
	// "Welcome"). The clip is kept for the next time unless inUnload.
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

	// A sound of the effects folder ("Medkitfull"); inDelay frames are not waited for.
	public void PlaySoundfx(string inName, int inDelay)
	{
		PlayEffect("Audio/Effects/Soundfx/" + inName);
	}

	public void PlaySpark(float inPan)
	{
		PlayEffect("Audio/Effects/Hits/Spark", inPan);
	}

	// The loop StartBountyMusic plays: the bounty track of area inVer.
	public void PreloadBountyMusic(int inVer)
	{
		bountyMusic = "Audio/Music/BountyArea" + inVer + "/BountyLoop";
	}

	public void ResetCommentTime()
	{
		commentTime = 0;
	}

	public void ResumeMusic()
	{
		if (musicPaused)
		{
			musicSource.UnPause();
			musicPaused = false;
		}
	}

	/// <summary>
	/// Takes back a source from GetEnemyAudioSource or StartEnemyLoop and stops it (inInstant: at
	/// once; there is no fade). null is ignored.
	/// </summary>
	public void ReturnEnemyLoop(AudioSource audiosource, bool inInstant = default)
	{
		if (audiosource == null)
		{
			return;
		}
		audiosource.Stop();
		audiosource.clip = null;
		if (!freeEnemySources.Contains(audiosource))
		{
			freeEnemySources.Add(audiosource);
		}
	}

	// Takes back a source from GetMenuAudioSource and stops it. null is ignored.
	public void ReturnMenuLoop(AudioSource inSource)
	{
		if (inSource == null)
		{
			return;
		}
		inSource.Stop();
		inSource.clip = null;
		if (!freeMenuSources.Contains(inSource))
		{
			freeMenuSources.Add(inSource);
		}
	}

	// A second fade on top of SetMusicVolume, 0-1, for the level music. A new track resets it.
	public void SetGameMusicVolume(float inVolume)
	{
		gameMusicFade = Mathf.Clamp01(inVolume);
		UpdateMusicVolume();
	}

	public void SetMusicMixerGroup(UnityEngine.Audio.AudioMixerGroup inGroup)
	{
		musicSource.outputAudioMixerGroup = inGroup;
	}

	public void SetMusicSpeed(float inSpeed)
	{
		musicSource.pitch = inSpeed;
	}

	public void SetMusicTime(float inTime)
	{
		musicSource.time = inTime;
	}

	// Fades the music, 0-1, on top of the music volume setting.
	public void SetMusicVolume(float inVolume)
	{
		musicFade = Mathf.Clamp01(inVolume);
		UpdateMusicVolume();
	}

	// The music and effects volume settings, 0-10. Set applies them at once (effects from the next
	// sound on) and keeps them in the preferences "MusicVolume" and "EffectsVolume".
	public int GetMusicSetting()
	{
		return Mathf.RoundToInt(musicVolume * 10f);
	}

	public int GetEffectsSetting()
	{
		return Mathf.RoundToInt(effectsVolume * 10f);
	}

	public void SetMusicSetting(int inValue)
	{
		inValue = Mathf.Clamp(inValue, 0, 10);
		musicVolume = inValue / 10f;
		main.preferences.SetInt("MusicVolume", inValue);
		UpdateMusicVolume();
	}

	public void SetEffectsSetting(int inValue)
	{
		inValue = Mathf.Clamp(inValue, 0, 10);
		effectsVolume = inValue / 10f;
		main.preferences.SetInt("EffectsVolume", inValue);
	}

	// The pause menu mutes the game's sounds (effectsMuted; menu sounds play on).
	public void SetMuteEffects(bool inMute)
	{
		effectsMuted = inMute;
	}

	public void SetMuteMusic(bool inMute)
	{
		musicSource.mute = inMute;
	}

	/// <summary>
	/// The reverb of the room the players are in (Game's reverb zones, GameValues.reverbDefault);
	/// SetReverb fades to it over 30 steps.
	/// </summary>
	public void SetReverb(int reverbId)
	{
		if (reverbId != reverb)
		{
			reverb = reverbId;
			reverbFade = 30;
		}
	}

	public void SetReverbInstant(int reverbIdDefault)
	{
		reverb = reverbIdDefault;
		reverbFade = 0;
	}

	// The shot of the weapon a player holds ("P<nr>_Shot"): the main gun's is the hunter's own.
	public void SetWeapon(int inWeaponId, int inPlayerNr)
	{
		string tName = main.gameValues.GetWeaponName(inWeaponId);
		if (inWeaponId == 0)
		{
			tName = "Main" + ((inPlayerNr == 1) ? main.gameData.player1Character : main.gameData.player2Character);
		}
		if (tName != null)
		{
			levelClips.Remove("P" + inPlayerNr + "_Shot");
			AddLevelClip("P" + inPlayerNr + "_Shot", "Audio/Weapons/" + tName);
		}
		// The grenades of these two go off with their own bang (Game.CheckBulletExplosion).
		if (tName == "thumper" || tName == "grenadelauncher")
		{
			AddLevelClip("Thumper_explosion", "Audio/Weapons/Thumper_explosion");
		}
	}

	public void SetWeaponCommentTime()
	{
		commentTime = 0;
	}

	// The bounty loop (PreloadBountyMusic, else the area's) at inVolume, from the start if inRestart.
	public void StartBountyMusic(bool inRestart, int inVolume)
	{
		StartGameMusicFromAddress(bountyMusic ?? "Audio/Music/BountyArea" + (main.gameData.areaNr + 1) + "/BountyLoop", inVolume, true, inRestart);
		playingBountyMusic = true;
	}

	/// <summary>
	/// A looping enemy sound on a lent source at volume, from inTime seconds: inClipSet "level" takes
	/// the level clip with the key path, anything else the clip at path. inUnused is not used.
	/// </summary>
	public AudioSource StartEnemyLoop(string path, float volume, string inClipSet, float inTime, object inUnused)
	{
		AudioSource tSource = GetEnemyAudioSource();
		tSource.clip = (inClipSet == "level") ? GetLevelClip(path) : GetGameClip(path);
		tSource.loop = true;
		tSource.volume *= volume;
		if (tSource.clip != null)
		{
			tSource.Play();
			tSource.time = inTime;
		}
		return tSource;
	}

	// Plays a game track (a boss or cutscene track) at inVolume from inTime seconds. The track
	// already playing goes on unless inRestart.
	public void StartGameMusicFromAddress(string inPath, float inVolume = 1f, bool inLoop = true, bool inRestart = false, float inTime = 0f)
	{
		if (!inRestart && musicSource.isPlaying && musicSource.clip != null && musicSource.clip.name == inPath.Substring(inPath.LastIndexOf('/') + 1))
		{
			return;
		}
		StartMusic(inPath, inVolume, inLoop);
		musicSource.time = inTime;
	}

	// Starts the menu theme at inVolume; 0 (the default) for callers that fade it in.
	public void StartMenuMusic(float inVolume = 0f)
	{
		StartMusic(MenuMusic, inVolume, true);
	}

	// Starts the track at inPath from the beginning at inVolume (see SetMusicVolume). A missing
	// track is logged and leaves the music stopped.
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
		ReturnEnemyLoop(loopSource, true);
	}

	// A reset stops the jet and trap loops; nothing in the game plays them (GasTrap hisses in
	// one-shots), so there is none to stop.
	public void StopJetSound()
	{
	}

	public void StopMusic()
	{
		musicSource.Stop();
		musicPaused = false;
	}

	public void StopTrapSound()
	{
	}

	// Cuts the weapons still sounding (pause, level done).
	public void StopWeaponLoops()
	{
		if (weaponSource != null)
		{
			weaponSource.Stop();
		}
	}
}
