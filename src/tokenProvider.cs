using UnityEngine;
using UnityEngine.UI; // UI Text

public class TokenProvider : MonoBehaviour {
	public RectTransform TokenPanel;	
	private string token;
	private Text tokenTextField;
	private bool IsHidden = true; // for toggle control
	// Use this for initialization
	void Start () {
		token = DeviceHelper.create_playerId();
		tokenTextField = TokenPanel.GetComponent<Text>();
		if( tokenTextField ){
			tokenTextField.text = token;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The m key only enlarges the token panel's parent, and only once.
		if( Input.GetKeyDown("m") && IsHidden ){
			IsHidden = !IsHidden;
			iTween.ScaleTo( TokenPanel.parent.gameObject, new Vector3( 1f,1f,1f), 0.0f);
		}
	}
	
	public void CopyTokenToClipboard(){
		TextEditor te = new TextEditor();
		// Uses TextEditor to place the token on the system clipboard.
		te.content = new GUIContent( token );
		te.SelectAll();
		te.Copy();

	}
}
