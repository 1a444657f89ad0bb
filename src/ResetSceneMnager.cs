/*
 * Fades in a TextMesh label when the player has reset-scene power-ups, and hides the resetScene
 * object otherwise. callFadeOut lets other code fade the text back out.
 */
using System.Collections;
using UnityEngine;

public class ResetSceneMnager : MonoBehaviour
{

    public GameObject resetScene;

    TextMesh textMeshResetScene;
    public float aVerte;

    // Use this for initialization
    void Start()
    {
        textMeshResetScene = gameObject.GetComponent<TextMesh>();

        if (DataCtrl.instance.data.resetScenePowerUpsAmount > 0)
        {
            StartCoroutine(FadeIn());
        }

        else
        {
            resetScene.SetActive(false);
        }
    }

    /// <summary>
    /// Raises alpha in steps of 0.1 every 0.05 s, so the fade takes about half a second.
    /// </summary>
    IEnumerator FadeIn()
    {
        // The float sum can pass 1 by a hair, so the last step is held to 1.
        for (float f = 0.1f; f <= 1.01f; f += 0.1f)
        {
            Color c = textMeshResetScene.color;
            c.a = Mathf.Clamp01(f);
            textMeshResetScene.color = c;
            yield return new WaitForSeconds(0.05f);

        }
    }

    IEnumerator FadeOut()
    {
        // Lowers alpha by 0.2 every 0.05 s, about twice as fast as FadeIn.
        for (float f = 1f; f >= 0; f -= 0.2f)
        {
            Color c = textMeshResetScene.color;
            c.a = f;
            textMeshResetScene.color = c;
            yield return new WaitForSeconds(0.05f);
        }
    }

   public void callFadeOut()
    {
        StartCoroutine(FadeOut());
    }

}
