// Stand-in for the game's server: an HTTP listener on 127.0.0.1 that reads the posted callParams
// with the game's own encoding (handed in as decode and encode) and answers a FinalServerResponse
// in the same encoding. An in-app verification is refused unless a test sets AcceptPurchases; a
// leaderboard request gets an empty board of the asked type and the news a test sets in News
// (none unless set).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public sealed class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Func<string, string> decode, encode;

    public bool AcceptPurchases;
    public string News = "[]";
    public string Url { get; }

    public GameServer(Func<string, string> decode, Func<string, string> encode)
    {
        this.decode = decode;
        this.encode = encode;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Url = "http://127.0.0.1:" + port + "/client/controllerPage.aspx";
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            Answer(context);
        }
    }

    static JsonNode Status(int code, string message) => new JsonObject { ["info"] = new JsonObject { [code.ToString()] = message } }.ToJsonString();

    void Answer(HttpListenerContext context)
    {
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        string field = body.Split('&').First(p => p.StartsWith("callParams="));
        JsonNode call = JsonNode.Parse(decode(Uri.UnescapeDataString(field.Substring("callParams=".Length))))["call_params"];
        JsonObject response = new JsonObject();
        if ((string)call["page"] == "gw3d_LeadersBoard.aspx")
        {
            response["ResponseStatus"] = Status(1, "Success");
            response["LeaderBoard"] = new JsonObject { ["Type"] = (int)call["type"] }.ToJsonString();
            response["LeaderBoardNews"] = News;
        }
        else
        {
            response["ResponseStatus"] = AcceptPurchases ? Status(1, "Purchase verified.") : Status(14, "Purchase refused.");
        }
        string json = new JsonObject { ["ServerResponse"] = new JsonObject { ["Response"] = response } }.ToJsonString();
        byte[] bytes = Encoding.UTF8.GetBytes(encode(json));
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    public void Dispose() => listener.Close();
}
