/*
 * Scores the symbols the player sets on one TripplePanelBehaviour and keeps a second panel showing
 * the best attempt. On each submit, the one-based symbol values are scored by BiasedXORA3, the try
 * count rises, and the readouts update. Start must cache the panel and Text components before any
 * submit.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriaryGameLogic : MonoBehaviour {

	public RectTransform panel;
	public RectTransform bestSoFar;
	public RectTransform bestReadOut;
	public RectTransform scoreReadOut;
	public RectTransform triesReadOut;
	TripplePanelBehaviour tpb; 
	TripplePanelBehaviour currentBest;
	Text scoreText;
	Text triesText;
	Text bestText;
	int score;
	int tries;
	int maxScore;




	void Start(){
		tpb = panel.GetComponent<TripplePanelBehaviour> ();
		currentBest = bestSoFar.GetComponent<TripplePanelBehaviour> ();
		scoreText = scoreReadOut.GetComponent<Text> ();
		triesText = triesReadOut.GetComponent<Text> ();
		bestText = bestReadOut.GetComponent<Text> ();
	}

	void Update () {
	}


	public void submitAnswerEventHandler(){
		score =  BiasedXORA3.Instance.getScoreFromArray (tpb.getSymbolsArrayAsOneIndexed());
		tpb.setScore (score);
		tries++;
		scoreText.text = "score:" + score.ToString ();
		triesText.text = "tries:" + tries.ToString ();
		// maxScore starts at 0 and must be strictly beaten, so a zero score never fills the best
		// panel and a tie keeps the earlier attempt.
		if (maxScore < score) {
			maxScore = score;
			updateBestSoFar ();
		}
	}

	void updateBestSoFar(){
		currentBest.setScore (score);
		// The best panel gets the zero-based array, because setSymbols treats each value as a
		// child index.
		currentBest.setSymbols (tpb.getSymbolsArray());
		bestText.text = "Best so far:" + score.ToString ();
	}



}
