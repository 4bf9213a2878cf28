using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: builds a level scene and runs it from commands typed one a line, each answered by a
/// line of state. A scene that a script asks for is built anew; statics carry over, as in the engine.
/// </summary>
public class Game
{
    /// <summary>
    /// Names of objects that LevelScene makes. State lists the active ones in this order, and a
    /// missing one throws.
    /// </summary>
    static readonly string[] canvases = { "Main", "Layouts", "Inputs", "Params", "Levels", "Playing", "Pause", "Touch" };
    readonly string server;
    string loaded;

    public Game(string server, int level)
    {
        this.server = server;
        GameManager.SceneNumber = level;
        Load(level);
    }

    static void Main(string[] args)
    {
        // Parsing the command numbers and writing the state line both use '.' whatever the
        // machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerLoop.paced = true;
        var game = new Game(Environment.GetEnvironmentVariable("LEADERBOARD_URL") ?? "http://127.0.0.1:8888",
                            args.Length > 0 ? int.Parse(args[0]) : GameManager.SceneNumber);
        Console.WriteLine(game.State());
        // Blank lines get no answer. Passed on, they would split to nothing and answer as an
        // error.
        for (string line; (line = Console.ReadLine()) != null;)
            if (line.Trim() != "") Console.WriteLine(game.Do(line));
    }

    public GameObject Find(string name) =>
        PlayerLoop.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    void Load(int index)
    {
        SceneManager.active.name = "Level" + index;
        PlayerLoop.Load(() => LevelScene.Build(server));
        loaded = "loaded " + SceneManager.active.name + "\n";
    }

    void Frame()
    {
        PlayerLoop.Frame();
        // Requests are handled only after the frame has run, so the frame finishes in the old
        // scene.
        LoadRequested();
    }

    void LoadRequested()
    {
        var scene = SceneManager.requested;
        // Cleared before loading, so a request made while the new scene builds is kept for the
        // next check.
        SceneManager.requested = null;
        // A name gives the number after its prefix: "Level3" gives 3.
        if (scene != null) Load(scene is int index ? index : int.Parse(((string)scene)["Level".Length..]));
    }

    public string Do(string line)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        loaded = "";
        try
        {
            switch (a[0])
            {
                case "key":
                    var key = Enum.Parse<KeyCode>(a[1]);
                    Input.held.Add(key);
                    // Down for the first frame only and held for all of them: "key R 3" is one
                    // press held three frames.
                    Input.down.Add(key);
                    for (int i = a.Length > 2 ? int.Parse(a[2]) : 1; i > 0; i--)
                    {
                        Frame();
                        Input.down.Clear();
                    }
                    Input.held.Remove(key);
                    break;
                case "axis":
                    Input.axes[a[1]] = float.Parse(a[2]);
                    break;
                case "run":
                    for (int i = int.Parse(a[1]); i > 0; i--) Frame();
                    break;
                case "click":
                    // This is the first component with a public method of that name. An overloaded
                    // name throws AmbiguousMatchException, which is answered as "cannot do".
                    var (component, method) = Find(a[1]).GetComponents<Component>()
                        .Select(c => (c, c.GetType().GetMethod(a[2]))).First(m => m.Item2 != null);
                    var args = method.GetParameters().Select((p, i) => Convert.ChangeType(a[3 + i], p.ParameterType));
                    // Unwrapped, so the answer gives the method's own exception message.
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args.ToArray(), null);
                    break;
                case "drag":
                    Find(a[1]).GetComponent<ScrollRect>().OnDrag(new PointerEventData
                    { position = new Vector2(float.Parse(a[2]), float.Parse(a[3])) });
                    break;
                case "release":
                    Find(a[1]).GetComponent<ScrollRect>().OnEndDrag(new PointerEventData());
                    break;
                case "hit":
                    var hit = Find(a[1]);
                    PlayerLoop.Send(Find("Drone"), "OnCollisionEnter", new Collision
                    { collider = hit.GetComponent<Collider>(), contacts = new[] { new ContactPoint { point = hit.transform.position } } });
                    break;
                case "stay":
                    PlayerLoop.Send(Find(a[1]), "OnTriggerStay", Find("Drone").GetComponent<Collider>());
                    break;
                case "show":
                    return Show(Find(a[1]));
                default:
                    return "unknown command: " + a[0];
            }
            // A command may ask for a scene. It is loaded here so that the state describes the new
            // one.
            LoadRequested();
            return loaded + State();
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            return $"cannot do '{line}': {e.Message}";
        }
    }

    public string State()
    {
        var drone = Find("Drone");
        var ui = Find("UI").GetComponent<UIManager>();
        return $"{SceneManager.GetActiveScene().name} frame={PlayerLoop.frame} power={InputCtrl.Power_Start} " +
            $"position={drone.transform.position} velocity={drone.GetComponent<Rigidbody>().velocity} yaw={drone.transform.eulerAngles.y:F1} " +
            $"crashed={MoveCtrl.IsCollision} complete={GameManager.IsComplete} replaying={drone.GetComponent<RecordCtrl>().isPlaying} " +
            $"view={new[] { "TPS", "FPS", "Free" }.FirstOrDefault(v => Find(v).activeInHierarchy) ?? "none"} " +
            $"message=\"{ui.meage_Text.text}\" timer=\"{ui.time_count_Text.text}\" record=\"{ui.phb_time_Text.text}\" panel={Find("RecordPanel").activeSelf} " +
            $"canvases={string.Join(",", canvases.Where(c => Find(c).activeSelf))} timeScale={Time.timeScale}";
    }

    // The object's place, whether it is active, and the public fields of its components.
    static string Show(GameObject o) =>
        $"{o.name} position={o.transform.position} rotation={o.transform.eulerAngles} active={o.activeInHierarchy} " +
        string.Join(" ", o.GetComponents<Component>().Where(c => c is not Transform).SelectMany(c => c.GetType()
            .GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .Select(f => $"{c.GetType().Name}.{f.Name}={Value(f.GetValue(c))}")));

    static string Value(object v) => v switch
    {
        null => "null",
        GameObject o => o.name,
        Component c => c.gameObject.name,
        _ => v.ToString()
    };
}
