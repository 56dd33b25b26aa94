/*
 * Toggles a track switch on click. While active, it swaps which of two track colliders is enabled,
 * plays the sound, swings the lever, plays the track animation one way or the other, and counts a
 * move.
 */
using UnityEngine;

public class Turn : MonoBehaviour
{
	public bool isActive = true;
	public GameObject Track1;
	public GameObject Track2;
	public GameObject switchLever;
	
	public int state = 1;
	
	public Animation trackAniamtion;
	public bool isArrowStraight = false;
	public ActionScript tutorialAction;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void onTurn()
	{
		if (isActive) {
            gameObject.audio.Play();
			// State 1 means Track1's collider is on; each turn flips to the other track.
			if (state == 1) {
				Track2.collider.enabled = true;
				Track1.collider.enabled = false;
				state = 2;
			} else {
				Track2.collider.enabled = false;
				Track1.collider.enabled = true;
				state = 1;
			}
			
			//if switch is straight line
			if (isArrowStraight == false) {
				//set arrow flip
				LeanTween.rotateZ (switchLever, 45, 1);
				// Negative speed, starting from the clip's end, plays the first clip backwards.
				trackAniamtion [getAnimationClip (0, trackAniamtion)].speed = -1;
				trackAniamtion [getAnimationClip (0, trackAniamtion)].time = trackAniamtion [getAnimationClip (0, trackAniamtion)].length;
				trackAniamtion.Play ("Turn");
				isArrowStraight = true;
				
			} else {
				//set arrow falt
				LeanTween.rotateZ (switchLever, -45, 1);
				trackAniamtion ["Turn"].speed = 1;
				trackAniamtion [getAnimationClip (0, trackAniamtion)].time = 0;
				trackAniamtion.Play (getAnimationClip (0, trackAniamtion));
				
				isArrowStraight = false;
			}
			Hud.IncrementMoveCounter();
		}
		// This runs even when the switch is inactive.
		if( tutorialAction != null ) {
			tutorialAction.PassTutorialAction();
		}
	}
	/// <summary>
	/// Returns the name of the index-th state in enumeration order, or null when there are fewer
	/// states.
	/// </summary>
	public string getAnimationClip (int index, Animation anim)
	{
		int i = 0;
		foreach (AnimationState state in anim) {
			if (i == index) {
				return state.name;	
			}
			i++;
		}
		return null;
	}

	void OnMouseDown()
	{
		onTurn ();
	}

	public void Activate()
	{
		isActive = true;
	}
	public void deActivate()
	{
		isActive = false;
	}
}
