/*
 * Runs a boss that drives back and forth along the ground, fires cannon balls at the player on a
 * timer, and gets harder as bullets hit it. Start caches components, sets the player's speed and
 * schedules the first shot. Each shot then schedules the next shot and its wind-up animation with
 * Invoke, so the loop repeats on its own. Trigger contacts either reverse the boss and its wheels
 * or cost one of three health points. The last point records the win and completes the level one
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SimpleMovementBoss : MonoBehaviour
{
    public float speed;      // Horizontal speed
    public float cannonBallSpeed;     
    private Rigidbody2D rb; 
    private Rigidbody2D rigid;
   public Transform shootPOS;
    public GameObject cannonBall;
    private GameObject cannonBallInstance;

    private Vector2 nextPos;
    private Vector2 direction;
    private bool canChangeY = true;

    public BoxCollider2D aktyvuotMinas;
    public BoxCollider2D aktyvuotSpyglius;
    private float health = 3;
    private float endHealth;

    private PlayerCtrl playerCtrl;

    private Rotate rotate1;
    private Rotate rotate2;

    public GameObject ratas1;
    public GameObject ratas2;

    public Image healthBar;
    public Animator animator;

    void Start()
    {
        // The starting health is kept as the health bar's denominator, so after one hit the bar
        // fills to 2/3.
        endHealth = health;
        rb = GetComponent<Rigidbody2D>();
        // Takes the first active PlayerCtrl found; if there is none, the cast gives null and the
        // next line throws.
        playerCtrl = FindObjectOfType(typeof(PlayerCtrl)) as PlayerCtrl;
        playerCtrl.playerSpeed = 270;
        Invoke("ShootCannonBall", 2f);
        Invoke("ShootAnimation", 1.4f);
        rotate1 = ratas1.GetComponent<Rotate>();
        rotate2 = ratas2.GetComponent<Rotate>();
    }
    void FixedUpdate()
    {
        // Set on every physics step, so the boss moves only horizontally and any vertical velocity
        // is cleared.
        rb.velocity = new Vector2(speed, 0);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("GroundBounce"))
        {
            speed *= -1;
            // The wheels flip with the body, so their spin matches the new direction.
            rotate1.speed *= -1;
            rotate2.speed *= -1;

        }

        if (other.gameObject.CompareTag("Bullet"))
        {
            health--;
            healthBar.fillAmount = health / endHealth;
            if (health == 2)
            {
                // Adds 1.5 to the size of the speed in the current direction: 5 becomes 6.5, and
                // -5 becomes -6.5.
                if (speed < 0)
                {
                    speed -= 1.5f;
                }
                else
                {
                    speed += 1.5f;
                }
                aktyvuotSpyglius.enabled = true;
            }
            else if (health == 1)
            {
                if (speed < 0)
                {
                    speed -= 1.5f;
                }
                else
                {
                    speed += 1.5f;
                }
                aktyvuotMinas.enabled = true;
            }
            else if (health == 0)
            {
                BossDefeated();
            }

        }
    }

    IEnumerator CompleteLevelAfterDelay()
    {
        yield return new WaitForSeconds(1f);
        GameCtrl.instance.LevelCompleted();
    }

    void ShootCannonBall()
    {
        nextPos = new Vector2(playerCtrl.transform.position.x, playerCtrl.transform.position.y);
        Vector2 startPos = new Vector2(shootPOS.transform.position.x, shootPOS.transform.position.y);
        direction = nextPos - startPos;
        direction.Normalize();
        cannonBallInstance = Instantiate(cannonBall, shootPOS.position, Quaternion.Euler(new Vector3(0, 0, 0)));
        rigid = cannonBallInstance.GetComponent<Rigidbody2D>();
        // Scaled by the physics step, so cannonBallSpeed must be large to give a usable velocity;
        // the speed is the same at any frame rate.
        rigid.velocity = direction * cannonBallSpeed * Time.fixedDeltaTime;
        // Rescheduling here keeps the cycle going: the wind-up starts 1.4 s after a shot, and
        // IdleAnimation resets it 0.6 s later, just as the next shot fires.
        Invoke("ShootCannonBall", 2f);
        Invoke("ShootAnimation", 1.4f);
    }
    void ShootAnimation()
    {
        animator.SetInteger("Busena", 1);
        Invoke("IdleAnimation", 0.6f);
    }
    void IdleAnimation()
    {
        animator.SetInteger("Busena", 0);
    }

    void BossDefeated()
    {
        DataCtrl.instance.data.didYouDefeatTheBoss = true;
        Destroy(gameObject);
        // Started on GameCtrl, because this object's coroutines stop when it is destroyed.
        GameCtrl.instance.StartCoroutine(CompleteLevelAfterDelay());
        
    }
}
