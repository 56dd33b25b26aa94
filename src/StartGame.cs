/*
 * Holds the level until the player taps this object. Start deactivates every engine. The tap hides
 * this object, swaps the drag camera for the follow camera and activates all engines, and because
 * the object hides itself, it works once unless reactivated.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
    public GameObject[] engines;

    public GameObject dragCamera;

    public GameObject followCamera;

    private void Start()
    {
        for (int i = 0; i < this.engines.Length; i++)
        {
            this.engines[i].SetActive(false);
        }
    }

    private void Update()
    {
    }

    private void OnMouseDown()
    {
        base.gameObject.SetActive(false);
        this.dragCamera.SetActive(false);
        this.followCamera.SetActive(true);
        for (int i = 0; i < this.engines.Length; i++)
        {
            this.engines[i].SetActive(true);
        }
    }
}
