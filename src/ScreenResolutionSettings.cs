/*
 * Start sets the toggles to match the saved width and frame rate. The setters, called from
 * ScreenSettings, write to shared data and save at once.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScreenResolutionSettings : MonoBehaviour {
    public Toggle pirmas, antras, trecias, ketvirtas, penktas, sestas, FPSsesiasdesimtl, FPStrisdesimt;
    void Start() {
        // Only these six widths turn on a toggle; any other saved width leaves every resolution
        // toggle unchanged.
        if (DataCtrl.instance.data.ScreenX == 1920)
        {
            pirmas.isOn = true;
        }
        else if (DataCtrl.instance.data.ScreenX == 1664)
        {
            antras.isOn = true;
        }
        else if (DataCtrl.instance.data.ScreenX == 1280)
        {
            trecias.isOn = true;
        }
        else if (DataCtrl.instance.data.ScreenX == 1024)
        {
            ketvirtas.isOn = true;
        }
        else if (DataCtrl.instance.data.ScreenX == 896)
        {
            penktas.isOn = true;
        }
        else if (DataCtrl.instance.data.ScreenX == 640)
        {
            sestas.isOn = true;
        }

        // Any value other than 60, for example 45, turns on FPStrisdesimt.
        if(DataCtrl.instance.data.targetFPS == 60)
        {
            FPSsesiasdesimtl.isOn = true;
        }
        else
        {
            FPStrisdesimt.isOn = true;
        }
    }

    /// <summary>
    /// The height is stored without any check against the width, and nothing in this class reads it
    /// back.
    /// </summary>
    public void ChangeScreenResolution (int ScreenX, int ScreenY){
        DataCtrl.instance.data.ScreenX = ScreenX;
        DataCtrl.instance.data.ScreenY = ScreenY;
        DataCtrl.instance.SaveData();
    }

    public void changeFPS (int targetFPS)
    {
        DataCtrl.instance.data.targetFPS = targetFPS;
        DataCtrl.instance.SaveData();
    }
}
