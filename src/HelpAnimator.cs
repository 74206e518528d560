/*
 * Animates a help panel that shows another answer's bits. animateHelp scales the panel in and,
 * after the given seconds, reveals the use and discard buttons. animateHelpAnswer then moves the
 * bit panel onto the answer panel and, after the same delay, swaps the help panel for the answer
 * panel, the try-again button and the alien speech. The delay is stored in secondsToWait by
 * animateHelp, so animateHelp must run before animateHelpAnswer. Start records the starting
 * positions that resetAnimate restores.
 */
using UnityEngine;
using System.Collections;

public class HelpAnimator : MonoBehaviour {
		// answer panels
	public RectTransform helpPanel;
	public RectTransform answerPanel;
	public RectTransform tryAgainButton;
	public RectTransform alienSpeech;
	public RectTransform useAnswerButton; // the 'ok I like this answer so take it'
	public RectTransform discardAnswerButton; // 'don't like it try again'
	public PanelBehaviour helpPanelBehaviour;
	public RectTransform helpClipboard;
	private Vector3 origPos;
	private Vector3 origPanelPos;
	
	private float secondsToWait;
	public RectTransform helpPanelBehaviourRect;
	
	void Start(){
		origPos = helpPanel.position;
		origPanelPos = helpPanelBehaviourRect.position;
	}
	
	
	// Animation
	public void animateHelp( BitArray b, float seconds){
		secondsToWait = seconds;
		helpPanel.gameObject.SetActive( true);
		helpPanelBehaviourRect.gameObject.SetActive( true );
		helpPanel.position = origPos;
		helpPanelBehaviour.setBits( b );
		animateHelpIntermediate( seconds );
	
	}
	
	private void setActiveAllChildren( GameObject g){
		for( int i = 0; i < g.transform.childCount; i ++){
			g.transform.GetChild(i).gameObject.SetActive( true );
		}
	}

	private void animateHelpIntermediate( float seconds){
		iTween.ScaleFrom( helpPanel.gameObject, new Vector3( 0f,0f,0f), seconds);
		// The coroutine is started by name, so this string must match the method name exactly.
		StartCoroutine( "waitThenRevealAnswerDiscard" );
	}
	
	public void animateHelpAnswer(){
		iTween.MoveTo(helpPanelBehaviourRect.gameObject, answerPanel.position, secondsToWait);
		StartCoroutine( "waitThenRevealTryAgain" );
	}
	
	IEnumerator waitThenRevealAnswerDiscard(){
		yield return new WaitForSeconds( secondsToWait );
		useAnswerButton.gameObject.SetActive( true );
		discardAnswerButton.gameObject.SetActive( true);
	}
	
	IEnumerator waitThenRevealTryAgain(){
		yield return new WaitForSeconds( secondsToWait );
		tryAgainButton.gameObject.SetActive( true);
		helpPanel.gameObject.SetActive( false );
		answerPanel.gameObject.SetActive( true);
		alienSpeech.gameObject.SetActive( true );
	}	
	
	public void revealOtherClipboard(){
		if( this.helpClipboard ){
			this.helpClipboard.gameObject.SetActive( true );
		}
	}
	
	public void resetAnimate(){
		helpPanel.position = origPos;
		helpPanelBehaviourRect.position = origPanelPos;
	}

}
