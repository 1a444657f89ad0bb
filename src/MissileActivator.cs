using UnityEngine;


/**
 * Switches the Homing Missile on when the player enters the trigger
 * and removes the trigger colliders.
 */
public class MissileActivator : MonoBehaviour
{
    /** The enemy, the missile is attached to. */
    public GameObject enemy;
    /** Reference to the missile script of the enemy. */
    private HomingMissile missileScript;
    /**First Box collider reference thats used at the start **/
    public BoxCollider2D boxCol;
    /**Secon EdgeCollider reference thats used after changing sprites **/
    public EdgeCollider2D edgeCol;
    public Sprite visionAttack;
    public Sprite missileAttack;

   private SpriteRenderer spriteRenderer;



    void Start()
    {
        missileScript = enemy.GetComponent<HomingMissile>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }


    /// <summary>
    /// Triggers only on the Player tag. Both colliders are destroyed after the first hit, so the
    /// missile is activated only once.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // missileAttack is applied only when visionAttack is set. The two sprites are meant to
            // be assigned together.
            if (visionAttack != null)
            {
                spriteRenderer.sprite = visionAttack;
                missileScript.spriteRendererr.sprite = missileAttack;
            }

            missileScript.active = true;
            missileScript.Activated();

            if (boxCol != null)
            {
                Destroy(boxCol);
            }

            if (edgeCol != null)
            {
                Destroy(edgeCol);
            }
        }
    }
}
