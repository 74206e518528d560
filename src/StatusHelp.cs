/*
 * Supplies one status help answer to GameLogic, either online or offline. Online, statusHelp only
 * starts the loading bar; the answer arrives through setStatusAnswer, and a later
 * setWaitingOnParse(false) makes Update report it once. Offline, statusHelp picks the hardcoded
 * 8-entry row indexed by GameLogic.getAnswerCount() and reports it at once. reportStatusAnswer
 * turns the int answer into a BitArray, shows it on answerPanel, passes it to
 * GameLogic.setNextAnswer with helpId, and hides the button once helpCap requests are used. The
 * hardcoded table is built in Start only when onlineHelp is false.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StatusHelp : MonoBehaviour {

	/// <summary>
	/// Number of hardcoded rows, so getAnswerCount() must be 0 to 24 when the table is read.
	/// </summary>
	public const int answerCap = 25;
	/// <summary>
	/// Number of entries per answer, used both for the answer buffer and for the row conversion.
	/// </summary>
	private const int answerSize = 8;
	public bool onlineHelp = true;
	public PanelBehaviour answerPanel;
	public GameLogic master;
	public RectTransform alienSpeechBubble;
	public RectTransform statusHelpButton;
	const string readOut = "Status Help";
	int[] statusAnswer;
	bool[][] statusAnswerHardcode;
	bool waitingOnParse = true;
	int helpRequests;
	int helpCap = 1;
	/// <summary>
	/// Passed to setNextAnswer and handed out by getHelpId so other code can tag answers that came
	/// from this helper.
	/// </summary>
	int helpId = 4;

	void Start () {
		statusAnswer = new int[answerSize];
		if (!onlineHelp) {
			statusAnswerHardcode = new bool[answerCap][];
			setupStatusAnswerHardcode ();
		}
	}
		
	void Update () {
		// waitingOnParse starts true, so nothing is reported until another object sets it false;
		// flipping it back to true makes each signal report exactly once.
		if (!waitingOnParse) {
			reportStatusAnswer ();
			waitingOnParse = !waitingOnParse;
		}
	}

	public void setStatusAnswer(int[] guess){
		// Keeps the caller's array itself, so later changes to that array show up in the next
		// report.
		statusAnswer = guess;
	}

	void StatusAnswerHardcoded(){
		// Throws if the answer count is 25 or more, since the table has only answerCap rows.
		setStatusAnswer (BiasedXOR.Instance.boolArrToIntArray (statusAnswerHardcode [master.getAnswerCount()], answerSize));
		reportStatusAnswer ();
	}

	void reportStatusAnswer() {
		// The counter grows on every call, even past the cap, so the readout can show zero or
		// negative values after repeated calls.
		helpRequests++;
		// With helpCap 1, the first call makes helpRequests 1, so 1 <= 1 applies the answer and 1
		// >= 1 below hides the button in the same call.
		if (helpRequests <= helpCap) {
			BitArray ba = BiasedXOR.Instance.intToBitArray (statusAnswer);
			answerPanel.setBits (ba);
			master.setNextAnswer (ba, true, helpId);

			master.stopLoadingBar ();
			updateReadout ();
			alienSpeechBubble.gameObject.SetActive (true);
		}
		if (helpRequests >= helpCap) {
			statusHelpButton.gameObject.SetActive (false);
		}
	}

	public BitArray getStatusHardcoded(){
		return new BitArray(statusAnswerHardcode [master.getAnswerCount()]);
	}

	public void statusHelp () {
		if(onlineHelp) {
			master.startLoadingBar ();
			Debug.Log ("call parse manager");
		}else{
			StatusAnswerHardcoded ();
		}
	}

	void updateReadout(){
		Text readOutTxt = statusHelpButton.gameObject.GetComponentInChildren<Text> ();
		if (readOutTxt) {
			// Shows the remaining uses, helpCap minus helpRequests; after the first use with
			// helpCap 1 this reads "0 x Status Help".
			readOutTxt.text = (helpCap - helpRequests).ToString () + " x " + readOut;
		} else {
			Debug.Log ("Failed to get Text Component in statusHelp");
		}
	}


	/// <summary>
	/// Fills every one of the answerCap rows, each with exactly answerSize entries, so any valid
	/// answer count finds a full row.
	/// </summary>
	void setupStatusAnswerHardcode(){
		statusAnswerHardcode[0] = new bool[] { true, false, true, false, false, true, false, true};
		statusAnswerHardcode[1] = new bool[] { true, false, true, false, false, true, false, true};
		statusAnswerHardcode[2] = new bool[] { true, false, true, false, false, true, false, true};
		statusAnswerHardcode[3] = new bool[] { true, false, false, true, true, false, true, true};
		statusAnswerHardcode[4] = new bool[] { true, false, false, true, true, false, true, true};
		statusAnswerHardcode[5] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[6] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[7] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[8] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[9] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[10] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[11] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[12] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[13] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[14] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[15] = new bool[] { true, false, false, true, true, false, true, false};
		statusAnswerHardcode[16] = new bool[] { true, false, false, false, true, false, true, true};
		statusAnswerHardcode[17] = new bool[] { true, false, false, false, true, false, true, true};
		statusAnswerHardcode[18] = new bool[] { true, false, false, false, true, false, true, true};
		statusAnswerHardcode[19] = new bool[] { true, false, false, true, true, false, true, true};
		statusAnswerHardcode[20] = new bool[] { true, false, false, true, true, false, true, true};
		statusAnswerHardcode[21] = new bool[] { true, false, false, true, true, false, true, true};
		statusAnswerHardcode[22] = new bool[] { true, false, false, true, true, false, true, true};
		statusAnswerHardcode[23] = new bool[] { true, false, false, true, true, false, true, true};
		statusAnswerHardcode[24] = new bool[] { true, false, false, true, false, true, true, false};
	}
	public void setWaitingOnParse(bool b){
		waitingOnParse = b;
	}

	public int getHelpId(){
		return helpId;
	}


}
