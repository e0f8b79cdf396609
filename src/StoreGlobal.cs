/*
 * Component holding values kept between scenes: map status, area and level numbers, player count,
 * slot id, a reinstantiate tag and an audio clip dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreGlobal : MonoBehaviour {
	
	public string mapStatus;
	public int areaNr;
	public int levelNr;
	public int players;
    public Dictionary<string, AudioClip> audioClips;
    public string reinstantiateCall = "none";
    public int slotId = -1;

	public void StoreGlobalAudio( Dictionary<string, AudioClip> inAudioClips ) {
		audioClips = inAudioClips;	
	}
	
	public Dictionary<string, AudioClip> GetGlobalAudio() {
		return audioClips;		
	}


}
