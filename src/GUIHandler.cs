/*
 * Updates the quiz screen after an answer: it hides the submit button, refreshes the score bar
 * from GameLogic, pops the alien's speech bubble up and, after a delay, shrinks it and may show
 * the submit button again. The score maximum is read only once, in Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GUIHandler : MonoBehaviour 
{
	public RectTransform AlienSpeechBubble;
	public RectTransform SubmitAnswer;
	public RectTransform GameWon;
	public RectTransform ScoreProgress;
	public GameLogic master;
	private int bestScoreSoFar;
	private int maxScore;
	private float ScaleTime = 1;
	private float WaitTime = 2;
	
	void Start () 
	{
		bestScoreSoFar = master.GetBestScoreSoFar();
		maxScore = master.GetMaxScore();
		UpdateScorebar();
	}

	public void SubmitAnswerEventHandlerGUI()
	{
		SubmitAnswer.gameObject.SetActive(false);
		
		bestScoreSoFar = master.GetBestScoreSoFar();
		// Float division gives the fill, for example 3 / 10 = 0.3; outside 0 to 1 the bar is left
		// unchanged.
		FillFractionScorebar((float)bestScoreSoFar / maxScore);
		UpdateScorebar();

		// Scales the bubble up over 1 second; the coroutine then waits 2 seconds before shrinking
		// it.
		iTween.ScaleTo(AlienSpeechBubble.gameObject, new Vector3(1f, 1f, 1), ScaleTime);
		
		StartCoroutine(WaitSecondsThenRescale());
	}

	private IEnumerator WaitSecondsThenRescale()
	{
		yield return new WaitForSeconds(WaitTime);
		
		ScaleFromAlienSpeechBubble();
        RevealSubmitAnswerButton();
    }

	private void ScaleFromAlienSpeechBubble()
	{
		iTween.ScaleTo(AlienSpeechBubble.gameObject, new Vector3(0f, 0f, 0), ScaleTime);
	}

	private void RevealSubmitAnswerButton()
	{
		// In help mode the submit button stays hidden.
		if(master.help)
		{
			return;
		}
		
		// Once the won panel is active, the submit button is not shown again.
		if(!GameWon.gameObject.activeInHierarchy)
		{
			SubmitAnswer.gameObject.SetActive(true);
		}
    }

	private void FillFractionScorebar(float fraction)
	{
		Image scorebar = ScoreProgress.GetComponent<Image>();
		if(fraction >= 0f && fraction <= 1f)
		{
			scorebar.fillAmount = fraction;
		}
	}

	private void UpdateScorebar()
	{
		Text adjustNumber = ScoreProgress.GetComponentInChildren<Text>();
		if(adjustNumber)
		{
			adjustNumber.text = bestScoreSoFar.ToString() + "/" + maxScore.ToString();
		}
    }
}
