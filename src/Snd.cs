using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Snd
{
	public Dictionary<string, AudioClip> audioClips;
	public UnityEngine.Audio.AudioMixerGroup effectsGroup;
	public Dictionary<string, AudioClip> levelClips;
	public UnityEngine.Audio.AudioMixerGroup musicGroup;
	public bool playingBountyMusic;

	public void AddLevelClip(string tName, string a1, bool a2 = default)
	{
		throw new NotImplementedException();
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

	public void ClearPlayerLevelClips(string a0)
	{
		throw new NotImplementedException();
	}

	public void ContinueMusic()
	{
		throw new NotImplementedException();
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

	public AudioSource GetMenuAudioSource()
	{
		throw new NotImplementedException();
	}

	public float GetMusicTime()
	{
		throw new NotImplementedException();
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
		throw new NotImplementedException();
	}

	public void PauseMusic(bool a0)
	{
		throw new NotImplementedException();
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

	public void PlayMenuSound(string clipName, float volume = 1f)
	{
		throw new NotImplementedException();
	}

	public void PlayMenuSound(AudioClip clip, float volume = 1f)
	{
		throw new NotImplementedException();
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

	public void PlaySoundFromAssetBundle(string a0, string a1, float a2 = default, bool a3 = default)
	{
		throw new NotImplementedException();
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
		throw new NotImplementedException();
	}

	public void ReturnEnemyLoop(AudioSource audiosource, bool a1 = default)
	{
		throw new NotImplementedException();
	}

	public void ReturnMenuLoop(AudioSource source)
	{
		throw new NotImplementedException();
	}

	public void SetGameMusicVolume(float a0)
	{
		throw new NotImplementedException();
	}

	public void SetMusicMixerGroup(UnityEngine.Audio.AudioMixerGroup musicGroup)
	{
		throw new NotImplementedException();
	}

	public void SetMusicSpeed(float a0)
	{
		throw new NotImplementedException();
	}

	public void SetMusicTime(float a0)
	{
		throw new NotImplementedException();
	}

	public void SetMusicVolume(float musicVolume)
	{
		throw new NotImplementedException();
	}

	public void SetMuteEffects(bool a0)
	{
		throw new NotImplementedException();
	}

	public void SetMuteMusic(bool a0)
	{
		throw new NotImplementedException();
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

	public void StartMenuMusic(int a0 = default)
	{
		throw new NotImplementedException();
	}

	public void StartMusic(string a0, float a1 = default, bool a2 = default)
	{
		throw new NotImplementedException();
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
		throw new NotImplementedException();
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
