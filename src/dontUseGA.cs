using UnityEngine;

public class DontUseGA : MonoBehaviour {
	public bool useGA = false;
	
	/// <summary>
	/// The object hides itself when enabled unless useGA is set to true.
	/// </summary>
	void OnEnable() {
		//If GA is not used, disable this object
		if( useGA == false && this.enabled ){
			this.gameObject.SetActive(false);
		}
	}

}
