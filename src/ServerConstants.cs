/*
 * Holds the shared server settings, page names, response keys and status codes, plus the JSON and
 * text-scrambling helpers the server calls use. GetJSONFromObject serialises with Json.NET and
 * then scrambles the result. Replies go the other way, through GetDecryptedText and then
 * GetValueFromJSON. The two scrambling methods must therefore stay inverses of each other.
 */
using Newtonsoft.Json;
using System.Text;
using System.Text.RegularExpressions;

public static class ServerConstants
{
    public const bool IS_DEBUG_BUILD = false;

    public const int BuildType = 2;

    public const int AppType = 2600;

    public const string GAME_NAME = "Subway_Traffic_Simulator_3D";

    public const string MarketGoogle = "google";

    public const string VerificationKey = "VERIFICATION_KEY_PLACEHOLDER";

    public const string PageName_Login = "gw3d_login.aspx";

    public const string PageName_Register = "gw3d_register.aspx";

    public const string PageName_GetWeapons = "gw3d_getweaponsList.aspx";

    public const string PageName_Store = "gw3d_store.aspx";

    public const string PageName_Refill = "gw3d_AvailstatsRefill.aspx";

    public const string PageName_Sync = "gw3d_sync.aspx";

    public const string PageName_MissionComplete = "gw3d_MissionCompleted.aspx";

    public const string PageName_Leaderboard = "gw3d_LeadersBoard.aspx";

    public const string PageName_InappGoldPurchase = "gw3d_inAppServerLogs.aspx";

    public const string PageName_ItemUpgrades = "gw3d_InappGoldPurchase.aspx";

    public const string responseStatusSuccess = "Success";

    public const string responseStatusFailure = "Failure";

    public const int REFILL_TYPE_HEALTH = 1;

    public const int REFILL_TYPE_ENERGY = 2;

    public const int REFILL_TYPE_STAMINA = 3;

    public const int LEADERBOARD_TYPE_DAILY = 1;

    public const int LEADERBOARD_TYPE_WEEKLY = 2;

    public const int LEADERBOARD_TYPE_MONTHLY = 3;

    public const int SyncMissionStartStatus_SyncOnly = 0;

    public const int SyncMissionStartStatus_DeductEnergy = 1;

    public const string Responce_NoInternetError = "Please connect to internet.";

    public const string Responce_ServerTimedOut = "An Error occurred. Please retry.";

    public const string Responce_ExceptionString = "An Error occurred. Please retry.";

    public const string keyGangInfoKey = "Ganginfo";

    public const string keyAppInfoKey = "appInfo";

    public const string keyResponseStatus = "ResponseStatus";

    public const string keygetWeaponCategory = "weaponsList";

    public const string keyWeaponList = "weapons";

    public const string keyLeaderBoard = "LeaderBoard";

    public const string KeyLeaderBoardNews = "LeaderBoardNews";

    public const string KeyInAppPurchase = "InAppPurchase";

    private const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

    /// <summary>
    /// Overwritten on Android by ServerCallHandler.Awake; other platforms keep this default.
    /// </summary>
    public static string IMEI_VALUE = "testimei";

    /// <summary>
    /// Sent as the session header on every request, and stays "-1" until assigned.
    /// </summary>
    public static string SessionID = "-1";

    /// <summary>
    /// The numeric values matter, because they are cast to int and matched against keys in the
    /// server's status info. Members count up from 0, so Success is 1 and InAppFailed is 14, while
    /// FailToupdate is pinned to 20.
    /// </summary>
    public enum ResponceStatusCodes
    {
        NoResponce,
        Success,
        ForceUpdateBuild,
        UserDoesNotExist,
        ServerBusy,
        DuplicateValues_EMAIL_IMEI_NAME,
        DuplicateEmail,
        StoreNoItemFound,
        StoreNotEnoughCash,
        StoreNotEnoughGold,
        EnergyHealthStatsAlreadyFull,
        NotEnoughEnergy,
        InvalidDatainSync,
        NotEnoughHealth,
        InAppFailed,
        FailToupdate = 20
    }

    public static string GetJSONFromObject(object val)
    {
        return ServerConstants.GetEncryptedText(JsonConvert.SerializeObject(val));
    }

    public static T GetValueFromJSON<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }

    /// <summary>
    /// text must not be null. Each char is XORed with every key char in turn, so the output has the
    /// same length as the input. Every position gets the same combined mask, and the results may be
    /// non-printable chars.
    /// </summary>
    public static string GetEncryptedText(string text)
    {
        StringBuilder input = new StringBuilder(text);
        StringBuilder output = new StringBuilder(text.Length);
        int i = 0;
        while (i < text.Length)
        {
            char c = input[i];
            for (int j = 0; j < EncryptionKey.Length; j++)
            {
                c ^= EncryptionKey[j];
            }
            output.Append(c);
            i++;
        }
        return output.ToString();
    }

    /// <summary>
    /// Applies the key chars in reverse order. XOR is its own inverse and the order does not change
    /// the result, so this restores the text that GetEncryptedText started from.
    /// </summary>
    public static string GetDecryptedText(string text)
    {
        StringBuilder input = new StringBuilder(text);
        StringBuilder output = new StringBuilder(text.Length);
        int i = 0;
        while (i < text.Length)
        {
            char c = input[i];
            for (int j = EncryptionKey.Length - 1; j >= 0; j--)
            {
                c ^= EncryptionKey[j];
            }
            output.Append(c);
            i++;
        }
        return output.ToString();
    }

    /// <summary>
    /// Accepts 1 to 20 ASCII letters, digits, underscores or hyphens. "Red_Gang-7" passes, while
    /// "Red Gang" (it has a space) and any 21-char name fail. A null name throws.
    /// </summary>
    public static bool ValidateGangName(string name)
    {
        Regex regex = new Regex("^[_A-Za-z0-9-]{1,20}$");
        return regex.Match(name).Success;
    }
}
