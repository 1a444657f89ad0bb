/*
 * Keeps the two sliders and the saved volumes in step. Start copies the saved music and sound
 * volumes into the sliders, and each setter stores the new value and applies it at once to its own
 * audio source.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsSound : MonoBehaviour
{
    public Slider musicSlider;
    public Slider audioSlider;

    void Start()
    {
        musicSlider.value = DataCtrl.instance.data.musicVolume;
        audioSlider.value = DataCtrl.instance.data.soundVolume;
    }

    public void SetMusicVolume(float vol)
    {
        DataCtrl.instance.data.musicVolume = vol;
        DataCtrl.instance.audioSource.volume = DataCtrl.instance.data.musicVolume;
    }

    public void SetSoundVolume(float vol)
    {
        DataCtrl.instance.data.soundVolume = vol;
        DataCtrl.instance.soundSource.volume = DataCtrl.instance.data.soundVolume;
    }
}
