/*
 * Moves an object between pos1 and pos2 when the player taps or presses Space. Update latches each
 * press and FixedUpdate consumes it. A tap flips the target, reaching either end aims at the other
 * end and halts, and any press starts motion, which continues each step until an end is reached.
 */
using UnityEngine;

public class SpikesTrigger : MonoBehaviour
{
    public Transform pos1;
    public Transform pos2;
    public float speed = 3f;
    public bool activateSpikes;

    private Vector3 nextPos;
    private int tapTarget;
    private Rigidbody2D rb;
    private bool tapped;
    private bool spacePressed;
    void Start()
    {
        nextPos = pos2.position;
        tapTarget = 2;
        rb = GetComponent<Rigidbody2D>();

    }

    /// <summary>
    /// Taps and Space last one frame, which may run no physics step or several, so they are kept
    /// here until the next step uses them.
    /// </summary>
    void Update()
    {
        tapped |= Input.GetMouseButtonDown(0);
        spacePressed |= Input.GetKeyDown(KeyCode.Space);
    }

    void FixedUpdate()
    {
        if (tapTarget == 2 && tapped)
        {
            nextPos = pos2.position;
            tapTarget = 1;
        }
        else if (tapTarget == 1 && tapped)
        {
            nextPos = pos1.position;
            tapTarget = 2;

        }
        if (transform.position == pos1.position)
        {
            nextPos = pos2.position;
            tapTarget = 1;
            activateSpikes = false;
        }
        // Runs after the tap logic and overrides it: resting at pos2 with tapTarget 2, a tap first
        // aims at pos2, then this aims back at pos1, and the press below starts the move there.
        if (transform.position == pos2.position)
        {
            nextPos = pos1.position;
            tapTarget = 2;
            activateSpikes = false;

        }

        if (spacePressed || tapped)
        {
            activateSpikes = true;
        }
        tapped = spacePressed = false;
        if (activateSpikes)
        {
            Moving(speed);
        }
        
    }





    void OnDrawGizmos()
    {
        Gizmos.DrawLine(pos1.position, pos2.position);
    }

    public void Moving(float x)
    {
        speed = x;
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so speed 3 with a 0.02 s step
        // moves the object 0.06 units per step.
        rb.MovePosition(Vector2.MoveTowards(transform.position, nextPos, speed * Time.deltaTime));
    }
}
