/*
 * Drives the intro alien: it waits until the animator's layer 0 reaches the idle state, then, once
 * only, stops the background parallax, tells the intro logic to start, shows the next control,
 * turns the alien and reveals the skip button. After that, each next press advances a story
 * counter and fires a matching animator trigger. Start must have looked up the three scene objects
 * by name before Update runs, or Update fails on null references.
 */
using UnityEngine;

public class AlienIntro : MonoBehaviour {

	const string backgroundName = "Quad";
	const string intLogName = "IntroLogic";

	private IntroLogic intLog;
	private SimpleParallax parallax;
	private Animator anim;
	private GameObject alienParent;

	public GameObject next;

	//animator parameters
	int idleStateHash = Animator.StringToHash ("Base Layer.idle");
	int story1Hash = Animator.StringToHash ("story1");
	int story2Hash = Animator.StringToHash ("story2");
	int story3Hash = Animator.StringToHash ("story3");
	int story6Hash = Animator.StringToHash ("story6");

	/// <summary>
	/// Set on the first idle frame so the start-up block in Update runs only once, even though the
	/// animator stays idle for many frames.
	/// </summary>
	bool doneFlying;

	int storyCurrent;
	/// <summary>
	/// handleNext fires triggers for counter values 1 to 7; later presses do nothing.
	/// </summary>
	int storyCount = 7;

	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator>();
		parallax = GameObject.Find (backgroundName).GetComponent<SimpleParallax>();
		intLog = GameObject.Find (intLogName).GetComponent<IntroLogic>();
		alienParent = GameObject.Find("alienParent");
	}
	
	// Update is called once per frame
	void Update () 
	{
		AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		
		// fullPathHash includes the layer name, so it is compared with the "Base Layer.idle" hash.
		if (stateInfo.fullPathHash == idleStateHash && !doneFlying) 
		{
			parallax.stopParallax ();
			intLog.setWaitingOnEntry (false);
			intLog.startIntro();
			doneFlying = true;
			next.gameObject.SetActive(true);

			rotateAlien ();
			
			intLog.revealSkipButton();
		}
	}

	/// <summary>
	/// Handles the next button.
	/// </summary>
	public void handleNext()
	{
		// storyCurrent starts at 0, so the first press fires story1.
		storyCurrent++;
		if (storyCurrent <= storyCount) 
		{
			setTrigger (storyCurrent);
		}
	}

	/// <summary>
	/// Sets the trigger.
	/// </summary>
	/// <param name="i">The index.</param>
	void setTrigger(int i)
	{
		switch (i) 
		{
		case 1: anim.SetTrigger (story1Hash); 
			break;
		case 2: anim.SetTrigger (story2Hash); 
			break;
		case 3: anim.SetTrigger (story3Hash); 
			break;
		case 6: anim.SetTrigger (story6Hash); 
			break;
		// Values 4, 5 and 7 have no case of their own and fire story1.
		default: anim.SetTrigger (story1Hash); 
			break;
		}
	}

	/// <summary>
	/// Rotates the alien.
	/// </summary>
	void rotateAlien()
	{
		float amount = 80.0f;
		// Adds 80 degrees to the current yaw, for example 10 becomes 90, and tweens there over 4
		// seconds.
		Vector3 rotLeft = alienParent.transform.rotation.eulerAngles;
		rotLeft.y += amount;
		iTween.RotateTo(alienParent,rotLeft,4);
	}
}
