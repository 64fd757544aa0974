/*
 * Plays effects and looping background music through assigned sources. Each is gated by a
 * PlayerPrefs flag that counts only when it equals 1, so unset means off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource SFXAudio;
	public AudioSource BGAudio;
	public AudioClip[] SFXClips;

	public void PlaySFX(int index){
		if(PlayerPrefs.GetInt("SFX")==1){
			SFXAudio.clip = SFXClips[index];
			SFXAudio.Play();
		}
	}
	public void PlaySFX(int index,AudioSource audioSrc){
	if(PlayerPrefs.GetInt("SFX")==1){
		audioSrc.clip = SFXClips[index];
		audioSrc.Play();
		}
	}

	public void PlayBG(){
		if(PlayerPrefs.GetInt("Music",0)==1){
			BGAudio.GetComponent<AudioSource>().Play();
			BGAudio.GetComponent<AudioSource>().loop = true;
		}
	}

	/// <summary>
	/// Index 1 mutes effects; any other index mutes the background source.
	/// </summary>
	public void MuteAudio(int index,bool isMute){

		if(index ==1){
			SFXAudio.mute = isMute;
		}
		else{
			BGAudio.mute = isMute;
		}
	}
}
