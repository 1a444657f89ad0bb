/*
 * Runs a boss intro, the fight start and the escape. StartSwitching and Switching flip the sprite
 * back and forth. Then the boss gets speed 7 and runs right. Moving, called every frame, stops it
 * at rightBound. On that first stop after the flips it starts the fight: it sets the CatCtrlBoss
 * flags, turns on BossFenas, makes the first throw and enables the six animators. RunAway releases
 * the bound, records the win and completes the level after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PotatoeMove : MonoBehaviour
{
    private SpriteRenderer sr;
    private EnemyPatrol enemyPatrol;
    private Rigidbody2D rb;
    public Transform rightBound;
    private float speed;
    private bool finalSwitch;
    public GameObject platformaMove;
    private BossFenas bossFenas;
    private CatCtrlBoss catCtrlBoss;

    private Throw throwScript;

    public bool timeToRun;


    public Animator Anim1;
    public Animator Anim2;
    public Animator Anim3;
    public Animator Anim4;
    public Animator Anim5;
    public Animator Anim6;

    private Animator anim;


    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        enemyPatrol = GetComponent<EnemyPatrol>();
        rb = GetComponent<Rigidbody2D>();
        bossFenas = platformaMove.GetComponent<BossFenas>();
        catCtrlBoss = platformaMove.GetComponent<CatCtrlBoss>();
        throwScript = GetComponent<Throw>();
        anim = GetComponent<Animator>();
    }

    private bool canSwitch = true;
    private bool stillSwitching = true;

    /// <summary>
    /// Sequence: the first call waits 0.5 s. Switching then clears canSwitch, so the second call
    /// clears stillSwitching and waits 1 s. After two flips, about 2 s in, Switching starts the run
    /// at speed 7.
    /// </summary>
    public void StartSwitching()
    {

        sr.flipX = true;

        if (canSwitch)
        {
            Invoke("Switching", .5f);
        }
        else
        {
            stillSwitching = false;
            Invoke("Switching", 1f);
        }
    }


    void Switching()
    {
        sr.flipX = false;
        canSwitch = false;
        if (stillSwitching)
        {
            Invoke("StartSwitching", .5f);
        }
        else
        {
            // Busena 1 is the running animation state also used by RunAway.
            anim.SetInteger("Busena",1);
            speed = 7f;
            finalSwitch = true;
        }
    }

    void Moving()
    {
        
        // speed starts at 0, so before the flips finish the boss stands still even inside the
        // bound. Only x velocity is set, and vertical motion is kept.
        if (transform.position.x <= rightBound.position.x || timeToRun)
        {
            // Make the enemy run to the end
            Vector2 velocity = rb.velocity;
            velocity.x = speed;
            rb.velocity = velocity;
        }
        else
        {
            // Stop the enemy from passing to the end.
            rb.velocity = new Vector2(0, 0);

            // finalSwitch is set only by Switching and cleared here, so the fight setup runs once
            // per flip sequence.
            if(finalSwitch)
            {
                sr.flipX = true;
                finalSwitch = false;
                catCtrlBoss.regularWalk = false;
                catCtrlBoss.fightStarted = true;
                catCtrlBoss.EnableJumpMeter();
                bossFenas.enabled = true;
                throwScript.FirstThrow();
                Anim1.enabled = true;
                Anim2.enabled = true;
                Anim3.enabled = true;
                Anim4.enabled = true;
                Anim5.enabled = true;
                Anim6.enabled = true;
                
                
            }

        }
    }

    void Update()
    {
        Moving();
    }

    /// <summary>
    /// timeToRun makes Moving ignore rightBound, so the boss keeps running at its current speed.
    /// Disabling Throw stops further throws.
    /// </summary>
    public void RunAway()
    {
        throwScript.enabled = false;
        sr.flipX = false;
        timeToRun = true;
        anim.SetInteger("Busena", 1);


        // The win is written to the saved data before the level completes.
        DataCtrl.instance.data.didYouDefeatTheBoss = true;
        StartCoroutine(BossDefeated());

    }

    /// <summary>
    /// The one-second delay lets the run play before LevelCompleted.
    /// </summary>
    IEnumerator BossDefeated()
    {
        yield return new WaitForSeconds(1f);
        GameCtrl.instance.LevelCompleted();
    }
}
