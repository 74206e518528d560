/*
 * Mode buttons store a number, and the play button loads the scene matching it; the load methods
 * open scenes by name directly.
 */
using UnityEngine;

public class MenuLogic : MonoBehaviour {

	// Strings for loading the levels
	private string menuScene = "menu";
	private string introScene = "intro";
	private string soloScene = "solo";
	private string randomScene = "random";
	private string statusScene = "status";
	private string rankedScene = "ranked";
	private string ranked_statusScene = "rank_status";

	/// <summary>
	/// Starts at 1, so play loads the solo scene when no mode button was clicked.
	/// </summary>
	private int sceneIndex = 1;

	public void playButtonClicked(){
		// Only 1, 2 and 3 have cases; after the status buttons set 4 or 5, play loads nothing.
		switch(sceneIndex){
		case 1:
			loadSolo();
			break;
		case 2:
			loadRandom();
			break;
		case 3:
			loadRanked();
			break;
		}
	}

	public void soloButtonClicked(){
		sceneIndex = 1;
	}
	
	public void randomButtonClicked(){
		sceneIndex = 2;
	}
	
	public void statusButtonClicked(){
		sceneIndex = 4;
	}

	public void rankedButtonClicked(){
		sceneIndex = 3;
	}

	public void ranked_statusButtonClicked(){
		sceneIndex = 5;
	}

	public void loadSolo(){
		Application.LoadLevel (soloScene);
	}

	public void loadRandom(){
		Application.LoadLevel (randomScene);
	}

	public void loadStatus(){
		Application.LoadLevel (statusScene);
	}

	public void loadRanked(){
		Application.LoadLevel (rankedScene);
	}

	public void loadRanked_Status(){
		Application.LoadLevel (ranked_statusScene);
	}

	public void loadMenu(){
		Application.LoadLevel (menuScene);
	}

	public void loadIntro(){
		Application.LoadLevel (introScene);
	}
	
}
