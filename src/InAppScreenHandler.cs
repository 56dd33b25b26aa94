/*
 * Runs the store screen. It shows coin and cash balances read from PreferenceManager and picks the
 * coin or cash panel from Constants.CashSelected. Each offer choice becomes an InAppHandler
 * purchase plus an analytics design event. Purchase and ad-removal results come back through
 * InAppHandler events, which are subscribed in OnEnable and dropped in OnDisable, so only a
 * visible screen reacts to them.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour
{
    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    public GameObject CoinsPanel;
    public GameObject CashPanel;
    void Start()
    {
        // Unity calls OnEnable before Start on first activation, so the event handlers are already
        // attached when InAppHandler is initialised here.
        InAppHandler.initialize();
        reloadCash();
    }
    void OnEnable()
    {
        Debug.Log(Constants.CashSelected);
        if (Constants.CashSelected)
        {
            CashPanel.SetActive(true);
            CoinsPanel.SetActive(false);
        }
        else
        {
            CoinsPanel.SetActive(true);
            CashPanel.SetActive(false);
        }
        // Slides the screen to local y 20 over one second on every enable.
        LeanTween.moveLocalY(gameObject, 20, 1f).setEase(LeanTweenType.easeInBack);
        // Each enable adds the handlers once and OnDisable removes them, so repeated show and hide
        // cycles do not stack duplicate callbacks.
        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
    }
    void OnDisable()
    {
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }
    /// <summary>
    /// The purchased amount is only logged; the balances are reread from storage rather than
    /// adjusted by c.
    /// </summary>
    void updateCash(int c)
    {
        print("Coins bought" + c.ToString());
        reloadCash();
    }
    void reloadCash()
    {
        coinCurrency.text = string.Empty + PreferenceManager.getPlayerCoins();
        cashCurrency.text = string.Empty + PreferenceManager.getPlayerCash();
    }
    void AdStatus(bool satus)
    {
        print("Ad Status = " + satus.ToString());
        // Only a true status marks ads as removed and hides the banner; false leaves both
        // unchanged.
        if (satus)
        {
            PreferenceManager.AdsRemoved = true;
            AdManager.hideAdmob();
        }
    }
    void Offer1Selected()
    {
        // The design event is logged straight after the purchase request, with no check of its
        // outcome; the tag names the pack, e.g. level 7 with this offer logs
        // "Level7:Store:Coins25".
        InAppHandler.Purchase_Cash1();
        GA.API.Design.NewEvent(
                            "Level"
                            + PreferenceManager.getLevelNumber().ToString()
                            + ":Store"
                            + ":Coins25");
    }
    void Offer2Selected()
    {
        InAppHandler.Purchase_Cash2();
        GA.API.Design.NewEvent(
                            "Level"
                            + PreferenceManager.getLevelNumber().ToString()
                            + ":Store"
                            + ":Coins75");
    }
    void Offer3Selected()
    {
        InAppHandler.Purchase_Cash3();
        GA.API.Design.NewEvent(
                            "Level"
                            + PreferenceManager.getLevelNumber().ToString()
                            + ":Store"
                            + ":Coins150");

    }
    void Offer4Selected()
    {
        InAppHandler.Purchase_Cash4();
        GA.API.Design.NewEvent(
                            "Level"
                            + PreferenceManager.getLevelNumber().ToString()
                            + ":Store"
                            + ":Coins275");
    }
    void Offer5Selected()
    {

        InAppHandler.Purchase_Cash5();
        GA.API.Design.NewEvent(
                            "Level"
                            + PreferenceManager.getLevelNumber().ToString()
                            + ":Store"
                            + ":Cash50000");
    }
    public void OnClosePressed()
    {
        LeanTween.moveLocalY(gameObject, 500, 1f).setEase(LeanTweenType.easeSpring);
        gameObject.SetActive(false);
        AdManager.showAdmob();
    }
}
