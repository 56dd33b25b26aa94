/*
 * Runs a scripted tutorial on levels with no stars yet and otherwise just shuts itself off. Start
 * locks the start button, walks the arrow in and keeps it bouncing, then pops up the message panel
 * and types the text. AfterTutorialAction replaces that with a play-button prompt and unlocks the
 * button. tutorialComplete releases the passenger train, hides the arrow and deactivates this
 * object.
 */
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour 
{
	public GameObject		startButton;
	public string			message;
	public Vector3[]		messagePannelPositions;
	public GameObject		MessagePanel;
	public GameObject		Arrow;
	public float			delayForText;
	public GameObject		PlayButtonGlow;
	public GameObject		CompleteOverlay;
	public TextMesh			messageMesh;
	public GameObject[]		passengerTrainBogies;

	public static bool 		tutorialStarted = false;
	private bool			arrowactive;

	IEnumerator Start () 
	{
		// Only a level with zero stars gets the tutorial; any other count goes straight to
		// tutorialComplete without analytics.
		if( PreferenceManager.getEpisodeLevelStars(Constants.selectedEpisode, Constants.selectedLevel) == 0 )
		{
			GAManager.LogDesignEvent("TutorialStart:Episode" + Constants.selectedEpisode + ":Level" + Constants.selectedLevel);
			tutorialStarted = true;
			startButton.GetComponent<BoxCollider>().enabled = false;
			CompleteOverlay.SetActive(true);
			yield return new WaitForSeconds(1.0f);
			if (Constants.selectedLevel == 6 && Constants.selectedEpisode == 3) {
				stopPaggengerTrain ();
			}
			Arrow.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0, delegate(){
				arrowactive = true;
				animateArrow();
				Arrow.GetComponent<Animator>().enabled = true;
			});
			yield return new WaitForSeconds(1.5f);
			MessagePanel.transform.localPosition = messagePannelPositions[0];
			MessagePanel.SetActive(true);
			// Scales from zero to (6, 8, 1); typing starts and tutorialStarted clears only when
			// this tween completes.
			TweenBubble(MessagePanel, Vector3.zero, new Vector3(6f,8f,1f), 1f, LeanTweenType.easeOutElastic, delegate {
				StartCoroutine(AnimateText());
				tutorialStarted = false;
			});
		}
		else
		{
			tutorialComplete( false );
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	private void TweenBubble (GameObject obj, Vector3 scaleFrom, Vector3 scaleTo, float time, LeanTweenType easeType, System.Action onComplete)
	{
		// A zero start scale means the bubble is opening, which plays the popup sound; any other
		// start scale plays the close sound.
		if( scaleFrom == Vector3.zero ) {
			FindObjectOfType<SoundManager> ().playpopupSound ();
		}
		else {
			FindObjectOfType<SoundManager> ().playpopupCloseSound ();
		}
		obj.transform.localScale = scaleFrom;
		// setUseEstimatedTime makes the tween run on real time, so it still plays when the time
		// scale is zero.
		LeanTween.scale(obj, scaleTo, time).setEase(easeType).setUseEstimatedTime(true).setOnComplete(onComplete);
	}
	
	private IEnumerator AnimateText()
	{
		if( message.Length > 0 )
		{
			int length = 1;
			// Spreads delayForText over the characters: a 10-character message with delayForText 2
			// reveals one character every 0.2 s, then waits 2 s more.
			float deltaForText = delayForText / message.Length;
			while( length <= message.Length )
			{
				messageMesh.text = message.Substring( 0, length++ );
				yield return new WaitForSeconds(deltaForText);
			}
			yield return new WaitForSeconds(delayForText);
		}
	}
	
	private void animateArrow()
	{
		// Loops the arrow between positions 2 and 0 through completion callbacks; clearing
		// arrowactive ends the loop after the current hop.
		if( arrowactive ) {
			Arrow.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(2, false, 0f, delegate() {
				if( arrowactive ) {
					Arrow.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0f, delegate() {
						if( arrowactive ) {
							animateArrow();
						}
					});
				}
			});
		}
	}
	
	public void AfterTutorialAction()
	{
		tutorialStarted = true;
		GAManager.LogDesignEvent("TutorialStart:Episode" + Constants.selectedEpisode + ":Level" + Constants.selectedLevel+":TutorialAction");
		// Each step starts in the previous tween's completion callback, so the order is: shrink
		// the panel, stop the arrow and show the glow, pop the glow, then reopen the panel with
		// new text.
		TweenBubble(MessagePanel, new Vector3(6f,8f,1f), Vector3.zero, 0.5f, LeanTweenType.linear, delegate {
			MessagePanel.SetActive(false);
			arrowactive = false;
			Arrow.GetComponent<Animator>().enabled = false;
			Arrow.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0f);
			PlayButtonGlow.SetActive(true);
			// Freezes the passenger train; the episode 3 level 6 branch below releases it again
			// before the new message.
			stopPaggengerTrain();
			TweenBubble(PlayButtonGlow, Vector3.zero, Vector3.one, 1f, LeanTweenType.easeOutBack, delegate {
				MessagePanel.transform.localPosition = messagePannelPositions[1];
				MessagePanel.SetActive(true);
				messageMesh.text = string.Empty;
				if (Constants.selectedLevel == 10 && Constants.selectedEpisode == 1) {
					message = "TRACK HAS BEEN \n CLEARED \n PRESS PLAY TO START  \n THE TRAIN";
				} else if (Constants.selectedLevel == 6 && Constants.selectedEpisode == 3) {
					startPaggengerTrain ();
					message = "PRESS PLAY TO START \n OUR TRAIN SO THAT IT\nREACHES THE TERMINAL \nBEFORE THE SIGNAL OPENS";
				}
				else {
					message = "PRESS PLAY TO START \n THE TRAIN";
				}
				TweenBubble(MessagePanel, Vector3.zero, new Vector3(6f,8f,1f), 1f, LeanTweenType.easeOutElastic, delegate {
					StartCoroutine(AnimateText());
					// The start button becomes clickable only after the second message bubble has
					// opened.
					startButton.gameObject.SetActive(true);
					startButton.GetComponent<BoxCollider>().enabled = true;
				});
			});
		});
	}
	private void stopPaggengerTrain()
	{
		if( passengerTrainBogies != null )
		{
			foreach( GameObject carriage in passengerTrainBogies )
			{
				carriage.GetComponent<Rigidbody>().isKinematic = true;
			}
		}
	}

	private void startPaggengerTrain()
	{
		if( passengerTrainBogies != null )
		{
			foreach( GameObject carriage in passengerTrainBogies )
			{
				carriage.GetComponent<Rigidbody>().isKinematic = false;
			}
		}
	}

	public void tutorialComplete()
	{
		tutorialComplete( true );
	}
	public void tutorialComplete( bool reportGA )
	{
		if( reportGA ) {
			GAManager.LogDesignEvent("TutorialStart:Episode" + Constants.selectedEpisode + ":Level" + Constants.selectedLevel+":TutorialAction:Play");
			GAManager.LogDesignEvent("TutorialStart:Episode" + Constants.selectedEpisode + ":Level" + Constants.selectedLevel+":TutorialAction:Play:TutorialEnded");
		}
		startPaggengerTrain();
		Arrow.SetActive(false);
		tutorialStarted = false;
		// Deactivating this object ends the tutorial, and its coroutines stop with it.
		gameObject.SetActive(false);
	}
}
