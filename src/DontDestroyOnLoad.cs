using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour{
	void Awake(){
		// Keeps this object alive through scene loads.
		DontDestroyOnLoad( this.transform.gameObject); // make self persistent
	}
}
