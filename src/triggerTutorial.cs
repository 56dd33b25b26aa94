/*
 * Activates the assigned tutorial object when triggerTutorialON is called.
 */
using UnityEngine;

public class triggerTutorial : MonoBehaviour
{
    public GameObject tutorial;

    public void triggerTutorialON()
    {
        tutorial.SetActive(true);
    }
}
