using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A level scene built by the example's scene code and driven by its commands, with the game's
/// statics set back to their first values and no hover drift unless a test asks for it.
/// </summary>
public abstract class SceneTest
{
    static readonly string server = StartServer();
    protected Game game;

    protected SceneTest()
    {
        GameManager.layoutMode = LayoutMode.美国手;
        GameManager.inputType = InputType.手柄;
        GameManager.flyModel = FlyModel.GPS模式;
        GameManager.ResetGameStatus();
        MoveCtrl.speed = 10;
        MoveCtrl.up_down_speed = 8;
        MoveCtrl.rotate_speed = 30;
        FloatingCtrl.force = 0;
        Time.timeScale = 1;
        Input.axes.Clear();
        PlayerLoop.paced = false;
        game = new Game(server, 0);
    }

    // The leaderboard's stand-in on a free port of this machine.
    protected static string StartServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        LeaderboardServer.Start(port);
        return "http://127.0.0.1:" + port;
    }

    protected string Do(params string[] lines)
    {
        string state = null;
        foreach (var line in lines) state = game.Do(line);
        return state;
    }

    // Power on from rest, without the fall of the first frame.
    protected void PowerOn()
    {
        Get<Rigidbody>("Drone").useGravity = false;
        Do("key R");
    }

    protected GameObject Find(string name) => game.Find(name);
    protected T Get<T>(string name) => Find(name).GetComponent<T>();
    protected Vector3 Position(string name) => Find(name).transform.position;
    protected string StateOf(string field) => Regex.Match(game.State(), field + "=(\"[^\"]*\"|\\S*)").Groups[1].Value.Trim('"');
}
