/*
 * Walks a first-time player through the store: upgrade a gun, then a shield. OnEnable runs it only
 * if the stored flag says it has not been shown, and it turns off every store button's collider.
 * Each step then re-enables just the button it needs. Steps advance through the continue handlers
 * and through NewStoreScript's static OnGunUpgraded and OnShieldUpgraded events, which are
 * subscribed while enabled. The last step re-enables all buttons, saves the flag and deactivates
 * the object, which also unsubscribes it.
 */
using System;
using UnityEngine;

public class StoreTutorial : MonoBehaviour
{
    public GameObject bg;

    public GameObject welcomeDialog;

    public GameObject upgradeGunDialog;

    public GameObject upgradeGunDetailsDialog;

    public GameObject upgradeGunArrow;

    public GameObject upgradeGunSuccessDialog;

    public GameObject upgradeShieldDetailDialog;

    public GameObject upgradeShieldArrow;

    public GameObject upgradeShieldSuccessDialog;

    public GameObject tutorialCompleteDialog;

    public tk2dUIItem btnBack;

    public tk2dUIItem btnGunLeft;

    public tk2dUIItem btnGunRight;

    public tk2dUIItem btnHealthUpgrade;

    public tk2dUIItem btnShieldUpgrade;

    public tk2dUIItem btnUpgradeGun;

    public tk2dUIItem btnBuyGun;

    public tk2dUIItem btnSelectGun;

    public tk2dUIItem btnPlay;

    private void Awake()
    {
    }

    private void OnEnable()
    {
        // Deactivating here triggers OnDisable at once. Its removals do nothing, since removing a
        // handler that was never added has no effect.
        if (PreferenceManager.getStoreTutorialShown())
        {
            base.gameObject.SetActive(false);
            return;
        }
        else
        {
            this.disableColliders();
            this.bg.SetActive(true);
            this.welcomeDialog.SetActive(true);
        }
        // The static events hold a reference to this instance, so these additions must stay paired
        // with the removals in OnDisable, or a destroyed tutorial would still be called.
        NewStoreScript.OnGunUpgraded += this.OnGunUpgraded;
        NewStoreScript.OnShieldUpgraded += this.OnShieldUpgraded;
    }

    private void OnDisable()
    {
        NewStoreScript.OnGunUpgraded -= this.OnGunUpgraded;
        NewStoreScript.OnShieldUpgraded -= this.OnShieldUpgraded;
    }

    private void OnWelcomeContinuePressed()
    {
        this.welcomeDialog.SetActive(false);
        // From here only the upgrade-gun button is clickable, until OnGunUpgraded turns it off
        // again.
        this.enableCollider(this.btnUpgradeGun.gameObject, true);
        this.upgradeGunDialog.SetActive(true);
    }

    private void OnUpgradeGunContinuePressed()
    {
        this.upgradeGunDialog.SetActive(false);
        this.bg.SetActive(false);
        this.upgradeGunDetailsDialog.SetActive(true);
        // Scales the button from its current size to 1.2 and moves the arrow 30 units left, each
        // ping-ponging with a 0.5 s leg. They run until OnGunUpgraded cancels the button tween.
        LeanTween.scale(this.btnUpgradeGun.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setLoopPingPong();
        LeanTween.moveX(this.upgradeGunArrow, this.upgradeGunArrow.transform.position.x - 30f, 0.5f).setLoopPingPong();
    }

    private void OnGunUpgraded()
    {
        // Cancelling stops the pulse partway through, so the scale is set back to 1 by hand.
        LeanTween.cancel(this.btnUpgradeGun.gameObject);
        this.btnUpgradeGun.transform.localScale = Vector3.one;
        this.upgradeGunDetailsDialog.SetActive(false);
        this.enableCollider(this.btnUpgradeGun.gameObject, false);
        this.bg.SetActive(true);
        this.upgradeGunSuccessDialog.SetActive(true);
    }

    private void OnGunUpgradeSuccessContinue()
    {
        this.upgradeGunSuccessDialog.SetActive(false);
        this.bg.SetActive(true);
        // The same pattern for the shield: only its button is clickable until OnShieldUpgraded.
        this.enableCollider(this.btnShieldUpgrade.gameObject, true);
        this.upgradeShieldDetailDialog.SetActive(true);
    }

    private void OnUpgradeShieldContinuePressed()
    {
        this.upgradeShieldDetailDialog.SetActive(false);
        this.bg.SetActive(false);
        LeanTween.scale(this.btnShieldUpgrade.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setLoopPingPong();
        LeanTween.moveX(this.upgradeShieldArrow, this.upgradeShieldArrow.transform.position.x - 30f, 0.5f).setLoopPingPong();
        this.upgradeShieldArrow.SetActive(true);
    }

    private void OnShieldUpgraded()
    {
        LeanTween.cancel(this.btnShieldUpgrade.gameObject);
        this.btnShieldUpgrade.transform.localScale = Vector3.one;
        this.upgradeShieldDetailDialog.SetActive(false);
        this.enableCollider(this.btnShieldUpgrade.gameObject, false);
        this.upgradeShieldSuccessDialog.SetActive(true);
        this.bg.SetActive(true);
        this.upgradeShieldArrow.SetActive(false);
    }

    private void OnShieldUpgradeSuccessContinue()
    {
        this.upgradeShieldSuccessDialog.SetActive(false);
        this.tutorialCompleteDialog.SetActive(true);
    }

    private void OnCompleteTutorialContinue()
    {
        this.tutorialCompleteDialog.SetActive(false);
        this.bg.SetActive(false);
        this.enableColliders();
        // Saved before deactivating, so any later OnEnable hides the tutorial at once.
        PreferenceManager.setStoreTutorialShowin();
        base.gameObject.SetActive(false);
    }

    private void disableColliders()
    {
        this.enableCollider(this.btnBack.gameObject, false);
        this.enableCollider(this.btnGunLeft.gameObject, false);
        this.enableCollider(this.btnGunRight.gameObject, false);
        this.enableCollider(this.btnHealthUpgrade.gameObject, false);
        this.enableCollider(this.btnShieldUpgrade.gameObject, false);
        this.enableCollider(this.btnUpgradeGun.gameObject, false);
        this.enableCollider(this.btnBuyGun.gameObject, false);
        this.enableCollider(this.btnSelectGun.gameObject, false);
        this.enableCollider(this.btnPlay.gameObject, false);
    }

    public void enableColliders()
    {
        this.enableCollider(this.btnBack.gameObject, true);
        this.enableCollider(this.btnGunLeft.gameObject, true);
        this.enableCollider(this.btnGunRight.gameObject, true);
        this.enableCollider(this.btnHealthUpgrade.gameObject, true);
        this.enableCollider(this.btnShieldUpgrade.gameObject, true);
        this.enableCollider(this.btnUpgradeGun.gameObject, true);
        this.enableCollider(this.btnBuyGun.gameObject, true);
        this.enableCollider(this.btnSelectGun.gameObject, true);
        this.enableCollider(this.btnPlay.gameObject, true);
    }

    /// <summary>
    /// Toggles only the collider and leaves the button visible. A button object with no collider
    /// throws here.
    /// </summary>
    private void enableCollider(GameObject btn, bool flag)
    {
        btn.collider.enabled = flag;
    }
}
