/*
 * Each instance holds one resolution and frame-rate preset, and its toggle callbacks pass that
 * preset to the ScreenResolutionSettings on screenResolutionTest.
 */
using UnityEngine;

public class ScreenSettings : MonoBehaviour
{
    public GameObject screenResolutionTest;
    private ScreenResolutionSettings screenResolutionSettings;
    public int ScreenasX;
    public int ScreenasY;
    public int FPS;

    void Awake() {
        screenResolutionSettings = screenResolutionTest.GetComponent<ScreenResolutionSettings>();
    }

    /// <summary>
    /// isOn is ignored, so switching the toggle off also saves this preset.
    /// </summary>
    public void SendScreenSettings(bool isOn) {
        screenResolutionSettings.ChangeScreenResolution(ScreenasX, ScreenasY);
    }


    public void ChangeFPS(bool isOn)
    {
        screenResolutionSettings.changeFPS(FPS);
    }
}
