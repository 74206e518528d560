/*
 * Shows a help answer on a clipboard and lets the player use it or discard it. When enabled, it
 * finds GameLogic, reads the level id and loads the answer from that level's helper object into
 * helpAnswer, storing its helpId. Both useAnswerHelp and discardAnswerHelp report the time since
 * startLookingTime to GameLogic. If startLookingTime was never called, startTime stays 0 and the
 * time counts from game start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class helpClipboard : MonoBehaviour {

	public PanelBehaviour helpAnswer;
	GameLogic master;
	int lvl;
	GameObject helper;
	double startTime;
	double endTime;
	double timeSpent;
	int helpId;
	int helpIndex = 5; //array listing for which AnswerPanel is the helpAnswer

	void OnEnable(){
		master = GameObject.Find ("GameLogic").GetComponent<GameLogic> ();
		lvl = master.getLvlId ();
		setHelperObject ();
	}

	void setHelperObject(){
		// Only levels 2 to 4 load a helper; any other level leaves helpAnswer and helpId
		// unchanged. helpId is 0 on the first enable. Each case needs a scene object with that
		// exact name.
		switch (lvl) {
		case 2: 
			helper = GameObject.Find ("RandomHelp");
			RandomHelp randomHelp = helper.GetComponent<RandomHelp>();
			BitArray ba = randomHelp.getRandomAnswer ();
			setAnswerHelp (ba);
			helpId = randomHelp.getHelpId ();
			break;
		case 3: 
			helper = GameObject.Find ("RankedHelp");
			RankedHelp rankedHelp = helper.GetComponent<RankedHelp>();
			BitArray ba1 = rankedHelp.getRankedAnswerHardcoded();
			setAnswerHelp (ba1);
			helpId = rankedHelp.getHelpId ();
			break;
		case 4:
			helper = GameObject.Find ("StatusHelp");
			StatusHelp statusHelp = helper.GetComponent<StatusHelp>();
			BitArray ba2 = statusHelp.getStatusHardcoded ();
			setAnswerHelp (ba2);
			helpId = statusHelp.getHelpId ();
			break;
		case 5:
			break;
		default:
			break;
		}
	}


	public void setAnswerHelp(BitArray b){
		helpAnswer.setBits (b);
	}

	public void useAnswerHelp(){
		stopLookingTime ();
		master.setTimeLooked (timeSpent);
		// Submits the shown bits as the next answer, tagged as help with the helper's id, then
		// passes them to GameLogic as the user's input as well.
		master.setNextAnswer (helpAnswer.getBits(), true, helpId);
		master.SetUserInput (helpAnswer.getBits ());
		PanelBehaviour pb = master.GetPanelBehaviourFromClipboard(helpIndex);
		pb.SetHelpBackgroundActive ();
	}

	public void discardAnswerHelp(){
		stopLookingTime ();
		master.setTimeLooked (timeSpent);
		// Tells GameLogic the helper's answer was seen but not used.
		master.setLooked (helpId);
	}

	public void startLookingTime(){
		startTime = Time.time;
	}

	public void chooseRankedHelper(){
		// Replaces the helper chosen for the level with the ranked one, whatever the level id.
		helper = GameObject.Find ("RankedHelp");
		RankedHelp rankedHelp = helper.GetComponent<RankedHelp>();
		BitArray ba = rankedHelp.getRankedAnswerHardcoded();
		helpId = rankedHelp.getHelpId ();
		setAnswerHelp (ba);
	}

	public void chooseStatusHelper(){
		// Replaces the helper chosen for the level with the status one, whatever the level id.
		helper = GameObject.Find ("StatusHelp");
		StatusHelp statusHelp = helper.GetComponent<StatusHelp>();
		BitArray ba = statusHelp.getStatusHardcoded();
		helpId = statusHelp.getHelpId ();
		setAnswerHelp (ba);
	}

	void stopLookingTime(){
		endTime = Time.time;
		timeSpent = endTime - startTime;
	}

}
