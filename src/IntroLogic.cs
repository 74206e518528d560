using UnityEngine;
using UnityEngine.UI;

public class IntroLogic : MonoBehaviour {

	private const string easyLevel = "easy_level";

	// a story that will be rendered to the user.
	private const string story1 = "An intergalactic federation has sent an ambassador. And you just happen to be the first person the Alien runs into!\n ";
	private const string story2 = @"The alien wishes to test the intelligence of humans. He has brought a puzzle which he wants you to solve. You have 25 attempts to get the maximum score (of 12 points)!";
	private const string story3 = @"An attempt at solving the puzzle must be in the aliens symbol system. During the game, try different combinations of symbols, see what score you get, and try to improve!";
	private const string story4 = @"Good thing you brought your trusty old clipboard with you! Your previous answers will be noted onto this, so you can more easily decipher the puzzle. You can use your clipboard at any time by clicking the ""Consult Notes"" button.";
	private const string story5 = @"If you succeed, humans are deemed worthy and you will be invited into the intergalactic federation!";
	private const string story6 = @"..(Otherwise they will go ahead with their plans to build an intergalactic highway and destroy planet Earth in the process!)";
	private const string story7 = @"The fate of mankind rests upon your shoulders!";
	private const string backgroundName = "Quad";


	public Text introText;
	public Text clickHint;
	public PanelBehaviour introPanel;
	
	public RectTransform textBackground;
	public RectTransform clipBoardRect;
	public AudioSource openTextSound;
	public RectTransform skip;
	public RectTransform next;
	public Transform highway;

	public IntroVoiceOver voiceOver;

	/// <summary>
	/// Starts at 0 because startIndex increments it before use, so the first click shows story 1.
	/// </summary>
	private int story = 0; // index of the story which is currently being written to the user.
	/// <summary>
	/// True until the first startIntro, so Update writes nothing before the intro begins.
	/// </summary>
	private bool introDone = true; // determines if the intro text should still be updated.

	private int startIndex = 1; // First character to render in the intro text.
	private int currentIndex = 1; // where in the intro are we?
	private int charsPerframe = 1; // how many characters to show per frame
	private string currentstory = story1; // the current story being rendered to the user.
	private int totalStories = 7; // The number of stories in the intro

	private bool waitingOnEntry = true; // waiting on the TextBox in Bits Entry to open

	private int storyPopUpBits = 3;
	private int storyPopUpClipboard = 4;
	private int storyThrowDownHighway = 6;

	
	// Update is called once per frame
	void Update () {
		if(!introDone){
			
			currentIndex += charsPerframe;
			
			// Once the index passes the end, the full text is shown and typing stops; this also
			// keeps Substring within range.
			if(currentIndex > currentstory.Length){
				introDone = true;
				
				revealMoreIntro(currentstory, currentstory.Length);
				
				// The highway drops when story 6 has finished typing, not when it starts (or when
				// Next cuts its typing short, in startIntro).
				if(story == storyThrowDownHighway){
					moveHighWayDown();
				}
			} else {
				revealMoreIntro(currentstory, currentIndex);
			}
		}
	}

	public void startIntro(){
		// Clicks are ignored while the entry text box is still opening.
		if(!waitingOnEntry){
			if(story == storyThrowDownHighway && !introDone){
				moveHighWayDown();
			}
			story ++;//start at the first story
			// After the last story the scene changes, but setStory still runs on this frame and
			// gets the default empty text.
			if(story > totalStories){
				Application.LoadLevel(easyLevel);
			}
			setStory(story);
			currentIndex = startIndex;
			introDone = false;

			// Story 6 stays silent, so voice clips stay one per spoken story and the clip index
			// never lines up with the story number.
			if (story != storyThrowDownHighway)
				voiceOver.PlayNext ();
			else
				voiceOver.StopCurrent(); // We want to stay silent if the highway starts crashing.
			
			// if this is the first story, scale the textbackground panel from 0.
			if(story == 1){
				iTween.ScaleTo(textBackground.gameObject, new Vector3(1f, 1f, 1f), 2f);
				openTextSound.Play();
			}

			// if this is the bits popup, scale the intro icon.
			if(story == storyPopUpBits){
				introPanel.gameObject.SetActive(true);
				iTween.ScaleTo(introPanel.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 4f);
				clickHint.gameObject.SetActive(true);
			} else {
				iTween.ScaleTo(introPanel.gameObject, new Vector3(0f, 0f, 0f), 4f);
				clickHint.gameObject.SetActive(false);
			}

			// Scale the clipboard
			if(story == storyPopUpClipboard){
				clipBoardRect.gameObject.SetActive(true);
				iTween.ScaleTo(clipBoardRect.gameObject, new Vector3(0.5f, 0.5f, 0.5f), 4f);
			} else {
				iTween.ScaleTo(clipBoardRect.gameObject, new Vector3(0f, 0f, 0f), 4f);
			}
		}
	}

	private void moveHighWayDown(){

		// Each child of the highway drops 15 units over one second.
		foreach ( Transform curObject in highway){
			Vector3 position = curObject.position;
			position.y -= 15f;
			iTween.MoveTo(curObject.gameObject, position, 1f);
		}
		
		GameObject music = GameObject.Find("Sound/BeamMeDown");
		if(music){
			music.GetComponent<AudioSource>().Play();
		}
	}
	
	
	public void setWaitingOnEntry(bool b){
		waitingOnEntry = b;
	}
	
	private void setStory(int index){
		switch(index){
		case 1:
			currentstory = story1;
			break;
		case 2:
			currentstory = story2;
			break;
		case 3:
			currentstory = story3;
			break;
		case 4:
			currentstory = story4;
			break;
		case 5:
			currentstory = story5;
			break;
		case 6:
			currentstory = story6;
			break;
		case 7:
			currentstory = story7;
			break;
		default:
			currentstory = string.Empty;
			break;
		}
	}

	private void revealMoreIntro(string story, int end){
		// end must not exceed story.Length; Update keeps to this by clamping to the length.
		string morestory = story.Substring(0, end);
		introText.text = morestory;
	}

	public void skipButton(){
		Application.LoadLevel(easyLevel);
	}
	
	public void revealSkipButton(){
		skip.gameObject.SetActive(true);
	}
	
	public void revealNextButton(){
		next.gameObject.SetActive(true);
	}
}
