/*
 * Moves an object's Rigidbody2D in one of four patterns each physics step: straight motion, a wave
 * that dips and rebounds, an attack drop that stops at the bottom, and a dip that holds before
 * rising. MoveChanger sets the pattern flags, and FixedUpdate runs the first set flag in that
 * order, after an optional start delay. The wave patterns hand back to straight motion half a
 * second later through SwitchToMoveLater. Awake matches the animator speed to hard mode.
 */
using System.Collections;
using UnityEngine;

public class SimpleMovement : MonoBehaviour
{
    private bool moveFunction = true;
    private bool WaveMoveFunction;
    private bool attackFunction;
    private bool WaveMoveDelay;
    /// <summary>
    /// holdOver is set and holdPending cleared once the bottom hold of MoveWaveDelay has lasted
    /// waitTime.
    /// </summary>
    private bool holdOver = false;
    private bool holdPending = true;

    public float speed;
    public float speedY;
    public float attackSpeed = 30;
    public float waitTime;
    public float waitBeforeStartMoving;
    private Rigidbody2D rb;
    /// <summary>
    /// When set together with disableGravity, Move shifts the position directly instead of setting
    /// velocity.
    /// </summary>
    public bool testuojama;

    public Animator anim;
    public bool disableGravity = true;
    private bool delayAtStartBool;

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

    void Start()
    {
        
        rb = GetComponent<Rigidbody2D>();
        // Movement stays off until waitBeforeStartMoving seconds pass. Zero or less starts at
        // once.
        if (waitBeforeStartMoving > 0)
        {
            delayAtStartBool = true;
            StartCoroutine(DelayAtStart());
        }
    }


    void FixedUpdate()
    {
        if (delayAtStartBool == false)
        {
        if (moveFunction == true)
        {
            Move();
        }
        else if (WaveMoveFunction == true)
        {
            MoveWave();
        }
        else if (attackFunction == true)
        {
            AttackMove();
        }
        else if (WaveMoveDelay == true)
        {
            MoveWaveDelay();
        }
            
        }
    }


    void Move()
    {
        if (disableGravity == true)
        {
            if (testuojama == true)
            {
                rb.MovePosition(rb.position + new Vector2(speed * Time.deltaTime, 0));
            }
            else
            {
                // Inside FixedUpdate, Time.deltaTime equals the fixed step, so the velocity is
                // speed × 60 × step. With the default 0.02 s step, speed 5 gives 6 units per
                // second.
                rb.velocity = new Vector2((speed * 60) * Time.deltaTime, (speedY * 60) * Time.deltaTime);
            }
        }
        else
        {
            // Gravity mode keeps the vertical velocity driven by physics.
            rb.velocity = new Vector2((speed * 60) * Time.deltaTime, rb.velocity.y);
        }
    }


    private void MoveWave()
    {
        // Vertical velocity drops by 35 per second, for example by 0.7 per 0.02 s step.
        float newSpeedY = rb.velocity.y - (35 * Time.deltaTime);


        // Between y = -1.7 and 0 no branch runs, and the body keeps its last velocity.
        if (transform.position.y >= 0)
        {
            rb.velocity = new Vector2(speed, newSpeedY);
        }
        else if (transform.position.y <= -1.7f)
        {
            // At the bottom, the vertical velocity is mirrored upward, and control returns to Move
            // half a second later.
            rb.velocity = new Vector2(speed, -newSpeedY);
            StartCoroutine(SwitchToMoveLater());
        }
    }


    void AttackMove()
    {
        float newSpeedY = (rb.velocity.y - (30 * Time.deltaTime));

        if (transform.position.y >= 0)
        {
            rb.velocity = new Vector2(speed, newSpeedY);
        }
        else if (transform.position.y <= -1.7f)
        {
            // The attack ends with a flat run along the bottom.
            rb.velocity = new Vector2(speed, 0);
        }



    }

    /// <summary>
    /// Flags are checked in FixedUpdate's order, so if several are true only the first one runs.
    /// </summary>
    public void MoveChanger(bool move, bool wave, bool attack, bool waveWithDelay)
    {
        moveFunction = move;
        WaveMoveFunction = wave;
        attackFunction = attack;
        WaveMoveDelay = waveWithDelay;
    }


    void MoveWaveDelay()
    {
        float newSpeedY = (rb.velocity.y - (30 * Time.deltaTime));

        if (transform.position.y >= 0)
        {
            rb.velocity = new Vector2(speed, newSpeedY);
        }
        else if (transform.position.y <= -1.7f && holdPending == true)
        {
            rb.velocity = new Vector2(speed, 0);
            StartCoroutine(HoldAtBottom());
        }
        // After the hold, the body rises at 5 per second and returns to Move half a second later.
        if (holdOver == true)
        {
            rb.velocity = new Vector2(speed, 5);
            StartCoroutine(SwitchToMoveLater());
        }
    }

    IEnumerator SwitchToMoveLater()
    {
        yield return new WaitForSeconds(.5f);
        moveFunction = true;
        WaveMoveFunction = false;

    }

    IEnumerator HoldAtBottom()
    {
        yield return new WaitForSeconds(waitTime);
        holdOver = true;
        holdPending = false;
    }

    IEnumerator DelayAtStart()
    {
        yield return new WaitForSeconds(waitBeforeStartMoving);
        delayAtStartBool = false;
    }
    


}
