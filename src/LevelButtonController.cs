/*
 * Sets one episode button to its unlocked or locked look and forwards play and unlock presses to
 * the LevelButtonsInitializer passed to init, which must run before either press.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour {
    public GameObject currentState;
    public GameObject lockedState;
    private LevelButtonsInitializer initHandler;

    public int Episode = 1;

    public int unlockCash = 1;

    /// <summary>
    /// Static, so shared by every button; the initializer resets it to 1, and each unlocked button
    /// raises it to its own name's number, e.g. unlocked buttons "1" and "3" leave 3.
    /// </summary>
    public static int MaxUnlockedLevel = 1;

    public void init(int currentCash, LevelButtonsInitializer initalizer)
    {
        initHandler = initalizer;

        currentState = transform.FindChild("SerialCurrent").gameObject;
        lockedState = transform.FindChild("SerialNew").gameObject;
        if (PreferenceManager.getEpisodeUnlockedStatus(Episode))
        {
            currentState.SetActive(true);
            lockedState.SetActive(false);
            // The GameObject name must parse as an integer, or int.Parse throws.
            if (int.Parse(gameObject.name) > MaxUnlockedLevel)
            {
                MaxUnlockedLevel = int.Parse(gameObject.name);
            }
        }
        else
        {
            currentState.SetActive(false);
            lockedState.SetActive(true);
        }       
    }

    void OnSerialHuntPressed()
    {
        GAManager.LogDesignEvent("Splash:Menu:Play:Episode" + Episode);
        initHandler.LevelSelected(this);
    }

    void UnlockEpisode()
    {
        GAManager.LogDesignEvent("Splash:Menu:Play:Episode" + Episode + ":Unlock");
        initHandler.unlockEpisode(this);
    }
}
