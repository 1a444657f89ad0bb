/*
 * Moves the object straight up or down at a fixed speed and reverses it on each trigger contact.
 */
using UnityEngine;

public class MinaBounce : MonoBehaviour
{
    public float speed;
    private Rigidbody2D rb;
    private Transform player;
    private bool canChangeY = true;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private void FixedUpdate()
    {
        // The velocity is set again every physics step, so x stays 0 and other forces cannot
        // change the vertical speed.
        rb.velocity = new Vector2(0, speed);
    }

    /// <summary>
    /// Any trigger contact flips the sign, with no tag check: speed 3 becomes -3.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        speed *= -1;
    }
}
