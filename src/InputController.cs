/*
 * Turns a new tap on phones, or a left click in the editor, into a raycast from the main camera.
 * When the hit collider's parent is tagged "Junction", it calls that Junction's OnMouseDown. Input
 * is ignored while the HUD is paused or the tutorial runs.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Hud.IsPaused)
        {
            return;
        }
        if (TutorialScript.tutorialStarted)
        {
            return;
        }
        // Other platforms, such as standalone builds, fall through both branches and get no input.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
           Application.platform == RuntimePlatform.Android)
        {
            if(Input.touchCount > 0)
            {
                if(Input.GetTouch(0).phase==TouchPhase.Began)
                {
                    checkTouch(Input.GetTouch(0).position);
                }
            }
        }
        else if(Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor )
        {
            if(Input.GetMouseButtonDown(0))
            {
                checkTouch(Input.mousePosition);
            }
        } 
	}
    void checkTouch(Vector3 pos)
    {
        RaycastHit hit;
        if(Physics.Raycast(Camera.main.ScreenPointToRay(pos),out hit))
        {
            Debug.Log(hit.collider.name);
        }
        // On a miss, hit keeps its default value, whose collider is null, so this returns.
        if (hit.collider == null)
        {
            return;
        }
        GameObject go=hit.collider.gameObject;
        if (go.transform.parent != null && go.transform.parent.gameObject.tag == "Junction")
        {
            go.transform.parent.GetComponent<Junction>().OnMouseDown();
        }
    }
}
