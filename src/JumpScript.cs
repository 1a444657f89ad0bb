/*
 * Makes a body hop along the ground. Each landing on Ground zeroes its velocity and applies a
 * fixed sideways-and-up force, and touching a GroundEnemy reverses the horizontal direction for
 * later hops.
 */
using UnityEngine;

public class JumpScript : MonoBehaviour
{
    void Start()
    {
        rb.drag = 0;
        rb.velocity = new Vector2(xValue * Time.fixedDeltaTime, rb.velocity.y);
    }
    public float xValue;
    public float jumpForce;

    public Rigidbody2D rb;

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            rb.velocity = new Vector2(0, 0);
            rb.AddForce(new Vector2(xValue, jumpForce));
        }
        if (other.gameObject.CompareTag("GroundEnemy"))
        {
            xValue *= -1;
        }
    }
}
