/*
 * Builds small scenes in code with Host, drives them with taps and simulated seconds, and checks
 * what the scripts under test do through visible objects, saved preferences (the static
 * PreferenceManager helpers), shared Constants fields and logged messages. The helpers Btn, Label,
 * Tw, LevelMap, Results and Promo supply the child objects and fields each script expects. A
 * tk2dButton's target and message name decide which handler a tap reaches. SceneTest gives every
 * test a fresh start, so the values a test sets before Build are its only prior state. Inside a
 * test, each step relies on what the taps before it left behind.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static PreferenceManager;

public class MenuStoreTests : SceneTest
{
    /// <summary>A tappable object at (x, 0, z) whose tk2dButton sends msg to the target.</summary>
    protected static GameObject Btn(string name, float x, float z, GameObject target, string msg, GameObject parent = null)
    {
        GameObject g = Make(name, parent);
        g.transform.position = new Vector3(x, 0f, z);
        // The collider is what the tests later check as enabled or disabled to tell whether a
        // button can currently be pressed.
        g.AddComponent<BoxCollider>();
        tk2dButton b = g.AddComponent<tk2dButton>();
        b.targetObject = target;
        b.messageName = msg;
        return g;
    }

    protected static TextMesh Label(string name, GameObject parent = null) => Make(name, parent).AddComponent<TextMesh>();

    protected static AnimateTweenUsingPositionArray Tw(GameObject g)
    {
        AnimateTweenUsingPositionArray t = g.AddComponent<AnimateTweenUsingPositionArray>();
        // Two points along z give every tween a start and an end. The cash store test expects its
        // panel to rest at the first point, (0, 0, 1).
        t.positions = new[] { new Vector3(0f, 0f, 1f), new Vector3(0f, 0f, 2f) };
        return t;
    }

    /// <summary>The 12-slot level map, each slot a button to the map's onLevelButton.</summary>
    protected static LevelSelection LevelMap(float z)
    {
        GameObject m = Make("Levels");
        m.transform.position = new Vector3(0f, 0f, z);
        LevelSelection s = m.AddComponent<LevelSelection>();
        // Twelve slots per map: with x = 2i - 11, slot 0 sits at x -11 and slot 11 at x 11, 2
        // apart, so each tap lands on a single slot.
        s.levels = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // Every slot is a child of the map and sends onLevelButton to it, so LevelSelection
            // handles all twelve slots itself.
            s.levels[i] = Btn("L" + i, 2f * i - 11f, z, m, "onLevelButton", m);
            s.levels[i].AddComponent<tk2dSprite>();
            // The child label holds the level number and is read back with GetComponentInChildren.
            Label("n", s.levels[i]);
        }
        return s;
    }

    [Fact]
    public void EpisodesShowUnlockedPickOneAndBuyALockedOneWithCash()
    {
        GameObject levels = null;
        LevelButtonsInitializer eps = null;
        LevelButtonController[] b = new LevelButtonController[2];
        Host.Build(() =>
        {
            MainCamera();
            PocketTrainMainMenu menu = Make("Menu").AddComponent<PocketTrainMainMenu>();
            menu.levelSelection = LevelMap(-20f);
            levels = menu.levelSelection.gameObject;
            // The map starts hidden, so finding it active later shows that tapping an episode
            // opened it.
            levels.SetActive(false);
            eps = menu.episodes = Make("Episodes").AddComponent<LevelButtonsInitializer>();
            eps.content = eps.transform;
            eps.scroll = eps.gameObject.AddComponent<tk2dUIScrollableArea>();
            // The expected scroll value of 0.25 at the end equals episode 2's x of 6 divided by
            // this length of 24.
            eps.scroll.ContentLength = 24f;
            for (int i = 0; i < 2; i++)
            {
                GameObject e = Make((i + 1).ToString(), eps.gameObject);
                e.transform.position = new Vector3(6f * i, 0f, 0f);
                b[i] = e.AddComponent<LevelButtonController>();
                b[i].Episode = i + 1;
                // Both episodes cost 500, so starting from 1000 cash one unlock leaves 500.
                b[i].unlockCash = 500;
                // Each episode gets two buttons at the same spot, one per state. The test taps
                // whichever state the controller has made active.
                Btn("SerialCurrent", 6f * i, 0f, e, "OnSerialHuntPressed", e);
                Btn("SerialNew", 6f * i, 0f, e, "UnlockEpisode", e);
            }
            menu.cashStore = Make("Store").AddComponent<IAPScreenManager>();
            menu.cashStore.MenuScript = menu;
            // An empty price list means opening the store has no price labels to fill.
            menu.cashStore.inAppPrices = new IAPScreenManager.InappProduct[0];
            menu.cashStore.CashPanel = Tw(Make("CashPanel"));
        });
        // From a fresh start only episode 1 counts as unlocked, so it shows its current state and
        // episode 2 shows its locked one.
        Host.Run(0.3f);
        Assert.True(b[0].currentState.activeSelf && !b[0].lockedState.activeSelf);
        Assert.True(b[1].lockedState.activeSelf && !b[1].currentState.activeSelf);
        Host.Tap(b[0].currentState);
        Assert.True(levels.activeSelf && Constants.selectedEpisode == 1 && Logged("Splash:Menu:Play:Episode1"));
        // With no cash, tapping the locked episode opens the cash store (the AddCash event) and
        // leaves it locked.
        Host.Tap(b[1].lockedState);
        Host.Run(1f);
        Assert.True(b[1].lockedState.activeSelf && Logged("GA design event: :AddCash"));
        setPlayerCash(1000);
        // Two taps come before the check, and the result is a single paid unlock: 1000 - 500 = 500
        // cash, max unlocked level 2.
        Host.Tap(b[1].lockedState);
        Host.Tap(b[1].lockedState);
        Host.Run(0.3f);
        Assert.True(b[1].currentState.activeSelf && getPlayerCash() == 500 && LevelButtonController.MaxUnlockedLevel == 2);
        eps.setScrollPos(b[1]);
        Assert.Equal(0.25f, eps.scroll.Value);
    }

    [Fact]
    public void LevelMapShowsSavedLevelLoadsItThroughLoadingSceneAndBackHides()
    {
        // Level 14 falls in the second group of twelve at slot (14 - 1) mod 12 = 1.
        setLevelNumber(14);
        TextMesh dots = null;
        // The loading scene's dots label is captured so the test can read it after the level
        // switch.
        Host.RegisterScene("LoadingScene", () => dots = Make("Loading").AddComponent<SwitchScreenScript>().loading = Label("Dots"));
        Host.RegisterScene("Level", () => Make("Track"));
        LevelSelection s = null;
        GameObject back = null;
        Host.Build(() => { MainCamera(); s = LevelMap(0f); back = Btn("Back", 0f, 10f, s.gameObject, "onBack", s.gameObject); });
        Host.Run(0.2f);
        // Slots before the saved one share one sprite, the saved slot has another and later slots
        // a third.
        Assert.Equal(new[] { 2, 0, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 }, s.levels.Select(l => l.GetComponent<tk2dSprite>().spriteId));
        Assert.Equal("14", s.levels[1].GetComponentInChildren<TextMesh>().text);
        // Only the saved slot can be tapped, and it is also scaled up.
        Assert.True(s.levels[1].collider.enabled && !s.levels[0].collider.enabled && !s.levels[2].collider.enabled);
        Assert.True(s.levels[1].transform.localScale.x > 1f);
        Host.Tap(back);
        Assert.False(s.gameObject.activeSelf);
        // a multiple of 12 plays the last slot, the others done
        setLevelNumber(24);
        // Reactivating the map makes it lay out again for the new saved level: (24 - 1) mod 12 =
        // 11.
        s.gameObject.SetActive(true);
        Host.Run(0.1f);
        Assert.Equal(new[] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 0 }, s.levels.Select(l => l.GetComponent<tk2dSprite>().spriteId));
        Assert.True(s.levels[11].collider.enabled && s.levels[11].GetComponentInChildren<TextMesh>().text == "24");
        // Tapping the slot goes through LoadingScene to Level and stores 24 in both selected-level
        // fields.
        Host.Tap(s.levels[11]);
        Assert.True(Application.loadedLevelName == "Level" && GameObject.Find("Track") != null);
        Assert.True(dots.text == "Loading." && Constants.Selected_Level == 24 && Constants.selectedLevel == 24);
    }

    [Fact]
    public void LoadingScreenLoadsTargetWhileDotsCycle()
    {
        // SceneTest sets SwitchScreenScript.Target to "Menu 1", so the loading screen loads that
        // scene.
        Host.RegisterScene("Menu 1", () => Make("MenuRoot"));
        TextMesh dots = null;
        Host.Build(() =>
        {
            GameObject g = Make("Loading");
            Object.DontDestroyOnLoad(g); // stays up as while a long load runs
            g.AddComponent<SwitchScreenScript>().loading = dots = Label("Dots", g);
        });
        Host.Run(0.02f);
        // The target loads at once, while the dots begin at one.
        Assert.True(dots.text == "Loading." && Application.loadedLevelName == "Menu 1" && GameObject.Find("MenuRoot") != null);
        Host.Run(1.5f);
        // Between checks the dots grow by one, and after three they go back to one.
        Assert.Equal("Loading..", dots.text);
        Host.Run(1f);
        Assert.Equal("Loading...", dots.text);
        Host.Run(1f);
        Assert.Equal("Loading.", dots.text);
    }

    protected static LevelWinFail Results()
    {
        GameObject r = Make("Results");
        // The object is deactivated before LevelWinFail is added, so its setup waits until the
        // test activates it after setting Constants.
        r.SetActive(false);
        LevelWinFail w = r.AddComponent<LevelWinFail>();
        w.CashReward = Label("Cash", r);
        w.HeadShots = Label("Heads", r);
        w.TotalReward = Label("Total", r);
        w.Message = Label("Msg", r);
        w.earnedKP = Label("KP", r);
        w.WinTitle = Make("Win", r);
        w.MenuButton = Btn("Menu", -5f, 0f, r, "OnMainMenu", r);
        w.RetryButton = Btn("Retry", 5f, 0f, r, "OnRetry", r);
        w.HudItems = Make("Hud");
        w.GameItems = Make("Game");
        w.BiteMark = Tw(Make("Bite"));
        w.BloodShed = Tw(Make("Blood"));
        return w;
    }

    [Fact]
    public void ResultsLogFillRewardsCountHuntsGiveFirstPlayCoinsSubmitAndAdAfterThreeGames()
    {
        // Signing in the local user lets the results screen submit the hunts score.
        Social.localUser.Authenticate(ok => { });
        // Each results screen counts a game: this run makes three, and the replay makes four.
        NumberOfTimesGameIsPlayed = 2;
        LevelWinFail w = null;
        Host.Build(() => { Make("Upsight").AddComponent<UpsightAdmanager>(); w = Results(); });
        // Level 6 with 255 cash, 40 coins and 3 headshots. The labels are expected to read 255, 30
        // and 40.
        Constants.Selected_Level = 6;
        Constants.currentCash = 255;
        Constants.currentCoin = 40;
        Constants.HeadShots = 3;
        w.gameObject.SetActive(true);
        Host.Run(2f);
        Assert.True(Logged("GA design event: Level6:Success") && Logged("Upsight: content request level_complete"));
        Assert.Equal("255 30 40", w.CashReward.text + " " + w.HeadShots.text + " " + w.TotalReward.text);
        Assert.True(w.WinTitle.activeSelf && !w.RetryButton.activeSelf && !w.HudItems.activeSelf && Constants.Level_XP == 25);
        // The first result submits a hunts count of 2. The replay below raises the saved count to
        // 3.
        Assert.Contains(("YOUR_LEADERBOARD_ID_HUNTS", 2L), Social.scores);
        Assert.Equal(0, AdNetwork.InterstitialsShown);
        // a failed replay of level 6: no coins the second time; the fourth game shows an interstitial
        w.gameObject.SetActive(false);
        // With game over set, the same panel shows a failure. No coins are awarded, because level
        // 6 was already played.
        Constants.isGameOver = true;
        w.gameObject.SetActive(true);
        Host.Run(2f);
        Assert.True(Logged("GA design event: Level6:Failure") && w.TotalReward.text == "0" && getHuntsNumber() == 3);
        Assert.Equal(1, AdNetwork.InterstitialsShown);
    }

    [Fact]
    public void RetrySpendsEnergyToReplayOrFallsBackToMenu()
    {
        LevelWinFail w = null;
        Host.RegisterScene("LoadingScene", () => Make("L").AddComponent<SwitchScreenScript>().loading = Label("D"));
        // Every load of Level builds a new results panel, so w always points at the panel in the
        // current scene.
        Host.RegisterScene("Level", () => { MainCamera(); w = Results(); });
        Host.RegisterScene("Menu 1", () => Make("MenuRoot"));
        // Loading Level directly runs the registered builder and sets w.
        Application.LoadLevel("Level");
        for (int i = 0; i < 2; i++)
        {
            LevelWinFail old = w;
            Constants.isGameOver = true;
            w.gameObject.SetActive(true);
            Host.Run(0.1f);
            Host.Tap(w.RetryButton);
            if (i == 0)
            {
                // The old panel now compares as destroyed and a new one exists, which proves Retry
                // reloaded the level. Energy drops from the fresh-start value to 0.8.
                Assert.True(Application.loadedLevelName == "Level" && !old && w);
                Assert.Equal(0.8, getEnergyValue(), 3);
                // With energy this low, the second Retry cannot afford a replay.
                setEnergyValue(0.1f);
            }
        }
        // The fallback goes to the menu and spends nothing, so energy stays at 0.1.
        Assert.True(Application.loadedLevelName == "Menu 1" && GameObject.Find("MenuRoot") != null);
        Assert.Equal(0.1, getEnergyValue(), 3);
    }

    [Fact]
    public void CashStoreSlidesInLogsOfferFlowAndFillsPrices()
    {
        // Only cash1 has a known price, so p2 keeps its "?".
        StoreBilling.Prices["cash1"] = "$0.99";
        IAPScreenManager iap = null;
        GameObject get = null, o7 = null, o8 = null;
        TextMesh p1 = null, p2 = null;
        Host.Build(() =>
        {
            MainCamera();
            GameObject s = Make("Store");
            iap = s.AddComponent<IAPScreenManager>();
            iap.MenuScript = Make("Menu").AddComponent<PocketTrainMainMenu>();
            iap.CashPanel = Tw(Make("Panel"));
            p1 = Label("P1");
            p2 = Label("P2");
            p2.text = "?";
            iap.inAppPrices = new[]
            {
                new IAPScreenManager.InappProduct { productId = "cash1", priceText = p1.gameObject },
                new IAPScreenManager.InappProduct { productId = "cash2", priceText = p2.gameObject },
            };
            get = Btn("Get", 0f, 0f, s, "onGetCash");
            o7 = Btn("O7", 3f, 0f, s, "Offer7Selected");
            o8 = Btn("O8", 6f, 0f, s, "Offer8Selected");
        });
        Host.Tap(get);
        // A second tap while the store is already open logs no second AddCash event.
        Host.Tap(get);
        Host.Run(1f);
        Assert.Equal(1, Debug.messages.Count(m => m == "GA design event: :AddCash"));
        Assert.True(Vector3.Distance(iap.CashPanel.transform.localPosition, new Vector3(0f, 0f, 1f)) < 0.01f);
        Assert.True(p1.text == "$0.99" && p2.text == "?");
        // Billing does not pay yet, so offer 7 logs its event and then a failure, and cash stays
        // 0.
        Host.Tap(o7);
        int a = Debug.messages.IndexOf("GA design event: :AddCash:BuyCash650");
        Assert.True(a >= 0 && Debug.messages.IndexOf("GA design event: :AddCash:BuyCash650:Fail") > a && getPlayerCash() == 0);
        // Once billing pays, offer 8 succeeds and adds 3100.
        StoreBilling.Pays = true;
        Host.Tap(o8);
        Assert.True(Logged("GA design event: :AddCash:BuyCash3100:Success") && getPlayerCash() == 3100);
        // The flow string belongs to the offer just bought: the earlier 650 offer is never logged
        // as a success, and its failure is logged only once.
        Assert.False(Logged("GA design event: :AddCash:BuyCash650:Success"));
        Assert.Equal(1, Debug.messages.Count(m => m == "GA design event: :AddCash:BuyCash650:Fail"));
    }

    [Fact]
    public void CoinsAndCashPanelShowsBalancesBuysClosesAndRemovesAds()
    {
        setPlayerCash(700);
        StoreBilling.Pays = true;
        // With CashSelected true, the panel opens on the cash tab.
        Constants.CashSelected = true;
        InAppScreenHandler p = null;
        GameObject o1 = null, close = null;
        // The same builder is used for both visits, and each run reassigns p, o1 and close.
        System.Action panel = () =>
        {
            MainCamera();
            GameObject g = Make("InApp");
            p = g.AddComponent<InAppScreenHandler>();
            p.coinCurrency = Label("Coins", g);
            p.cashCurrency = Label("Cash", g);
            p.CoinsPanel = Make("CoinsTab", g);
            p.CashPanel = Make("CashTab", g);
            o1 = Btn("O1", 0f, 0f, g, "Offer1Selected", g);
            close = Btn("X", 4f, 0f, g, "OnClosePressed", g);
        };
        Host.Build(panel);
        Host.Run(0.1f);
        Assert.True(p.CashPanel.activeSelf && !p.CoinsPanel.activeSelf);
        Assert.Equal("24 700", p.coinCurrency.text + " " + p.cashCurrency.text);
        Host.Tap(o1);
        // Offer 1 raises the shown cash from 700 to 1350.
        Assert.True(p.cashCurrency.text == "1350" && Logged("GA design event: Level1:Store:Coins25"));
        Host.Tap(close);
        // Closing without owning removeads brings the banner back.
        Assert.True(!p.gameObject.activeSelf && AdNetwork.BannerShown && !AdsRemoved);
        // Owning removeads and clearing CashSelected makes the second panel open on coins, set
        // AdsRemoved and keep the banner hidden.
        StoreBilling.Owned.Add("removeads");
        Constants.CashSelected = false;
        Host.Build(panel);
        Host.Run(0.1f);
        Assert.True(p.CoinsPanel.activeSelf && !p.CashPanel.activeSelf && AdsRemoved && !AdNetwork.BannerShown);
    }

    protected static PromoScreenScript Promo()
    {
        GameObject g = Make("Promo");
        PromoScreenScript p = g.AddComponent<PromoScreenScript>();
        p.self = Tw(g);
        p.confirmDialogue = Tw(Make("Confirm", g));
        p.mainmenu = Make("Menu").AddComponent<PocketTrainMainMenu>();
        p.orignalCost = Label("a", g);
        p.newCost = Label("b", g);
        p.name = Label("c", g);
        p.stablitiy = Label("d", g);
        p.zoom = Label("e", g);
        p.damage = Label("f", g);
        p.clip = Label("g", g);
        p.promoButton = Btn("PromoBtn", 0f, 0f, null, "PromoButtonPressed");
        Label("Time", p.promoButton);
        // The promo button and label start hidden, so seeing them active shows that the script
        // turned them on.
        p.promoButton.SetActive(false);
        p.label = Make("Label");
        p.label.SetActive(false);
        return p;
    }

    [Fact]
    public void PromoAfterARunWithItShowsOfferCountsDownAndConfirms()
    {
        // Weapon 2 costs 500, discounted to 250. The other labels are filled with the stats the
        // script has for that weapon.
        Constants.discountedWeaponInfo = new Constants.WeaponInfo { id = 2, name = "Rifle", buyingAmount = 500, discountedbuyingAmount = 250 };
        Constants.shouldShowPromoWeapon = Constants.hasPlayedWithPromo = true;
        PromoScreenScript p = null;
        GameObject ok = null;
        Host.Build(() => { MainCamera(); p = Promo(); ok = Btn("Ok", 4f, 0f, p.gameObject, "ConfirmHide", p.gameObject); });
        Host.Run(1.1f);
        TextMesh[] t = { p.orignalCost, p.newCost, p.name, p.stablitiy, p.zoom, p.damage, p.clip };
        Assert.Equal("500 250 Rifle 20 7 7 55", string.Join(" ", t.Select(x => x.text)));
        // The countdown starts below one hour, so about 1.1 s in it reads 59:5x.
        Assert.True(p.promoButton.activeSelf && p.promoButton.GetComponentInChildren<TextMesh>().text.StartsWith("59:5"));
        // Showing the offer clears both flags, so it appears once per run played with the promo.
        Assert.False(Constants.shouldShowPromoWeapon || Constants.hasPlayedWithPromo);
        Host.Tap(p.promoButton);
        Assert.True(Logged("GA design event: Promo:TryNow:Result"));
        Host.Tap(ok);
        Assert.True(getIsPromoShown());
        // a saved promo time that runs out hides the button, read the same under another device culture
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // The timer is saved under en-US and read under th-TH, whose calendar counts years
        // differently. The button still showing proves the two agree.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        setPromoTimer(System.DateTime.Now.AddSeconds(5));
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
        PromoScreenScript q = null;
        // The finally block restores the culture even if building or running throws.
        try { Host.Build(() => q = Promo()); Host.Run(1.5f); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        Assert.True(q.promoButton.activeSelf && q.label.activeSelf);
        // After 6.5 s in total the 5 s timer has run out.
        Host.Run(5f);
        Assert.False(q.promoButton.activeSelf || q.label.activeSelf);
    }

    [Fact]
    public void StoreTutorialWalksGunAndShieldUpgradesThenIsSaved()
    {
        setPlayerCash(700);
        StoreTutorial t = null;
        Host.Build(() =>
        {
            MainCamera();
            GameObject s = Make("Store");
            s.AddComponent<NewStoreScript>();
            GameObject g = Make("Tutorial");
            t = g.AddComponent<StoreTutorial>();
            float x = -10f;
            // Each tutorial button sits 2 further along x at z 5. Only the gun and shield upgrade
            // buttons send a real store message.
            tk2dUIItem U(string msg) => Btn(msg, x += 2f, 5f, s, msg).AddComponent<tk2dUIItem>();
            GameObject D(string ok)
            {
                GameObject d = Make("D", g);
                // Each dialog gets its own ok button when it has a handler. All dialogs start
                // hidden.
                if (ok != null) Btn("ok", 0f, -5f, g, ok, d);
                d.SetActive(false);
                return d;
            }
            t.btnBack = U(""); t.btnGunLeft = U(""); t.btnGunRight = U(""); t.btnHealthUpgrade = U("");
            t.btnShieldUpgrade = U("OnUpgradeShieldPressed"); t.btnUpgradeGun = U("OnUpgradeGunPressed");
            t.btnBuyGun = U(""); t.btnSelectGun = U(""); t.btnPlay = U("");
            t.bg = D(null); t.upgradeGunArrow = D(null); t.upgradeShieldArrow = D(null);
            t.welcomeDialog = D("OnWelcomeContinuePressed");
            t.upgradeGunDialog = D("OnUpgradeGunContinuePressed");
            t.upgradeGunDetailsDialog = D(null);
            t.upgradeGunSuccessDialog = D("OnGunUpgradeSuccessContinue");
            t.upgradeShieldDetailDialog = D("OnUpgradeShieldContinuePressed");
            t.upgradeShieldSuccessDialog = D("OnShieldUpgradeSuccessContinue");
            t.tutorialCompleteDialog = D("OnCompleteTutorialContinue");
        });
        GameObject gun = t.btnUpgradeGun.gameObject, shield = t.btnShieldUpgrade.gameObject;
        // GameObject.Find returns active objects only, so this taps the ok button of whichever
        // dialog is showing.
        void Ok() => Host.Tap(GameObject.Find("ok"));
        // The welcome step blocks other buttons such as Back.
        Assert.True(t.welcomeDialog.activeSelf && t.bg.activeSelf && !t.btnBack.collider.enabled);
        Ok();
        Ok();
        Host.Tap(shield);
        // A shield tap at the gun step spends no cash.
        Assert.True(t.upgradeGunDetailsDialog.activeSelf && getPlayerCash() == 700);
        Host.Tap(gun);
        // The gun upgrade spends coins, and the gun button is disabled until the tutorial moves
        // on.
        Assert.True(t.upgradeGunSuccessDialog.activeSelf && getPlayerCoins() == 14 && !gun.collider.enabled);
        Ok();
        Ok();
        Assert.True(t.upgradeShieldArrow.activeSelf);
        Host.Tap(shield);
        // The shield upgrade spends all 700 cash.
        Assert.True(t.upgradeShieldSuccessDialog.activeSelf && getPlayerCash() == 0);
        Ok();
        Ok();
        Assert.True(getStoreTutorialShown() && !t.gameObject.activeSelf && !t.bg.activeSelf && t.btnPlay.collider.enabled);
        // the rest of the visit leaves the upgrade button working, and the next visit skips it
        setPlayerCoins(100);
        Host.Tap(gun);
        Host.Tap(gun);
        // After the tutorial the button keeps working: two upgrades bring 100 coins down to 50.
        Assert.Equal(50, getPlayerCoins());
        t.gameObject.SetActive(true);
        // Once the tutorial is saved as shown, it deactivates itself as soon as it is turned on.
        Assert.False(t.gameObject.activeSelf);
        Host.Tap(gun);
        Assert.True(gun.collider.enabled && !t.upgradeGunSuccessDialog.activeSelf && getPlayerCoins() < 50);
    }

    [Fact]
    public void RewardPopupShowsRewardByCategoryUnlocksGunAndOkCallsBack()
    {
        RewardPopupHandler r = null;
        GameObject ok = null;
        string[] kinds = { "CashGoldGun", "CashGold", "Cash", "RP" };
        // The popup's parts are private fields, so reflection sets them by name: one transform per
        // reward kind, plus Title and Message.
        void Set(string f, object v) => typeof(RewardPopupHandler).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(r, v);
        Host.Build(() =>
        {
            MainCamera();
            GameObject g = Make("Reward");
            r = g.AddComponent<RewardPopupHandler>();
            Tw(g);
            foreach (string k in kinds)
            {
                GameObject p = Make(k, g);
                // Every kind has Gold, Cash and RP labels, which Num reads back.
                foreach (string c in new[] { "Gold", "Cash", "RP" }) Label(c, p);
                Set(k, p.transform);
            }
            Set("Title", Label("Title", g));
            Set("Message", Label("Msg", g));
            ok = Btn("Ok", 0f, 0f, g, "OnOKPressed", g);
        });
        bool closed = false;
        string Shown(double cat, double gold, double cash, int item)
        {
            r.SetUp(new LeaderBoardNewsBo { newsTitle = "T", news = "N", newscategory = cat, gold = gold, cash = cash, itemid = item }, () => closed = true);
            // Returns the names of the reward kinds left active, joined with commas.
            return string.Join(",", kinds.Where(k => r.transform.FindChild(k).gameObject.activeSelf));
        }
        string Num(string kind, string label) => r.transform.FindChild(kind).FindChild(label).GetComponent<TextMesh>().text;
        // Category 3 shows RP alone, filled from the gold value.
        Assert.Equal("RP", Shown(3, 500, 0, 0));
        Assert.Equal("500", Num("RP", "RP"));
        // Category 1 with an item shows the gun variant and unlocks that gun. Without an item it
        // shows CashGold, and with gold 0 it shows Cash alone. Category 0 shows none.
        Assert.Equal("CashGoldGun", Shown(1, 20, 30, 3));
        Assert.True(Num("CashGoldGun", "Gold") == "20" && Num("CashGoldGun", "Cash") == "30" && Constants.getIsGunUnLocked(3));
        Assert.Equal("CashGold", Shown(1, 20, 30, 0));
        Assert.Equal("Cash", Shown(1, 0, 30, 0));
        Assert.Equal("", Shown(0, 20, 30, 0));
        Host.Run(1f);
        // The callback waits for OK: one second alone does not close the popup.
        Assert.False(closed);
        Host.Tap(ok);
        Host.Run(1f);
        Assert.True(closed);
    }

    [Fact]
    public void UpgradesBackUpSumSpendingAndResetRestoresAndRefunds()
    {
        setPlayerCoins(100);
        setPlayerCash(1000);
        GameObject gun = null, shield = null;
        Host.Build(() =>
        {
            MainCamera();
            GameObject s = Make("Store");
            s.AddComponent<NewStoreScript>();
            gun = Btn("Gun", 0f, 0f, s, "OnUpgradeGunPressed");
            shield = Btn("Shield", 3f, 0f, s, "OnUpgradeShieldPressed");
        });
        Host.Tap(gun);
        Host.Tap(gun);
        Host.Tap(shield);
        Host.Tap(shield); // 1400 needed, 300 left
        float[] Now() => new[] { getAirGunDamage(0), getAirGunDamageLevel(0), getAirGunStability(0), getAirGunStabilityLevel(0), getPlayerCoins(), getPlayerCash() };
        // Two gun upgrades cost 30 coins (100 to 70). One shield upgrade costs 700 cash, and the
        // second is refused.
        Assert.Equal(new[] { 45f, 3f, 20f, 2f, 70f, 300f }, Now());
        // The deltas are the amounts spent since the backup, and the backup keeps the damage from
        // before the upgrades.
        Assert.True(ItemUpgradeManager.getGoldDelta() == 30 && ItemUpgradeManager.getCashDelta() == 700 && ItemUpgradeManager.getIsUpgradePending());
        Assert.Equal(5f, ItemUpgradeManager.getAirGunDamage(0));
        // Reset puts back the stats and levels and refunds both currencies.
        ItemUpgradeManager.Reset();
        Assert.Equal(new[] { 5f, 1f, 10f, 1f, 100f, 1000f }, Now());
        Assert.False(ItemUpgradeManager.getIsUpgradePending());
    }

    [Fact]
    public void SavedStatsClampXpMapsToLevelsAndLeaderboardShowsFiveTimes()
    {
        upgradeAirGunDamage(0, 100f);
        upgradeAirGunZoom(0, 10f);
        upgradeAirGunCapacity(1, 500f);
        upgradeAirGunStability(2, 500f);
        setAirGunDamageLevel(0, 10);
        upgradeAirGunDamageLevel(0, 1);
        // Far-out upgrades read back clamped: damage 50, zoom 2, capacity 110, stability 140, and
        // the damage level stays at 10.
        Assert.Equal(new[] { 50f, 2f, 110f, 140f, 10f }, new[] { getAirGunDamage(0), getAirGunZoom(0), getAirGunCapacity(1), getAirGunStability(2), getAirGunDamageLevel(0) });
        int xp = 0, lim = 0;
        setXP(200);
        // An XP of 200 gives level 3, with 50 XP into that level and a limit of 120.
        Assert.Equal((3, 50, 120), (getXP_LEVEL(ref xp, ref lim), xp, lim));
        int Lv(int v) { setXP(v); return getXP_LEVEL(); }
        // Level 100 is reached at 4050 XP, and one more XP gives 101.
        Assert.Equal(new[] { 1, 100, 101 }, new[] { Lv(0), Lv(4050), Lv(4051) });
        // Of seven checks in a row, five allow the leaderboard.
        Assert.Equal(5, Enumerable.Range(0, 7).Count(i => ShouldShowLeaderboard()));
    }

    [Fact]
    public void UpsightOpensOnStartAndResumeAndTapstreamTracksUnlessAmazon()
    {
        Host.RegisterScene("Menu 1", () => Make("MenuRoot"));
        UpsightAdmanager u = null;
        Host.Build(() => { u = Make("Upsight").AddComponent<UpsightAdmanager>(); Make("Tap").AddComponent<TapStreamManager>(); });
        Host.Run(0.02f);
        int init = Debug.messages.IndexOf("Upsight: init");
        // Init is logged before the first app open, and Tapstream tracks on start.
        Assert.True(init >= 0 && Debug.messages.IndexOf("Upsight: app open") > init && Logged("Tapstream: tracking for"));
        Application.LoadLevel("Menu 1");
        int Opens() => Debug.messages.Count(m => m == "Upsight: app open");
        // Pausing logs no open. Resuming counts as a second open.
        u.SendMessage("OnApplicationPause", true);
        Assert.Equal(1, Opens());
        u.SendMessage("OnApplicationPause", false);
        Assert.Equal(2, Opens());
        Constants.isAmazonBuild = true;
        try
        {
            // In an Amazon build a new TapStreamManager logs nothing, so only the first Tapstream
            // line remains. The finally block puts the flag back.
            Make("Tap2").AddComponent<TapStreamManager>();
            Host.Run(0.02f);
        }
        finally { Constants.isAmazonBuild = false; }
        Assert.Equal(1, Debug.messages.Count(m => m.StartsWith("Tapstream:")));
    }
}
