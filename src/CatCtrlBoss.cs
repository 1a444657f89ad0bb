using UnityEngine;

/// <summary>
/// The cat's walk on the potato boss level. It walks in while regularWalk is set; PotatoeMove
/// stops it when the fight starts and shows the jump power meter.
/// </summary>
public class CatCtrlBoss : MonoBehaviour
{
    public bool regularWalk = true;
    public bool fightStarted;
    public float walkSpeed = 3.33f;
    public GameObject jumpMeter;

    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (regularWalk)
        {
            rb.velocity = new Vector2(walkSpeed, rb.velocity.y);
        }
        else if (fightStarted)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
    }

    public void EnableJumpMeter()
    {
        jumpMeter.SetActive(true);
    }
}
