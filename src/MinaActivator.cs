/*
 * Arms a mine-like enemy when the Player enters its trigger. The animator goes to state 1, then
 * after 0.2 s to state 2, and the enemy's SimpleMovement speed becomes chargeSpeed. With
 * autoExplode, this object and the enemy are both destroyed autoExploatAfter seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinaActivator : MonoBehaviour
{
    public float chargeSpeed;
    public GameObject enemy;
    public BoxCollider2D boxCol;
    private SimpleMovement simpleMovement;

    public Animator anim;
    public bool autoExplode;
    public float autoExploatAfter;
    private void Awake()
    {
        // Hard mode sets the animator to the saved newAnimationSpeed, and otherwise it runs at
        // normal speed 1.
        if (DataCtrl.instance.data.hardModeAnimation)
        {
            anim.speed = DataCtrl.instance.data.newAnimationSpeed;
        }
        else
        {
            anim.speed = 1;
        }
    }
    void Start()
    {
        simpleMovement = enemy.GetComponent<SimpleMovement>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Each Player entry starts its own charge sequence.
        if (other.gameObject.CompareTag("Player"))
        {
            anim.SetInteger("animationNumber", 1);
            StartCoroutine(animationCharge());
        }
    }
    IEnumerator animationCharge()
    {
        yield return new WaitForSeconds(0.2f);
        anim.SetInteger("animationNumber", 2);
        simpleMovement.speed = chargeSpeed;
        if (autoExplode)
        {
            StartCoroutine(Exploding());
        }
    }
    IEnumerator Exploding()
    {
        yield return new WaitForSeconds(autoExploatAfter);
        Destroy(gameObject);
        Destroy(simpleMovement.gameObject);
    }
}
