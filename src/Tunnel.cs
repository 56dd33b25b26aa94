/*
 * Swallows a train entering this trigger and respawns it. Each train-tagged collider is hidden
 * half a second after entry and the engine's bogie count is recorded. Once every bogie has
 * entered, the engine, its anchor and its bogies are moved to respaenTransform.
 */
using UnityEngine;
using System.Collections;

public class Tunnel : MonoBehaviour
{
	// Use this for initialization
	public Transform respaenTransform;
	public GameObject remoteTriggerObj;
	
	private Engine engine;
	int totalBogies = 1;
	
	int bogiesCount = 1;
	void Start ()
	{
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}
	void OnTriggerEnter (Collider col)
	{
		
		StartCoroutine (onTrainEnter (col));
		
		
	}
	IEnumerator onTrainEnter (Collider col)
	{
		yield return new WaitForSeconds (0.5f);
		if (col.gameObject.tag == "Engine" || col.gameObject.tag == "Bogie" || col.gameObject.tag == "PassengerTrain") {
			
			col.gameObject.SetActive (false);
			if (col.gameObject.tag == "Engine") {
                engine = col.gameObject.GetComponent<Engine>();
				// The engine has to enter before its bogies; until then totalBogies is 1.
				totalBogies = col.gameObject.GetComponent<Engine> ().bogies.Length;
                col.gameObject.GetComponent<Engine>().Anchor.gameObject.SetActive(false);
			} else {
                Debug.LogError(col.name);
				if (col.gameObject.GetComponent<PhysicsBogie> ().nextBogie != null) {
					yield return new WaitForSeconds (0.1f);
					// Gives the following bogie a forward velocity of 20.
					col.gameObject.GetComponent<PhysicsBogie> ().nextBogie.GetComponent<Rigidbody> ().velocity = col.gameObject.GetComponent<PhysicsBogie> ().nextBogie.transform.forward * 20;
				}
				bogiesCount++;
			}
			// Counting starts at 1, so with three bogies the third arrival makes 4 = 3 + 1.
			if (bogiesCount == totalBogies + 1) {
				// Cancels the other pending entry coroutines on this component before the respawn
				// starts.
				StopAllCoroutines ();
				StartCoroutine (transformTrain ());
			}
			
			
		}
		
	}
	IEnumerator transformTrain ()
	{
		remoteTriggerObj.SetActive(false);
		engine.transform.position = respaenTransform.position;
		engine.transform.eulerAngles = respaenTransform.eulerAngles;
		engine.Anchor.position = respaenTransform.position;
		engine.Anchor.eulerAngles = respaenTransform.eulerAngles;
		engine.GetComponent<Rigidbody>().velocity = Vector3.zero;
		for (int i = 0; i<engine.bogies.Length; i++) {
			engine.bogies [i].transform.position = respaenTransform.position;
			engine.bogies [i].transform.eulerAngles = respaenTransform.eulerAngles;
		}

        engine.Anchor.gameObject.SetActive(true);
		engine.gameObject.SetActive (true);
		bogiesCount = 1;
		// remoteTriggerObj stays off for 10 seconds after the respawn.
		yield return new WaitForSeconds(10.0f);
		remoteTriggerObj.SetActive(true);
	}
}
