/*
 * When entering a trigger, fires that object's triggerTutorial component if it has one; otherwise,
 * for a collider tagged triggerPassengerTutorial, runs AfterTutorialAction on the scene's
 * TutorialScript if one exists.
 */
using UnityEngine;

public class TrainEndTriggerForTutorial : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.GetComponent<triggerTutorial>() != null)
		{
			col.gameObject.GetComponent<triggerTutorial>().triggerTutorialON();
		}
		else if(col.gameObject.tag.Equals("triggerPassengerTutorial"))
		{
			TutorialScript tutorial = GameObject.FindObjectOfType<TutorialScript>();
			if(tutorial != null)
			{
				tutorial.AfterTutorialAction();
			}
		}
	}

}
