using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// This is the random help script.
/// 
/// Constants: answerCap, readOut(text).
/// 
/// This script can give up to 4 random questions.
/// Managed by: GameLogic
/// </summary>
public class RandomHelp : MonoBehaviour {

	/// <summary>
	/// One hint per attempt index, matching the 25 attempts of a game.
	/// </summary>
	public const int answerCap = 25; // maximum number of predefined answers.
	
	private const string readOut = "Help"; // Text to accompany number of hints left
	
	public GameLogic master;
	public PanelBehaviour answerPanel;
	
	public RectTransform randomHelpReadOut; // Text that changes number to accompany number of hints left
	public RectTransform randomHelpButton; // the button to give you help

	private bool[][] randomAnswers; // hardcoded random answers
	
	private int helpRequests = 0; // number of times help has been given to the player.
	public int answerSize = 8;
	public int helpCap = 4; // number of times a user can commit random help.
	private float helpAnimationTime = 2f; // time each bit takes to sweep across the panel 
	
	private int helpId = 2; // random help scores 2 points.
	
	void Start () {
		randomAnswers = new bool[answerCap][];
		setup_randomAnswers ();
		updateReadOut();
	}
	
	void Update () {
		updateReadOut ();
		// Hides the button once the cap is used, even when randomHelp was not the path.
		if(helpRequests >= helpCap){
			randomHelpButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Updates the Readout text
	/// </summary>
	private void updateReadOut(){
		Text t = randomHelpReadOut.GetComponent<Text> ();
		if(t)
		{
			t.text = (helpCap - helpRequests).ToString() + " x " + readOut;
		}
	}
	
	/// <summary>
	/// Setups the random answers.
	/// </summary>
	private void setup_randomAnswers(){
		randomAnswers[0] = new bool[]{true,false,true,false,false,true,false, true};
		randomAnswers[1] = new bool[]{true,false,true,false,false,true,false, true};
		randomAnswers[2] = new bool[]{true,false,true,false,false,true,false, true};
		randomAnswers[3] = new bool[]{true,false,false,true,true,false,true,true};
		randomAnswers[4] = new bool[]{true,false,false,true,true,false,true,true};
		randomAnswers[5] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[6] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[7] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[8] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[9] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[10] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[11] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[12] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[13] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[14] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[15] = new bool[]{true,false,false,true,true,false,true,false};
		randomAnswers[16] = new bool[]{true,false,false,false,true,false,true,true};
		randomAnswers[17] = new bool[]{true,false,false,false,true,false,true,true};
		randomAnswers[18] = new bool[]{true,false,false,false,true,false,true,true};
		randomAnswers[19] = new bool[]{true,false,false,true,true,false,true,true};
		randomAnswers[20] = new bool[]{true,false,false,true,true,false,true,true};
		randomAnswers[21] = new bool[]{true,false,false,true,true,false,true,true};
		randomAnswers[22] = new bool[]{true,false,false,true,true,false,true,true};
		randomAnswers[23] = new bool[]{true,false,false,true,true,false,true,true};
		randomAnswers[24] = new bool[]{true,false,false,true,false,true,true,false};
	}
	
	/// <summary>
	/// Gets the random answer.
	/// </summary>
	/// <returns>The random answer.</returns>
	public BitArray getRandomAnswer(){
		// The hint is chosen by the current attempt count, not at random; the count must stay
		// below answerCap (0 to 24) or the index is out of range.
		return new BitArray(randomAnswers [master.getAnswerCount()]);
	}


	
	/// <summary>
	/// discards help animation and commits answer.
	/// </summary>
	public void commitToHelpAnswer(){
		// randomHelp has already counted this request, so the check is <= to let the last allowed
		// hint be committed.
		if(helpRequests <= helpCap){
			BitArray ran = getRandomAnswer();
			answerPanel.setBits(ran);
			master.setNextAnswer(ran, true, helpId);
			updateReadOut();
		}
	}
	
	/// <summary>
	/// Helps the player by animating the random answer's bits.
	/// </summary>
	public void randomHelp(){
		// Counted before the check, so a request past the cap still raises the count and the
		// readout can go below zero.
		helpRequests ++;
		if(helpRequests <= helpCap){
			BitArray ran = getRandomAnswer();
			GameObject animObject = GameObject.Find("HelpAnimator");
			HelpAnimator animator = animObject.GetComponent<HelpAnimator>();
			animator.animateHelp(ran, helpAnimationTime);
		}
		// Hiding the button at the cap stops further requests from the UI.
		if(helpRequests >= helpCap) {
			randomHelpButton.gameObject.SetActive(false);
		}
	}

	public int getHelpId(){
		return helpId;
	}
}
