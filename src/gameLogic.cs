using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine.UI; // UI Text

/// <summary>
/// Drives one level: answers fill clipboard panels in order, each is scored, shown and uploaded,
/// and the game ends at answerCap answers or at a score equal to maxScore.
/// </summary>
public class GameLogic : MonoBehaviour {
	
	public bool debug = true;

	/// <summary>
	/// Upper bound on submitted answers and the size of the answers array; the clipboard needs at
	/// least this many PanelBehaviour children or later slots stay null.
	/// </summary>
	private const int answerCap = 25;
	private const string menuScene = "menu";
	private const string winScene = "win";
	
	// Game Objects from gameboard
	public PanelBehaviour answerPanel;
	public RectTransform  submitAnswer;
	public RectTransform  speechBubble;
	public RectTransform  answerCountReadOut;
	public RectTransform  Panel; // panel to hold the score readouts generated dynamically
	public RectTransform  AlienSpeechScore;
	public GameObject 	GameOver;
	public GameObject 	GameWon;
	public RectTransform 	startGameButton;
	public RectTransform  loadingBar;
	public RectTransform  alienGreeting;
	public RectTransform  alienSpeechBubble;
	public RectTransform  helpButton;
	public RectTransform	menuButton;
	public RectTransform	consultNotes;
	public RectTransform	clipboard;
	
	/// <summary>
	/// Win threshold for level 0; every other level uses maxScoreOthers.
	/// </summary>
	private int maxScoreEasy = 12;
	private int maxScoreOthers = 42;
	/// <summary>
	/// On level 0 the first this many symbols of each revealed panel are hidden.
	/// </summary>
	private int bitsToShow = 4;
	/// <summary>
	/// The help clipboard appears right after the answer that makes answerCount equal this value.
	/// </summary>
	private int answersUntilHelpOffered = 5;
	
	private PanelBehaviour[] answers;
	private int answerCount;
	private int maxScore;
	private int bestScore;
	private bool isPlaying;
	private bool waitingOnParse;
	private bool hasWon;
	private string playerId;
	private int session_id;
	
	// context vars
	public bool help 	= false; // reveal help panel if true
	private int lvl;
	// *********vars used for data***********.
	private int looked 						= 0; // 0-help not shown, 1-help shown, but didn't take it - 2- help shown, user used it
	private double timeLookingAtHelp 		= 0.0;
	// *********vars used for data***********
	
	private void Awake(){
		// The loading bar is shown until ParseMan reports back and Update starts
		// stopLoadingRevealGame.
		startLoadingBar();
		
		answers = new PanelBehaviour[answerCap];
		getPanelsOnClipBoard();
		
		isPlaying = true;
		
		waitingOnParse = true;
		
		bestScore  = 0;
		
		playerId = DeviceHelper.create_playerId();
		// The scene object's tag picks the level; any unknown tag maps to 0, the easy level.
		lvl = levelTagToInt(gameObject.tag);
		if( lvl == 0 ){
			maxScore = maxScoreEasy;
		}
		else{
			maxScore = maxScoreOthers;
		}
		
	}

	// Use this for initialization
	void Start () {
		answerCount = 0;
		looked = 0;
		help = false;
		updateAnswerPanel(answerCount);
		
		// looking up and setting the session
		session_id = 1;
		ParseMan.Instance.getSessionId(playerId, this); // calls setSessionId

	}
	
	// Update is called once per frame
	void Update () {
		if( Input.GetButton("l") && Input.GetButton("i") && Input.GetButton("m") ){
			debug = true;
		}
		
		// isPlaying flips to false here, so gameOver runs once even though answerCount stays at
		// the cap.
		if( (answerCount >= answerCap) && isPlaying){
			isPlaying = !isPlaying; // only once
			gameOver();
		}
		
		// ParseMan.getSessionID needs to have ran before continuing
		if(!waitingOnParse){ 
			revealStartButton();
			StartCoroutine( "stopLoadingRevealGame" );
			waitingOnParse = !waitingOnParse;
		}
	}
	
	public void submitAnswerEventHandler() {
		if( answerCount < answerCap ){	// only if we haven't reached the limit.
			// save answer, answercount, player id, isranked, islevel?
			setNextAnswer( answerPanel.getBits(), help, looked );
			
			// HelpButton is null when loading the game from the menu scene. 
			if( answerCount == answersUntilHelpOffered && helpButton && hasWon == false){
				// offer help
				GameObject helpAnimator = GameObject.Find("HelpAnimator");
				HelpAnimator animator = helpAnimator.GetComponent<HelpAnimator>();
				
				animator.revealOtherClipboard();
				
				help = true;
			}
			
		}
	}
	
	// setNextAnswer places the next answer in the proper index in answers
	// and set's the next value in answers to active.
	public void setNextAnswer( BitArray answer, bool help, int looked ){
		activateScorePanel( answerCount, answer);
		answerCount ++;
		updateAnswerPanel( answerCount );
		
		AlienSpeechScore.GetComponent<Text>().text = "" + answers[answerCount-1].getScore().ToString()+" points !";
		
		// send info to server
		submitData( answers[answerCount-1].getScore(),
					answers[answerCount-1].getBits(), 
					help, 
					looked );
					
		// The help-viewing time and looked flag belong to this answer only, so both reset once it
		// is sent.
		timeLookingAtHelp = 0.0;
		unsetLooked();	
		
	}
	
	// getPanelsOnClipBoard gets the panels and sets them to inactive
	// setNextAnswer reveals the panel necessary when an answer is submitted
	// updateAnswerPanel sets the "Answer: x/25" 
	private void getPanelsOnClipBoard(){
		int ic = 0;
		foreach( Transform child in Panel){
			PanelBehaviour pb = child.GetComponent<PanelBehaviour>(); // can cause errors if there is a panel there that's not supposed to be
			if( pb ){	// check for null
				answers[ic] = pb;
				ic ++;
			}		
		}
	}

	private void activateScorePanel( int x, BitArray target){
		if( x < answerCap ){
			PanelBehaviour pb = answers[x];
			// reveal panel
			pb.gameObject.SetActive(true);
			// set bits
			pb.setBits( target );
			// Level 0 is scored with BiasedHIFF; every other level uses BiasedXOR.
			if( lvl == 0 ){
				pb.setScore( BiasedHIFF.Instance.getScoreFromBinary( target ) );
			}
			else{
				pb.setScore( BiasedXOR.Instance.getScoreFromBinary( target ) ); // use XOR, not HIFF
			}
			
			// reveal the score readout box
			pb.displayScore();
			
			// hide the first symbols for convenience display
			if( lvl == 0 ){
				pb.hideSymbols( bitsToShow );
			}
			
			// Move panels up
			moveAllPanels( x );
			
			// check for bests score
			int thisScore = pb.getScore();
			if( thisScore > bestScore ){
				bestScore = thisScore;
			}
			// Exact match only; a score above maxScore would not trigger the win.
			if( thisScore == maxScore ){
				// you win
				gameWon();
			}
		}
	}

	// moveAllPanels moves panels to give room for the next panel to be revealed.
	private void moveAllPanels( int x){
		int moveBy = 20;
		if( x < answerCap ){
			for( int i = 0; i < x; i++){
				// move panel
				PanelBehaviour pb = answers[i];
				Vector3 originalPositionPanel = pb.gameObject.transform.localPosition;
				pb.gameObject.transform.localPosition = new Vector3(originalPositionPanel.x, originalPositionPanel.y - moveBy, originalPositionPanel.z);
				
				// move score readout
				RectTransform rt = pb.getScoreReadoutObject();
				originalPositionPanel = rt.gameObject.transform.localPosition;
				rt.gameObject.transform.localPosition = new Vector3(originalPositionPanel.x, originalPositionPanel.y - moveBy, originalPositionPanel.z);
			}
		}
	}
	
	private void updateAnswerPanel( int x ){
		Text readOut = answerCountReadOut.GetComponent<Text>();
		readOut.text = "Answer: " + x.ToString()+"/"+answerCap.ToString();
	}
	
	public int GetBestScoreSoFar(){
		return bestScore;
	}
	
	/// <summary>
	/// Scans every slot, so any slot the clipboard did not fill is null and would throw.
	/// </summary>
	private int getBestScore( PanelBehaviour[] p_array ){
		// assumes ints
		int bestScore = 0;
		for( int i = 0; i < p_array.Length; i++){
			if( p_array[i].getScore() > bestScore ){
				bestScore = p_array[i].getScore();
			}
		}
		return bestScore;
	}
	
	private void gameOver(){
		// game over - show highest guess.
		
		// find best score
		bestScore = getBestScore(answers);
		
		Transform ft = GameOver.transform.Find("FinalScore");
		ft.GetComponent<Text>().text = bestScore.ToString();
		
		// show gameover panel
		GameOver.gameObject.SetActive(true);
		
		// hide games buttons
		submitAnswer.gameObject.SetActive(false);
		AlienSpeechScore.transform.parent.gameObject.SetActive( false);
		
	}
	
	private void gameWon(){
		hasWon = true;
		GameWon.gameObject.SetActive(true);
		
		Transform ft = GameWon.transform.Find("FinalScore");
		ft.GetComponent<Text>().text = maxScore.ToString();
		
		submitAnswer.gameObject.SetActive(false);
		AlienSpeechScore.transform.parent.gameObject.SetActive( false);
	}

	public void GameWonContinueButton(){
		Application.LoadLevel(winScene);
	}

	
//	 submitData takes care of sending data to server
	public void submitData( int score, BitArray answer, bool help, int looked){

		Answer a = new Answer( 	playerId, 
								answer, 
								score, 
								session_id,
								answerCount,
								lvl,
								help,
								looked,
								timeLookingAtHelp );
		
		// Answers are sent only when debug is false; debug defaults to true in the field, and
		// holding l, i and m together also sets it.
		if( !debug ){
			ParseMan.Instance.uploadAnswer( a );
		}
	}
	
	/// <summary>
	/// Tag to level id, matching the lvl comment in Answer: solo=1, random=2, ranked=3, status=4,
	/// rank_status=5, anything else 0.
	/// </summary>
	private int levelTagToInt( string tag ){
		if( tag == "solo" ){
			return 1;
		}
		if( tag == "random" ){
			return 2;
		}
		if( tag == "ranked" ){
			return 3;
		}
		if( tag == "status" ){
			return 4;
		}
		if( tag == "rank_status" ){
			return 5;
		}
		return 0; // easy
	}
	
	
	// ,--------------------------------------.
	// | System Functions: to be used by other | 
	// | scripts to get info from this one.    |
	// '--------------------------------------'
	
//	 getAnswerCount returns the number of the next answer
//	 0 to 24
	public int getAnswerCount(){
		return answerCount;
	}
	
// getPlayerID is a getter
	public string getPlayerID(){
		return playerId;
	}
	
//	 menuButtonPressed returns to the menu
	public void menuButtonPressed(){
		Application.LoadLevel(menuScene); // jump to page

	}
	
	public void exitButton(){
	}
	
	
	// setSessionId sets the session_id
	public void setSessionId(int s){
		session_id = s;
	}
	
	public void unsetLooked(){
		looked = 0;
	}
	
	public void setLooked( int look ){ // can pass in 0, 1 or 2
		looked = look;
	}
	
	public void setTimeLooked( double time ){
		timeLookingAtHelp = time;
	}
	
	/// <summary>
	/// Waits one second, then replaces the loading bar with the game controls.
	/// </summary>
	IEnumerator stopLoadingRevealGame(){
		yield return new WaitForSeconds(1);
		loadingBar.GetComponent<Animation>().Stop();
		loadingBar.gameObject.SetActive(false);
		
		revealGameButtons();
		revealStartButton();
	}
		
	IEnumerator stopLoading(){
		yield return new WaitForSeconds(1);
		loadingBar.GetComponent<Animation>().Stop();
		loadingBar.gameObject.SetActive(false);
	}
		
		
	IEnumerator stopLoadingOnlineHelp(){
		yield return new WaitForSeconds(1);
		GameObject alien = GameObject.Find("alien character");
		AlienScript ap = alien.GetComponent<AlienScript>();
		ap.answerAnimationTrigger();
		loadingBar.gameObject.SetActive(false);
		alienSpeechBubble.gameObject.SetActive( true);

	}		
	
		
	public void startLoadingBar(){
		loadingBar.gameObject.SetActive(true);
	}
	
	public void stopLoadingBarOnline(){
		StartCoroutine( "stopLoadingOnlineHelp" );
	}
	
	public void stopLoadingBar(){
		StartCoroutine( "stopLoading" );
	}

	public void revealStartButton(){
		startGameButton.gameObject.SetActive(true);
	}
	
	public void revealGameButtons(){
		answerPanel.gameObject.SetActive(true);
		submitAnswer.gameObject.SetActive(true);
		speechBubble.gameObject.SetActive(true);
		clipboard.gameObject.SetActive(true);
		if( consultNotes ){
			consultNotes.gameObject.SetActive(true);		
		}
	}
	
	// called by ParseMan
//	 setWaitingOnParse is called when ParseMan is ready
//	 this toggles the Start Game button
	public void setWaitingOnParse(bool s ){
		waitingOnParse = s;
	}
	
	public int getLvlId(){
		return lvl;
	}

	public void SetUserInput(BitArray b)
	{
		answerPanel.setBits(b);
	}
	
	/// <summary>
	/// Also clears help and shows the game buttons again as a side effect of the lookup.
	/// </summary>
	public PanelBehaviour GetPanelBehaviourFromClipboard(int index)
	{
		help = false;
		revealGameButtons();
		return answers[index];
	}

	public int GetMaxScore()
	{
		return maxScore;
	}
}
