using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one level scene from the game's classes, as the engine's scene file would: the objects,
/// their components and their inspector fields.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// Game and the tests find objects by name, so renaming Drone, UI, RecordPanel, the cameras or
    /// the canvases breaks them.
    /// </summary>
    public static void Build(string server)
    {
        // A reload rebuilds the drone here, at (0, 1, 0).
        var drone = Make("Drone", position: new Vector3(0, 1, 0));
        drone.tag = "Player";
        drone.AddComponent<Rigidbody>();
        drone.AddComponent<Collider>();
        var input = drone.AddComponent<InputCtrl>();
        var move = drone.AddComponent<MoveCtrl>();
        var record = drone.AddComponent<RecordCtrl>();
        var cameras = drone.AddComponent<CameraCtrl>();
        var fps = drone.AddComponent<FPSCameraCtrl>();
        drone.AddComponent<FloatingCtrl>();
        var uav = Make("UAV", drone.transform);
        move.input_ctrl = input;
        move.animator = uav.AddComponent<Animator>();
        move.rotate_uav = record.UAV = uav.transform;
        move.particle = Make("Explosion", drone.transform).AddComponent<ParticleSystem>();
        record.isRecord = true;
        // A child's position is an offset from its parent: this camera sits 4 up and 8 back along
        // the drone's local axes.
        cameras.tps_camera = Make("TPS", drone.transform, position: new Vector3(0, 4, -8));
        cameras.fps_camera = Make("FPS", drone.transform, false);
        // Free has no parent, so it does not move with the drone.
        cameras.free_camera = Make("Free", active: false, position: new Vector3(0, 5, -10));
        fps.camera_transfrom = cameras.fps_camera.transform;
        // With gravity on, each physics step would pull the free camera down.
        cameras.free_camera.AddComponent<Rigidbody>().useGravity = false;
        var free = cameras.free_camera.AddComponent<FreeCameraCtrl>();
        free.Uav = drone;
        free.input_ctrl = input;
        free.rotateForUpDown = Make("FreeView", cameras.free_camera.transform).transform;

        // Apart from its place, this tag is all that tells Ground from Wall.
        Solid("Ground", Vector3.zero).tag = "Terrains";
        Solid("Wall", new Vector3(0, 5, 30));
        Solid("Pad", new Vector3(20, 0, 0)).AddComponent<TriggerCtrl>().recordCtrl = record;
        Solid("Wind", new Vector3(-20, 5, 0)).AddComponent<WindCtrl>().dir = new Vector3(1, 0, 0);
        var cubes = Make("Cubes", position: new Vector3(0, 5, -30)).AddComponent<FourSceneCtrl>();
        cubes.End = Make("End", cubes.transform, false);
        cubes.message = Make("CubesMessage", cubes.transform).AddComponent<Text>();
        // Cube1 to Cube4 lie at x = 5, 10, 15 and 20, all at z = −30.
        for (int i = 1; i <= 4; i++)
            Solid("Cube" + i, new Vector3(i * 5, 0, -30)).AddComponent<CubeTrigger>().Ctrl = cubes;
        var target = Make("Target", position: new Vector3(0, 1, 60)).AddComponent<DistanceUI>();
        target.text = target.gameObject.AddComponent<TextMesh>();
        target.text.fontSize = 40;
        target.particle = target.gameObject.AddComponent<ParticleSystem>();
        target.Uav = drone.transform;
        Make("Trail").AddComponent<LucusCtrl>().aim = drone;
        var flock = Make("Flock", position: new Vector3(100, 20, 100)).AddComponent<UnityFlockController>();
        flock.speed = 10;
        flock.bound = new Vector3(30, 10, 30);
        Make("Game").AddComponent<GameManager>();

        var ui = Make("UI");
        ui.AddComponent<HttpService>().server = server;
        var menus = ui.AddComponent<UIManager>();
        menus.main_Canvas = Make("Main", ui.transform, false);
        menus.ss_Canvas = Make("Layouts", ui.transform, false);
        menus.input_Canvas = Make("Inputs", ui.transform, false);
        menus.param_Canvas = Make("Params", ui.transform, false);
        menus.gk_Canvas = Make("Levels", ui.transform, false);
        menus.playing = Make("Playing", ui.transform);
        menus.mune = Make("Pause", ui.transform, false);
        // This reads a static at build time, so the touch canvas follows the input type chosen
        // before a load.
        menus.android_Canvas = Make("Touch", ui.transform, GameManager.inputType == InputType.手机);
        var playing = menus.playing.transform;
        menus.nextScene_Btn = Make("NextButton", playing, false);
        menus.meage_Text = Label("Message", playing);
        menus.time_count_Text = Label("Timer", playing);
        menus.phb_time_Text = Label("RecordText", Make("RecordPanel", playing, false).transform);
        menus.ss_Text = Label("LayoutLabel", menus.main_Canvas.transform);
        menus.input_Text = Label("InputLabel", menus.main_Canvas.transform);
        menus.model_Text = Label("ModeLabel", menus.main_Canvas.transform);
        // The sticks sit under Touch, so they are inactive in the hierarchy whenever that canvas
        // is off.
        input.left_RockerCtrl = Control<RockerCtrl>("LeftStick", menus.android_Canvas.transform);
        input.right_RockerCtrl = Control<RockerCtrl>("RightStick", menus.android_Canvas.transform);
        var panel = Control<CamUICtrl>("CamPanel", playing).gameObject.AddComponent<CameraListUI>();
        panel.freeCameraCtrl = free;
        panel.fPSCameraCtrl = fps;
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, Vector3 position = default)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = position;
        // An inactive parent hides its children too, through activeInHierarchy.
        o.SetActive(active);
        return o;
    }

    static GameObject Solid(string name, Vector3 position)
    {
        var o = Make(name, position: position);
        o.AddComponent<Collider>();
        return o;
    }

    static Text Label(string name, Transform parent) => Make(name, parent).AddComponent<Text>();

    // A 200 × 200 control whose content is its knob or view.
    static T Control<T>(string name, Transform parent) where T : ScrollRect, new()
    {
        var o = Make(name, parent);
        // This RectTransform replaces the Transform that Make added and keeps its parent.
        o.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
        var control = o.AddComponent<T>();
        control.content = Make(name + "Content", o.transform).AddComponent<RectTransform>();
        return control;
    }
}
