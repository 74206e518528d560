using UnityEngine;
using System.Collections;
using UnityEngine.UI; // UI Text

public class PanelBehaviour : MonoBehaviour {
	public System.Collections.BitArray bits; 
	public RectTransform scoreReadOut;
	public int score;
	
	void Awake(){}

	// Use this for initialization
	void Start () {
		// Sized by every child here; updateBits then keeps one bit per child that has a Toggle.
		bits = new System.Collections.BitArray( this.transform.childCount );
		updateBits();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void testSetBits( System.Collections.BitArray b){
		for( int i = 0; i < bits.Count; i++){ // this cycles through the BitArray object, setting all children to true
			bits[i] = true;
		}
		updateSymbols( bits ); // set the symbols in the panel, resulting with all on since the BitArray object has all true.
	}
	
	public void SetHelpBackgroundActive()
	{
		Image background = gameObject.GetComponent<Image>();
		if(background)
		{
			// Alpha 100 out of 255, so the tint is partly transparent.
			background.color = new Color32(189,0,255,100);
		}

		Text scoreText = scoreReadOut.gameObject.GetComponent<Text>();
		if(scoreText)
		{
			scoreText.color = new Color32(189,0,255,100);
		}
	}

	public void setBits( BitArray b ){ // called by the Gamelogic class
		// Keeps the caller's BitArray reference rather than copying it.
		bits = b;
		updateSymbols( bits );
	}
	
	// updateBits scans through all children and sets the bits appropriately using BitArray bits.
	// Called by getBits() to return the updated bits.
	private void updateBits(){
		// Children without a Toggle are skipped; ic moves forward only for those with one.
		int ic = 0;
		foreach( Transform child in transform){
			if( child.gameObject.GetComponent<Toggle>() ){
				if( child.GetComponent<Toggle>().isOn ){
					bits[ic] = true;
					ic ++;
				}
				else{
					bits[ic] = false;
					ic++;
				}
			}
		}
		bits.Length = ic;
	}
	
	// .--------------.
	// | Temporary    |
	// | DEBUG Fxn    |
	// '--------------'
	private void printBits(){
		for( int i = 0, c = bits.Count; i < c; i ++)
		{
				Debug.Log( bits[i] );
		}
	}
	
	/// <summary>
	/// Counts from 1: hideSymbols(4) hides the first four children.
	/// </summary>
	public void hideSymbols( int including ){ // hides the symbols from 1 up to and including the given position
		int location = 1;
		foreach( Transform child in transform){
			if( location <= including ){
				child.gameObject.SetActive( false); 
			}
			location++;
		}
	}
	
	// updateSymbols image toggles. Used to restore image state when 
	// gameLogic returns us to beginning state.
	private void updateSymbols( BitArray b ){
		int ic = 0;
		foreach( Transform child in transform){
			RectTransform temp = child.gameObject.GetComponent<RectTransform>();
			if( temp && temp.GetComponent<Toggle>() ){
				// b needs at least as many bits as there are Toggle children, or indexing throws.
				if( b[ic] ){
					temp.GetComponent<Toggle>().isOn = true;
					ic ++;
				}
				else{
					temp.GetComponent<Toggle>().isOn = false;
					ic ++;
				}
			}
		}
	}
	
	// getBits() gets bits updated...makes sense in context
	public System.Collections.BitArray getBits(){ // called by server to upload to database, sort answers and display
		// Reads the toggles first, so the result matches what is currently on screen.
		updateBits();
		return bits;
	}

//	 setScore sets the score for this panel
//	 called by gamelogic class after answers are matched.
	public void setScore( int x ){
		score = x;
	}

//	 getScore returns the score
	public int getScore(){
		return score;
	}
	
	public RectTransform getScoreReadoutObject(){
		return scoreReadOut;
	}
	
//	 displayScore displays the score readout
	public void displayScore(){
		if( scoreReadOut ){
			scoreReadOut.gameObject.SetActive(true);		
			Text t = scoreReadOut.GetComponent<Text>();			
			if( t ){
				t.text = "score:" + getScore().ToString();
			}
			else{
				Debug.Log("no scoreReadOut for this answer");
			}
		}
	}
	
}
