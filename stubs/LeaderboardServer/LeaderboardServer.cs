// Stands in for the game's leaderboard server: GET /phb answers the stored list of best times,
// POST /tj stores the list that is posted. Listens on 127.0.0.1 only; logs each request on a line.
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

public static class LeaderboardServer
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8888;
        Start(port);
        Console.WriteLine($"leaderboard stand-in on http://127.0.0.1:{port}");
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Start(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        string list = "[]";
        new Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                var response = context.Response;
                string answer = "";
                try
                {
                    if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/phb")
                        answer = "{\"phb\":" + list + "}";
                    else if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/tj")
                        list = JsonNode.Parse(new StreamReader(request.InputStream).ReadToEnd())["phb"].AsArray().ToJsonString();
                    else
                        response.StatusCode = 404;
                }
                catch (Exception e) when (e is JsonException or InvalidOperationException or NullReferenceException)
                {
                    response.StatusCode = 400;
                }
                Console.WriteLine($"{request.HttpMethod} {request.Url.AbsolutePath} {response.StatusCode}");
                response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
                response.Close();
            }
        }) { IsBackground = true }.Start();
    }
}
