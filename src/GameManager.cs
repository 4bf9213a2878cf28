/*
 * Holds static settings and flags that other scripts read across scenes. M or button 6 reloads the
 * scene. F or button 1 advances only after completion. Every load first runs ResetGameStatus,
 * because static fields in InputCtrl, MoveCtrl and LucusCtrl keep their values through scene
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static LayoutMode layoutMode = LayoutMode.美国手;
    public static InputType inputType = InputType.手柄;
    public static FlyModel flyModel = FlyModel.GPS模式;
    public static float def_speed = 10;
    public static float def_UDspeed = 8;
    public static float def_Rotatespeed = 30;
    public static float def_Floatingspeed = 10;
    public static int SceneNumber = 0;
    public static bool IsComplete = false;
    public static float time = 0;
    public static void ResetGameStatus()
    {
        InputCtrl.Power_Start = false;
        MoveCtrl.IsCollision = false;
        LucusCtrl.IsDraw = true;
        IsComplete = false;
        time = 0;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.JoystickButton6) || Input.GetKeyDown(KeyCode.M))
        {
            ReLoadScene();
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetKeyDown(KeyCode.F))
        {
            NextScene();
        }
    }
    public void ReLoadScene()
    {
        ResetGameStatus();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void NextScene()
    {
        // Advancing is ignored until TriggerCtrl has set IsComplete.
        if (!IsComplete) return;
        SceneNumber++;
        ResetGameStatus();
        // SceneNumber is a build index, so each level needs the next index in the build list.
        SceneManager.LoadScene(SceneNumber);
    }
    public void LoadScene(int number)
    {
        SceneNumber = number;
        ResetGameStatus();
        // Restores normal time so a paused game runs in the loaded scene.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneNumber);
    }
}
