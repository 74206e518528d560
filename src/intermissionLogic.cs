/*
 * Runs the interlude before a level. A chosen level sets a scene name and an id, and
 * startIntermission scales in the text box, plays a sound and triggers the alien animation. Update
 * then types the current story out a few characters per frame. When typing ends the continue
 * button appears, and each press moves through the level's explanation and a closing story before
 * loading the chosen scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntermissionLogic : MonoBehaviour {
	
	#region story
	private const string story1 			= "Yes, well, that was just to test if you can generate beta brain waves. Now for " +
		"the real challenge! You have 25 attempts to get to the maximum score which is 42.";
	private const string explainSoloLvl 	= "You will get no help!";
	private const string explainRandomLvl 	= "You are not the only one trying to save mankind. After your 5th attempt, I’ll allow you to " +
		"see a suggestion from another player.";
	private const string explainRankedLvl 	= "You are not the only one trying to save mankind. After your 5th attempt, I’ll allow you to " +
		"see a suggestion from the player who has achieved, by that time, the highest score.";
	private const string explainStatusLvl 	= "You are not the only one trying to save mankind. After your 5th attempt, I’ll allow you to " +
		"see a suggestion from the all-time highest ranking player in the quantum minds game (these guys could change your world)!";
	private const string explainRankedStatusLvl = "You are not the only one trying to save mankind. After your 5th attempt, " +
		"you can choose to get a suggestion. I’ll allow you to choose if you want help from the player who has achieved, " +
		"by that time, the highest score in this game (Alien Game Top Scorer) or one from the all-time highest ranking " +
		"player in the Quantum Minds game (these guys could change your world)!";
	#endregion
	
	public Text intermissionText; 
	public RectTransform textBackground;
	public AudioSource 	openTextSound;
	public RectTransform continueButton;
	private int lvlId;
	private string lvl;
	Animator anim;
	
	public bool testingMode = true;
	string soloLvl 		= "solo";
	string randomLvl	= "random";
	string rankedLvl 	= "ranked";
	string statusLvl	= "status";
	string rank_statusLvl = "rank_status";
	
	/// <summary>
	/// Starts true, so Update shows the continue button and types nothing until startIntermission
	/// sets it false.
	/// </summary>
	private bool intermissionDone = true; 
	private int startIndex = 1;
	private int currentIndex = 1;
	private int charsPerframe = 1; //speed at which the letters cascade - otherwise it's too fast
	/// <summary>
	/// Shown first.
	/// </summary>
	private string currentstory = story1;
	private string moraleStory = "Keep in mind that I will only be showing you their 5th attempt. That may be their highest yet, or not. Taking that suggestion counts as one attempt so think about it carefully.";
	private int totalStories = 3; // can change if more scripted 
	/// <summary>
	/// Counts continue presses from 1; continueButtonPressed increments it before testing, so the
	/// first press sees 2.
	/// </summary>
	private int story = 1; // iterator used by continue button
	
	private int story1Hash = Animator.StringToHash("story1");
	private string alienObject = "alien character";
	
	private void Start(){
		GameObject alienObj = GameObject.Find(alienObject);
		anim = alienObj.GetComponent<Animator>();
		// Outside testing mode the intro starts at once with the solo level picked; in testing
		// mode a SetLevel method must set lvl and lvlId before continuing.
		if( !testingMode ){
			startIntermission();
			chooseRandomGameMode();
		}

	}
	
	private void Update(){
		if(!intermissionDone){ // do typewriter effect
			// For a 20-character story, frames show 2, 3, … 20 characters, and the frame that
			// reaches 21 prints the whole string and stops.
			currentIndex = currentIndex + charsPerframe;
			if( currentIndex > currentstory.Length ){
				intermissionDone = true;
				revealMoreIntro( currentstory, currentstory.Length ); // finish it
			}
			else{
				revealMoreIntro( currentstory, currentIndex );
			}
		}
		else{
			// show button
			continueButton.gameObject.SetActive( true );
		}
	}
	
	
	private void revealMoreIntro(string story, int end){
		string shortenIntro= story.Substring(0, end);
		intermissionText.text = shortenIntro;
	}
	
	private void chooseRandomGameMode(){
		// defaults to the solo mode
			lvl = soloLvl;
			lvlId = 1;
	}
	
	public void continueButtonPressed (){
		story ++;
		
		// For solo (lvlId 1) the first press loads the level, since story is already 2; other
		// levels show their explanation, then the morale story, and load on the third press.
		if( story > 1 && lvlId == 1){ // if > 1, we're done with the stories so just move to the appropriate scene. If lvl == solo, don't show the randomizing story because there's no calls back to the server.
			Application.LoadLevel( lvl );
		}

		else if( story < totalStories){ // second set of stories

			// laod new story
			setStory( lvlId );
			// Resetting the index and clearing intermissionDone makes Update type the new story
			// from its first character.
			currentIndex = startIndex;	
			intermissionDone = false;
		}
		
		else if( story == totalStories  ){ // 3 or above is revealing the guess issue
			// morale story
			currentstory = moraleStory;
			currentIndex = startIndex;	
			intermissionDone = false;
		}
		
		else{ // run next index
				Application.LoadLevel( lvl );	
		}
	}
	
	/// <summary>
	/// Maps lvlId 1 to 5 to its explanation; any other id falls back to the random-level text.
	/// </summary>
	private void setStory( int s ){
		switch( s ){
		case 1 :
			currentstory = explainSoloLvl;
			break;
		case 2 :
			currentstory = explainRandomLvl;
			break;
		case 3 :
			currentstory = explainRankedLvl;
			break;
		case 4 :
			currentstory = explainStatusLvl;
			break;
		case 5 :
			currentstory = explainRankedStatusLvl;
			break;
		default:
			currentstory = explainRandomLvl;
			break;
		}
	}
	
	// called by replay intermission button, or from first gameboard page
	public void startIntermission(){

		intermissionDone = false;	
		iTween.ScaleTo( this.textBackground.gameObject, new Vector3( 1f,1f,1f), 2f);
		this.openTextSound.Play();
		// anim is looked up in Start, so a call before Start would find it unset.
		anim.SetTrigger( story1Hash );
	}
	
	public void LoadSoloLevel(){
		Application.LoadLevel(soloLvl);
	}
	
	public void LoadRandomLevel(){
		Application.LoadLevel(randomLvl);
	}
	
	public void LoadRankedLevel(){
		Application.LoadLevel(rankedLvl);
	}
	
	public void LoadStatusLevel(){
		Application.LoadLevel(statusLvl);
	}
	
	public void LoadRankedStatusLevel(){
		Application.LoadLevel(rank_statusLvl);
	}
	
	/// <summary>
	/// Each SetLevel method pairs a scene name with the id that setStory and continueButtonPressed
	/// switch on, then restarts the intro.
	/// </summary>
	public void SetLevelSolo(){
		lvl = soloLvl;
		lvlId = 1;
		startIntermission();
	}
	
	public void SetLevelRandom(){
		lvl = randomLvl;
		lvlId = 2;
		startIntermission();
	}
	
	public void SetLevelRanked(){
		lvl = rankedLvl;
		lvlId = 3;
		startIntermission();
	}
	
	public void SetLevelStatus(){
		lvl = statusLvl;
		lvlId = 4;
		startIntermission();
	}
	
	public void SetLevelRankedStatus(){
		lvlId = 5;
		lvl=rank_statusLvl;
		startIntermission();
	}
	
	public void  ReloadIntermissionLvL(){
		Application.LoadLevel("intermission");
	}
	
	

}
