/*
 * Makes an object pulse: each frame its x and y scale move by intensity per second, bouncing
 * between 1 − limit and 1 + limit. Disabling the object resets its scale to one.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {
		
	private float sc = 0;
	private float offset = -1;
		
	public float intensity = 1.0f;
	public float limit = 1.0f;
		
	// Use this for initialization
	void Start () {
		sc = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		sc = sc + (offset) * intensity * Time.deltaTime;
		if(sc > 1 + limit){
			sc = 1 + limit;
			offset = -1;
		}
		else if(sc < 1 - limit){
			sc = 1 - limit;
			offset = 1;
		}
		transform.localScale = new Vector3(sc, sc, 1.0f);
	}
	
	void OnDisable(){
		transform.localScale = new Vector3(1f,1f,1f);
	}
}
