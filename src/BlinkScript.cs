/*
 * Sets the object to a shared height on start and, on each enable, toggles its renderer on and off
 * every BlinkTime seconds.
 */
using UnityEngine;
using System.Collections;

public class BlinkScript : MonoBehaviour {
	public float BlinkTime;
	
	/// <summary>
	/// Shared by all instances; Start replaces only the y coordinate with it.
	/// </summary>
	public static float WarningDiscHeight = -0.1f;
	// Use this for initialization
	void Start () {
		transform.position = new Vector3(transform.position.x, WarningDiscHeight, transform.position.z);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnEnable() {
		StartCoroutine("StartBlinking");
	}
	
	void OnDisable() {
	}
	
	IEnumerator StartBlinking()
	{
		while(true){
		yield return new WaitForSeconds(BlinkTime);
		renderer.enabled = !renderer.enabled;
		}
	}
}
