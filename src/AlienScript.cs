/*
 * Plays the alien's reply: answerAnimationTrigger sets a random response number and the Answered
 * trigger on the animator, then fills the speech bubble's child Text with a random string of
 * capital letters built from a clock-seeded System.Random.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class AlienScript : MonoBehaviour {

    public RectTransform alienSpeechBubble;
    
	private Animator anim;

	/// <summary>
	/// Casting the tick count to int keeps only its low bits for the seed.
	/// </summary>
	System.Random random = new System.Random((int)System.DateTime.Now.Ticks);

	int answerHash = Animator.StringToHash ("Answered");
	int randomResponseHash = Animator.StringToHash ("randomResponse");
	int randomTextSizeUpper = 30;
	int randomTextSizeLower = 20;

	void Start () 
	{
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Answers the animation trigger.
	/// </summary>
	public void answerAnimationTrigger()
	{
		// The integer overload of Random.Range excludes its maximum, so the response is 1 to 4.
		anim.SetInteger (randomResponseHash, Random.Range (1, 5));
		anim.SetTrigger (answerHash);
		randomAlienText ();
	}

	/// <summary>
	/// Randoms the alien text.
	/// </summary>
	public void randomAlienText()
	{
		Text childTextComponent = alienSpeechBubble.gameObject.GetComponentInChildren<Text> ();
		
		if (childTextComponent) 
		{
			// Length is 20 to 29, because the upper bound is excluded.
			childTextComponent.text = randomString (Random.Range (randomTextSizeLower, randomTextSizeUpper));
		} 
		else 
		{
			Debug.Log ("failed to get Text Component in AlienScript");
		}
	}

	/// <summary>
	/// Randoms the text.
	/// </summary>
	/// <returns>The text.</returns>
	/// <param name="size">Size.</param>
	string randomString(int size)
	{
		StringBuilder builder = new StringBuilder ();
		char ch;
		for (int i = 0; i < size; i++) 
		{
			// NextDouble is in [0, 1), so 26 times it plus 65, floored, gives codes 65 to 90, A to
			// Z; for example 0.5 gives 78, 'N'.
			ch = System.Convert.ToChar(System.Convert.ToInt32(System.Math.Floor(26 * random.NextDouble() + 65)));
			builder.Append(ch);
		}
		
		return builder.ToString();
	}
}
