using System;
using System.Collections.Generic;

/// <summary>
/// The game's side of the app store: prices, cash-pack purchases and the remove-ads state.
/// A purchase's completion and cancel handlers are let go once that purchase has ended.
/// </summary>
public class InAppHandler
{
    public const string RemoveAdsProduct = "removeads";

    private static string[] cashProducts = { "cash1", "cash2", "cash3", "cash4", "cash5", "cash6", "cash7" };
    private static int[] cashAmounts = { 650, 3100, 5500, 7500, 12500, 45000, 45000 };

    public static event Action<int> CashPurchased;
    public static event Action InAppCompleted;
    public static event Action InAppCanceled;
    public static event Action<bool> AdStatusRecieved;

    /// <summary>
    /// Fills the price list from the store and reports whether ads were bought away.
    /// </summary>
    public static void initialize()
    {
        foreach (KeyValuePair<string, string> price in StoreBilling.Prices)
        {
            Constants.InApp_PriceList[price.Key] = price.Value;
        }
        if (AdStatusRecieved != null)
        {
            AdStatusRecieved(StoreBilling.Owned.Contains(RemoveAdsProduct));
        }
    }

    public static void Purchase_Cash1() { PurchaseCash(0); }
    public static void Purchase_Cash2() { PurchaseCash(1); }
    public static void Purchase_Cash3() { PurchaseCash(2); }
    public static void Purchase_Cash4() { PurchaseCash(3); }
    public static void Purchase_Cash5() { PurchaseCash(4); }
    public static void Purchase_Cash6() { PurchaseCash(5); }
    public static void Purchase_Cash7() { PurchaseCash(6); }

    private static void PurchaseCash(int pack)
    {
        StoreBilling.Purchase(cashProducts[pack], delegate(bool paid)
        {
            Action ended = paid ? InAppCompleted : InAppCanceled;
            InAppCompleted = null;
            InAppCanceled = null;
            if (paid)
            {
                PreferenceManager.incrementPlayerCash(cashAmounts[pack]);
                if (CashPurchased != null)
                {
                    CashPurchased(cashAmounts[pack]);
                }
            }
            if (ended != null)
            {
                ended();
            }
        });
    }
}
