/*
 * Runs a two-enemy charge when the player first touches this trigger. Both animators go to state
 * 1, then after 0.2 s to state 2 as both enemies get the charge speed. One second later their
 * capsule colliders turn on. Removing the trigger collider makes the sequence run once.
 */
using UnityEngine;

public class MinaActivatorBoss : MonoBehaviour
{
    public float chargeSpeed;
    public GameObject enemy;
    public GameObject enemy2;
    public BoxCollider2D boxCol;
    public CapsuleCollider2D enemycapsCol;
    public CapsuleCollider2D enemy2capsCol;

    private SimpleMovement simpleMovement;
    private SimpleMovement simpleMovement2;
    public Animator anim;
    public Animator anim2;
    private Rigidbody2D rb;

    /// <summary>
    /// Caches each enemy's SimpleMovement so animationCharge can set their speeds later.
    /// </summary>
    private void Start()
    {
        simpleMovement = enemy.GetComponent<SimpleMovement>();
        simpleMovement2 = enemy2.GetComponent<SimpleMovement>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            anim.SetInteger("animationNumber", 1);
            anim2.SetInteger("animationNumber", 1);
            rb = other.gameObject.GetComponent<Rigidbody2D>();
            // The player's horizontal velocity picks the charge direction: chargeSpeed 5 with
            // velocity.x -3 becomes -5. The value is flipped in place, which is safe only because
            // the trigger is removed below.
            if(rb.velocity.x < 0)
            {
                chargeSpeed *= -1;
            }
            
            // Adds a 0.2 s wind-up between animation state 1 and the charge.
            Invoke("animationCharge", 0.2f);

            Destroy(boxCol);

        }
    }

    /// <summary>
    /// Both enemies get the same speed, so they charge side by side.
    /// </summary>
    private void animationCharge()
    {
        anim.SetInteger("animationNumber", 2);
        anim2.SetInteger("animationNumber", 2);
        simpleMovement.speed = chargeSpeed;
        simpleMovement2.speed = chargeSpeed;

        Invoke("EnableColliders", 1f);
    }
    /// <summary>
    /// Runs one second after the charge starts, so the enemies begin hitting things only once they
    /// are moving.
    /// </summary>
    private void EnableColliders()
    {
        enemycapsCol.enabled = true;
        enemy2capsCol.enabled = true;
    }
}
