// Stand-in for an IPTV panel server: answers GET /player_api.php from data.json and prints each request.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class IptvServer
{
    static JsonNode data = JsonNode.Parse(File.ReadAllText(AppContext.BaseDirectory + "data.json"));

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Thread.Sleep(-1);
    }

    public static void Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Console.WriteLine("GET " + context.Request.Url.PathAndQuery);
                string json = context.Request.Url.AbsolutePath == "/player_api.php" ? Reply(context.Request) : null;
                context.Response.StatusCode = json == null ? 404 : 200;
                context.Response.Close(Encoding.UTF8.GetBytes(json ?? ""), false);
            }
        }) { IsBackground = true }.Start();
    }

    static JsonNode Find(string list, string key, string value)
    {
        foreach (JsonNode item in data[list].AsArray())
        {
            if (item[key].ToString() == value)
            {
                return item.DeepClone();
            }
        }
        return null;
    }

    static string Reply(HttpListenerRequest request)
    {
        string action = request.QueryString["action"];
        JsonNode user = Find("accounts", "username", request.QueryString["username"]);
        if (user?["password"].ToString() != request.QueryString["password"])
        {
            return "{\"user_info\":{\"auth\":0}}";
        }
        if (action == "get_vod_info")
        {
            JsonNode movie = Find("get_vod_streams", "stream_id", request.QueryString["vod_id"]);
            return new JsonObject { ["info"] = new JsonObject { ["plot"] = movie["plot"].DeepClone() }, ["movie_data"] = movie }.ToJsonString();
        }
        if (action == "get_series_info")
        {
            return new JsonObject { ["episodes"] = data["episodes"][request.QueryString["series_id"]].DeepClone() }.ToJsonString();
        }
        if (action != null)
        {
            return data[action]?.ToJsonString();
        }
        user["auth"] = 1;
        if (long.Parse(user["exp_date"].ToString()) < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
        {
            user["status"] = "Expired";
        }
        JsonObject server = new JsonObject { ["url"] = request.Url.Host, ["port"] = request.Url.Port.ToString(), ["server_protocol"] = "http", ["time_now"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
        return new JsonObject { ["user_info"] = user, ["server_info"] = server }.ToJsonString();
    }
}
