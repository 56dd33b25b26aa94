/*
 * Shows a page of twelve level slots for the player's current level. Earlier slots appear done,
 * the current one is clickable, labelled and pulsing, and later ones appear locked.
 * Constants.LevelSwitchFromMenu chooses the height the screen slides to. The same flag decides
 * whether the level button loads that level through the loading scene or just slides the panel
 * away.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    public GameObject[] levels;
    public float tweenTime;
    int currentLevel;
    public LevelWinFail LevelScript;
    void Start()
    {

    }
    void Update()
    {

    }
    void OnEnable()
    {
        if (Constants.LevelSwitchFromMenu)
        {
            LeanTween.moveLocalY(gameObject, 0f, tweenTime).setEase(LeanTweenType.easeOutBack);
        }
        else
        {
            LeanTween.moveLocalY(gameObject, -270f, tweenTime).setEase(LeanTweenType.easeOutBack);
        }
        // levels must hold at least twelve entries, each with a collider, a tk2dSprite and a child
        // TextMesh.
        currentLevel = PreferenceManager.getLevelNumber();
        // Slot index is (level - 1) % 12. Example: level 14 gives index 1, so slot 0 is done and
        // slots 2 to 11 are locked.
        for (int i = 0; i < 12; i++)
        {
            if (i < (currentLevel - 1) % 12)
            {
                levels[i].collider.enabled = false;
                levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(2);
                levels[i].gameObject.GetComponentInChildren<TextMesh>().text = string.Empty;
                // Cancelling tweens on non-current slots stops a pulse left over from an earlier
                // visit, once the current level has moved on.
                LeanTween.cancel(levels[i]);
            }
            else if (i == (currentLevel - 1) % 12)
            {
                levels[i].collider.enabled = true;
                levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(0);
                levels[i].gameObject.GetComponentInChildren<TextMesh>().text = currentLevel.ToString();
                // Only this slot keeps its collider enabled, so it is the only slot that can be
                // clicked.
                LeanTween.scale(levels[i].gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setLoopPingPong();

            }
            else if (i > (currentLevel - 1) % 12)
            {
                levels[i].collider.enabled = false;
                levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(5);
                levels[i].gameObject.GetComponentInChildren<TextMesh>().text = string.Empty;
                LeanTween.cancel(levels[i]);

            }

        }
        // A multiple of 12 uses the last slot, which the loop has already made current.
        // Example: level 24 uses slot 11.
        if(currentLevel%12==0)
        {       
            // Level 0 also lands here: (0 - 1) % 12 is -1 in C#, so the loop locks every slot, and
            // this block makes slot 11 current with the label "0".
            levels[11].collider.enabled = true;
            levels[11].gameObject.GetComponent<tk2dSprite>().SetSprite(0);
            Debug.Log("CurrentLevel" + currentLevel);
            levels[11].gameObject.GetComponentInChildren<TextMesh>().text = currentLevel.ToString();
            LeanTween.scale(levels[11].gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setLoopPingPong();
        }
       
    }

    public void onBack()
    {
        gameObject.SetActive(false);
        if (Constants.LevelSwitchFromMenu)
        {
            LeanTween.moveLocalY(gameObject, 538.4f, tweenTime).setEase(LeanTweenType.easeOutBack);
        }
        else
            LeanTween.moveLocalY(gameObject, 270.4f, tweenTime).setEase(LeanTweenType.easeOutBack);
    }
    public void onLevelButton()
    {
        if (Constants.LevelSwitchFromMenu)
        {
            // Both level fields get the same value before the loading scene is told to open the
            // "Level" target.
            Constants.selectedLevel = Constants.Selected_Level = currentLevel;
            SwitchScreenScript.Target = "Level";
            Constants.Current_Scene = Constants.Android_Scene.LOADING;
            Application.LoadLevel("LoadingScene");
        }
        else
        {
            LeanTween.moveLocalY(gameObject, 270.4f, tweenTime).setEase(LeanTweenType.easeOutBack);
            gameObject.SetActive(false);
        }
    }
}
