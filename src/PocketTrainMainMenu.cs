using UnityEngine;

/// <summary>
/// The main menu: unlocks the first episode on the first launch, starts the store's price list,
/// shows the level map of the picked episode and unlocks episodes with cash.
/// </summary>
public class PocketTrainMainMenu : MonoBehaviour
{
    public LevelSelection levelSelection;
    public LevelButtonsInitializer episodes;
    public IAPScreenManager cashStore;

    private bool ignoreInput = false;

    void Awake()
    {
        if (PreferenceManager.isFirstLaunch())
        {
            PreferenceManager.setEpisodeUnlocked(1);
            PreferenceManager.setIsFirstLaunch();
        }
        InAppHandler.initialize();
    }

    /// <summary>
    /// Holds the menu's taps while a popup shows.
    /// </summary>
    public void SetIgnoreInput(bool ignore)
    {
        ignoreInput = ignore;
    }

    void ShowLevels()
    {
        if (ignoreInput)
        {
            return;
        }
        Constants.LevelSwitchFromMenu = true;
        levelSelection.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlocks the selected episode when the saved cash covers it, else opens the cash store. An
    /// episode already unlocked, whose button has not been refreshed yet, is not bought again.
    /// </summary>
    public void UnlockEpisodeWithCash(int cash)
    {
        if (ignoreInput || PreferenceManager.getEpisodeUnlockedStatus(Constants.selectedEpisode))
        {
            return;
        }
        if (PreferenceManager.getPlayerCash() >= cash)
        {
            PreferenceManager.decrementPlayerCash(cash);
            PreferenceManager.setEpisodeUnlocked(Constants.selectedEpisode);
            episodes.refreshEpisodeScreen();
        }
        else
        {
            SetIgnoreInput(true);
            cashStore.SendMessage("onGetCash");
        }
    }
}
