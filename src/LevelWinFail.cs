/*
 * Runs the end-of-level screen on enable. It counts the hunt, hides gameplay objects, logs success
 * or failure to analytics and fills the reward labels; on game over it plays the death effects and
 * reveals the result after a delay. Retry reloads the current scene through the loading scene when
 * energy allows, while menu and next reset the shared Constants counters and return to "Menu 1". A
 * looping coroutine animates trailing dots on the connecting text for as long as this component
 * lives, and most state is shared through the static Constants and PreferenceManager.
 */
using UnityEngine;
using System.Collections;

public class LevelWinFail : MonoBehaviour
{
    public AnimateTweenUsingPositionArray MainScreen;
    public AnimateTweenUsingPositionArray BottomArea;
    public AnimateTweenUsingPositionArray loadingScreen;
    public ErrorScreenHandler errorScreen;

    public TextMesh CashReward;

    public TextMesh HeadShots;

    public TextMesh WingShots;

    public TextMesh TotalReward;

    public TextMesh Message;

    public TextMesh totalKP;
    public TextMesh earnedKP;

    public GameObject WinTitle;

    public GameObject LoseTitle;
    public GameObject MenuButton;
    public GameObject RetryButton;

    public GameObject HudItems;
    public GameObject GameItems;

    public AnimateTweenUsingPositionArray BiteMark;
    public AnimateTweenUsingPositionArray BloodShed;

    int reward;

    int xp;
    public TextMesh connectingScreenTxt;
    /// <summary>
    /// Seconds from enable until the result is revealed; OnEnable sets 4 for a bite death and 2 for
    /// any other death, and ServerCallMissionComplete reads it too.
    /// </summary>
    float waitTime = 4f;
    string messageToShowOnConnectionScreen = "Saving";
    void Start()
    {
        StartCoroutine(LoadingAnim());
    }

    void Update()
    {

    }

    /// <summary>
    /// Cycles ".", "..", "..." one second apart after the current message; while the text is null,
    /// each step waits one frame instead, so every pass of the loop yields.
    /// </summary>
    IEnumerator LoadingAnim()
    {
        for (;;)
        {
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
                yield return new WaitForSeconds(1);
            }
            else
                yield return null;
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
                yield return new WaitForSeconds(1);
            }
            else
                yield return null;
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
                yield return new WaitForSeconds(1);
            }
            else
                yield return null;
        }
    }

    void OnEnable()
    {
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        // The promo flag is set only when all three conditions hold.
        if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo && Constants.retryWithPromoTank)
        {
            Constants.hasPlayedWithPromo = true;
        }
        else
        {
           
        }
        Methods.resumeGame();
        // The hunt count is raised before SetValues, so the score submitted there already includes
        // this hunt.
        PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);
        HudItems.SetActive(false);
        GameItems.SetActive(false);
        Constants.BeginPressed = false;

        SetValues();
        StartCoroutine("ShowAdd");
        if (Constants.isGameOver)
        {
            if (Constants.isDeadByBite)
            {
                // Cleared so a later game over is not treated as a bite death.
                Constants.isDeadByBite = false;
                BiteMark.MoveToPostion(0, false, 0);
                BloodShed.MoveToPostion(0, false, 0.5f);
                waitTime = 4;
            }
            else
            {
                BloodShed.MoveToPostion(0, false, 0);
                waitTime = 2;
                
            }
            // Only game over schedules the reveal; a win leaves BloodShed untouched here.
            Invoke("ShowLevelWinFail", waitTime);
        }
        else
        {          
        }
        AdManager.ShowPHContent("level_complete");
    }

    void ShowLevelWinFail()
    {
        BloodShed.MoveToPostion(1, false, 0);
    }

    IEnumerator ShowAdd()
    {
        yield return new WaitForSeconds(1.5f);

        // Runs 1.5 seconds after enable; the interstitial shows once the play count exceeds 3
        // after this increment, e.g. a count rising from 3 to 4 shows it.
        PreferenceManager.NumberOfTimesGameIsPlayed++;
        PreferenceManager.NumberOfTimesTillSuggestion--;

        if (PreferenceManager.NumberOfTimesGameIsPlayed > 3)
        {
            AdManager.ShowAdmonInterstitial();
        }
    }

    void checkIfSuggestionIsRequired()
    {
        // CHECK FOR FIRST SUGGESTION
        if (Constants.Selected_Level == 4)
        {
            // Level 4 is the only level that queues an upgrade suggestion, of type 0, and it turns
            // off the level-up display.
            Constants.ShouldShowLevelUp = false;
            Constants.UpgradeSuggestionType = 0;
            Constants.shouldShowUpgradeSuggestion = true;
        }
    }

    void OnMainMenu()
    {
        Constants.FromNextOrMenu = true;
        Constants.reset();
        Constants.Total_Dragons =
                Constants.KIll_count_dragons =
                Constants.WingShots =
                Constants.HeadShots = 0;
        // A player who has not seen the tutorial is flagged as coming from it and gets no
        // suggestion check here.
        if (!PreferenceManager.getGameTutorialShowin())
        {
            Constants.isComingFromTutorial = true;
        }
        else
        {
            Constants.isComingFromGameplay = true;
            checkIfSuggestionIsRequired();
        }
        SwitchScreenScript.Target = "Menu 1";
        Application.LoadLevel("LoadingScene");

    }

    public void OnRetry()
    {
        Constants.reset();
        Constants.Total_Dragons =
        Constants.KIll_count_dragons =
        Constants.WingShots =
        Constants.HeadShots = 0;
        // Without enough energy, the retry turns into OnNext, which goes back to the menu instead.
        if (EnergyManager.HasEnoughEnergyToPlay())
        {
            EnergyManager.UseEnergy();
            Constants.Bullet_Fired = 0;
            SwitchScreenScript.Target = Application.loadedLevelName;
            Application.LoadLevel("LoadingScene");
            // Changes the text that LoadingAnim shows on its next step.
            messageToShowOnConnectionScreen = "Loading";
        }
        else
        {
            OnNext();
        }
    }
    void OnMoreGames()
    {
        AdManager.ShowPHContent("more_games");
    }
    void OnNext()
    {
        Constants.FromNextOrMenu = true;
        Constants.reset();
        Constants.Total_Dragons =
                Constants.KIll_count_dragons =
                Constants.WingShots =
                Constants.HeadShots = 0;
        if (!PreferenceManager.getGameTutorialShowin())
        {
            Constants.isComingFromTutorial = true;
        }
        else
        {
            Constants.isComingFromGameplay = true;
            checkIfSuggestionIsRequired();
        }
        SwitchScreenScript.Target = "Menu 1";
        Application.LoadLevel("LoadingScene");
    }


    void SetValues()
    {
        if (Constants.isGameOver)
        {
            // A negative Selected_Level is logged as a contract keyed by PreferenceManager's
            // random level number instead of a level number.
            if (Constants.Selected_Level < 0)
            {
                GA.API.Design.NewEvent(
                            "Contract"
                            + PreferenceManager.getRandomLevelNumber().ToString()
                            + ":Failure");
            }
            else
            {
                GA.API.Design.NewEvent(
                            "Level"
                            + Constants.Selected_Level.ToString()
                            + ":Failure");
            }
        }
        else
        {
            if (Constants.Selected_Level < 0)
            {
                GA.API.Design.NewEvent(
                            "Contract"
                            + PreferenceManager.getRandomLevelNumber().ToString()
                            + ":Success");
            }
            else
            {
                GA.API.Design.NewEvent(
                            "Level"
                            + Constants.Selected_Level.ToString()
                            + ":Success");
            }
            WinTitle.SetActive(true);
            MenuButton.SetActive(true);
            RetryButton.SetActive(false);

        }
        int currentCash = Constants.currentCash;

        int currentCoins = Constants.currentCoin;
        int killPoints = 1;
        // XP is ten percent of the cash, truncated: 250 cash gives 25 and 9 gives 0;
        // Constants.Level_XP keeps that value even on game over, where only the local copy is
        // zeroed below.
        int currentXP = (int)(currentCash * 0.1f);

        reward = currentCash;
        Constants.Level_XP = currentXP;
		Debug.Log("Cash : "+ currentCash);
		Debug.Log("Gold : " + currentCoins);
		Debug.Log("KillPoints : " + killPoints);
        if (Constants.isGameOver)
        {
            CashReward.text = currentCash.ToString();
            HeadShots.text = "0";
            TotalReward.text = currentCoins.ToString();
            Message.text = Constants.Level_Message;
            earnedKP.text = "+" + killPoints;
            currentXP = 0;
            Constants.IsBackAllowed = true;
        }
        else
        {
            CashReward.text = currentCash.ToString();
            // Each headshot shows as 10, e.g. 3 headshots display "30".
            HeadShots.text = (Constants.HeadShots * 10).ToString();
            TotalReward.text = currentCoins.ToString();
            Message.text = Constants.Level_Message;
            earnedKP.text = "+" + killPoints;
            Constants.IsBackAllowed = true;
        }
        // These levels give coins only on their first play: a replay sets the coins and the label
        // to 0, while a first play is marked as played. Any level outside the list is also marked
        // through the else branch.
        int[] firstPlayCoinLevels = { 6, 12, 16 };
        int levelNo = Constants.Selected_Level;
        bool canSetZero = false;
        foreach (int level in firstPlayCoinLevels)
        {
            if (level == levelNo)
            {
                canSetZero = true;
                break;
            }
        }
        if (canSetZero && PreferenceManager.HasPlayedLevelAlready(levelNo))
        {
            currentCoins = 0;
            TotalReward.text = "0";
        }
        else
            PreferenceManager.HasPlayedLevel(levelNo);
        // Receives the coins after the replay check and, on game over, zero XP.
        StartCoroutine(ServerCallMissionComplete(currentCash, currentCoins, killPoints, currentXP));

        PlayServicesManager.SubmitScoreXP(PreferenceManager.getXP());
        PlayServicesManager.SubmitScoreKILLS(PreferenceManager.getKillShots());
        PlayServicesManager.SubmitScoreHUNTS(PreferenceManager.getHuntsNumber());
    }

    void AnimationCall()
    {
        StartCoroutine(AnimateValues());
    }

    IEnumerator AnimateValues()
    {
        // Pulses the four labels one after another, each starting 0.4 seconds after the previous
        // one.
        LeanTween.scale(earnedKP.gameObject, Vector2.one * 1.3f, 0.2f).setLoopPingPong().setLoopCount(2);
        yield return new WaitForSeconds(0.4f);
        LeanTween.scale(totalKP.gameObject, Vector2.one * 1.3f, 0.2f).setLoopPingPong().setLoopCount(2);
        yield return new WaitForSeconds(0.4f);
        LeanTween.scale(CashReward.gameObject, Vector2.one * 1.3f, 0.2f).setLoopPingPong().setLoopCount(2);
        yield return new WaitForSeconds(0.4f);
        LeanTween.scale(TotalReward.gameObject, Vector2.one * 1.3f, 0.2f).setLoopPingPong().setLoopCount(2);
    }

    IEnumerator ServerCallMissionComplete(int cashToGive, int goldToGive, int killPointsToGive, int xpToGive)
    {
        if (Constants.isGameOver)
        {
           
            // The second wait reads waitTime only after the first second, so it sees the value
            // OnEnable set after SetValues started this coroutine: a bite death totals 4 seconds
            // and any other death 2, while a win waits one frame.
            yield return new WaitForSeconds(1);            

            yield return new WaitForSeconds(waitTime - 1);
        }
        else
        {
            yield return null;
        }
    }


}
