/*
 * Stores and reads the game's saved state in Unity PlayerPrefs through static getters and setters:
 * progress flags, episode and level unlocks and stars, gun stats and upgrade levels, currencies,
 * ability levels, settings toggles, XP and saved timestamps. Each value lives under a string key,
 * and many keys are built by appending an episode, level or gun index, so a reader and its writer
 * must build the same key. Getters supply a default when a key was never written, and upgrade
 * methods read the current value, change it and write it back, some clamping it to limits from
 * STATCONSTANTS. Levels come from a total XP through a fixed threshold table, with a computed
 * series of wider bands past the table's end.
 */
using System;
using System.Globalization;
using UnityEngine;

public class PreferenceManager
{
	/// <summary>
	/// Holds a level with the xp and xpLimit that go with it, the same three values that
	/// getXP_LEVEL(ref, ref) returns and writes out.
	/// </summary>
	public struct XP_DETAILS
	{
		public int level;

		public int xp;

		public int xpLimit;
	}

	/// <summary>
	/// Key for the rated flag; it is a mutable static, so any change to it moves HasRatedUs to a
	/// different stored key.
	/// </summary>
	public static string Has_Rated_Us = "Has_Rated_Us";

	public const int RATE_US_COINS = 30;

	/// <summary>
	/// Key fragments joined with episode and level numbers to form composite keys, e.g. episode 1,
	/// level 12 gives "EPISODE1LEVEL12". The LEVEL text between the numbers keeps episode 11, level
	/// 2 ("EPISODE11LEVEL2") apart from episode 1, level 12.
	/// </summary>
	private const string EPISODE = "EPISODE";

	private const string LEVEL = "LEVEL";

	private const string STARS = "STARS";

	private const string SUBWAY_TRAFFIC_HAS_PLAYED_ONCE = "SUBWAY_TRAFFIC_HAS_PLAYED_ONCE";

	/// <summary>
	/// Any nonzero stored value counts as played, while most flags in this class are true only for
	/// exactly 1.
	/// </summary>
	public static bool HasPlayedOnce()
	{
		return PlayerPrefs.GetInt(SUBWAY_TRAFFIC_HAS_PLAYED_ONCE, 0) != 0;
	}

	public static void SetHasPlayedOnce(bool flag)
	{
		if (flag)
		{
			PlayerPrefs.SetInt(SUBWAY_TRAFFIC_HAS_PLAYED_ONCE, 1);
		}
		else
		{
			PlayerPrefs.SetInt(SUBWAY_TRAFFIC_HAS_PLAYED_ONCE, 0);
		}
	}

	/// <summary>
	/// Writes "EPISODE" plus the number, e.g. "EPISODE3"; there is no method here that locks it
	/// again.
	/// </summary>
	public static void setEpisodeUnlocked(int episodeNumber)
	{
		PlayerPrefs.SetInt(EPISODE + episodeNumber, 1);
	}

	/// <summary>
	/// An unset key reads as 0, so an episode is locked until setEpisodeUnlocked has run for it.
	/// </summary>
	public static bool getEpisodeUnlockedStatus(int episodeNumber)
	{
		return PlayerPrefs.GetInt(EPISODE + episodeNumber) == 1;
	}

	/// <summary>
	/// Uses the same key format that getEpisodeLevelUnlockedStatus builds, e.g. "EPISODE2LEVEL5"
	/// for episode 2, level 5.
	/// </summary>
	public static void setEpisodeLevelUnlocked(int episodeNumber, int levelNumber)
	{
		PlayerPrefs.SetInt(EPISODE + episodeNumber + LEVEL + levelNumber, 1);
	}

	public static bool getEpisodeLevelUnlockedStatus(int episodeNumber, int levelNumber)
	{
		return PlayerPrefs.GetInt(EPISODE + episodeNumber + LEVEL + levelNumber) == 1;
	}

	/// <summary>
	/// Adds "STARS" to the level's unlock key, e.g. "EPISODE2LEVEL5STARS", so stars and unlock
	/// state sit under separate keys; the value is stored as given, with no range check.
	/// </summary>
	public static void setEpisodeLevelStars(int episodeNumber, int levelNumber, int stars)
	{
		PlayerPrefs.SetInt(EPISODE + episodeNumber + LEVEL + levelNumber + STARS, stars);
	}

	public static int getEpisodeLevelStars(int episodeNumber, int levelNumber)
	{
		return PlayerPrefs.GetInt(EPISODE + episodeNumber + LEVEL + levelNumber + STARS, 0);
	}

	public static void setIsFirstLaunch()
	{
		PlayerPrefs.SetInt("FIRSTLAUNCH", 1);
	}

	/// <summary>
	/// Reports true until setIsFirstLaunch writes 1, and nothing in this class sets the key back to
	/// 0.
	/// </summary>
	public static bool isFirstLaunch()
	{
		return PlayerPrefs.GetInt("FIRSTLAUNCH", 0) == 0;
	}

	/// <summary>
	/// Key is "TutorialEP" plus the episode, "LVL" and the level, e.g. "TutorialEP1LVL4".
	/// </summary>
	public static void setIsTutorialForLevelShown(int Episode, int level)
	{
		PlayerPrefs.SetInt("TutorialEP" + Episode + "LVL" + level, 1);
	}

	public static bool getIsTutorialForLevelShown(int Episode, int level)
	{
		return PlayerPrefs.GetInt("TutorialEP" + Episode + "LVL" + level, 0) == 1;
	}

	/// <summary>
	/// The level, hunts, random-level and special-level numbers below each read as 1 when their key
	/// has never been written.
	/// </summary>
	private static string K_Level = "Level";

	public static void setLevelNumber(int pLevelNumber)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Level, pLevelNumber);
	}

	public static int getLevelNumber()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Level, 1);
	}

	private static string K_Hunts = "Hunts";

	public static void setHuntsNumber(int pHuntsNumber)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Hunts, pHuntsNumber);
	}

	public static int getHuntsNumber()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Hunts, 1);
	}

	private static string K_Random_Level = "RandomLevel";

	public static void setRandomLevelNumber(int pRandomLevelNumber)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Random_Level, pRandomLevelNumber);
	}

	public static int getRandomLevelNumber()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Random_Level, 1);
	}

	private static string K_Special_Level = "SpecialLevel";

	public static void setSpecialLevelNumber(int pSpecialLevelNumber)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Special_Level, pSpecialLevelNumber);
	}

	public static int getSpecialLevelNumber()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Special_Level, 1);
	}

	private static string K_Num_Played = "K_Num_Played";

	public static int NumberOfTimesGameIsPlayed
	{
		get
		{
			return PlayerPrefs.GetInt(PreferenceManager.K_Num_Played, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PreferenceManager.K_Num_Played, value);
		}
	}

	private static string K_Num_Till_Suggestion = "K_Num_Till_Suggestion";

	/// <summary>
	/// Reads 3 when never written.
	/// </summary>
	public static int NumberOfTimesTillSuggestion
	{
		get
		{
			return PlayerPrefs.GetInt(PreferenceManager.K_Num_Till_Suggestion, 3);
		}
		set
		{
			PlayerPrefs.SetInt(PreferenceManager.K_Num_Till_Suggestion, value);
		}
	}

	private static string K_AirGunRate1 = "AirGunRate1";

	private static string K_AirGunRate2 = "AirGunRate2";

	private static string K_AirGunRate3 = "AirGunRate3";

	private static string K_AirGunRate4 = "AirGunRate4";

	private static string K_AirGunRate5 = "AirGunRate5";

	/// <summary>
	/// Writes any key the caller passes; the numbered setters below write the same keys, so both
	/// routes change the same stored value.
	/// </summary>
	public static void setAirGunRate(string gunRateName, int pLevel)
	{
		PlayerPrefs.SetInt(gunRateName, pLevel);
	}

	public static int getAirGunRate(string gunRateName)
	{
		// An unset key falls back to its gun's base rate, as the numbered getters do; any other
		// key falls back to the first gun's base rate.
		int gun = Array.IndexOf(new string[] { K_AirGunRate1, K_AirGunRate2, K_AirGunRate3, K_AirGunRate4, K_AirGunRate5 }, gunRateName);
		int[] baseRates = { BASE_AIR_GUN_RATE_1, BASE_AIR_GUN_RATE_2, BASE_AIR_GUN_RATE_3, BASE_AIR_GUN_RATE_4, BASE_AIR_GUN_RATE_5 };
		return PlayerPrefs.GetInt(gunRateName, gun < 0 ? BASE_AIR_GUN_RATE_1 : baseRates[gun]);
	}

	/// <summary>
	/// Unlike the numbered upgrade methods, this is an instance method, so a caller needs a
	/// PreferenceManager object to use it.
	/// </summary>
	public void upgradeAirGunRate(string gunRateName, int pRate)
	{
		// The read and the write go through the generic getter, so an unset key starts from its
		// gun's base rate.
		PreferenceManager.setAirGunRate(gunRateName, PreferenceManager.getAirGunRate(gunRateName) + pRate);
	}

	/// <summary>
	/// The numbered setter, getter and upgrade methods for guns 1 to 5 each use a fixed key and
	/// that gun's BASE_AIR_GUN_RATE constant as the default.
	/// </summary>
	public static void setAirGunRate1(int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirGunRate1, pLevel);
	}

	public static int getAirGunRate1()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirGunRate1, PreferenceManager.BASE_AIR_GUN_RATE_1);
	}

	/// <summary>
	/// Adds pRate to the current rate, with no cap; for an unset key, pRate 10 stores 70 + 10 = 80.
	/// </summary>
	public static void upgradeAirGunRate1(int pRate)
	{
		PreferenceManager.setAirGunRate(PreferenceManager.K_AirGunRate1, PreferenceManager.getAirGunRate1() + pRate);
	}

	public static void setAirGunRate2(int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirGunRate2, pLevel);
	}

	public static int getAirGunRate2()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirGunRate2, PreferenceManager.BASE_AIR_GUN_RATE_2);
	}

	public static void upgradeAirGunRate2(int pRate)
	{
		PreferenceManager.setAirGunRate(PreferenceManager.K_AirGunRate2, PreferenceManager.getAirGunRate2() + pRate);
	}

	public static void setAirGunRate3(int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirGunRate3, pLevel);
	}

	public static int getAirGunRate3()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirGunRate3, PreferenceManager.BASE_AIR_GUN_RATE_3);
	}

	public static void upgradeAirGunRate3(int pRate)
	{
		PreferenceManager.setAirGunRate(PreferenceManager.K_AirGunRate3, PreferenceManager.getAirGunRate3() + pRate);
	}

	public static void setAirGunRate4(int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirGunRate4, pLevel);
	}

	public static int getAirGunRate4()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirGunRate4, PreferenceManager.BASE_AIR_GUN_RATE_4);
	}

	public static void upgradeAirGunRate4(int pRate)
	{
		PreferenceManager.setAirGunRate(PreferenceManager.K_AirGunRate4, PreferenceManager.getAirGunRate4() + pRate);
	}

	public static void setAirGunRate5(int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirGunRate5, pLevel);
	}

	public static int getAirGunRate5()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirGunRate5, PreferenceManager.BASE_AIR_GUN_RATE_5);
	}

	public static void upgradeAirGunRate5(int pRate)
	{
		PreferenceManager.setAirGunRate(PreferenceManager.K_AirGunRate5, PreferenceManager.getAirGunRate5() + pRate);
	}

	public const string K_AirGunCapacity = "AirGunCapacity";

	/// <summary>
	/// Capacity, zoom, stability and damage are floats kept per gun index under the key name plus
	/// the index, e.g. "AirGunCapacity2" for index 2.
	/// </summary>
	public static void setAirGunCapacity(int index, float pCapacity)
	{
		PlayerPrefs.SetFloat(PreferenceManager.K_AirGunCapacity + index.ToString(), pCapacity);
	}

	public static float getAirGunCapacity(int index)
	{
		// An unset capacity starts at the gun's GunMinEngine entry, the lower end of the range
		// that upgradeAirGunCapacity clamps to.
		return PlayerPrefs.GetFloat(PreferenceManager.K_AirGunCapacity + index.ToString(), STATCONSTANTS.GunMinEngine[index]);
	}

	/// <summary>
	/// Adds pCapacity but never stores more than GunMaxEngine[index]. For example, with a current
	/// value of 90, a max of 100 and pCapacity 15, the sum 105 exceeds the max, so 100 is stored.
	/// </summary>
	public static void upgradeAirGunCapacity(int index, float pCapacity)
	{
		if (PreferenceManager.getAirGunCapacity(index) + pCapacity <= STATCONSTANTS.GunMaxEngine[index])
		{
			PreferenceManager.setAirGunCapacity(index, PreferenceManager.getAirGunCapacity(index) + pCapacity);
		}
		else
		{
			PreferenceManager.setAirGunCapacity(index, STATCONSTANTS.GunMaxEngine[index]);
		}
	}

	public const string K_AirGunReloadTime = "AirGunReloadTime";

	public const string K_AirGunZoom = "AirGunZoom";

	public static void setAirGunZoom(int index, float pZoom)
	{
		PlayerPrefs.SetFloat(PreferenceManager.K_AirGunZoom + index.ToString(), pZoom);
	}

	/// <summary>
	/// Zoom works the other way from the other stats: an unset value starts at the GunMaxBarrel
	/// entry, and upgrades lower it.
	/// </summary>
	public static float getAirGunZoom(int index)
	{
		return PlayerPrefs.GetFloat(PreferenceManager.K_AirGunZoom + index.ToString(), STATCONSTANTS.GunMaxBarrel[index]);
	}

	/// <summary>
	/// Subtracts pZoom but never stores less than GunMinBarrel[index]. For example, with a current
	/// value of 30, a min of 20 and pZoom 15, the result 15 is below the min, so 20 is stored.
	/// </summary>
	public static void upgradeAirGunZoom(int index, float pZoom)
	{
		if (PreferenceManager.getAirGunZoom(index) - pZoom >= STATCONSTANTS.GunMinBarrel[index])
		{
			PreferenceManager.setAirGunZoom(index, PreferenceManager.getAirGunZoom(index) - pZoom);
		}
		else
		{
			PreferenceManager.setAirGunZoom(index, STATCONSTANTS.GunMinBarrel[index]);
		}
	}

	public const string K_AirGunStability = "AirGunStability";

	public static void setAirGunStability(int index, float pStability)
	{
		PlayerPrefs.SetFloat(PreferenceManager.K_AirGunStability + index.ToString(), pStability);
	}

	public static float getAirGunStability(int index)
	{
		// An unset stability starts at GunMinArmor[index].
		return PlayerPrefs.GetFloat(PreferenceManager.K_AirGunStability + index.ToString(), STATCONSTANTS.GunMinArmor[index]);
	}

	/// <summary>
	/// Adds pStability and clamps the result to GunMaxArmor[index], in the same way the capacity
	/// upgrade clamps.
	/// </summary>
	public static void upgradeAirGunStability(int index, float pStability)
	{
		if (PreferenceManager.getAirGunStability(index) + pStability <= STATCONSTANTS.GunMaxArmor[index])
		{
			PreferenceManager.setAirGunStability(index, PreferenceManager.getAirGunStability(index) + pStability);
		}
		else
		{
			PreferenceManager.setAirGunStability(index, STATCONSTANTS.GunMaxArmor[index]);
		}
	}

	public const string K_AirGunDamage = "AirGunDamage";

	public static void setAirGunDamage(int index, float pDamage)
	{
		PlayerPrefs.SetFloat(PreferenceManager.K_AirGunDamage + index.ToString(), pDamage);
	}

	public static float getAirGunDamage(int index)
	{
		return PlayerPrefs.GetFloat(PreferenceManager.K_AirGunDamage + index.ToString(), STATCONSTANTS.GunMinDamage[index]);
	}

	/// <summary>
	/// Adds pDamage and clamps the result to GunMaxDamage[index]; the log line runs only on the
	/// unclamped branch.
	/// </summary>
	public static void upgradeAirGunDamage(int index, float pDamage)
	{
		if (PreferenceManager.getAirGunDamage(index) + pDamage <= STATCONSTANTS.GunMaxDamage[index])
		{
			UnityEngine.Debug.Log("Upgrading++++++++" + pDamage.ToString());
			PreferenceManager.setAirGunDamage(index, PreferenceManager.getAirGunDamage(index) + pDamage);
		}
		else
		{
			PreferenceManager.setAirGunDamage(index, STATCONSTANTS.GunMaxDamage[index]);
		}
	}

	public const string K_AirGunCapacityLevel = "AirGunCapacityLevel";

	public static void setAirGunCapacityLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirGunCapacityLevel + index.ToString(), pLevel);
	}

	/// <summary>
	/// Upgrade levels per stat start at 1 when unset.
	/// </summary>
	public static int getAirGunCapacityLevel(int index)
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirGunCapacityLevel + index.ToString(), 1);
	}

	/// <summary>
	/// Adds pLevel only while the stored level is below 10; a stored 9 with pLevel 1 becomes 10,
	/// and later calls leave it unchanged.
	/// </summary>
	public static void upgradeAirGunCapacityLevel(int index, int pLevel)
	{
		if (PreferenceManager.getAirGunCapacityLevel(index) < 10)
		{
			PreferenceManager.setAirGunCapacityLevel(index, PreferenceManager.getAirGunCapacityLevel(index) + pLevel);
		}
	}

	public const string K_AirGunZoomLevel = "AirGunZoomLevel";

	public static void setAirGunZoomLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirGunZoomLevel + index.ToString(), pLevel);
	}

	public static int getAirGunZoomLevel(int index)
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirGunZoomLevel + index.ToString(), 1);
	}

	public static void upgradeAirGunZoomLevel(int index, int pLevel)
	{
		if (PreferenceManager.getAirGunZoomLevel(index) < 10)
		{
			PreferenceManager.setAirGunZoomLevel(index, PreferenceManager.getAirGunZoomLevel(index) + pLevel);
		}
	}

	public const string K_AirGunStabilityLevel = "AirGunStabilityLevel";

	public static void setAirGunStabilityLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirGunStabilityLevel + index.ToString(), pLevel);
	}

	public static int getAirGunStabilityLevel(int index)
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirGunStabilityLevel + index.ToString(), 1);
	}

	public static void upgradeAirGunStabilityLevel(int index, int pLevel)
	{
		if (PreferenceManager.getAirGunStabilityLevel(index) < 10)
		{
			PreferenceManager.setAirGunStabilityLevel(index, PreferenceManager.getAirGunStabilityLevel(index) + pLevel);
		}
	}

	public const string K_AirGunDamageLevel = "AirGunDamageLevel";

	public static void setAirGunDamageLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirGunDamageLevel + index.ToString(), pLevel);
	}

	public static int getAirGunDamageLevel(int index)
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirGunDamageLevel + index.ToString(), 1);
	}

	public static void upgradeAirGunDamageLevel(int index, int pLevel)
	{
		if (PreferenceManager.getAirGunDamageLevel(index) < 10)
		{
			PreferenceManager.setAirGunDamageLevel(index, PreferenceManager.getAirGunDamageLevel(index) + pLevel);
		}
	}

	private static string K_GunUpGrading = "GunUpgrading";

	/// <summary>
	/// Stores Flag as given, but getGunUpgrading is true only for 1, so a Flag of 2 reads back as
	/// false.
	/// </summary>
	public static void setGunUpgrading(int index, int Flag)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_GunUpGrading + index.ToString(), Flag);
	}

	public static bool getGunUpgrading(int index)
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_GunUpGrading + index.ToString(), 0) == 1;
	}

	private static string K_GrenadeGunRate = "GrenadeGunRate";

	public static void setGrenadeGunRate(int pLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_GrenadeGunRate, pLevel);
	}

	public static int getGrenadeGunRate()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_GrenadeGunRate, PreferenceManager.BASE_GRENADE_GUN_RATE);
	}

	public void upgradeGrenadeGunRate(int pRate)
	{
		PreferenceManager.setAirGunRate(Constants.currentSelectedGunRate, PreferenceManager.getGrenadeGunRate() + pRate);
	}

	public static void setAirGunAttack(string GunName, int pAirGunAttack)
	{
		PlayerPrefs.SetInt(GunName, pAirGunAttack);
	}

	/// <summary>
	/// Adds pAttack to the value under GunName; an unset key starts from the default that
	/// getAirGunAttack applies.
	/// </summary>
	public static void upgradeAirGunAttack(string GunName, int pAttack)
	{
		PreferenceManager.setAirGunAttack(GunName, PreferenceManager.getAirGunAttack(GunName) + pAttack);
	}

	public static int getAirGunAttack(string GunName)
	{
		// Attack values default to the first air gun's base attack for any key that has never been
		// written.
		return PlayerPrefs.GetInt(GunName, PreferenceManager.BASE_AIR_GUN_ATTACK_1);
	}

	private static string K_GrenadeGunAttack = "GrenadeGunAttack";

	private static string K_HeadShot = "HeadShot";

	private static string K_KillShots = "KillShots";

	private static string K_DistanceShot = "DistanceShot";

	private static string K_UnTouchable = "Untouchable";

	private static string K_MinesLevel = "MinesLevel";

	private static string K_Atillary = "AtillaryLevel";

	private static string K_AirStrike = "AirStrikeLevel";

	private static string K_Invisiability = "InvisiabilityLevel";

	private static string K_PlayerCash = "PlayerCash";

	private static string K_PlayerCoins = "PlayerCoins";

	private static string K_PlayerHealth = "PlayerHealth";

	private static string K_PlayerPower = "PlayerPower";

	private static string K_SelectedGun = "SelectedGun";

	private static string K_GunLockStatus = "GunLocked";

	public static void setSelectedGun(int gunId)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_SelectedGun, gunId);
	}

	/// <summary>
	/// Gun 1 is selected when the key is unset, the same value that ResetGunSelection writes.
	/// </summary>
	public static int getSelectedGun()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_SelectedGun, 1);
	}

	public static void ResetGunSelection()
	{
		PlayerPrefs.SetInt(PreferenceManager.K_SelectedGun, 1);
	}

	public static void setMinesLevel(int pMinesLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_MinesLevel, pMinesLevel);
	}

	/// <summary>
	/// The mines, artillery, invisibility and air-strike upgrades add pLevel with no upper cap,
	/// unlike the per-gun stat upgrades.
	/// </summary>
	public static void upgradeMinesLevel(int pLevel)
	{
		PreferenceManager.setMinesLevel(PreferenceManager.getMinesLevel() + pLevel);
	}

	public static int getMinesLevel()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_MinesLevel, PreferenceManager.BASE_MinesLevel);
	}

	public static void setAtillaryLevel(int pAtillaryLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Atillary, pAtillaryLevel);
	}

	public static void upgradeAtillaryLevel(int pLevel)
	{
		PreferenceManager.setAtillaryLevel(PreferenceManager.getAtillaryLevel() + pLevel);
	}

	public static int getAtillaryLevel()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Atillary, PreferenceManager.BASE_AtillaryLevel);
	}

	public static void setInvisiabilityLevel(int pInvisiabilityLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Invisiability, pInvisiabilityLevel);
	}

	public static void upgradeInvisiabilityLevel(int pLevel)
	{
		PreferenceManager.setInvisiabilityLevel(PreferenceManager.getInvisiabilityLevel() + pLevel);
	}

	public static int getInvisiabilityLevel()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Invisiability, PreferenceManager.BASE_InvisiabilityLevel);
	}

	public static void setAirStrikeLevel(int pAirStrikeLevel)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_AirStrike, pAirStrikeLevel);
	}

	public static void upgradeAirStrikeLevel(int pLevel)
	{
		PreferenceManager.setAirStrikeLevel(PreferenceManager.getAirStrikeLevel() + pLevel);
	}

	public static int getAirStrikeLevel()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_AirStrike, PreferenceManager.BASE_AirStrikeLevel);
	}

	public static void setPlayerCash(int pCash)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_PlayerCash, pCash);
	}

	public static int getPlayerCash()
	{
		// A player with no saved cash starts at BASE_CASH.
		return PlayerPrefs.GetInt(PreferenceManager.K_PlayerCash, PreferenceManager.BASE_CASH);
	}

	/// <summary>
	/// No floor is applied: cash 10 with decrementBy 30 stores -20, so callers need to check the
	/// balance first.
	/// </summary>
	public static void decrementPlayerCash(int decrementBy)
	{
		PreferenceManager.setPlayerCash(PreferenceManager.getPlayerCash() - decrementBy);
	}

	public static void incrementPlayerCash(int incrementBy)
	{
		PreferenceManager.setPlayerCash(PreferenceManager.getPlayerCash() + incrementBy);
	}

	public static void setPlayerCoins(int pCoins)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_PlayerCoins, pCoins);
	}

	/// <summary>
	/// Unset coins read as BASE_COINS, so a new player starts with 24.
	/// </summary>
	public static int getPlayerCoins()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_PlayerCoins, PreferenceManager.BASE_COINS);
	}

	/// <summary>
	/// Subtracts with no floor, as the cash decrement does.
	/// </summary>
	public static void decrementPlayerCoins(int decrementBy)
	{
		PreferenceManager.setPlayerCoins(PreferenceManager.getPlayerCoins() - decrementBy);
	}

	public static void incrementPlayerCoins(int incrementBy)
	{
		PreferenceManager.setPlayerCoins(PreferenceManager.getPlayerCoins() + incrementBy);
	}

	public static void setPlayerHealth(int pHealth)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_PlayerHealth, pHealth);
	}

	public static int getPlayeHealth()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_PlayerHealth, PreferenceManager.BASE_HEALTH);
	}

	/// <summary>
	/// Takes a delta, not an absolute value: a negative pHealth lowers the stored health.
	/// </summary>
	public static void UpdatePlayerHealth(int pHealth)
	{
		PreferenceManager.setPlayerHealth(PreferenceManager.getPlayeHealth() + pHealth);
	}

	public static void setPlayerPower(int pPower)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_PlayerPower, pPower);
	}

	public static int getPlayePower()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_PlayerPower, PreferenceManager.BASE_POWER);
	}

	/// <summary>
	/// Adds a delta to the stored power, as UpdatePlayerHealth does for health.
	/// </summary>
	public static void UpdatePlayerPower(int pPower)
	{
		PreferenceManager.setPlayerPower(PreferenceManager.getPlayePower() + pPower);
	}

	/// <summary>
	/// Base values used as getter defaults; for example, getAirGunRate3 reads 200 for a player who
	/// never upgraded.
	/// </summary>
	public const int BASE_AIR_GUN_ATTACK_1 = 5;

	public const int BASE_AIR_GUN_ATTACK_2 = 7;

	public const int BASE_AIR_GUN_ATTACK_3 = 10;

	public const int BASE_AIR_GUN_ATTACK_4 = 14;

	public const int BASE_AIR_GUN_RATE_1 = 70;

	public const int BASE_AIR_GUN_RATE_2 = 120;

	public const int BASE_AIR_GUN_RATE_3 = 200;

	public const int BASE_AIR_GUN_RATE_4 = 300;

	public const int BASE_AIR_GUN_RATE_5 = 450;

	public const int BASE_AIR_GUN_CAPACITY_1 = 40;

	public const int BASE_AIR_GUN_CAPACITY_2 = 55;

	public const int BASE_AIR_GUN_CAPACITY_3 = 75;

	public const int BASE_AIR_GUN_CAPACITY_4 = 100;

	public const int BASE_AIR_GUN_CAPACITY_5 = 130;

	public const float BASE_AIR_GUN_RELOAD_TIME_1 = 5f;

	public const float BASE_AIR_GUN_RELOAD_TIME_2 = 4.5f;

	public const float BASE_AIR_GUN_RELOAD_TIME_3 = 4f;

	public const float BASE_AIR_GUN_RELOAD_TIME_4 = 3.5f;

	public const float BASE_AIR_GUN_RELOAD_TIME_5 = 3f;

	public const float STEP_RELOAD_UPDATE = 0.1f;

	public const int BASE_GRENADE_GUN_ATTACK = 40;

	public const int BASE_GRENADE_GUN_RATE = 10;

	/// <summary>
	/// Starting values for currencies, health and power, returned by their getters when the keys
	/// are unset.
	/// </summary>
	public const int BASE_CASH = 0;

	public const int BASE_COINS = 24;

	public const int BASE_HEALTH = 100;

	public const int BASE_POWER = 100;

	public const int BASE_InvisiabilityLevel = 1;

	public const int BASE_AirStrikeLevel = 1;

	public const int BASE_AtillaryLevel = 1;

	public const int BASE_MinesLevel = 1;

	public const int BASE_HeadShot = 0;

	public const int BASE_KillShot = 0;

	public const int BASE_DistanceShot = 0;

	public const int BASE_Untouchable = 0;

	public const string Has_LogIn = "Has_LogIn";

	public const string ADS_REMOVED = "Ads_Removed";

	private static string SOUND = "sound";

	private static string MUSIC = "music";

	private static string NOTIFICATION = "NOTIFICATION";

	public static bool HasRatedUs
	{
		get
		{
			return PlayerPrefs.GetInt(PreferenceManager.Has_Rated_Us, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(PreferenceManager.Has_Rated_Us, 1);
		}
	}

	public static bool HasLogIn
	{
		get
		{
			return PlayerPrefs.GetInt(PreferenceManager.Has_LogIn, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(PreferenceManager.Has_LogIn, 1);
		}
	}

	public static bool AdsRemoved
	{
		get
		{
			return PlayerPrefs.GetInt(PreferenceManager.ADS_REMOVED, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(PreferenceManager.ADS_REMOVED, 1);
		}
	}

	/// <summary>
	/// Sound, music and notifications read as on (1) until they are turned off.
	/// </summary>
	public static bool getSoundStatus()
	{
		return PlayerPrefs.GetInt(PreferenceManager.SOUND, 1) == 1;
	}

	public static void setSoundStatus(bool flag)
	{
		// Maps true to 1 and false to 0, the values the getter compares against.
		PlayerPrefs.SetInt(PreferenceManager.SOUND, (!flag) ? 0 : 1);
	}

	public static bool getMusicStatus()
	{
		return PlayerPrefs.GetInt(PreferenceManager.MUSIC, 1) == 1;
	}

	public static void setMusicStatus(bool flag)
	{
		PlayerPrefs.SetInt(PreferenceManager.MUSIC, (!flag) ? 0 : 1);
	}

	public static bool getNotificationStatus()
	{
		return PlayerPrefs.GetInt(PreferenceManager.NOTIFICATION, 1) == 1;
	}

	public static void setNotificationStatus(bool flag)
	{
		PlayerPrefs.SetInt(PreferenceManager.NOTIFICATION, (!flag) ? 0 : 1);
	}

	private static string LEADERBOARDCOUNT = "LEADERBOARDCOUNT";

	/// <summary>
	/// Number of calls to ShouldShowLeaderboard that return true.
	/// </summary>
	private static int leaderboardShowCount = 5;

	/// <summary>
	/// Each call increments the stored counter before comparing, so the first five calls (counts 0
	/// to 4) return true and every later call returns false.
	/// </summary>
	public static bool ShouldShowLeaderboard()
	{
		int shownCount = PlayerPrefs.GetInt(PreferenceManager.LEADERBOARDCOUNT, 0);
		PlayerPrefs.SetInt(PreferenceManager.LEADERBOARDCOUNT, shownCount + 1);
		return shownCount < PreferenceManager.leaderboardShowCount;
	}

	public static void setKillShot(int pKIllShot)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_KillShots, pKIllShot);
	}

	public static void upgradeKillShots(int pKillshot)
	{
		PreferenceManager.setKillShot(PreferenceManager.getKillShots() + pKillshot);
	}

	public static int getKillShots()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_KillShots, PreferenceManager.BASE_KillShot);
	}

	/// <summary>
	/// Keys for raw XP, a previous-max value and an XP level.
	/// </summary>
	private static string K_XP = "experience";

	private static string K_XP_Prev_Max = "experiencePrevAfter99";

	private static string K_XP_LEVEL = "experienceLEVEL";

	public static void setXP(int xp)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_XP, xp);
	}

	public static int getXP()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_XP, 0);
	}

	private static void setXP_LEVEL(int lvl)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_XP_LEVEL, lvl);
	}

	/// <summary>
	/// Convenience overload that discards the xp and limit outputs; the initial values of 1 are
	/// overwritten by the call.
	/// </summary>
	public static int getXP_LEVEL()
	{
		int xp = 1;
		int xpLimit = 1;
		return PreferenceManager.getXP_LEVEL(ref xp, ref xpLimit);
	}

	/// <summary>
	/// Turns the total XP from Constants.getPlayerXp into a level. Inside the table range, xp and
	/// xpLim come back as progress within the current level; past the table, a computed band gives
	/// the level instead.
	/// </summary>
	public static int getXP_LEVEL(ref int xp, ref int xpLim)
	{
		xp = Constants.getPlayerXp();
		// Finds the first threshold above xp. For example, with xp 100, the index 1 threshold of
		// 60 is not above it, but the index 2 threshold of 150 is, so the level is 2.
		for (int i = 0; i < PreferenceManager.MAX_XP_VALS.Length; i++)
		{
			if (xp < PreferenceManager.MAX_XP_VALS[i])
			{
				xpLim = PreferenceManager.MAX_XP_VALS[i];
				// Rebases to the previous threshold: xp 100 becomes 100 - 60 = 40 and xpLim
				// becomes 150 - 60 = 90. For xp 0, the level is 1, xp becomes 0 - (-1) = 1 and
				// xpLim becomes 61.
				if (i > 0)
				{
					xp -= PreferenceManager.MAX_XP_VALS[i - 1];
					xpLim = PreferenceManager.MAX_XP_VALS[i] - PreferenceManager.MAX_XP_VALS[i - 1];
				}
				return i;
			}
		}
		// At this point xp is at least 4050. The last band, 3570 to 4050, has a width of 480, and
		// the computed levels start at 100.
		int upperBound = PreferenceManager.MAX_XP_VALS[PreferenceManager.MAX_XP_VALS.Length - 1];
		int lowerBound = PreferenceManager.MAX_XP_VALS[PreferenceManager.MAX_XP_VALS.Length - 2];
		int width = upperBound - lowerBound;
		int widthGrowth = 1152;
		int level = 100;
		// Each extra band is 1152 wider than the one before. For example, xp 5000 passes 4050,
		// giving the band 4050 to 5682 (width 1632) and level 101. An xp of exactly 4050 leaves
		// the loop at once with level 100.
		while (xp > upperBound)
		{
			lowerBound = upperBound;
			upperBound = lowerBound + width + widthGrowth;
			width = upperBound - lowerBound;
			level++;
		}
		// In this branch xp stays the raw total and xpLim is the band's absolute upper bound, not
		// a width.
		xpLim = upperBound;
		return level;
	}

	/// <summary>
	/// Cumulative XP thresholds, where index i is the level reached below that value. The leading
	/// -1 makes any xp of 0 or more skip level 0.
	/// </summary>
	private static int[] MAX_XP_VALS = new int[]
	{
		-1,
		60,
		150,
		270,
		420,
		600,
		810,
		1050,
		1320,
		1620,
		1950,
		2310,
		2700,
		3120,
		3570,
		4050
	};

	private static void setXP_Prev(int lvl)
	{
		PlayerPrefs.SetInt(PreferenceManager.K_XP_Prev_Max, lvl);
	}

	public static int getXP_Prev()
	{
		// Returns -1 when the key is unset.
		return PlayerPrefs.GetInt(PreferenceManager.K_XP_Prev_Max, -1);
	}

	private static string Promo_Timer_Tag = "promotimertag";

	public static void setPromoTimer(DateTime t)
	{
		// Written and read back in the invariant culture, so a change of the device culture between
		// the save and the load reads the same time.
		PlayerPrefs.SetString(PreferenceManager.Promo_Timer_Tag, t.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Returns DateTime.MinValue when nothing has been saved, so callers can tell "never set" apart
	/// from a real time.
	/// </summary>
	public static DateTime getPromoTimer()
	{
		string savedTime = PlayerPrefs.GetString(PreferenceManager.Promo_Timer_Tag, string.Empty);
		if (savedTime == string.Empty)
		{
			return DateTime.MinValue;
		}
		// The saved text keeps only whole seconds and no DateTimeKind, so the parsed value can
		// differ slightly from the one saved; text that does not parse makes DateTime.Parse throw
		// a FormatException.
		return DateTime.Parse(savedTime, CultureInfo.InvariantCulture);
	}

	private static string GAME_CLOSE_TIME = "gameclosetime";

	public static void setGameCloseTime()
	{
		// Saves the device's local time, not UTC.
		PlayerPrefs.SetString(PreferenceManager.GAME_CLOSE_TIME, DateTime.Now.ToString(CultureInfo.InvariantCulture));
	}

	public static DateTime getGameCloseTime()
	{
		string savedTime = PlayerPrefs.GetString(PreferenceManager.GAME_CLOSE_TIME, string.Empty);
		if (savedTime == string.Empty)
		{
			return DateTime.MinValue;
		}
		return DateTime.Parse(savedTime, CultureInfo.InvariantCulture);
	}

	private const string Fuel_VALUE_TAG = "adrenalineValue";

	public static void setEnergyValue(float value)
	{
		PlayerPrefs.SetFloat(PreferenceManager.Fuel_VALUE_TAG, value);
	}

	public static float getEnergyValue()
	{
		// Energy reads as 1 when the key has never been written.
		return PlayerPrefs.GetFloat(PreferenceManager.Fuel_VALUE_TAG, 1f);
	}

	public static void setGenericTimerValue(string id, float value)
	{
		// Each id gets its own key, "adrenalineValueGeneric" plus the id; an unset timer reads 0.
		PlayerPrefs.SetFloat("adrenalineValueGeneric" + id, value);
	}

	public static float getGenericTimerValue(string id)
	{
		return PlayerPrefs.GetFloat("adrenalineValueGeneric" + id, 0f);
	}

	private static string Tag_HasPlayedBossLevelCheck = "Tag_HasPlayedBossLevelCheck";

	/// <summary>
	/// One flag per level number, keyed by the tag plus the number; a level counts as played only
	/// after HasPlayedLevel has stored 1 for it.
	/// </summary>
	public static bool HasPlayedLevelAlready(int lvl)
	{
		return PlayerPrefs.GetInt(PreferenceManager.Tag_HasPlayedBossLevelCheck + lvl, 0) == 1;
	}

	public static void HasPlayedLevel(int lvl)
	{
		PlayerPrefs.SetInt(PreferenceManager.Tag_HasPlayedBossLevelCheck + lvl, 1);
	}

	private static string K_GameTutorial = "GameTutorial";

	private static string K_Level3Tutorial = "Level3Tutorial";

	private static string K_Level5Tutorial = "Level5Tutorial";

	private static string K_StoreTutorial = "StoreTutorial";

	/// <summary>
	/// The game, level 3, level 5 and store tutorial flags read false until their setters write 1,
	/// and none of them can be cleared through this class.
	/// </summary>
	public static bool getGameTutorialShowin()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_GameTutorial, 0) == 1;
	}

	public static void setGameTutorialShown()
	{
		PlayerPrefs.SetInt(PreferenceManager.K_GameTutorial, 1);
	}

	public static bool getLevel3TutorialShowin()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Level3Tutorial, 0) == 1;
	}

	public static void setLevel3TutorialShown()
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Level3Tutorial, 1);
	}

	public static bool getLevel5TutorialShowin()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Level5Tutorial, 0) == 1;
	}

	public static void setLevel5TutorialShown()
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Level5Tutorial, 1);
	}

	public static bool getStoreTutorialShown()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_StoreTutorial, 0) == 1;
	}

	public static void setStoreTutorialShowin()
	{
		PlayerPrefs.SetInt(PreferenceManager.K_StoreTutorial, 1);
	}

	private static string K_Promo = "PromoWeapon";

	public static bool getIsPromoShown()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Promo, 0) == 1;
	}

	public static void setIsPromoShown()
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Promo, 1);
	}

	/// <summary>
	/// Clears only the first promo flag; the flag for a second promo showing is kept under its own
	/// key and is not touched here.
	/// </summary>
	public static void resetIsPromoShown()
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Promo, 0);
	}

	private static string K_Promo_Twice = "PromoWeaponTwice";

	/// <summary>
	/// Reads as a separate flag from getIsPromoShown, set only through setIsPromoShownTwice.
	/// </summary>
	public static bool getIsPromoShownTwice()
	{
		return PlayerPrefs.GetInt(PreferenceManager.K_Promo_Twice, 0) == 1;
	}

	public static void setIsPromoShownTwice()
	{
		PlayerPrefs.SetInt(PreferenceManager.K_Promo_Twice, 1);
	}
}
