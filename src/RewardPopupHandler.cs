/*
 * Fills in and animates a reward notice built from one leaderboard news item. SetUp moves the
 * popup in, hides every reward panel, writes the title and message, then shows at most one panel,
 * chosen by category and amounts. OnOKPressed animates the popup back out and then runs the close
 * callback that SetUp stored, so SetUp must run first.
 */
using System;
using UnityEngine;

public class RewardPopupHandler : MonoBehaviour
{
    [SerializeField]
    private Transform CashGoldGun;

    [SerializeField]
    private Transform CashGold;

    [SerializeField]
    private Transform Cash;

    [SerializeField]
    private Transform RP;

    [SerializeField]
    private TextMesh Title;

    [SerializeField]
    private TextMesh Message;

    /// <summary>
    /// Set by SetUp and invoked only after the exit tween finishes.
    /// </summary>
    private Action popUpClosed;

    public void SetUp(LeaderBoardNewsBo news, Action onClose)
    {
        this.popUpClosed = onClose;
        base.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
        this.CashGoldGun.gameObject.SetActive(false);
        this.CashGold.gameObject.SetActive(false);
        this.Cash.gameObject.SetActive(false);
        this.RP.gameObject.SetActive(false);
        this.Title.text = news.newsTitle;
        this.Message.text = Constants.ResolveTextSize(news.news, 50);
        // Category 0 shows text only. The checks below run in order and the first match wins:
        // category 2 with itemid 5 and gold 100 gets the gun panel, not the gold panel.
        if (news.newscategory == 0.0)
        {
            return;
        }
        if (news.newscategory == 3.0)
        {
            this.RP.gameObject.SetActive(true);
            // "N0" adds group separators and drops decimals, so 12500 shows as "12,500" under an
            // English culture.
            this.RP.FindChild("RP").GetComponent<TextMesh>().text = news.gold.ToString("N0");
            return;
        }
        if (news.itemid > 0)
        {
            this.CashGoldGun.gameObject.SetActive(true);
            this.CashGoldGun.FindChild("Gold").GetComponent<TextMesh>().text = news.gold.ToString("N0");
            this.CashGoldGun.FindChild("Cash").GetComponent<TextMesh>().text = news.cash.ToString("N0");
            // The gun is unlocked each time SetUp runs for such an item, before OK is ever
            // pressed.
            Constants.setIsGunUnLocked(news.itemid, true);
            return;
        }
        if (news.gold > 0)
        {
            this.CashGold.gameObject.SetActive(true);
            this.CashGold.FindChild("Gold").GetComponent<TextMesh>().text = news.gold.ToString("N0");
            this.CashGold.FindChild("Cash").GetComponent<TextMesh>().text = news.cash.ToString("N0");
            return;
        }
        // Reached only when itemid and gold are not positive. If cash is 0 as well, no panel
        // shows.
        if (news.cash > 0.0)
        {
            this.Cash.gameObject.SetActive(true);
            this.Cash.FindChild("Cash").GetComponent<TextMesh>().text = news.cash.ToString("N0");
        }
    }

    private void OnOKPressed()
    {
        base.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0f, delegate
        {
            this.popUpClosed();
        });
    }
}
