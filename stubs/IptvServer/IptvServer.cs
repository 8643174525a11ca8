// Stand-in for an IPTV panel server: answers player_api.php from data.json, printing each request.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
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
                context.Response.Close(Encoding.UTF8.GetBytes(Answer(context.Request.QueryString, context.Request.Url).ToJsonString()), false);
            }
        }) { IsBackground = true }.Start();
    }

    static JsonNode Answer(NameValueCollection query, Uri url)
    {
        JsonNode user = data["accounts"][query["username"]]?.DeepClone();
        if (user?["password"].ToString() != query["password"])
        {
            return JsonNode.Parse("{\"user_info\":{\"auth\":0}}");
        }
        if (query["vod_id"] != null)
        {
            JsonNode movie = data["get_vod_streams"].AsArray().First(m => m["stream_id"].ToString() == query["vod_id"]).DeepClone();
            return new JsonObject { ["info"] = movie["info"].DeepClone(), ["movie_data"] = movie };
        }
        if (query["action"] != null)
        {
            return data[query["action"]];
        }
        user["auth"] = 1;
        if (long.Parse(user["exp_date"].ToString()) < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
        {
            user["status"] = "Expired";
        }
        JsonObject server = new JsonObject { ["url"] = url.Host, ["port"] = url.Port.ToString(), ["server_protocol"] = "http", ["time_now"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
        return new JsonObject { ["user_info"] = user, ["server_info"] = server };
    }
}
