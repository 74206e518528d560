/*
 * Scrolls the renderer's texture horizontally over time while scrolling is on, and puts back the
 * saved offset when disabled.
 */
using UnityEngine;

public class SimpleParallax : MonoBehaviour {
	
	//BACKGROUND PARALLAX---------
	public float scrollSpeed;
	private Vector2 savedOffset;
	private float time;
	
	private bool scrolling = true;
	//BACKGROUND PARALLAX---------
	
	void Awake () {
		resetParallax ();
	}
	
	// Use this for initialization
	void Start () {
		savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex");
	}
	
	// Update is called once per frame
	void Update () {
		//BACKGROUND PARALLAX---------
		if (scrolling) {
			
			// Seconds since the last enable times speed, wrapped into 0 to 1; speed 0.1 after 15
			// seconds gives 0.5.
			float x = Mathf.Repeat ((Time.time - time) * scrollSpeed, 1);
			Vector2 offset = new Vector2 (x, savedOffset.y);
			// sharedMaterial changes the material used by every renderer that shares it.
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", offset);
		}
		//BACKGROUND PARALLAX---------
		
	}
	
	void OnEnable()
	{
		// Restarts the clock so each enable begins scrolling from x = 0.
		time = Time.time; 
	}
	
	void OnDisable()
	{
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);
		
		resetParallax ();
	}
	
	public void stopParallax(){
		scrolling = false;
	}
	
	public void resetParallax(){
		Vector2 resetoffset = new Vector2 (savedOffset.y, savedOffset.y);
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", resetoffset);

		savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex");
	}
}
