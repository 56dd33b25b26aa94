using UnityEngine;

/// <summary>
/// Banner and interstitial ads, none once ads are removed, and content placements through
/// UpsightAdmanager.
/// </summary>
public class AdManager
{
    public static void hideAdmob()
    {
        AdNetwork.HideBanner();
    }

    public static void showAdmob()
    {
        if (!PreferenceManager.AdsRemoved)
        {
            AdNetwork.ShowBanner();
        }
    }

    public static void ShowAdmonInterstitial()
    {
        if (!PreferenceManager.AdsRemoved)
        {
            AdNetwork.ShowInterstitial();
        }
    }

    public static void ShowPHContent(string placement)
    {
        UpsightAdmanager upsight = Object.FindObjectOfType<UpsightAdmanager>();
        if (upsight != null)
        {
            upsight.SendContentRequest(placement);
        }
    }
}
