using UnityEngine;

public class clipboard : MonoBehaviour {
	public Animation anim;
	public UnityEngine.UI.Text text;
	bool clipboardHidden;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void clickButton(){
		// Starts shown, so the first click plays the hide animation and offers "Show Notes".
		if (clipboardHidden) {
			anim.Play ("clipboardUp");
			clipboardHidden = false;
			text.text = "Hide Notes";
		} else {
			anim.Play ("clipboardDown");
			clipboardHidden = true;
			text.text = "Show Notes";
		}
	}
}
