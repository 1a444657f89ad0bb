/*
 * Switches a hazard between a dangerous phase and a safe phase. The dangerous phase has Animator
 * "State" 0 and the "Enemy" tag; the safe phase has State 1 and "Untagged". With allTheSame, two
 * coroutines start each other every waitBetweenChange seconds. Otherwise the animation starts at
 * an offset and plays at half speed. In that mode each switch first waits until animEnded becomes
 * true, then waits a further fixed delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TopDownEnemy : MonoBehaviour {
    public Animator anim;
    public bool animEnded;
    public BoxCollider2D boxCol;
    public float time;
    public bool spikesFromGround;

    private float waitBetweenChange = 0.5f;

    public bool allTheSame = true;

    void Start()
    {
        if (allTheSame)
        {
            StartCoroutine(AnimationChanger());
        }
        else
        {
            // Here time is the normalized start point within "Tile_Hole", so hazards given
            // different values run out of step with each other.
            anim.Play("Tile_Hole", 0, time);
            anim.speed = 0.5f;
            StartCoroutine(AdjustableAnimation());
        }

        
    }

    IEnumerator AnimationChanger()
    {
        anim.SetInteger("State", 0);

        if (spikesFromGround)
        {
            // With spikesFromGround, the Enemy tag lags the animation switch by 0.15 s, and in the
            // next phase the Untagged tag lags by 0.2 s. Both delays are shorter than the 0.5 s
            // phase, so the tags still alternate.
            Invoke("BecomeEnemy", 0.15f);
        }
        else
        {
            gameObject.transform.tag = "Enemy";
        }
            

        yield return new WaitForSeconds(waitBetweenChange);

        // Each coroutine starts the other, so the cycle runs until the GameObject is deactivated
        // or destroyed. A new coroutine is started for every phase.
        StartCoroutine(AnimationChanger2());
    }

    void BecomeEnemy()
    {
        transform.gameObject.tag = "Enemy";
    }

    IEnumerator AnimationChanger2()
    {
        anim.SetInteger("State", 1);

        if (spikesFromGround)
        {
            Invoke("BecomeUntagged", 0.2f);
        }
        else
        {
            gameObject.transform.tag = "Untagged";
        }

        yield return new WaitForSeconds(waitBetweenChange);

        StartCoroutine(AnimationChanger());

    }

    void BecomeUntagged()
    {
        transform.gameObject.tag = "Untagged";
    }

    IEnumerator AdjustableAnimation()
    {
        yield return new WaitUntil(() => animEnded == true);

        // The flag is cleared first, so the next switch waits for a fresh signal. The switch then
        // waits a further 0.5 + 0.25 = 0.75 s.
        animEnded = false;
        yield return new WaitForSeconds(waitBetweenChange + 0.25f);

        int currentState = anim.GetInteger("State");

        // The animation state and the tag flip together. A State value other than 0 or 1 changes
        // nothing, but the loop still restarts.
        switch (currentState)
        {
            case 0:
                anim.SetInteger("State", 1);
                anim.speed = 0.5f;
                gameObject.transform.tag = "Untagged";
                break;
            case 1:
                anim.SetInteger("State", 0);
                anim.speed = 0.5f;
                gameObject.transform.tag = "Enemy";
                break;
        }

        StartCoroutine(AdjustableAnimation());
    }

}
