using UnityEngine;

public class FadeInLight : MonoBehaviour {

	private Light sceneLight;
	private float maxIntensity = 0.5f;
	private float intensityScale = 0.0025f;

	// Use this for initialization
	void Start () {
		sceneLight = GetComponent<Light> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Adds a fixed step per frame, so the fade speed depends on frame rate; about 200 frames
		// to reach 0.5 from zero.
		if (sceneLight && sceneLight.intensity < maxIntensity) {
			sceneLight.intensity += intensityScale;
		}
	}
}
