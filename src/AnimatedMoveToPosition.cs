using UnityEngine;
using System.Collections;

/// <summary>
/// This script will animate the moving item from its original position
/// to the target position set in the editor
/// this script can also reset the position to its original position when disabled
/// </summary>
public class AnimatedMoveToPosition : MonoBehaviour {
	
	//the position to animate to
	public Vector3 positionTarget;
	//the original position of the object
	private Vector3 positionOrignal;
	
	//should we reset the position when disabled
	public bool shouldResetOnDisable;
	//should we loop the animation, this is useful for effects
	public bool shouldLoop;
	
	//the time the animation takes
	public float time = 1.0f;
	//the delay that we should start the animation
	public float delay = 0.1f;
	//should we animate or not
	public bool shouldAnimate = true;
	
	//the type of easing we want to use
	public iTween.EaseType easetype = iTween.EaseType.linear;

	// Use this for initialization
	void Awake () 
	{
		// Captured in Awake, before any OnEnable move, so a reset returns to the editor-placed
		// position.
		positionOrignal = transform.localPosition;
	}
	
	/// <summary>
	/// Runs on every enable, so re-enabling replays the move. With shouldResetOnDisable set, the
	/// object starts again from the original position. With animation off, it jumps straight to the
	/// target instead.
	/// </summary>
	void OnEnable()
	{
		//if we should animate then animate
		if(shouldAnimate)
		{
			//after a delayed amount of time
			StartCoroutine(startAfterDelay());
		}
		else
		{
			//if we should reset then reset the item
			if(shouldResetOnDisable)
				transform.localPosition = positionTarget;
		}
	}
	
	/// <summary>
	/// Uses localPosition to match the "islocal" tween, so parent movement does not affect it.
	/// </summary>
	void OnDisable()
	{
		//if enabled reset our position
		if(shouldResetOnDisable)
			transform.localPosition = positionOrignal;

	}
	
	//the animation 
	IEnumerator startAfterDelay()
	{
		//delay amount of time
		yield return new WaitForSeconds(delay);
		
		//if we are not looping
		if(!shouldLoop)
		{
			//animate normally
			iTween.MoveTo(gameObject,iTween.Hash("position",positionTarget,"time",time,"islocal",true,"easetype",easetype));
		}
		else
		{
			//animate in a loop
			iTween.MoveTo(gameObject,iTween.Hash("position",positionTarget,"time",time,"islocal",true,"easetype",easetype, "looptype",iTween.LoopType.pingPong));
		}
	}
}
