/*
 * Holds a slot whose child RectTransforms are the alternative symbols; the index of the active
 * child is the current symbol.
 */
using UnityEngine;

public class TrippleSymbol : MonoBehaviour {
	public RectTransform[] symbols;
	int currentSymbol;
	public int symbolStates = 3;

	void Awake(){
		symbols = new RectTransform[symbolStates];
		getSymbolStates ();
		updateCurrentSymbol ();
	}

	void getSymbolStates(){
		int i = 0;
		foreach (Transform child in transform) {
			RectTransform rt = child.GetComponent<RectTransform>();
			if(rt){
				// More children than symbolStates would run past the array, so the slot expects at
				// most that many.
				symbols [i] = rt;
				i++;
			}
		}
	}

	public void updateCurrentSymbol(){
		for (int i = 0; i < symbols.Length; i++) {
			// The last active child wins; if none is active, the previous value stays, starting at
			// 0.
			if(symbols[i].gameObject.activeSelf){
				currentSymbol = i;
			}
		}
	}

	public int getCurrentSymbol(){
		return currentSymbol;
	}

	public void setSymbol(int s){
		for (int i = 0; i < symbols.Length; i++) {
			symbols [i].gameObject.SetActive (false);
		}
		symbols [s].gameObject.SetActive (true);
		currentSymbol = s;
	}

}
