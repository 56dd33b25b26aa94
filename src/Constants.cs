/*
 * Holds static fields that every scene reads and writes directly, with no locking or saving. reset
 * clears part of a run's results, the gun-unlock pair keeps one flag per gun id in PlayerPrefs,
 * getPlayerXp reads through PreferenceManager, and ResolveTextSize wraps text at spaces.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values shared between scenes: the player's choices, the current run's results, the store's
/// flow and prices, and the promo weapon.
/// </summary>
public class Constants
{
    public enum Android_Scene { LOADING, LEVELFAILCOMPLETE }

    public class WeaponInfo
    {
        public long id;
        public string name;
        public int buyingAmount;
        public int discountedbuyingAmount;
    }

    public static Android_Scene Current_Scene;

    public static int selectedEpisode = 1;
    /// <summary>
    /// selectedLevel and Selected_Level are two separate fields; nothing here keeps them equal.
    /// </summary>
    public static int selectedLevel = 1;
    public static int Selected_Level = 1;
    public static bool LevelSwitchFromMenu = true;

    public static string IAPEventFlowString = string.Empty;
    public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string>();
    public static bool CashSelected = false;
    public static bool isAmazonBuild = false;
    public static string currentSelectedGunRate = "AirGunRate1";

    public static int currentCash;
    public static int currentCoin;
    public static int Level_XP;
    public static string Level_Message = string.Empty;
    public static bool isGameOver;
    public static bool isDeadByBite;
    public static bool BeginPressed;
    public static bool FromNextOrMenu;
    public static bool IsBackAllowed;
    public static bool isComingFromTutorial;
    public static bool isComingFromGameplay;
    public static bool ShouldShowLevelUp;
    public static bool shouldShowUpgradeSuggestion;
    public static int UpgradeSuggestionType;
    public static int Total_Dragons;
    public static int KIll_count_dragons;
    public static int WingShots;
    public static int HeadShots;
    public static int Bullet_Fired;

    public static bool shouldShowPromoWeapon;
    public static bool hasPlayedWithPromo;
    public static bool retryWithPromoTank;
    public static WeaponInfo discountedWeaponInfo;

    /// <summary>
    /// Clears the run's results before the next run.
    /// </summary>
    public static void reset()
    {
        // Only these seven values are cleared; the shot, kill and dragon counts, the promo flags
        // and the store state keep theirs.
        currentCash = 0;
        currentCoin = 0;
        Level_XP = 0;
        Level_Message = string.Empty;
        isGameOver = false;
        isDeadByBite = false;
        Bullet_Fired = 0;
    }

    public static bool getIsGunUnLocked(int id)
    {
        // The key is GunUnlocked plus the id, such as GunUnlocked3; a key never set reads 0, so a
        // gun counts as locked until setIsGunUnLocked stores 1.
        return PlayerPrefs.GetInt("GunUnlocked" + id, 0) == 1;
    }

    public static void setIsGunUnLocked(int id, bool unlocked)
    {
        PlayerPrefs.SetInt("GunUnlocked" + id, unlocked ? 1 : 0);
    }

    public static int getPlayerXp()
    {
        return PreferenceManager.getXP();
    }

    /// <summary>
    /// Breaks the text at spaces into lines of at most maxLength characters; a longer word keeps a
    /// line of its own.
    /// </summary>
    public static string ResolveTextSize(string text, int maxLength)
    {
        // With maxLength 9, "go to the depot" builds go, go to, then go to the (exactly 9 fits);
        // adding depot would make 15, so the result is "go to the\ndepot". Empty text returns
        // empty.
        string result = string.Empty;
        string line = string.Empty;
        foreach (string word in text.Split(' '))
        {
            if (line.Length > 0 && line.Length + 1 + word.Length > maxLength)
            {
                result += line + "\n";
                line = word;
            }
            else
            {
                line = line.Length > 0 ? line + " " + word : word;
            }
        }
        return result + line;
    }
}
