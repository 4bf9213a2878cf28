/*
 * Runs the menus and in-game HUD of a flight game. It toggles canvases, writes the chosen stick
 * layout, input type and fly mode into static GameManager fields, and scales MoveCtrl and
 * FloatingCtrl speeds from sliders. On Awake it starts the best-time lookup for the current scene
 * and labels the current settings. Each frame it advances the run timer, picks the status message
 * from the collision and completion flags, and opens the pause menu on Escape. ShowMune and
 * ShowPlaying also pause and resume the game through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public enum LayoutMode { 中国手, 日本手, 美国手 }
public enum InputType { 键盘, 手柄, 手机 }
public enum FlyModel { GPS模式, 姿态模式 }
public class UIManager : MonoBehaviour
{
    public GameObject ss_Canvas;
    public GameObject input_Canvas;
    public GameObject param_Canvas;
    public GameObject main_Canvas;
    public GameObject mune;
    public GameObject playing;
    public GameObject gk_Canvas;
    public GameObject android_Canvas;
    public GameObject nextScene_Btn;
    public Text meage_Text;
    public Text ss_Text;
    public Text model_Text;
    public Text input_Text;
    /// <summary>
    /// Taken from the same GameObject in Awake, so an HttpService must be attached beside this
    /// component.
    /// </summary>
    private HttpService httpService;
    public Text phb_time_Text;
    public Text time_count_Text;

    readonly string Text_Playing = "根据指示，飞往红色地标";
    readonly string Text_Complete = "完成任务，可以选择回放或进入下一关卡";
    readonly string Text_Burn = "飞机坠毁，可以选择回放或重新开始";

    private void Awake()
    {
        httpService = GetComponent<HttpService>();
        // The coroutine fills phb_time_Text and shows its parent once the table has loaded.
        StartCoroutine(httpService.GetPhbTime(GameManager.SceneNumber, phb_time_Text));
        model_Text.text = GameManager.flyModel.ToString();
        input_Text.text = GameManager.inputType.ToString();
        ss_Text.text = GameManager.layoutMode.ToString();
    }

    public void ShowSS()
    {
        main_Canvas.SetActive(false);
        ss_Canvas.SetActive(true);
    }
    public void ShowMain()
    {
        ss_Canvas.SetActive(false);
        input_Canvas.SetActive(false);
        param_Canvas.SetActive(false);
        gk_Canvas.SetActive(false);
        main_Canvas.SetActive(true);
    }
    public void ShowMune()
    {
        playing.SetActive(false);
        mune.SetActive(true);
        android_Canvas.SetActive(false);
        // Freezes scaled time, so Time.deltaTime is 0 and the run timer stops until ShowPlaying
        // sets the scale back to 1.
        Time.timeScale = 0;
    }
    public void ShowPlaying()
    {
        // The on-screen controls come back only when the phone input type is selected.
        if (GameManager.inputType == InputType.手机)
            android_Canvas.SetActive(true);
        playing.SetActive(true);
        mune.SetActive(false);
        Time.timeScale = 1;
    }
    public void ShowInput()
    {
        main_Canvas.SetActive(false);
        input_Canvas.SetActive(true);
    }
    public void ShowParam()
    {
        main_Canvas.SetActive(false);
        param_Canvas.SetActive(true);
    }
    public void ShowGK()
    {
        gk_Canvas.SetActive(true);
        main_Canvas.SetActive(false);
    }

    /// <summary>
    /// Codes 0, 1 and 2 pick the layouts in declaration order; any other code keeps the current
    /// layout, but the label is still refreshed and the main menu still shown.
    /// </summary>
    public void SettingSS(int code)
    {
        switch (code)
        {
            case 0:
                GameManager.layoutMode = LayoutMode.中国手;
                break;
            case 1:
                GameManager.layoutMode = LayoutMode.日本手;
                break;
            case 2:
                GameManager.layoutMode = LayoutMode.美国手;
                break;
        }
        ss_Text.text = GameManager.layoutMode.ToString();
        ShowMain();
    }

    public void SettingInpout(int code)
    {
        switch (code)
        {
            case 0:
                GameManager.inputType = InputType.键盘;
                break;
            case 1:
                GameManager.inputType = InputType.手柄;
                break;
            case 2:
                GameManager.inputType = InputType.手机;
                break;
        }
        input_Text.text = GameManager.inputType.ToString();
        ShowMain();
    }

    public void Exit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Becomes true the first time InputCtrl.Power_Start is seen true and is never reset here.
    /// </summary>
    bool start_time_count = false;
    private void Update()
    {
        // The timer runs only while the level is neither complete nor crashed; Power_Start is
        // checked only on frames when the timer does not advance.
        if(start_time_count && !GameManager.IsComplete && !MoveCtrl.IsCollision)
        {
            GameManager.time += Time.deltaTime;
            time_count_Text.text = GameManager.time.ToString("#.#");
        }
        else if(InputCtrl.Power_Start)
        {
            start_time_count = InputCtrl.Power_Start;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // ShowMain hides the settings canvases first, then ShowMune swaps the HUD for the menu
            // and pauses.
            ShowMain();
            ShowMune();
        }
        // A crash message takes priority over completion; the next-scene button is turned on at
        // completion and is never hidden here.
        if (MoveCtrl.IsCollision)
        {
            meage_Text.text = Text_Burn;
        }
        else if (GameManager.IsComplete)
        {
            meage_Text.text = Text_Complete;
            nextScene_Btn.SetActive(true);
        }
        else
            meage_Text.text = Text_Playing;
    }

    /// <summary>
    /// 0 and 1 select the two fly modes; other values leave the mode as it was.
    /// </summary>
    public void FlyMode(int value)
    {
        switch (value)
        {
            case 0:
                GameManager.flyModel = FlyModel.GPS模式;
                break;
            case 1:
                GameManager.flyModel = FlyModel.姿态模式;
                break;
        }
        model_Text.text = GameManager.flyModel.ToString();
    }

    /// <summary>
    /// Each slider scales its default by value + 0.5: a value of 0.5 restores the default, 0 halves
    /// it and 1 gives 1.5 times the default. The same rule holds for the three sliders below.
    /// </summary>
    public void SpeedSlider(float value)
    {
        MoveCtrl.speed = GameManager.def_speed * (value + 0.5f);
    }
    public void UDSlider(float value)
    {
        MoveCtrl.up_down_speed = GameManager.def_UDspeed * (value + 0.5f);
    }
    public void RotateSlider(float value)
    {
        MoveCtrl.rotate_speed = GameManager.def_Rotatespeed * (value + 0.5f);
    }
    public void FloatingSlider(float value)
    {
        FloatingCtrl.force = GameManager.def_Floatingspeed * (value + 0.5f);
    }
}
