/*
 * Exposes DataCtrl's save as a public method that UI events can call.
 */
using UnityEngine;

public class SaveDataButton : MonoBehaviour
{
    public void SaveData()
    {
    DataCtrl.instance.SaveData();
    }
}   
