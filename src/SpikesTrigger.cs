using UnityEngine;

/// <summary>
/// Spike platform sliding between pos1 and pos2, started by a tap or Space.
/// </summary>
public class SpikesTrigger : MonoBehaviour
{
    public Transform pos1;
    public Transform pos2;
    public float speed = 3f;
    public bool activateSpikes;

    private Vector3 nextPos;
    /// <summary>
    /// 2 means the next target is pos2, 1 means pos1.
    /// </summary>
    private int eiknch;
    private Rigidbody2D rb;
    void Start()
    {
        nextPos = pos2.position;
        eiknch = 2;
        rb = GetComponent<Rigidbody2D>();

    }

    /// <summary>
    /// GetMouseButtonDown is read in FixedUpdate, so a tap can be missed when no physics step runs
    /// that frame.
    /// </summary>
    void FixedUpdate()
    {
        if (eiknch == 2 && Input.GetMouseButtonDown(0))
        {
            nextPos = pos2.position;
            eiknch = 1;
        }
        else if (eiknch == 1 && Input.GetMouseButtonDown(0))
        {
            nextPos = pos1.position;
            eiknch = 2;

        }
        // Exact equality: movement stops only once MoveTowards lands exactly on an endpoint, which
        // then swaps the target.
        if (transform.position == pos1.position)
        {
            nextPos = pos2.position;
            eiknch = 1;
            activateSpikes = false;
        }
        if (transform.position == pos2.position)
        {
            nextPos = pos1.position;
            eiknch = 2;
            activateSpikes = false;

        }

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            activateSpikes = true;
        }
        if (activateSpikes)
        {
            Moving(speed);
        }
        
    }





    void OnDrawGizmos()
    {
        Gizmos.DrawLine(pos1.position, pos2.position);
    }

    /// <summary>
    /// Overwrites speed with the given value before moving.
    /// </summary>
    public void Moving(float x)
    {
        speed = x;
        rb.MovePosition(Vector2.MoveTowards(transform.position, nextPos, speed * Time.deltaTime));
    }
}
