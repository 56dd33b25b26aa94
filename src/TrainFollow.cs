/*
 * Moves an object after a target each frame unless the game is paused. A lead car lerps straight
 * toward the target with a distance-scaled factor and faces it, while a bogie copies its target
 * TrainFollow's factor and slides along its own forward axis.
 */
using UnityEngine;
using System.Collections;

public class TrainFollow : MonoBehaviour {
	// Use this for initialization
	public Transform target;
	public float smoothTime;
	public float minDist;
	public float maxDist;
	public float minLerpFactor;
	public float maxLerpFactor;
	public bool isBogie;

	public float lerpFactor = 0.01f;
	public float dist;
	private float distRatio;
	private float lerpRange;
	
	public Vector3 position;
	public GameObject Anchor;
	
	
	void Start ()
	{
		lerpRange = maxLerpFactor - minLerpFactor;
		this.transform.LookAt (target);
		position = target.position;
	}
	// Update is called once per frame
	void Update ()
	{
		if( Hud.IsPaused == true )
		{
			return;	
		}

		dist = Mathf.Abs (Vector3.Distance (target.position, this.transform.position));
		if (isBogie) {
			// Within minDist a bogie gets factor 0, so it neither moves nor turns that frame.
			if (dist > minDist) {
				lerpFactor = target.gameObject.GetComponent<TrainFollow> ().lerpFactor;
				this.transform.LookAt (target.gameObject.GetComponent<TrainFollow>().Anchor.transform);
			} else {
				lerpFactor = 0;
			}

			// The step length is the clamped factor times the distance to the target.
			Vector3 newPos = this.transform.position + this.transform.forward * Mathf.Abs(Vector3.Distance(Vector3.Lerp(this.transform.position, target.position,lerpFactor), this.transform.position));
			
			this.transform.position = Vector3.Lerp (this.transform.position, newPos,1);
		}
		if (!isBogie) {
			if (dist <= minDist) {
				lerpFactor = minLerpFactor;
			} else {
				// minDist 2, maxDist 10, factors 0.05 to 0.25 and dist 6 give 0.05 + 0.5 × 0.2 =
				// 0.15; the factor is then capped at maxLerpFactor.
				lerpFactor = minLerpFactor + ((dist - minDist) / (maxDist - minDist)) * lerpRange;
				if( lerpFactor > maxLerpFactor ) {
					lerpFactor = maxLerpFactor;
				}
				this.transform.LookAt (target);
			}
			this.transform.position = Vector3.Lerp (this.transform.position, target.position, lerpFactor);
		}
		
	}
	IEnumerator follow ()
	{
		while (true) {
			yield return new WaitForSeconds (0.01f);
			this.transform.LookAt (target);
			
			Vector3 pos = new Vector3 (target.transform.position.x, this.transform.position.y, target.transform.position.z);
			
			StartCoroutine ("move", pos);
		}
	}
	
	IEnumerator move (Vector3 pos)
	{
		yield return new WaitForSeconds (0.5f);
		position = pos;
	}
}
