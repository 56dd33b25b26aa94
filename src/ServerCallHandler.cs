/*
 * Sends requests to the game server and turns the replies into typed callbacks. Each public call
 * builds a request object, serialises and scrambles it through ServerConstants, and posts it with
 * SendCallToServer. SendCallToServer runs WaitForRequest as a coroutine on the caller's
 * MonoBehaviour, and WaitForRequest unscrambles the reply before the callback sees it.
 * VerifyInappPurchase and LoadLeaderboard then parse the ResponseStatus entry and report success
 * only when it holds the Success code. Awake fills the static device id on Android.
 */
using System;
using System.Collections;
using UnityEngine;

public class ServerCallHandler : MonoBehaviour
{
    /// <summary>
    /// Header name that carries ServerConstants.VerificationKey on every request.
    /// </summary>
    public const string VerificationKeyAlias = "VerificationKey";

    /// <summary>
    /// Header name that carries ServerConstants.SessionID, not the device id in IMEI_VALUE.
    /// </summary>
    public const string SessionIDAlias = "deviceid";

    private const string _CONTROLLER_URL = "http://192.168.0.36:904/client/controllerPage.aspx";

    private const string _CONTROLLER_URL_TEST = "http://203.0.113.10:900/client/controllerPage.aspx";

    private const string _CONTROLLER_URL_LIVE = "http://203.0.113.10:9090/client/controllerPage.aspx";

    /// <summary>
    /// Read on every call, so changing the variable at run time affects the next request.
    /// </summary>
    public static string CONTROLLER_URL
    {
        get
        {
            // GAME_SERVER_URL points the calls at another server, such as a stand-in on this machine.
            return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? _CONTROLLER_URL_LIVE;
        }
    }

    /// <summary>
    /// On Android the telephony device id is tried first, and any exception from the Java bridge
    /// counts as not found. A null result falls back to the secure settings android_id, read
    /// through the current activity's content resolver. Other platforms keep the default value.
    /// </summary>
    private void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                AndroidJavaObject telephonyManager = new AndroidJavaObject("android.telephony.TelephonyManager");
                ServerConstants.IMEI_VALUE = telephonyManager.Call<string>("getDeviceId", new object[0]);
            }
            catch (System.Exception)
            {
                ServerConstants.IMEI_VALUE = null;
            }
            if (ServerConstants.IMEI_VALUE == null)
            {
                PrintMessageInLog("*IMEI* Not found, getting android id");
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver", new object[0]);
                AndroidJavaClass secureSettings = new AndroidJavaClass("android.provider.Settings$Secure");
                ServerConstants.IMEI_VALUE = secureSettings.CallStatic<string>("getString", new object[]
                {
                    contentResolver,
                    "android_id"
                });
            }
            PrintMessageInLog("*IMEI* is " + ServerConstants.IMEI_VALUE);
        }
    }

    public static void PrintMessageInLog(string message)
    {
    }

    /// <summary>
    /// paramsVal must already be scrambled; it is posted as the form field callParams along with
    /// the two headers. The request runs on obj's coroutine, so if obj's GameObject is deactivated
    /// or destroyed before the reply, onComplete never runs. WaitForRequest disposes the returned
    /// WWW after onComplete, so it must not be read after that.
    /// </summary>
    public static WWW SendCallToServer(MonoBehaviour obj, string url, string paramsVal, Action<bool, string> onComplete)
    {
        WWWForm form = new WWWForm();
        form.AddField("callParams", paramsVal);
        Hashtable headers = new Hashtable();
        headers.Add("Content-Type", "application/x-www-form-urlencoded");
        headers.Add(VerificationKeyAlias, ServerConstants.VerificationKey);
        headers.Add(SessionIDAlias, ServerConstants.SessionID);
        WWW request = new WWW(url, form.data, headers);
        obj.StartCoroutine(ServerCallHandler.WaitForRequest(request, onComplete));
        return request;
    }

    /// <summary>
    /// Waits until the request finishes. A null error means success, and the body is unscrambled
    /// before being passed on; otherwise false is passed with the raw error text.
    /// </summary>
    private static IEnumerator WaitForRequest(WWW www, Action<bool, string> onComplete)
    {
        yield return www;
        if (www.error == null)
        {
            onComplete(true, ServerConstants.GetDecryptedText(www.text));
        }
        else
        {
            onComplete(false, www.error);
        }
        www.Dispose();
    }

    /// <summary>
    /// Reads the order id, state and product id from the store purchase JSON, then asks the server
    /// to verify the purchase. The callback's third argument is the product id, which is empty when
    /// the purchase JSON could not be read. A failed call reports NoResponce with the no-internet
    /// text. An unreadable reply, or one without the Success code, reports NoResponce with the
    /// generic error text.
    /// </summary>
    public static void VerifyInappPurchase(MonoBehaviour obj, string purchaseData, string signature, Action<ServerConstants.ResponceStatusCodes, string, string> inAppVerifyCallback)
    {
        string orderID = string.Empty;
        int purchaseState = 0;
        bool parseFailed = false;
        string sku = string.Empty;
        try
        {
            // A null result here throws on the next line and is handled by the same catch.
            Purchase purchase = ServerConstants.GetValueFromJSON<Purchase>(purchaseData);
            purchaseState = purchase.purchaseState;
            orderID = purchase.orderId;
            sku = purchase.productId;
        }
        catch (System.Exception)
        {
            inAppVerifyCallback(ServerConstants.ResponceStatusCodes.NoResponce, "Invalid responce from Google.", sku);
            parseFailed = true;
        }
        // Stops here so no server call is made for unreadable purchase data; the callback already
        // ran inside the catch.
        if (parseFailed)
        {
            return;
        }
        object inAppVerifyRequestObject = RequestBuilder.GetInAppVerifyRequestObject(purchaseState, purchaseData, signature, orderID);
        string paramsVal = ServerConstants.GetJSONFromObject(inAppVerifyRequestObject);
        ServerCallHandler.SendCallToServer(obj, ServerCallHandler.CONTROLLER_URL, paramsVal, delegate(bool success, string responce)
        {
            if (success)
            {
                try
                {
                    ServerCallHandler.PrintMessageInLog("Done_VerifyInappPurchase: " + responce);
                    FinalServerResponse serverResponse = ServerConstants.GetValueFromJSON<FinalServerResponse>(responce);
                    ServerCallHandler.PrintMessageInLog("ResponseStatus: " + serverResponse.ServerResponse.Response[ServerConstants.keyResponseStatus]);
                    ResponseStatus responseStatus = ServerConstants.GetValueFromJSON<ResponseStatus>(serverResponse.ServerResponse.Response[ServerConstants.keyResponseStatus]);
                    ServerConstants.ResponceStatusCodes statusCode = ServerConstants.ResponceStatusCodes.Success;
                    // The info dictionary is keyed by status code number and Success is 1. So info
                    // {1: "Done"} passes "Done" to the caller, while info {14: "..."} goes to the
                    // failure branch.
                    if (responseStatus.info.ContainsKey((int)statusCode))
                    {
                        inAppVerifyCallback(statusCode, responseStatus.info[(int)statusCode], sku);
                    }
                    else
                    {
                        ServerCallHandler.PrintMessageInLog("VerifyInappPurchase Failed.");
                        inAppVerifyCallback(ServerConstants.ResponceStatusCodes.NoResponce, ServerConstants.Responce_ExceptionString, sku);
                    }
                }
                catch (System.Exception ex)
                {
                    UnityEngine.Debug.LogError(ex.ToString());
                    ServerCallHandler.PrintMessageInLog("VerifyInappPurchase Failed.");
                    inAppVerifyCallback(ServerConstants.ResponceStatusCodes.NoResponce, ServerConstants.Responce_ExceptionString, sku);
                }
            }
            else
            {
                ServerCallHandler.PrintMessageInLog("VerifyInappPurchase Failed.");
                inAppVerifyCallback(ServerConstants.ResponceStatusCodes.NoResponce, ServerConstants.Responce_NoInternetError, sku);
            }
        });
    }

    /// <summary>
    /// leaderboardType is passed to RequestBuilder unchanged; ServerConstants defines 1, 2 and 3
    /// for daily, weekly and monthly. On success the callback gets the board and the news list,
    /// each parsed from its own entry in the response dictionary. On any failure both are null.
    /// </summary>
    public static void LoadLeaderboard(MonoBehaviour obj, int leaderboardType, Action<ServerConstants.ResponceStatusCodes, string, LeaderBoard, System.Collections.Generic.List<LeaderBoardNewsBo>> leaderboardLoadedStatusCallback)
    {
        object leaderboardRequestObject = RequestBuilder.GetLeaderboardRequestObject(leaderboardType);
        string paramsVal = ServerConstants.GetJSONFromObject(leaderboardRequestObject);
        ServerCallHandler.SendCallToServer(obj, ServerCallHandler.CONTROLLER_URL, paramsVal, delegate(bool success, string responce)
        {
            if (!success)
            {
                ServerCallHandler.PrintMessageInLog("LoadLeaderboard Failed.");
                leaderboardLoadedStatusCallback(ServerConstants.ResponceStatusCodes.NoResponce, ServerConstants.Responce_NoInternetError, null, null);
                return;
            }
            try
            {
                FinalServerResponse serverResponse = ServerConstants.GetValueFromJSON<FinalServerResponse>(responce);
                System.Collections.Generic.Dictionary<string, string> response = serverResponse.ServerResponse.Response;
                ResponseStatus responseStatus = ServerConstants.GetValueFromJSON<ResponseStatus>(response[ServerConstants.keyResponseStatus]);
                ServerConstants.ResponceStatusCodes statusCode = ServerConstants.ResponceStatusCodes.Success;
                if (responseStatus.info.ContainsKey((int)statusCode))
                {
                    // A missing LeaderBoard or LeaderBoardNews key throws KeyNotFoundException,
                    // which lands in the catch and reports the generic error with nulls.
                    LeaderBoard leaderBoard = ServerConstants.GetValueFromJSON<LeaderBoard>(response[ServerConstants.keyLeaderBoard]);
                    System.Collections.Generic.List<LeaderBoardNewsBo> news = ServerConstants.GetValueFromJSON<System.Collections.Generic.List<LeaderBoardNewsBo>>(response[ServerConstants.KeyLeaderBoardNews]);
                    leaderboardLoadedStatusCallback(statusCode, responseStatus.info[(int)statusCode], leaderBoard, news);
                }
                else
                {
                    ServerCallHandler.PrintMessageInLog("LoadLeaderboard Failed.");
                    leaderboardLoadedStatusCallback(ServerConstants.ResponceStatusCodes.NoResponce, ServerConstants.Responce_ExceptionString, null, null);
                }
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogError(ex.ToString());
                leaderboardLoadedStatusCallback(ServerConstants.ResponceStatusCodes.NoResponce, ServerConstants.Responce_ExceptionString, null, null);
            }
        });
    }
}
