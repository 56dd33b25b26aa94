using UnityEngine;

public class Rotate : MonoBehaviour {
	
	public Rotate()
	{		
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// Turns 100 degrees per second about local up, and deltaTime inside FixedUpdate is the
		// fixed step.
		transform.localRotation *= Quaternion.AngleAxis(100*Time.deltaTime, Vector3.up);
	}
}
