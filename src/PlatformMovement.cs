/*
 * Moves a platform back and forth between pos1 and pos2 and carries the player. Movement starts at
 * startPos. It may wait waitBeforeFirstMove first, and it pauses waitTime at each end. Speed is
 * speed2 toward pos2 and speed1 toward pos1. While the player's feet touch the platform, it
 * parents the player or passes a horizontal speed to PlayerCtrl.PlatformMove. willJumpOnPlatform
 * chooses between a physics move and a direct move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlatformMovement : MonoBehaviour {
    private Vector2 pos1Vector;
    private Vector2 pos2Vector;

    private float angle;
    private float AngleInDegrees;

    private bool moveLeft;

    private GameObject player;
    private PlayerCtrl playerCtrl;

    private float completeSpeed;
    private float completeSpeedY;

    public Transform pos1, pos2;
    public float speed1, speed2;
    private float speed;
    public Transform startPos;
    public float waitTime;

    private Rigidbody2D rb;

    private bool minusSpeed = true;

    private bool canStartWaiting = true;
    private bool arJauSustabdePlayer;


    Vector3 nextPos;

    

    public float waitBeforeFirstMove;

    public bool willJumpOnPlatform;


    private bool canMoveNow = true;

    void Start () {
        // canMoveNow is cleared only when a delay is set. Otherwise FixedUpdate moves the platform
        // from its first step.
        if(waitBeforeFirstMove > 0)
        {
            canMoveNow = false;
            StartCoroutine(WaitingAtTheMoment());
        }

        speed = speed1;
        nextPos = startPos.position;
        rb = GetComponent<Rigidbody2D>();

        player = GameObject.FindGameObjectWithTag("Player");
        playerCtrl = player.GetComponent<PlayerCtrl>();

        pos1Vector = pos1.transform.position;
        pos2Vector = pos2.transform.position;

        // angle is the slope of the pos1-to-pos2 line. Its cosine turns platform speed into
        // horizontal speed for the player.
        Vector2 direction = pos2Vector - pos1Vector;

        angle = Mathf.Atan2(direction.y, direction.x);
        AngleInDegrees = angle * Mathf.Rad2Deg;


    }

    void FixedUpdate()
    {
        if (canMoveNow)
        {
            
            PositionChanger();
            Moving(speed);
          
        }
    }

    void PositionChanger()
    {
        // Vector3 == compares within a small tolerance, and MoveTowards lands exactly on its
        // target, so arrival is found on the step the end point is reached.
        if (transform.position == pos1.position)
        {

            nextPos = pos2.position;

            // canStartWaiting stays false until 0.2 s after the pause ends. This makes each arrival
            // trigger one pause while the platform sits on the end point.
            if(canStartWaiting)
            {
                canStartWaiting = false;
                speed = 0;
                StartCoroutine("Waiting");
            }   
        }

        if (transform.position == pos2.position)
        {

            nextPos = pos1.position;

            if (canStartWaiting)
            {
                canStartWaiting = false;
                speed = 0;
                StartCoroutine("Waiting2");
            }
        }


    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine(pos1.position, pos2.position);
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime equals Time.fixedDeltaTime, so both branches move the
    /// same distance each step. Only the method differs: a Rigidbody move or a direct transform
    /// write.
    /// </summary>
    public void Moving(float x)
    {
        speed = x;
        if(!willJumpOnPlatform)
        {
            rb.MovePosition(Vector2.MoveTowards(transform.position, nextPos, speed * Time.deltaTime));
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, nextPos, speed * Time.fixedDeltaTime);
        }

        
    }

    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(waitTime);
        // After the pause at pos1 the platform heads to pos2 at speed2, and minusSpeed goes false,
        // so the player's speed is positive.
        speed = speed2;
        minusSpeed = false;
        StartCoroutine("BoolReset");
        
    }

    IEnumerator Waiting2()
    {
        yield return new WaitForSeconds(waitTime);
        speed = speed1;
        minusSpeed = true;
        StartCoroutine("BoolReset");

    }

    IEnumerator BoolReset()
    {
        yield return new WaitForSeconds(.2f);
        canStartWaiting = true;
    }

    IEnumerator WaitingAtTheMoment()
    {
        yield return new WaitForSeconds(waitBeforeFirstMove);
        canMoveNow = true;
    }

    /// <summary>
    /// Sets the speed to 5 until the next end-point pause replaces it.
    /// </summary>
    public void SpeedChange()
    {
        speed = 5;
    }

    /// <summary>
    /// Runs every physics step while the feet overlap. Each step sends PlayerCtrl a fresh speed, so
    /// changes in speed or direction reach the player at once.
    /// </summary>
    public void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerFeet")) {

            if (willJumpOnPlatform)
            {
                // In jump mode a parented player rides the transform, so no extra speed is sent.
                // Otherwise the player gets a scaled horizontal speed.
                if (playerCtrl.arTuriButParented)
                {
                    player.transform.parent = gameObject.transform;
                    completeSpeed = 0f;
                    completeSpeedY = 0f;
                    moveLeft = false;
                }
                else
                {
                    player.transform.parent = null;
                    if (!minusSpeed)
                    {
                        completeSpeed = Mathf.Cos(angle) * speed * 24.3f;
                        moveLeft = false;
                    }
                    else if(minusSpeed)
                    {
                        completeSpeed = -(Mathf.Cos(angle) * speed * 24.3f);
                        moveLeft = true;
                    }
                }
            }
            else
            {
                if (playerCtrl.arTuriButParented)
                {
                    player.transform.parent = gameObject.transform;
                }
                else
                {
                    player.transform.parent = null;
                }

                // minusSpeed false means the platform heads toward pos2. With pos1 at (0,0), pos2
                // at (4,3) and speed 2, cos(angle) is 0.8 and completeSpeed is 0.8*2*60.6 = 96.96.
                // Heading toward pos1 gives -96.96 with moveLeft true. During a pause speed is 0,
                // so 0 is sent.
                if (!minusSpeed)
                {
                    completeSpeed = Mathf.Cos(angle) * speed * 60.6f;
                    moveLeft = false;
                }
                else if (minusSpeed)
                {
                    completeSpeed = -(Mathf.Cos(angle) * speed * 60.6f);
                    moveLeft = true;
                }

            }

            playerCtrl.PlatformMove(completeSpeed, completeSpeedY, moveLeft);

        }


    }

    /// <summary>
    /// Both modes do the same on leaving: unparent the player and send zero speed, so the
    /// platform's motion stops carrying the player.
    /// </summary>
    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerFeet"))
        {
            if (willJumpOnPlatform)
            {
                player.transform.parent = null;
                completeSpeed = 0f;
                completeSpeedY = 0f;
                moveLeft = false;

                playerCtrl.PlatformMove(completeSpeed, completeSpeedY, moveLeft);
                
            }
            else
            {
                player.transform.parent = null;
                completeSpeed = 0f;
                completeSpeedY = 0f;
                moveLeft = false;

                playerCtrl.PlatformMove(completeSpeed, completeSpeedY, moveLeft);

            }

        }


    }


}
