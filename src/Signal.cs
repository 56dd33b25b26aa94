/*
 * Runs a tap-driven signal. A tap turns it red, enables the stop trigger, loops its sound and
 * rotates the blocker to 0 degrees on z. Update then counts time until TimeToStop passes, turns
 * the signal green, rotates the blocker to 80 degrees and restarts the engine registered through
 * RegisterEngine. An AudioSource is needed on the same object.
 */
using UnityEngine;

public class Signal : MonoBehaviour
{
    public ActionScript tutorialAction;

    public GameObject triggerToStop;

    public GameObject triggerToStart;

    public float TimeToStop;

    public GameObject lightGreen;

    public GameObject lightRed;

    public GameObject blocker;

    private float timer;

    private bool startTimer;

    /// <summary>
    /// Holds one engine only: a later RegisterEngine replaces it. It is kept after green, so later
    /// cycles restart it again.
    /// </summary>
    private Engine engineToStop;

    private void Start()
    {
    }

    private void Update()
    {
        if (this.startTimer)
        {
            this.timer += Time.deltaTime;
        }
        // A second tap does not reset timer, so tapping again while red does not lengthen the red
        // phase. With TimeToStop 5 and a second tap at 3 s, the signal still turns green on the
        // first frame past 5 s.
        if (this.timer > this.TimeToStop)
        {
            this.timer = 0f;
            this.onSignalGreen();
        }
    }

    private void OnMouseDown()
    {
        this.onSignalRed();
        if (this.tutorialAction != null)
        {
            this.tutorialAction.PassTutorialAction();
        }
    }

    private void onSignalRed()
    {
        this.lightRed.SetActive(true);
        this.lightGreen.SetActive(false);
        this.triggerToStop.SetActive(true);
        base.gameObject.GetComponent<AudioSource>().loop = true;
        base.gameObject.GetComponent<AudioSource>().Play();
        this.startTimer = true;
        LeanTween.rotateLocal(this.blocker, new Vector3(0f, 0f, 0f), 1f).setEase(LeanTweenType.easeOutBack);
    }

    private void onSignalGreen()
    {
        this.lightGreen.SetActive(true);
        this.lightRed.SetActive(false);
        base.gameObject.GetComponent<AudioSource>().Stop();
        this.startTimer = false;
        LeanTween.rotateLocal(this.blocker, new Vector3(0f, 0f, 80f), 1f).setEase(LeanTweenType.easeOutBack);
        if (this.engineToStop != null)
        {
            this.engineToStop.startEngine();
        }
    }

    public void RegisterEngine(Engine e)
    {
        this.engineToStop = e;
    }
}
