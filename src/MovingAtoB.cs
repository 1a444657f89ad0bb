/*
 * Moves a 2D object back and forth between pos1 and pos2 each physics step, either at a steady
 * rate or by lerping. In steady mode, arriving at an end point sets speed to zero and starts a
 * pause coroutine. After the pause the object resumes at speed2 when leaving pos1 or speed1 when
 * leaving pos2, and BoolReset then allows the next pause. In lerp mode a fixed 2.2 second timer
 * flips the target, whether or not the object has arrived. The canStartWaiting flag is shared by
 * all of these coroutines, and Start must run first because it sets the first target and the
 * Rigidbody2D.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingAtoB : MonoBehaviour
{
    public Transform pos1, pos2;
    public float speed1;
    public float speed2;
    /// <summary>
    /// Current rate; it is zero during a pause, so the getFaster growth in FixedUpdate also stops
    /// then.
    /// </summary>
    private float speed;
    public Transform startPos;
    public float waitTime;
    public float waitTime2;
    public bool getFaster;
    public bool lerpMove;
    private Vector3 nextPos;
    private float waitTime1;
    public bool nuNa;
    Rigidbody2D rb;
    public Animator anim;
    bool canStartWaiting = true;
    public float getFasterSpeed = 0.005f;

    private void Awake()
    {

        if (anim != null)
        {
            if (DataCtrl.instance.data.hardModeAnimation == true)
            {
                anim.speed = DataCtrl.instance.data.newAnimationSpeed;
            }
            else
            {
                anim.speed = 1f;
            }
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        speed = speed1;
        // The first target is startPos, so the object travels there before it starts cycling
        // between pos1 and pos2.
        nextPos = startPos.position;
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if (getFaster == true)
        {
            // With getFasterSpeed at 0.005 and 50 physics steps per second, speed grows by 0.25
            // units per second of travel.
            if (speed != 0)
            {
                speed = speed + getFasterSpeed;
            }
        }

        if (lerpMove == false)
        {
            PositionChanger();
        }
        else
        {
            LerpPosChanger();
        }

        if (lerpMove == false)
        {
            Moving(speed);
        }
        else
        {
            LerpMoving(speed);
        }


    }
    void PositionChanger()
    {
        // An exact arrival test works here because MoveTowards lands exactly on its target once
        // the remaining gap is smaller than one step.
        if (transform.position == pos1.position)
        {
            nextPos = pos2.position;
            // canStartWaiting guards against starting a second coroutine on every physics step while
            // the body sits at the end point.
            if (canStartWaiting == true)
            {
                canStartWaiting = false;
                speed = 0;
                StartCoroutine("Waiting");
            }

        }

        if (transform.position == pos2.position)
        {
            nextPos = pos1.position;
            if (canStartWaiting == true)
            {
                canStartWaiting = false;
                speed = 0;
                StartCoroutine("Waiting2");
            }


        }
    }

    void LerpPosChanger()
    {
        if (canStartWaiting == true)
        {
            StartCoroutine("LerpWaitTime");
            canStartWaiting = false;
        }

    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawLine(pos1.position, pos2.position);
    }
    public void Moving(float x)
    {

        speed = x;

        if (nuNa == false)
        {
            // Time.deltaTime returns the fixed timestep inside FixedUpdate. With nuNa false the
            // move goes through the Rigidbody2D, and with nuNa true the transform is set directly.
            rb.MovePosition(Vector2.MoveTowards(transform.position, nextPos, speed * Time.deltaTime));
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, nextPos, speed * Time.deltaTime);
        }

    }
    public void LerpMoving(float x)
    {
        speed = x;

        // Each step covers a fraction speed * deltaTime of the remaining gap, for example 5 * 0.02
        // = 10%. The object therefore approaches nextPos without landing on it, which is why
        // LerpWaitTime flips the target on a timer.
        transform.position = Vector3.Lerp(transform.position, nextPos, speed * Time.deltaTime);

    }
    IEnumerator LerpWaitTime()
    {
        yield return new WaitForSeconds(2.2f);
        if (nextPos == pos2.position)
        {
            nextPos = pos1.position;
        }
        else
        {
            nextPos = pos2.position;
        }

        canStartWaiting = true;


    }

    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(waitTime);
        speed = speed2;
        StartCoroutine("BoolReset");

    }
    IEnumerator Waiting2()
    {
        // A waitTime2 of zero falls back to waitTime, so the pause at pos2 matches the pause at
        // pos1.
        if (waitTime2 != 0)
        {
            yield return new WaitForSeconds(waitTime2);
        }
        else
        {
            yield return new WaitForSeconds(waitTime);
        }

        speed = speed1;
        StartCoroutine("BoolReset");

    }
    /// <summary>
    /// The 0.2 second delay lets the body leave the end point before canStartWaiting allows another
    /// pause.
    /// </summary>
    IEnumerator BoolReset()
    {
        yield return new WaitForSeconds(0.2f);
        canStartWaiting = true;
    }

    /// <summary>
    /// The speed set here lasts only until the next pause ends and Waiting or Waiting2 sets speed
    /// again.
    /// </summary>
    public void SpeedChange(float x)
    {
        speed = x;

    }

    /// <summary>
    /// newSpeed1 is the speed away from pos2, newSpeed2 the speed away from pos1 and also the speed
    /// right away, newWaitTime the pause at pos1, and newNuNa the nuNa choice.
    /// </summary>
    public void AdjustableSpeed(float newSpeed1, float newSpeed2, float newWaitTime, bool newNuNa)
    {
        // The new speed2 applies at once and lasts until the next pause ends.
        speed = newSpeed2;
        speed1 = newSpeed1;
        speed2 = newSpeed2;
        waitTime = newWaitTime;
        nuNa = newNuNa;
        if (anim != null)
        {
            anim.enabled = true;
        }

    }
}
