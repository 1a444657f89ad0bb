/*
 * Fades a sprite's material alpha in or out. The fade starts when MakeTransparent is called, or by
 * itself half a second after Start when NereikTrigger is set. Start sets the starting alpha for
 * the chosen direction. It can also move the object to transformLocation, either at random or
 * depending on the death flags in DataCtrl.instance.data. Both fades are coroutines that step
 * alpha by 0.05 every 0.05 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Transparency : MonoBehaviour
{
    private SpriteRenderer rend;
    /// <summary>
    /// If both flags are set, padarytMatomaPoTrigger wins: alpha starts at 0 and fades in. If
    /// neither is set, Start leaves alpha as it was and MakeTransparent does nothing.
    /// </summary>
    public bool padarytMatomaPoTrigger = true;
    public bool padarytNematomaPoTrigger;
    public float ikiKiekFadeIn = 1f;

    public bool RandomPos;
    public bool RandomFromData;
    public Transform transformLocation;
    public bool NereikTrigger;
    public GameData data;

    void Start()
    {
        rend = GetComponent<SpriteRenderer>();

        // Reading rend.material gives this renderer its own material instance, so the alpha change
        // affects only this object.
        Color c = rend.material.color;

        if (padarytMatomaPoTrigger == true)
        {   
            c.a = 0f;
        }
        else if (padarytNematomaPoTrigger == true)
        {
            c.a = 1f;
        }

        rend.material.color = c;

        if (NereikTrigger)
        {
            StartCoroutine(DelayBeforeChangingTrans());
        }

        if (RandomPos)
        {
            // Random.Range(0, 2) returns 0 or 1, so the object moves about half the time.
            int rand = Random.Range(0, 2);

            if (rand == 1)
            {
                gameObject.transform.position = transformLocation.position;
            }
        }

        if (RandomFromData)
        {
            // After the first death on this level the object always moves. After later deaths it
            // moves with a 50% chance. With no death on this level it stays where it is.
            if (DataCtrl.instance.data.DiedOnThisLevel && DataCtrl.instance.data.FirstTimeDiedOnThisLevel)
            {
                gameObject.transform.position = transformLocation.position;
            }
            else if (DataCtrl.instance.data.FirstTimeDiedOnThisLevel == false && DataCtrl.instance.data.DiedOnThisLevel)
            {
                int rand = Random.Range(0, 2);

                if (rand == 1)
                {
                    gameObject.transform.position = transformLocation.position;
                }
            }
        }

    }

    IEnumerator FadeIn()
    {
        // Steps of 0.05 every 0.05 s. With ikiKiekFadeIn at 1, that is 20 steps over about 1 s. The
        // float sum can pass the target by a hair, so the last step is held to it.
        for (float f = 0.05f; f <= ikiKiekFadeIn + 0.01f; f += 0.05f)
        {
            Color c = rend.material.color;
            c.a = Mathf.Clamp(f, 0, ikiKiekFadeIn);
            rend.material.color = c;
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator FadeOut()
    {
        // Alpha counts down from 1 in steps of 0.05. Once it reaches 0.05 or less it is set to
        // exactly 0, because the float steps may not land on 0.
        for (float f = 1f; f >= 0; f -= 0.05f)
        {
            Color c = rend.material.color;
            c.a = f;
            rend.material.color = c;
            if (c.a <= 0.05f)
            {
                c.a = 0f;
                rend.material.color = c;
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator DelayBeforeChangingTrans()
    {
        yield return new WaitForSeconds(0.5f);
        MakeTransparent();
    }

    public void MakeTransparent()
    {
        if (padarytMatomaPoTrigger == true)
        {
            StartCoroutine(FadeIn());
        }
        else if (padarytNematomaPoTrigger == true)
        {
            StartCoroutine(FadeOut());
        }
    }
}
