/*
 * Treats its child objects as TrippleSymbol slots and mirrors their current symbol indexes in
 * symbolsArray, by child position. Reads refresh that array from the children, and setSymbols
 * writes values back into them. Start runs after the children's Awake, so each slot already knows
 * its active symbol when the array is first filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TripplePanelBehaviour : MonoBehaviour {


	public RectTransform scoreReadOut;
	int symbolCount;
	int[] symbolsArray;
	TrippleSymbol[] symbols;
	int score;


	void Start () {
		score = 0;
		symbolCount = transform.childCount; 
		symbolsArray = new int[symbolCount];
		updateSymbolsArray ();
		symbols = new TrippleSymbol[symbolCount];
		initializeSymbols ();
		displayScore ();
	}

	void initializeSymbols(){
		int i = 0;
		// i advances for every child, so a child without TrippleSymbol leaves a null slot and
		// keeps later slots aligned with child order.
		foreach(Transform slot in transform){
			if(slot.gameObject.GetComponent<TrippleSymbol>()){
				symbols [i] = slot.gameObject.GetComponent<TrippleSymbol> ();
			}
			i++;
		}
	}

	public void setSymbols(int[] target){
		for (int i = 0; i < symbolCount; i++) {
			// target needs at least symbolCount entries, each a valid state index for its slot.
			symbols [i].setSymbol (target [i]);
		}
	}

	void updateSymbolsArray(){
		int i = 0;
		foreach (Transform slot in transform) {
			if (slot.gameObject.GetComponent<TrippleSymbol> ()) {
				TrippleSymbol ts = slot.gameObject.GetComponent<TrippleSymbol> ();
				symbolsArray [i] = ts.getCurrentSymbol ();
			}
		i++;
		}
	}

	public void printSymbols(){
		string st = "arr: ";
		for (int i = 0; i < symbolCount; i++) {
			// Prints the cached values without refreshing them from the children first.
			st += symbolsArray [i].ToString () + ", ";
		}
		Debug.Log (st);
	}

	public void setScore(int s){
		score = s;
	}

	public int getScore(){
		return score;
	}

	public void setSymbolsArray(int[] s){
		// An array of any other length is ignored without notice, and the next refresh overwrites
		// whatever was stored.
		if (s.Length == symbols.Length) {
			symbolsArray = s;
		}
	}


	public int[] getSymbolsArray(){
		updateSymbolsArray ();
		// Returns the internal array, so a caller holding it sees the values change at the next
		// refresh.
		return symbolsArray;
	}

	public void setSymbolsInPanel(){

	}

	public int[] getSymbolsArrayAsOneIndexed(){
		updateSymbolsArray ();
		int[] temp = new int[symbolCount];
		for (int i = 0; i < symbolCount; i++) {
			// Builds a new array shifted by one, for example [0, 2, 1] becomes [1, 3, 2].
			temp [i] = symbolsArray [i] + 1;
		}
		return temp;
	}

	public void displayScore(){
		// setScore does not call this, so the readout shows a new score only when displayScore
		// runs again.
		if (scoreReadOut) {
			scoreReadOut.gameObject.SetActive (true);
			Text readOut = scoreReadOut.GetComponent<Text> ();
			if (readOut) {
				readOut.text = "score:" + getScore ().ToString ();
			} else {
				Debug.Log ("no scoreReadOut for this answer");
			}
		}

	}



}
