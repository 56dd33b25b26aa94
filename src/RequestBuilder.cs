/// <summary>
/// Builds the server calls' request objects: the page, the device id and the call's fields.
/// </summary>
public class RequestBuilder
{
    /// <summary>
    /// The four purchase fields follow the page and device id that NewRequest adds first.
    /// </summary>
    public static object GetInAppVerifyRequestObject(int purchaseState, string purchaseData, string signature, string orderID)
    {
        request req = NewRequest(ServerConstants.PageName_InappGoldPurchase);
        req.call_params.Add("purchaseState", purchaseState);
        req.call_params.Add("purchaseData", purchaseData);
        req.call_params.Add("signature", signature);
        req.call_params.Add("orderID", orderID);
        return req;
    }

    /// <summary>
    /// The leaderboard type goes in as given, with no range check.
    /// </summary>
    public static object GetLeaderboardRequestObject(int leaderboardType)
    {
        request req = NewRequest(ServerConstants.PageName_Leaderboard);
        req.call_params.Add("type", leaderboardType);
        return req;
    }

    /// <summary>
    /// Every request starts here: the page name goes under "page" and the device id under the key
    /// ServerCallHandler.SessionIDAlias.
    /// </summary>
    private static request NewRequest(string page)
    {
        request req = new request();
        req.call_params.Add("page", page);
        req.call_params.Add(ServerCallHandler.SessionIDAlias, ServerConstants.IMEI_VALUE);
        return req;
    }
}
