/*
 * Makes this object replay a target's movement 2.5 seconds late. follow samples the target every
 * frame and passes each sample to a new move coroutine. After its wait, move disables TrainFollow
 * and stores the sample, and Update then applies the stored pose while isReplicate is set.
 */
using UnityEngine;
using System.Collections;

public class Bogie : MonoBehaviour {
	public Transform target;
    public float smoothTime;
	public float minDist;
	public float maxDist;
	public float minLerpFactor;
	public float maxLerpFactor;
	public float lerpFactor = 0.01f;
	public bool isReplicate;
	public float dist;
	private float distRatio;
	private float lerpRange;

	public Vector3 position;
	public Vector3 angel;
	public GameObject Anchor;
	// Use this for initialization
	void Start () {
		StartCoroutine("follow");
	}
	
	// Update is called once per frame
	void Update () {
		if(isReplicate){
			transform.position = position;
			transform.eulerAngles = angel;
		}
	}
	IEnumerator follow()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			// Keeps this object's own height; only the target's x and z are followed.
			Vector3 pos = new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z);
			Vector3 ang = new Vector3(target.transform.eulerAngles.x,target.transform.eulerAngles.y,target.transform.eulerAngles.z);

			StartCoroutine(move(pos,ang));
		}
	}

	IEnumerator move(Vector3 pos, Vector3 ang)
	{
		yield return new WaitForSeconds(2.5f);
		if(this.GetComponent<TrainFollow>().enabled)
		{
			this.GetComponent<TrainFollow>().enabled = false;
		}
		isReplicate = true;
		position = pos;
		angel = ang;
	}
}
