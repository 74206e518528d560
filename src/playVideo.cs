/*
 * Shows a movie texture on a RawImage and plays it; when it stops, the replay button appears and
 * the audio is stopped, and ReplayVideo restarts both and hides the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class playVideo : MonoBehaviour {

	public RawImage rawImage;
	public MovieTexture mov;
	public AudioSource sound;
	public RectTransform replayButton;

	// Use this for initialization
	void Start () 
	{
		rawImage.texture = mov;
		rawImage.material.mainTexture = mov;
		mov.Play ();
		replayButton.gameObject.SetActive (false);	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs on every frame the movie is not playing, so the button stays shown until a replay.
		if(!mov.isPlaying)
		{
			replayButton.gameObject.SetActive (true);
			mov.Stop ();
			sound.Stop ();
		}
	}

	public void ReplayVideo()
	{
		mov.Play ();
		sound.Play ();
		replayButton.gameObject.SetActive (false);
	}
	
}
