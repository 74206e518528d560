/*
 * Plays narration clips in list order on this object's AudioSource, one clip per PlayNext call;
 * StopCurrent silences playback without advancing.
 */
using System.Collections.Generic;
using UnityEngine;

public class IntroVoiceOver : MonoBehaviour {

	// Narrates the intro
	public List<AudioClip> voices;
	private int TotalClips;
	private int currentClip;
	private AudioSource audio;
	
	void Start(){
		audio = gameObject.GetComponent<AudioSource>();
		TotalClips = voices.Count;
		currentClip = 0;
	}
	
	public void PlayNext(){
		if (currentClip < TotalClips) {
			if(audio){
				audio.Stop();
				audio.clip = voices[currentClip];
				audio.Play(); 
				currentClip++;
			}
		}
	}
	
	public void StopCurrent(){
		audio.Stop();
	}
}
