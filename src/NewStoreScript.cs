/*
 * Both handlers follow one order. Each reads the selected gun, stored 1-based and used 0-based,
 * prices its next level, and returns silently if funds are short. Otherwise it calls
 * ItemUpgradeManager.LoadBackup before spending, raises the stat by its SC step and the level by
 * 1, reports the spend and fires its event.
 */
using System;
using UnityEngine;

/// <summary>
/// Gun store: upgrades the selected gun's damage (paid in coins) or stability (paid in cash),
/// recording the spending so that ItemUpgradeManager can roll it back.
/// </summary>
public class NewStoreScript : MonoBehaviour
{
    public static event Action OnGunUpgraded;
    public static event Action OnShieldUpgraded;

    public GameObject IAPScreen;

    void OnUpgradeGunPressed()
    {
        int gun = PreferenceManager.getSelectedGun() - 1;
        // Price grows linearly: level 1 costs POWER_BASE_COST and each later level adds
        // POWER_STEP_COST.
        int price = SC.POWER_BASE_COST + SC.POWER_STEP_COST * (PreferenceManager.getAirGunDamageLevel(gun) - 1);
        if (PreferenceManager.getPlayerCoins() < price)
        {
            return;
        }
        ItemUpgradeManager.LoadBackup();
        PreferenceManager.decrementPlayerCoins(price);
        PreferenceManager.upgradeAirGunDamage(gun, SC.POWER_STEP);
        PreferenceManager.upgradeAirGunDamageLevel(gun, 1);
        ItemUpgradeManager.itemUpgraded(0, price);
        if (OnGunUpgraded != null)
        {
            OnGunUpgraded();
        }
    }

    void OnUpgradeShieldPressed()
    {
        int gun = PreferenceManager.getSelectedGun() - 1;
        int price = SC.HEALTH_BASE_COST + SC.HEALTH_STEP_COST * (PreferenceManager.getAirGunStabilityLevel(gun) - 1);
        if (PreferenceManager.getPlayerCash() < price)
        {
            return;
        }
        ItemUpgradeManager.LoadBackup();
        PreferenceManager.decrementPlayerCash(price);
        PreferenceManager.upgradeAirGunStability(gun, SC.HEALTH_STEP);
        PreferenceManager.upgradeAirGunStabilityLevel(gun, 1);
        // Cash goes in itemUpgraded's first argument, coins in its second.
        ItemUpgradeManager.itemUpgraded(price, 0);
        if (OnShieldUpgraded != null)
        {
            OnShieldUpgraded();
        }
    }
}
