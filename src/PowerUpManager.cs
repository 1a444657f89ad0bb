using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PowerUpManager : MonoBehaviour
{

    public GameObject skipScene;


    private TextMesh textMeshSkipScene;

    public float aVerte;

    // Start is called before the first frame update
    void Start()
    {
        textMeshSkipScene = gameObject.GetComponent<TextMesh>();

        // The skip-scene text fades in only when at least one is owned. Otherwise the skipScene
        // object is hidden.
        if (DataCtrl.instance.data.skipScenePowerUpsAmount > 0)
        {
            StartCoroutine(FadeIn());
        }
        else
        {
            skipScene.SetActive(false);

        }

    }

    IEnumerator FadeIn()
    {
        // Alpha rises in 0.1 steps every 0.07 s, about 0.7 s in total. The float sum can pass 1 by
        // a hair, so the last step is held to 1.
        for (float f = 0.1f; f <= 1.01f; f += 0.1f)
        {
            Color c = textMeshSkipScene.color;
            c.a = Mathf.Clamp01(f);
            textMeshSkipScene.color = c;
            yield return new WaitForSeconds(0.07f);

        }
    }

    IEnumerator FadeOut()
    {
        // Alpha drops by 0.2 every 0.07 s toward 0.
        for (float f = 1f; f >= 0; f -= 0.2f)
        {
            Color c = textMeshSkipScene.color;
            c.a = f;
            textMeshSkipScene.color = c;
            yield return new WaitForSeconds(0.07f);

            
        }
    }

    /// <summary>
    /// Fades the text only; the object stays active.
    /// </summary>
    public void callFadeOut()
    {
        StartCoroutine(FadeOut());
    }
   
}
