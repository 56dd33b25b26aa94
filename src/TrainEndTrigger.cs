/*
 * On entering a trigger tagged TunnelExitTrigger it calls openTunnel there; on leaving a trigger
 * it re-enables a junction, matched by the parent's tag, or a turn, matched by the collider's own
 * tag.
 */
using UnityEngine;

public class TrainEndTrigger : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "TunnelExitTrigger") {
			col.gameObject.GetComponent<TunnelExit> ().openTunnel ();
			
		}
	}
	void OnTriggerExit (Collider col)
	{
		if (col.gameObject.transform.parent.gameObject.tag == "Junction") {
			col.gameObject.transform.parent.gameObject.GetComponent<Junction> ().ActivateJunction (true);
		}
		if (col.gameObject.tag == "turnTrack") {
			col.gameObject.transform.parent.gameObject.GetComponent<Turn> ().Activate ();
		}
		
	}
	
}
