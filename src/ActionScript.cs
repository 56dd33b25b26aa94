using UnityEngine;

public class ActionScript : MonoBehaviour
{
    public System.Action onTutorialAction;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void PassTutorialAction()
    {

        // Searches the scene on each call; with no TutorialScript present the action is silently
        // ignored.
        TutorialScript tutorial = GameObject.FindObjectOfType<TutorialScript>();
        if(tutorial != null)
        {
            tutorial.AfterTutorialAction();
        }
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
