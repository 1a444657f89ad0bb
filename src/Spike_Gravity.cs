/*
 * Releases a spike when the player touches its trigger. The body stops being kinematic so gravity
 * pulls it down, and the trigger colliders are destroyed so it fires only once.
 */
using UnityEngine;

public class Spike_Gravity : MonoBehaviour
{

    Rigidbody2D rb;
    public BoxCollider2D boxCollider;
    public BoxCollider2D boxCollider2;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            rb.isKinematic = false;
            Destroy(boxCollider);
            if (boxCollider2 != null)
            {
                Destroy(boxCollider2);
            }
        }
    }
}
