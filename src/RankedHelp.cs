using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Parse;

/// <summary>
/// This is the Ranked help script.
/// 
/// Constants: answerCap, readOut(text).
/// 
/// This script can give up to 2 ranked questions.
/// Managed by: GameLogic
/// </summary>
public class RankedHelp : MonoBehaviour {

	// Inspector
	public const int answerCap = 25; // maximum number of predefined answers.
	
	/// <summary>
	/// The fetched or built-in answer must have this many entries to fit the 8-bit panel.
	/// </summary>
	private const int answerSize = 8; // how big the answers are.
	private const string readOut = "Ranked Help"; // Text to accompany number of ranked hints left
	
	public PanelBehaviour answerPanel; // where to place the ranked answers from randomHelp and rankedHelp.
	public GameLogic master; // reference to master for editing default score.
	public RectTransform alienSpeechBubble;
	public RectTransform rankedHelpButton; // The button to commit ranked help.

	public bool onlineHelp;

	// Because the parse calls are asyncronous, we need to have these
	private int[] rankedAnswer;
	/// <summary>
	/// The online callback sets this false; Update then reports the answer once and sets it back to
	/// true.
	/// </summary>
	private bool waitingOnParse = true;
	
	// Used if the ranked help is non-parse.
	private bool[][] rankedAnswerHardcode;
	
	private int helpRequests = 0; // number of times help has been given to the player.
	private int helpCap = 2;
	private float helpAnimationTime = 3f; // time each bit takes to sweep across the panel 
	private int helpId = 3; // ranked help scores 3 points.

	
	void Start () {
		updateReadout ();
		// Only one of rankedAnswer and rankedAnswerHardcode is allocated, depending on onlineHelp.
		if(onlineHelp)
			rankedAnswer = new int[answerSize];
		else {
			rankedAnswerHardcode = new bool[answerCap][];
			setupRankedAnswerHardcode();
		}
	}
	
	void Update () {
		updateReadout ();
		// Report runs on the main thread in Update, since the Parse callback finishes
		// asynchronously.
		if(!waitingOnParse) {
			reportRankedAnswer();
			waitingOnParse = !waitingOnParse;
		}
		if(helpRequests >= helpCap){
			rankedHelpButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Updates the Readout text
	/// </summary>
	private void updateReadout(){
		Text t = rankedHelpButton.gameObject.GetComponentInChildren<Text>();
		if(t)
		{
			t.text = (helpCap - helpRequests).ToString() + " x " + readOut;
		}
	}
	
	/// <summary>
	/// Sets the ranked answer.
	/// </summary>
	/// <param name="guess">Guess.</param>
	public void setRankedAnswer(int[] guess){
		rankedAnswer = guess;
	}

	/// <summary>
	/// sends the ranked answer to be animated.
	/// </summary>
	private void reportRankedAnswer(){
		// Counted before the cap check, as in RandomHelp; the extra request still uses up a count.
		helpRequests ++;
		if(helpRequests <= helpCap){
			BitArray ran = BiasedXOR.Instance.intToBitArray(rankedAnswer);
			GameObject animObject = GameObject.Find("HelpAnimator");
			HelpAnimator animator = animObject.GetComponent<HelpAnimator>();
			animator.animateHelp(ran, helpAnimationTime);

			// The loading bar is started only in online mode, so it is stopped only there.
			if(onlineHelp)
				master.stopLoadingBarOnline();

			updateReadout ();
		}
		if(helpRequests >= helpCap) {
			rankedHelpButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// discards help animation and commits answer.
	/// </summary>
	public void commitToHelpAnswer(){
		// Uses whatever rankedAnswer holds; with no fetch yet in online mode, this is the zero
		// array made in Start.
		if(helpRequests <= helpCap)
		{
			BitArray ran = BiasedXOR.Instance.intToBitArray(rankedAnswer);
			answerPanel.setBits(ran);
			master.setNextAnswer(ran, true, helpId);
			updateReadout();
		}
	}

		/// <summary>
	/// Helps the player by getting the current ranked answer from parse.
	/// </summary>
	public void rankedHelp(){
		if(onlineHelp){
			master.startLoadingBar();
			// The answer arrives later through setRankedAnswer and setWaitingOnParse(false).
			ParseMan.Instance.getRankedAnswer(master.getAnswerCount(), master.getPlayerID(), this); // wait for the callback to finish.
		} else {
			// random hardcode
			RankedAnswerHardcode(master.getAnswerCount());
		}
	}

	private void RankedAnswerHardcode(int answercount){
		// Indexes by master.getAnswerCount() and ignores answercount; the count must be 0 to 24.
		setRankedAnswer(BiasedXOR.Instance.boolArrToIntArray(rankedAnswerHardcode[master.getAnswerCount()], answerSize));
		reportRankedAnswer ();
	}
	
	public BitArray getRankedAnswerHardcoded(){
		return new BitArray(rankedAnswerHardcode[master.getAnswerCount()]);
	}
	
	private void setupRankedAnswerHardcode(){
		rankedAnswerHardcode[0] = new bool[]{true,false,true,false,false,true,false, true};
		rankedAnswerHardcode[1] = new bool[]{true,false,true,false,false,true,false, true};
		rankedAnswerHardcode[2] = new bool[]{true,false,true,false,false,true,false, true};
		rankedAnswerHardcode[3] = new bool[]{true,false,false,true,true,false,true,true};
		rankedAnswerHardcode[4] = new bool[]{true,false,false,true,true,false,true,true};
		rankedAnswerHardcode[5] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[6] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[7] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[8] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[9] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[10] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[11] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[12] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[13] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[14] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[15] = new bool[]{true,false,false,true,true,false,true,false};
		rankedAnswerHardcode[16] = new bool[]{true,false,false,false,true,false,true,true};
		rankedAnswerHardcode[17] = new bool[]{true,false,false,false,true,false,true,true};
		rankedAnswerHardcode[18] = new bool[]{true,false,false,false,true,false,true,true};
		rankedAnswerHardcode[19] = new bool[]{true,false,false,true,true,false,true,true};
		rankedAnswerHardcode[20] = new bool[]{true,false,false,true,true,false,true,true};
		rankedAnswerHardcode[21] = new bool[]{true,false,false,true,true,false,true,true};
		rankedAnswerHardcode[22] = new bool[]{true,false,false,true,true,false,true,true};
		rankedAnswerHardcode[23] = new bool[]{true,false,false,true,true,false,true,true};
		rankedAnswerHardcode[24] = new bool[]{true,false,false,true,false,true,true,false};
	}

	public void setWaitingOnParse(bool b){
		waitingOnParse = b;
	}

	public int getHelpId(){
		return helpId;
	}

}
