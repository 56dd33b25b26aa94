/*
 * Makes an object chase a target: a coroutine samples the target's x and z every 0.01 s and writes
 * each sample to position half a second later. Update uses the distance to that delayed point to
 * choose lerpFactor, then steps the object along its own facing.
 */
using UnityEngine;
using System.Collections;

public class Train2 : MonoBehaviour
{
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
		StartCoroutine("follow");
	}
	
	// Update is called once per frame
	void Update ()
	{
        dist = Mathf.Abs(Vector3.Distance(position, this.transform.position));
        if (isBogie)
        {
            this.transform.LookAt(target.gameObject.GetComponent<TrainFollow>().Anchor.transform);

            if (dist > minDist)
            {
                lerpFactor = target.gameObject.GetComponent<TrainFollow>().lerpFactor;
            }
            else
            {
                lerpFactor = 0;
            }
            
        }
        if(!isBogie)
        {
            this.transform.LookAt(target);
            if (dist <= minDist)
            {
                lerpFactor = minLerpFactor;
            }
            else
            {
                // Scales linearly above minDist with no upper clamp; minDist 1, maxDist 5, factors
                // 0.1 to 0.5 and dist 3 give 0.1 + 0.5 × 0.4 = 0.3.
                lerpFactor = minLerpFactor +((dist - minDist)/(maxDist-minDist))*lerpRange;
            }
        }
		
		// The step length is lerpFactor (clamped to 0..1 by Lerp) times the distance to the
		// target, taken along transform.forward rather than straight at the target.
		Vector3 newPos = this.transform.position + this.transform.forward * Mathf.Abs(Vector3.Distance(Vector3.Lerp(this.transform.position, target.position,lerpFactor), this.transform.position));
		
		this.transform.position = Vector3.Lerp (this.transform.position, newPos,1);
		
		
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
