/*
 * Loads the intermission scene when the easy level is complete, or reloads the easy level for a
 * replay.
 */
using UnityEngine;

public class EasyLevelLogic : MonoBehaviour {
	private string intermissionScene = "intermission";
	private string easyScene = "easy_level";

	public EasyLevelLogic (){}
	
	public void EasyLevelComplete(){
		Application.LoadLevel(intermissionScene);
	}
	
	public void ReplayEasyLevel(){
		Application.LoadLevel(easyScene);
	}
	
	
}
