using UnityEngine;

public class PhysicsBogie : MonoBehaviour {
	
	public GameObject nextBogie;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		
		// Skips the step while paused, so no gravity force builds up.
		if(Hud.IsPaused)
			return;
		
		// Clears roll every step so the bogie stays upright.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0.0f);
		// Adds extra downward force on top of the rigidbody's own gravity.
		rigidbody.AddForce(Vector3.up  * -100.0f);
		
	}
	
	void OnTriggerExit(Collider col){
		// Enables the next bogie only when this one leaves the tunnel exit trigger.
		if(col.gameObject.tag == "TunnelExitTrigger" && nextBogie != null){
			nextBogie.SetActive(true);
		}
	}
}
