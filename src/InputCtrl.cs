/*
 * Each frame, reads four axes from the keyboard, gamepad or on-screen sticks, chosen by
 * GameManager.inputType, into public fields. MoveCtrl and FreeCameraCtrl read these fields. R,
 * button 3 or PowerStarSetting toggles the static Power_Start, which starts flight and recording.
 */
using UnityEngine;

public class InputCtrl : MonoBehaviour

{
    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads; GameManager resets it.
    /// </summary>
    public static bool Power_Start = false;
    public float key_vertical_intensity;
    public float key_horizontal_intensity;
    public float key_R_vertical_intensity;
    public float key_R_horizontal_intensity;
    public RockerCtrl left_RockerCtrl;
    public RockerCtrl right_RockerCtrl;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.JoystickButton3))
        {
            Power_Start = !Power_Start;
        }
        // Runs every frame, so the fields always hold this frame's input for whichever source is
        // selected.
        VerticalAndHorizontalSetting(GameManager.inputType);

    }
    private void VerticalAndHorizontalSetting(InputType type)
    {
        switch (type)
        {
            case InputType.键盘:
                key_vertical_intensity = Input.GetAxisRaw("WSVertical");
                key_horizontal_intensity = Input.GetAxisRaw("ADHorizontal");
                key_R_vertical_intensity = Input.GetAxisRaw("UDVertical");
                key_R_horizontal_intensity = Input.GetAxisRaw("RLHorizontal");
                break;
            case InputType.手柄:
                key_vertical_intensity = Input.GetAxisRaw("LVertical");
                // Both gamepad horizontal axes are negated, unlike keyboard and rocker input.
                key_horizontal_intensity = -Input.GetAxisRaw("LHorizontal");
                key_R_vertical_intensity = Input.GetAxisRaw("RVertical");
                key_R_horizontal_intensity = -Input.GetAxisRaw("RHorizontal");
                break;
            case InputType.手机:
                // Rocker values are direction times intensity, with a length of at most 1.
                key_vertical_intensity = left_RockerCtrl.GetIntensityDir().y;
                key_horizontal_intensity = left_RockerCtrl.GetIntensityDir().x;
                key_R_vertical_intensity = right_RockerCtrl.GetIntensityDir().y;
                key_R_horizontal_intensity = right_RockerCtrl.GetIntensityDir().x;
                break;
        }
        // Each axis is scaled by sqrt(1 - other² / 2) of the values as read, to pull the square
        // input range toward a circle. Example: input 1,1 gives 0.707 for both.
        float vertical = key_vertical_intensity, r_vertical = key_R_vertical_intensity;
        key_vertical_intensity *= Mathf.Sqrt(1f - key_horizontal_intensity * key_horizontal_intensity * 0.5f);
        // Example with vertical 1 and horizontal 0.5: vertical becomes sqrt(0.875) ≈ 0.935 and
        // horizontal becomes 0.5 × sqrt(0.5) ≈ 0.354.
        key_horizontal_intensity *= Mathf.Sqrt(1f - vertical * vertical * 0.5f);
        key_R_vertical_intensity *= Mathf.Sqrt(1f - key_R_horizontal_intensity * key_R_horizontal_intensity * 0.5f);
        key_R_horizontal_intensity *= Mathf.Sqrt(1f - r_vertical * r_vertical * 0.5f);
    }
    /// <summary>
    /// Same toggle as the R key, callable from a UI button.
    /// </summary>
    public void PowerStarSetting()
    {
        Power_Start = !Power_Start;
    }
}
