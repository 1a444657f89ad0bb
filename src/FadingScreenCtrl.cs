using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen cover of the menus. FadeINCaller makes it opaque and then sets fadedOUT, which menu and
/// Komiksas wait for before loading the next scene.
/// </summary>
public class FadingScreenCtrl : MonoBehaviour
{
    public bool fadedOUT;
    private Image cover;

    void Awake()
    {
        cover = GetComponent<Image>();
    }

    public void FadeINCaller()
    {
        StartCoroutine(FadeIN());
    }

    /// <summary>
    /// Real time, because the menu may be paused with timeScale 0. Alpha rises by 0.1 every 0.03 s.
    /// </summary>
    IEnumerator FadeIN()
    {
        Color spalva = cover.color;
        while (spalva.a < 1)
        {
            spalva.a = Mathf.Clamp01(spalva.a + 0.1f);
            cover.color = spalva;
            yield return new WaitForSecondsRealtime(0.03f);
        }
        fadedOUT = true;
    }
}
