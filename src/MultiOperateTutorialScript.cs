/*
 * Shows a tutorial only when the selected level has no stars. An arrow tweens in and then loops
 * between two positions, and a message panel pops up and types out its text. After ten more
 * seconds tutorialComplete deactivates the object. The static tutorialStarted flag stays true from
 * the start until the panel's pop finishes.
 */
using UnityEngine;
using System;
using System.Collections;

public class MultiOperateTutorialScript : MonoBehaviour {
	
	public Vector3[] messagePannelPositions;
	
	public GameObject MessagePanel;
	public GameObject Arrow;
	public TextMesh messageMesh;
	public string message;
	public float delayForText;
	
	private bool arrowactive = false;
	public static bool tutorialStarted = false;
	// Use this for initialization
	IEnumerator Start () {
		if(PreferenceManager.getEpisodeLevelStars(Constants.selectedEpisode, Constants.selectedLevel) == 0){
			tutorialStarted = true;
			yield return new WaitForSeconds(1.0f);
			// Moving arrow to right and keep it be within screen range
			Arrow.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0, ()=>{
				arrowactive = true;
				animateArrow();
				Arrow.GetComponent<Animator>().enabled = true;
			});
		
			yield return new WaitForSeconds(1.5f);
			// Popping up message pannel
			MessagePanel.transform.localPosition = messagePannelPositions[0];
			MessagePanel.SetActive(true);
			TweenBubble(MessagePanel, Vector3.zero, new Vector3(6.0f, 8.0f, 1.0f), 1.0f,LeanTweenType.easeOutElastic, ()=>{
				StartCoroutine(AnimateText());
				tutorialStarted = false;
			});
			
			yield return new WaitForSeconds(10.0f);
			tutorialComplete();
		}
		else{
			tutorialComplete();	
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	void TweenBubble(GameObject obj, Vector3 scaleFrom, Vector3 scaleTo, float time, LeanTweenType easeType, Action onComplete) {
		// A zero starting scale is treated as opening and plays the pop-up sound; any other
		// starting scale plays the closing sound.
		if(scaleFrom == Vector3.zero){
			GameObject.FindObjectOfType<SoundManager>().playpopupSound();
		}
		else{
			GameObject.FindObjectOfType<SoundManager>().playpopupCloseSound();
		}
		obj.transform.localScale = scaleFrom;
		LeanTween.scale(obj, scaleTo, time)
				.setEase(easeType)
				.setUseEstimatedTime(true)
				.setOnComplete(onComplete);
	}
	
	private IEnumerator AnimateText(){
		if(message.Length > 0){
			int counter = 1;			
			
			// Spreads delayForText evenly over the characters: 2 seconds over 40 characters gives
			// 0.05 seconds per letter. The Length > 0 check above keeps this from dividing by
			// zero.
			float deltaForText = delayForText/message.Length;
				
			while(counter <= message.Length){
				messageMesh.text = message.Substring(0, counter++);
				yield return new WaitForSeconds(deltaForText);
			}
			yield return new WaitForSeconds(delayForText);
		}
	}
	
	void animateArrow(){
		if(arrowactive){
			Arrow.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(2, false, 0, ()=>{
				// Each callback rechecks arrowactive, so clearing the flag stops the loop after
				// the current move finishes.
				if(arrowactive){
					Arrow.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0, ()=>{
						if(arrowactive){
							animateArrow();
						}
					});
				}
			});
			
		}
	}
	
	public void tutorialComplete(){
		tutorialStarted = false;
		gameObject.SetActive(false);
	}
}
