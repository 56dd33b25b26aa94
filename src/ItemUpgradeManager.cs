/*
 * Keeps a snapshot of each gun's upgrade stats in PlayerPrefs under 'bkp'-prefixed keys, so that a
 * round of upgrades can be undone. LoadBackup copies the live values from PreferenceManager into
 * the snapshot and marks an upgrade as pending. While it is pending, itemUpgraded adds each change
 * to running cash and gold totals. Reset writes the snapshot back, adds the totals to the player's
 * cash and coins, and clears the pending state. The pending flag and the totals are stored in
 * PlayerPrefs alongside the snapshot.
 */
using UnityEngine;

public class ItemUpgradeManager
{
	/// <summary>
	/// The key holds 1 while a snapshot is in use; getIsUpgradePending treats any other stored
	/// value, or a missing key, as not pending.
	/// </summary>
	public static string KEY_IS_UPGRADE_PENDING = "IsUpgradePending";

	public static string Key_cashDelta = "CashDelta";

	public static string Key_goldDelta = "GoldDelta";

	public static string backUp = "bkp";

	/// <summary>
	/// Number of gun slots the loops copy, so indices 0 to 3. The STATCONSTANTS arrays read by the
	/// getters must have at least this many entries.
	/// </summary>
	public static int itemsListLength = 4;

	/// <summary>
	/// Adds to the running totals rather than replacing them. For example, cash deltas of 100 and
	/// then 250 leave a total of 350, which Reset later adds to player cash.
	/// </summary>
	public static void itemUpgraded(int pCashDelta, int pGoldDelta)
	{
		ItemUpgradeManager.setCashDelta(ItemUpgradeManager.getCashDelta() + pCashDelta);
		ItemUpgradeManager.setGoldDelta(ItemUpgradeManager.getGoldDelta() + pGoldDelta);
	}

	/// <summary>
	/// Does nothing while an upgrade is already pending, so repeated calls keep the first snapshot
	/// and the totals gathered since then. The totals are zeroed only when a new snapshot is taken.
	/// </summary>
	public static void LoadBackup()
	{
		if (!ItemUpgradeManager.getIsUpgradePending())
		{
			ItemUpgradeManager.loadBackupOfItemUpgradeValues();
			ItemUpgradeManager.setIsUpgradePending(1);
			ItemUpgradeManager.setCashDelta(0);
			ItemUpgradeManager.setGoldDelta(0);
		}
	}

	/// <summary>
	/// Copies the snapshot back before touching currency, and reads both totals before zeroing
	/// them. It does not check the pending flag. If no snapshot was ever stored, the getters'
	/// defaults (level 0 and the STATCONSTANTS minimums) are written over the live values.
	/// </summary>
	public static void Reset()
	{
		ItemUpgradeManager.resetUpgradeItemsValues();
		ItemUpgradeManager.setIsUpgradePending(0);
		PreferenceManager.setPlayerCoins(PreferenceManager.getPlayerCoins() + ItemUpgradeManager.getGoldDelta());
		PreferenceManager.setPlayerCash(PreferenceManager.getPlayerCash() + ItemUpgradeManager.getCashDelta());
		ItemUpgradeManager.setCashDelta(0);
		ItemUpgradeManager.setGoldDelta(0);
	}

	/// <summary>
	/// Copies PreferenceManager into the snapshot; resetUpgradeItemsValues is its field-by-field
	/// reverse.
	/// </summary>
	public static void loadBackupOfItemUpgradeValues()
	{
		for (int i = 0; i < ItemUpgradeManager.itemsListLength; i++)
		{
			ItemUpgradeManager.setAirGunDamage(i, PreferenceManager.getAirGunDamage(i));
			ItemUpgradeManager.setAirGunDamageLevel(i, PreferenceManager.getAirGunDamageLevel(i));
			ItemUpgradeManager.setAirGunZoom(i, PreferenceManager.getAirGunZoom(i));
			ItemUpgradeManager.setAirGunZoomLevel(i, PreferenceManager.getAirGunZoomLevel(i));
			ItemUpgradeManager.setAirGunCapacity(i, PreferenceManager.getAirGunCapacity(i));
			ItemUpgradeManager.setAirGunCapacityLevel(i, PreferenceManager.getAirGunCapacityLevel(i));
			ItemUpgradeManager.setAirGunStability(i, PreferenceManager.getAirGunStability(i));
			ItemUpgradeManager.setAirGunStabilityLevel(i, PreferenceManager.getAirGunStabilityLevel(i));
		}
	}

	public static void resetUpgradeItemsValues()
	{
		for (int i = 0; i < ItemUpgradeManager.itemsListLength; i++)
		{
			PreferenceManager.setAirGunDamage(i, ItemUpgradeManager.getAirGunDamage(i));
			PreferenceManager.setAirGunDamageLevel(i, ItemUpgradeManager.getAirGunDamageLevel(i));
			PreferenceManager.setAirGunZoom(i, ItemUpgradeManager.getAirGunZoom(i));
			PreferenceManager.setAirGunZoomLevel(i, ItemUpgradeManager.getAirGunZoomLevel(i));
			PreferenceManager.setAirGunCapacity(i, ItemUpgradeManager.getAirGunCapacity(i));
			PreferenceManager.setAirGunCapacityLevel(i, ItemUpgradeManager.getAirGunCapacityLevel(i));
			PreferenceManager.setAirGunStability(i, ItemUpgradeManager.getAirGunStability(i));
			PreferenceManager.setAirGunStabilityLevel(i, ItemUpgradeManager.getAirGunStabilityLevel(i));
		}
	}

	/// <summary>
	/// Stores zeros instead of deleting the keys, so afterwards the float getters return 0 rather
	/// than their STATCONSTANTS defaults. The pending flag and the totals are left unchanged.
	/// </summary>
	public static void clearBackupData()
	{
		for (int i = 0; i < ItemUpgradeManager.itemsListLength; i++)
		{
			ItemUpgradeManager.setAirGunDamage(i, 0f);
			ItemUpgradeManager.setAirGunDamageLevel(i, 0);
			ItemUpgradeManager.setAirGunZoom(i, 0f);
			ItemUpgradeManager.setAirGunZoomLevel(i, 0);
			ItemUpgradeManager.setAirGunCapacity(i, 0f);
			ItemUpgradeManager.setAirGunCapacityLevel(i, 0);
			ItemUpgradeManager.setAirGunStability(i, 0f);
			ItemUpgradeManager.setAirGunStabilityLevel(i, 0);
		}
	}

	/// <summary>
	/// Each key joins the prefix, the stat name and the index, so index 2 gives
	/// 'bkpAirGunZoomLevel2'. The level getters return 0 when the key is missing.
	/// </summary>
	public static int getAirGunZoomLevel(int index)
	{
		return PlayerPrefs.GetInt(ItemUpgradeManager.backUp + "AirGunZoomLevel" + index, 0);
	}

	/// <summary>
	/// The default argument is evaluated before the lookup, so an index past the end of
	/// STATCONSTANTS.GunMinBarrel throws even when the key exists. The same holds for the other
	/// float getters and their arrays.
	/// </summary>
	public static float getAirGunZoom(int index)
	{
		return PlayerPrefs.GetFloat(ItemUpgradeManager.backUp + "AirGunZoom" + index, STATCONSTANTS.GunMinBarrel[index]);
	}

	public static int getAirGunCapacityLevel(int index)
	{
		return PlayerPrefs.GetInt(ItemUpgradeManager.backUp + "AirGunCapacityLevel" + index, 0);
	}

	public static float getAirGunCapacity(int index)
	{
		return PlayerPrefs.GetFloat(ItemUpgradeManager.backUp + "AirGunCapacity" + index, STATCONSTANTS.GunMinEngine[index]);
	}

	public static float getAirGunStability(int index)
	{
		return PlayerPrefs.GetFloat(ItemUpgradeManager.backUp + "AirGunStability" + index, STATCONSTANTS.GunMinArmor[index]);
	}

	public static int getAirGunStabilityLevel(int index)
	{
		return PlayerPrefs.GetInt(ItemUpgradeManager.backUp + "AirGunStabilityLevel" + index, 0);
	}

	public static float getAirGunDamage(int index)
	{
		return PlayerPrefs.GetFloat(ItemUpgradeManager.backUp + "AirGunDamage" + index, STATCONSTANTS.GunMinDamage[index]);
	}

	public static int getAirGunDamageLevel(int index)
	{
		return PlayerPrefs.GetInt(ItemUpgradeManager.backUp + "AirGunDamageLevel" + index, 0);
	}

	public static void setAirGunDamageLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt(ItemUpgradeManager.backUp + "AirGunDamageLevel" + index, pLevel);
	}

	public static void setAirGunDamage(int index, float pDamage)
	{
		PlayerPrefs.SetFloat(ItemUpgradeManager.backUp + "AirGunDamage" + index, pDamage);
	}

	public static void setAirGunStabilityLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt(ItemUpgradeManager.backUp + "AirGunStabilityLevel" + index, pLevel);
	}

	public static void setAirGunStability(int index, float pStability)
	{
		PlayerPrefs.SetFloat(ItemUpgradeManager.backUp + "AirGunStability" + index, pStability);
	}

	public static void setAirGunZoomLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt(ItemUpgradeManager.backUp + "AirGunZoomLevel" + index, pLevel);
	}

	public static void setAirGunZoom(int index, float pZoom)
	{
		PlayerPrefs.SetFloat(ItemUpgradeManager.backUp + "AirGunZoom" + index, pZoom);
	}

	public static void setAirGunCapacityLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt(ItemUpgradeManager.backUp + "AirGunCapacityLevel" + index, pLevel);
	}

	public static void setAirGunCapacity(int index, float pCapacity)
	{
		PlayerPrefs.SetFloat(ItemUpgradeManager.backUp + "AirGunCapacity" + index, pCapacity);
	}

	public static void setIsUpgradePending(int value)
	{
		PlayerPrefs.SetInt(ItemUpgradeManager.KEY_IS_UPGRADE_PENDING, value);
	}

	public static bool getIsUpgradePending()
	{
		return PlayerPrefs.GetInt(ItemUpgradeManager.KEY_IS_UPGRADE_PENDING, 0) == 1;
	}

	public static void setCashDelta(int value)
	{
		PlayerPrefs.SetInt(ItemUpgradeManager.Key_cashDelta, value);
	}

	public static int getCashDelta()
	{
		return PlayerPrefs.GetInt(ItemUpgradeManager.Key_cashDelta, 0);
	}

	public static void setGoldDelta(int value)
	{
		PlayerPrefs.SetInt(ItemUpgradeManager.Key_goldDelta, value);
	}

	public static int getGoldDelta()
	{
		return PlayerPrefs.GetInt(ItemUpgradeManager.Key_goldDelta, 0);
	}
}
