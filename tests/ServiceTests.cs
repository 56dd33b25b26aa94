/*
 * Runs ServerCallHandler's static calls against a local GameServer that uses ServerConstants'
 * encrypt and decrypt pair. GAME_SERVER_URL points the game at that server, or at a dead port.
 * Await then runs frames until each callback has filled a captured value. Play-services reporting,
 * the JSON encoding and gang-name checks are tested without a network.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using Codes = ServerConstants.ResponceStatusCodes;

public class ServiceTests : SceneTest
{
    const string Bought = "{\"orderId\":\"o1\",\"productId\":\"cash1\",\"purchaseState\":0}";

    /// <summary>Runs the body with the game pointed at the given address (the stand-in server's when none) and a ServerCallHandler in the scene.</summary>
    protected static void WithServer(Action<GameServer, ServerCallHandler> body, string url = null)
    {
        using GameServer server = new GameServer(ServerConstants.GetDecryptedText, ServerConstants.GetEncryptedText);
        // The variable is set before the handler is added and cleared in finally, so no later test
        // inherits the address.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", url ?? server.Url);
        try { body(server, Make("server").AddComponent<ServerCallHandler>()); }
        finally { Environment.SetEnvironmentVariable("GAME_SERVER_URL", null); }
    }

    /// <summary>Runs frames until the answer has come, for at most about 15 s.</summary>
    protected static void Await(Func<bool> arrived)
    {
        // Simulated frames let the game's coroutines advance, while the short real sleep gives the
        // network reply time to arrive. The loop stops early once the answer is there.
        for (int i = 0; i < 500 && !arrived(); i++)
        {
            Host.Run(0.02f);
            Thread.Sleep(10);
        }
        Assert.True(arrived());
    }

    /// <summary>An address on this machine where nothing listens.</summary>
    protected static string DeadUrl()
    {
        // Port 0 makes the system choose a free port. Stopping the listener leaves nothing on it,
        // so connections there are refused.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "http://127.0.0.1:" + port + "/client/controllerPage.aspx";
    }

    [Fact]
    public void PurchaseVerificationReportsServerVerdict() => WithServer((server, h) =>
    {
        (Codes code, string msg, string sku)? got = null;
        // Text that is not JSON is rejected at once, with no request, so got is set before any
        // frames run.
        ServerCallHandler.VerifyInappPurchase(h, "not json", "sig", (c, m, s) => got = (c, m, s));
        Assert.Equal((Codes.NoResponce, "Invalid responce from Google.", ""), got);
        got = null;
        // By default the server rejects the purchase. The callback still carries the product id
        // from the JSON, and nothing is logged as an error.
        ServerCallHandler.VerifyInappPurchase(h, Bought, "sig", (c, m, s) => got = (c, m, s));
        Await(() => got != null);
        Assert.Equal((Codes.NoResponce, "An Error occurred. Please retry.", "cash1"), got);
        Assert.False(Logged("Error:"));
        server.AcceptPurchases = true;
        got = null;
        ServerCallHandler.VerifyInappPurchase(h, Bought, "sig", (c, m, s) => got = (c, m, s));
        Await(() => got != null);
        Assert.Equal((Codes.Success, "Purchase verified.", "cash1"), got);
    });

    [Fact]
    public void LeaderboardComesBackWithItsTypeAndNews()
    {
        // The leaderboard call is made as on Android.
        Application.platform = RuntimePlatform.Android;
        WithServer((server, h) =>
        {
            Assert.False(Logged("Exception:"));
            server.News = "[{\"newsTitle\":\"Top hunter\",\"newscategory\":2,\"cash\":500}]";
            Codes code = Codes.NoResponce;
            LeaderBoard board = null;
            List<LeaderBoardNewsBo> news = null;
            ServerCallHandler.LoadLeaderboard(h, ServerConstants.LEADERBOARD_TYPE_WEEKLY, (c, m, b, n) => (code, board, news) = (c, b, n));
            Await(() => board != null);
            Assert.Equal(Codes.Success, code);
            Assert.Equal(ServerConstants.LEADERBOARD_TYPE_WEEKLY, board.Type);
            // The news array set on the server comes back parsed into LeaderBoardNewsBo, with
            // numbers as doubles.
            Assert.Equal(("Top hunter", 2.0, 500.0), (news[0].newsTitle, news[0].newscategory, news[0].cash));
        });
    }

    [Fact]
    public void UnreachableServerHandsBackFailure()
    {
        // Both the server address and the direct call use the dead port, so all three requests
        // fail.
        string dead = DeadUrl();
        WithServer((server, h) =>
        {
            (bool ok, string text)? sent = null;
            ServerCallHandler.SendCallToServer(h, dead, "x", (ok, text) => sent = (ok, text));
            string verify = null, board = null;
            ServerCallHandler.VerifyInappPurchase(h, Bought, "sig", (c, m, s) => verify = c + m);
            ServerCallHandler.LoadLeaderboard(h, 1, (c, m, b, n) => board = c + m);
            Await(() => sent != null && verify != null && board != null);
            Assert.False(sent.Value.ok);
            Assert.False(string.IsNullOrEmpty(sent.Value.text));
            // A failed verify and a failed leaderboard load both report NoResponce with the same
            // connect message.
            Assert.Equal("NoResponcePlease connect to internet.", verify);
            Assert.Equal(verify, board);
        }, dead);
    }

    [Fact]
    public void PlayServicesReportOnlyForSignedInPlayer()
    {
        // Before sign-in, scores and achievements are neither recorded nor logged.
        PlayServicesManager.SubmitScoreXP(10);
        PlayServicesManager.UnlockAchievement(PlayServicesManager.A_FIRST_HUNT);
        Assert.Empty(Social.scores);
        Assert.Empty(Social.progress);
        Assert.False(Logged("OnSubmitScore") || Logged("OnUnlockAC"));
        Social.localUser.Authenticate(ok => { });
        PlayServicesManager.SubmitScoreXP(10);
        PlayServicesManager.SubmitScoreKILLS(3);
        PlayServicesManager.SubmitScoreHUNTS(2);
        PlayServicesManager.UnlockAchievement(PlayServicesManager.A_FIRST_HUNT);
        PlayServicesManager.ShowLeaderboard();
        PlayServicesManager.ShowAchievement();
        // After sign-in the three scores are recorded in the order they were sent, and the
        // achievement is set to 100.
        Assert.Equal(new[] { ("YOUR_LEADERBOARD_ID_XP", 10L), ("YOUR_LEADERBOARD_ID_KILLS", 3L), ("YOUR_LEADERBOARD_ID_HUNTS", 2L) }, Social.scores);
        Assert.Equal(("YOUR_ACHIEVEMENT_ID_FIRST_HUNT", 100.0), Assert.Single(Social.progress));
        Assert.Equal((1, 1), (Social.boardsShown, Social.achievementsShown));
        Assert.True(Logged("GPGUI: OnSubmitScore: True"));
    }

    [Fact]
    public void EncodingRoundTripsAndGangNamesAreChecked()
    {
        string sent = ServerConstants.GetJSONFromObject(new Purchase { orderId = "o1", productId = "cash1", purchaseState = 2 });
        // The encoded text does not contain the product id in plain form. Decrypting and parsing
        // it gives back the same fields.
        Assert.DoesNotContain("cash1", sent);
        Purchase back = ServerConstants.GetValueFromJSON<Purchase>(ServerConstants.GetDecryptedText(sent));
        Assert.Equal(("o1", "cash1", 2), (back.orderId, back.productId, back.purchaseState));
        // Names of 1 to 20 letters, digits, underscores or hyphens pass. Empty names, 21
        // characters, spaces, punctuation and non-ASCII letters fail.
        foreach (string name in new[] { "a", "Gang_1-X", new string('z', 20) }) Assert.True(ServerConstants.ValidateGangName(name), name);
        foreach (string name in new[] { "", new string('z', 21), "my gang", "gang!", "gäng" }) Assert.False(ServerConstants.ValidateGangName(name), name);
    }
}
