/*
 * Steers a physics-driven missile toward path[currentPoint] by turning its up direction and
 * pushing it along that heading each physics step. Start always puts the Player's transform in
 * slot 0, so a chasing missile follows the player. A patrolling missile cycles through the
 * remaining points instead, and Activated switches it back to chasing at the activated speeds. Any
 * collision destroys the missile, and OnDestroy then plays an explosion unless the scene is
 * ending. An optional delay keeps it inactive for waitBeforeMoving seconds after the first physics
 * step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class HomingMissile : MonoBehaviour
{
    public bool active = true;
    public Transform[] path;
    private int currentPoint = 0;

    public float speed;
    public float rotateSpeed;

    private Rigidbody2D rb;

    //Patrolling missile:
    public bool PatrollingMissile;
    public SpriteRenderer spriteRendererr;
    public int startFromPoint;

    //Waiting before going:
    public bool willWaitBeforeStarting = false;
    public float waitBeforeMoving;
    public bool notPatrolling = true;

    //Activated
    public float activatedSpeed = 4.15f;
    public float activatedRotateSpeed = 200f;
    void Start()
    {
        // path needs at least one element and a Player-tagged object must exist. Patrol waypoints
        // therefore start at index 1.
        path[currentPoint] = GameObject.FindGameObjectWithTag("Player").transform;

        // Patrolling missiles skip the player slot and start at 1, or at startFromPoint when it is
        // non-zero.
        if (!notPatrolling)
        {
            currentPoint++;
            if (startFromPoint != 0)
            {
                currentPoint = startFromPoint;
            }

        }


        rb = GetComponent<Rigidbody2D>();
        if (PatrollingMissile)
        {
            spriteRendererr = GetComponent<SpriteRenderer>();
        }
        if (willWaitBeforeStarting)
        {
            active = false;
        }
    }

    void FixedUpdate()
    {
        if (active)
        {


            Vector2 dir = ((Vector2)path[currentPoint].position - rb.position);
            if (!notPatrolling)
            {
                // Within one unit of the waypoint it moves on to the next one. Past the end it
                // wraps to 1, never to 0, so a patrol never targets the player.
                if (dir.magnitude <= 1f)
                {
                    currentPoint++;
                }

                if (currentPoint >= path.Length)
                {
                    currentPoint = 1;
                }

            }
            dir.Normalize();

            // The z of this cross product is signed by the side the target lies on. For example,
            // with up (0,1) and a target to the right (1,0), z is 1 and the angular velocity
            // becomes -rotateSpeed, turning clockwise toward it. A target straight ahead gives z
            // 0.
            float rotate = Vector3.Cross(dir, transform.up).z;

            rb.angularVelocity = -rotate * rotateSpeed;
            rb.velocity = transform.up * speed;

        }
        // The flag is cleared at once, so the wait coroutine starts only on the first physics
        // step. active was already set false in Start.
        if (willWaitBeforeStarting)
        {
            willWaitBeforeStarting = false;
            StartCoroutine(TimeToWait());
        }
    }

    IEnumerator TimeToWait()
    {
        yield return new WaitForSeconds(waitBeforeMoving);
        active = true;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        if (!GameCtrl.instance.sceneEnding)
        {
            SFXCtrl.instance.Explosion(gameObject.transform.position);
        }
    }

    /// <summary>
    /// With notPatrolling true, FixedUpdate stops advancing waypoints, and index 0 makes the
    /// missile chase the player.
    /// </summary>
    public void Activated()
    {
        notPatrolling = true;
        currentPoint = 0;
        speed = activatedSpeed;
        rotateSpeed = activatedRotateSpeed;
    }


}
