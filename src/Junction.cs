/*
 * Rotates a junction a quarter turn for each accepted tap, counting a move and notifying an
 * optional tutorial action.
 */
using UnityEngine;

public class Junction : MonoBehaviour
{


    public ActionScript tutorialAction;
    public bool isActive = true;
    bool isRotating = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnMouseDown()
    {
        if (isActive && !isRotating)
        {
            gameObject.GetComponent<AudioSource>().Play();
            isRotating = true;
            Hud.IncrementMoveCounter();
            // iTween RotateBy treats y as a fraction of a full turn, so 0.25 is 90 degrees over
            // one second; its oncomplete message reaches OnCompelte, which clears isRotating, so
            // taps during a turn are ignored.
            iTween.RotateBy(gameObject, iTween.Hash("y", .25f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompelte"));
        }
        // Runs even for an inactive or rotating junction.
        if (tutorialAction != null) {
            tutorialAction.PassTutorialAction();
        }
    }
    void OnCompelte()
    {
        isRotating = false;
    }
    public void ActivateJunction(bool pIsActive)
    {
        isActive = pIsActive;
    }
}
