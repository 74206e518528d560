using UnityEngine;

public class Rotator : MonoBehaviour 
{
	/** The transform that will be used */
	private Transform rotator;
	
	/** The rotation scaling */
	public float x_rotSpeed;
	public float z_rotSpeed;
	public float y_rotSpeed;
	
	void Start () 
	{
		rotator = gameObject.transform;
	}
	
	/**
	 * Update is called once per frame and all transformation occurs.
	 */
	void Update ()
	{
		// Speeds are degrees per second per axis; multiplying by deltaTime keeps the turn rate
		// independent of frame rate.
		rotator.Rotate(Time.deltaTime * x_rotSpeed, Time.deltaTime * y_rotSpeed, Time.deltaTime * z_rotSpeed);
	}
}
