/*
 * Lazily creates a single shared instance with two scoring helpers: one counts the set bits in a
 * BitArray, and one finds the highest panel score.
 */
using System.Collections;
using UnityEngine;

public class dummyScoreFunction {

	static dummyScoreFunction _instance;
	private dummyScoreFunction(){}
	public static dummyScoreFunction Instance{
		get{
			if(_instance == null){
				_instance = new dummyScoreFunction();
			}
			return _instance;
		}
	}


	public int getScoreFromBinary(BitArray b) {
		int score = 0;
		int binaryLength = b.Count;
		for (int i = 0; i < binaryLength; i++) {
			// For example, bits 1, 0, 1, 1 give a score of 3.
			if (b [i]) {
				score++;
			}
		}
		return score;
	}

	public int getMaxScore(PanelBehaviour[] p_array) {
		// Starting at 0 means an empty array, or scores that are all negative, return 0.
		int high = 0;
		for(int i = 0; i < p_array.Length; i++){
			if(p_array[i].getScore() > high){
				high = p_array[i].getScore();
			}
		}
		return high;
	}




}
