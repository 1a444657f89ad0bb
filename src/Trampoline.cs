/*
 * Launches the player, and optionally enemies, by setting their Rigidbody2D velocity directly when
 * they enter this trigger. It also plays a short touch animation and a sound. Awake sets the
 * Animator speed from the hard-mode setting. Start must run before the first trigger event,
 * because it finds the player and caches the rigidbodies that Jump and the enemy branch write to.
 */
using UnityEngine;

public class Trampoline : MonoBehaviour
{

    PlayerCtrl playerCtrl;
    Rigidbody2D rb;
    Rigidbody2D rbEnemy;

    public Vector2 velocity;
    public Vector2 velocityForEnemy;
    public bool enemiesWillInteract;
    public bool multipleEnemiesInteract;
    public GameObject enemyIfNeeded;
    public bool neleistJudintTramplynoPriesam;

    private Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();

        if (DataCtrl.instance.data.hardModeAnimation)
        {
            anim.speed = DataCtrl.instance.data.newAnimationSpeed;
        }
        else
        {
            anim.speed = 1f;
        }
    }

    void Start()
    {
        // FindObjectOfType returns the first active PlayerCtrl it finds, and Jump writes to that
        // object's Rigidbody2D.
        playerCtrl = FindObjectOfType(typeof(PlayerCtrl)) as PlayerCtrl;
        rb = playerCtrl.GetComponent<Rigidbody2D>();

        if (enemiesWillInteract)
        {
            // enemyIfNeeded must be assigned whenever enemiesWillInteract is on, because rbEnemy
            // comes only from it.
            rbEnemy = enemyIfNeeded.GetComponent<Rigidbody2D>();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Jump();
        }
        else if (other.gameObject.CompareTag("Enemy") && enemiesWillInteract
            || other.gameObject.CompareTag("EnemyExplosion") && enemiesWillInteract
            || other.gameObject.CompareTag("EnemySpikes") && enemiesWillInteract)
        {
            // With enemiesWillInteract on, any enemy-tagged collider launches the cached
            // enemyIfNeeded body rather than other's. The multipleEnemiesInteract branch is
            // reached only when enemiesWillInteract is off, and it launches whichever rigidbody
            // entered.
            rbEnemy.velocity = velocityForEnemy;
        }
        else if (other.gameObject.CompareTag("Enemy") && multipleEnemiesInteract
            || other.gameObject.CompareTag("EnemyExplosion") && multipleEnemiesInteract
            || other.gameObject.CompareTag("EnemySpikes") && multipleEnemiesInteract)
        {
            other.attachedRigidbody.velocity = velocityForEnemy;
        }

        // With neleistJudintTramplynoPriesam set, only the player triggers the sound and
        // animation. Otherwise any collider entering the trigger does.
        if (neleistJudintTramplynoPriesam == false || other.gameObject.CompareTag("Player"))
        {
            AudioCtrl.instance.Tramplynas();
            anim.SetBool("touched", true);
            // Delay clears "touched" 0.2 s later, so the touch animation can play again on the
            // next entry.
            Invoke("Delay", 0.2f);
        }                   
    }

    void Jump()
    {
        rb.velocity = velocity;
    }

    void Delay()
    {
        anim.SetBool("touched", false);
    }

}
