/*
 * Drives a timed 2D laser beam. An animator flag starts each shot, and while laserOn is set Update
 * raycasts from rayBeginPos toward laserEnd. It draws the beam with the LineRenderer, hurts the
 * player, destroys enemies and spawns particles, and shrinks the beam once laserOn is cleared.
 * deactiveLaser ends a shot and starts FireLaser, which waits waitBetweenLaserShots and raises the
 * animator flag again, so shots repeat in a cycle. In defense mode the first hit pins laserEnd to
 * the hit point, and addColliderToLine then stretches and rotates a BoxCollider2D along the beam;
 * beam state also goes into the shared DataCtrl data.
 */
using System.Collections;
using UnityEngine;

public class LaserBeam : MonoBehaviour
{
    LineRenderer line;
    public BoxCollider2D col;
    public bool DefenseLaser;
    /// <summary>
    /// Set in Start for defense lasers and again by the readjust loop; while true, the next raycast
    /// hit moves laserEnd onto the hit point and clears it, so the end is pinned once per arming.
    /// </summary>
    private bool canAdjustLaserPoint;
    PlayerCtrl playerCtrl;
    public Transform laserEnd;
    public float waitBetweenLaserShots;

    /// <summary>
    /// Seconds over which _lerpLaser's factor rises from 0 to 1; currentLerpTime is clamped to this
    /// value.
    /// </summary>
    private float lerpTime = 1f;



    public float waitBeforeFirstShot;

    /// <summary>
    /// When true, colliders tagged PlayerFeet are ignored and only the Player tag counts as a hit.
    /// </summary>
    public bool shouldNotTargetFeet;

    [Tooltip("Laser instantiate position")]
    public Transform rayBeginPos;

    [Tooltip("Laser Hit Layer")]
    public LayerMask enemyHitLayer;

    [Tooltip("Allocate the The Laser Size")]
    [Range(5.0f, 50.0f)]
    public float maxLaserSize;

    [Tooltip("Emitter when laser collide with Enemy/EnemyHitLayer")]
    public GameObject laserHitEmitter;

    [Tooltip("Emitter when laser start firingr")]
    public GameObject laserMeltEmitter;

    [Tooltip("Laser Firing Duration")]
    public float rayDuration;

    bool laserOn;
    /// <summary>
    /// Read only in Start: when false no first shot is scheduled, and the laser stays idle unless a
    /// public method such as FireLaserSwitch starts it.
    /// </summary>
    public bool switchOn = true;
    LineRenderer lineRenderer;
    Animator theAnimator;

    private bool canFire = true;

    private float length;
    /// <summary>
    /// Timer shared by the grow and shrink animations; it is reset to 0 only when turnOfLaser hides
    /// the line.
    /// </summary>
    private float currentLerpTime;

    private void Start()
    {

        // Defense mode is also kept in defenseLayerCheck, because DefenseLaser itself is toggled
        // later by FireLaser and addColliderToLine.
        if (DefenseLaser == true)
        {
            canAdjustLaserPoint = true;
            defenseLayerCheck = true;
        }

        playerCtrl = (PlayerCtrl)GameObject.FindObjectOfType(typeof(PlayerCtrl));


        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.enabled = false;
        lineRenderer.sortingOrder = 5;

        theAnimator = GetComponent<Animator>();
        if (switchOn == true)
        {
            StartCoroutine(DelayBeforeFirstShot());
        }

    }

    /// <summary>
    /// Turns the beam on and schedules deactiveLaser after rayDuration, which closes the shot
    /// cycle.
    /// </summary>
    void actvieLaser()
    {

        laserOn = true;
        Invoke("deactiveLaser", rayDuration);
    }

    /// <summary>
    /// Ends a shot: drops the animator flag, disables the defense collider and clears laserOn so
    /// Update starts shrinking the line. It then starts FireLaser at once to schedule the next
    /// shot.
    /// </summary>
    public void deactiveLaser()
    {

        theAnimator.SetBool("startLaser", false);

        if (col != null) col.enabled = false;


        laserOn = false;
        DataCtrl.instance.data.isLaserWorking = false;

        AudioCtrl.instance.LaserTurnOf();

        StartCoroutine(FireLaser());

    }



    /// <summary>
    /// Waits waitBetweenLaserShots, then restarts the sound and the animator flag. With a collider
    /// assigned it sets DefenseLaser, which makes Update start addColliderToLine once
    /// canAdjustLaserPoint is false.
    /// </summary>
    IEnumerator FireLaser()
    {

        yield return new WaitForSeconds(waitBetweenLaserShots);
        DataCtrl.instance.data.shouldLaserSoundBeWorking = true;
        AudioCtrl.instance.Laser();

        canFire = true;
        theAnimator.SetBool("startLaser", true);

        canFire = false;
        Invoke("enableFiring", rayDuration + 0.2f);
        if (col != null)
        {
            DefenseLaser = true;

        }
    }

    /// <summary>
    /// Same start sequence as FireLaser, but after waitBeforeFirstShot; with a zero delay the beam
    /// is also switched on directly through OnLaser.
    /// </summary>
    private IEnumerator DelayBeforeFirstShot()
    {
        yield return new WaitForSeconds(waitBeforeFirstShot);
        canFire = true;
        theAnimator.SetBool("startLaser", true);

        canFire = false;
        Invoke("enableFiring", rayDuration + 0.2f);

        if (waitBeforeFirstShot == 0)
        {
            StartCoroutine(OnLaser());
        }
    }

    private IEnumerator OnLaser()
    {
        // laserOn is set 0.05 s after the animator flag; unlike actvieLaser, no deactiveLaser is
        // scheduled here.
        yield return new WaitForSeconds(0.05f);
        laserOn = true;
        DataCtrl.instance.data.shouldLaserSoundBeWorking = true;

        AudioCtrl.instance.Laser();
    }

    private void enableFiring()
    {
        canFire = true;
    }


    void Update()
    {

        // If laserOn is true but laserEnd is null, neither branch runs and the line is left as it
        // is.
        if (laserOn == true && laserEnd != null)
        {

            DataCtrl.instance.data.isLaserWorking = true;
            DataCtrl.instance.data.shouldLaserSoundBeWorking = true;

            float rayDistance = maxLaserSize;
            endPos = new Vector2(laserEnd.position.x, laserEnd.position.y);
            // laserEnd sets only the direction; the ray always reaches maxLaserSize, so hits
            // beyond laserEnd still count.
            Vector2 rayDirection = (laserEnd.position - rayBeginPos.position).normalized;
            lineRenderer.enabled = true;


            RaycastHit2D hit = Physics2D.Raycast(rayBeginPos.position, rayDirection, rayDistance, enemyHitLayer);




            // The melt emitter is created once per beam and parented here; the off branch destroys
            // it.
            if (meltParticle == null)
            {
                meltParticle = Instantiate(laserMeltEmitter, rayBeginPos.position, Quaternion.identity);
                meltParticle.transform.parent = this.transform;
            }

            if (hit.collider != null)
            {

                // This runs every frame the ray rests on the player, so LaserHit and the hit
                // counter repeat once per frame, not once per shot.
                if (hit.collider.CompareTag("Player") ||
                    (hit.collider.CompareTag("PlayerFeet") && shouldNotTargetFeet == false))
                {
                    playerCtrl.LaserHit();

                    DataCtrl.instance.data.gotHitByLaser = true;
                    DataCtrl.instance.data.howManyTimesGotHitByLaser++;
                    UIScript.Instance.UnlockLaserAchievements();
                }

                if (hit.collider.CompareTag("Enemy") ||
                    hit.collider.CompareTag("EnemyExplosion") ||
                    hit.collider.CompareTag("EnemySpikes"))
                {
                    Destroy(hit.transform.gameObject);
                }
                if (destroyCatDollars == true)
                {
                    if (hit.collider.CompareTag("CatDollar"))
                    {
                        Destroy(hit.transform.gameObject);
                    }
                }

                lineRenderer.SetPosition(0, rayBeginPos.position);
                lineRenderer.SetPosition(1, hit.point);
                                // laserEnd is moved only once per arming; addColliderToLine later
                                // measures the collider from rayBeginPos to this point.
                                if (canAdjustLaserPoint)
                {                    
                    laserEnd.transform.position = hit.point;
                    canAdjustLaserPoint =false;
                }
                if (hitParticle == null)
                {
                    hitParticle = Instantiate(laserHitEmitter, hit.point, Quaternion.identity);
                    hitParticle.transform.parent = this.transform;
                }

                if (hitParticle != null)
                {
                    hitParticle.transform.position = hit.point;

                }
            }
            else
            {
                if (hitParticle != null)
                {
                    Destroy(hitParticle);
                }

                // Grows the beam toward laserEnd. The factor is tripled and Vector2.Lerp clamps t
                // at 1, so with lerpTime 1 the line reaches full length after about 0.33 s; for
                // example, 0.2 s gives t = 0.6.
                var lerpPoinEnd = Vector2.Lerp(rayBeginPos.position, endPos, _lerpLaser() * 3);

                lineRenderer.SetPosition(0, rayBeginPos.position);
                lineRenderer.SetPosition(1, lerpPoinEnd);

            }
        }


        else if (!laserOn)
        {

            if (hitParticle != null)
            {
                Destroy(hitParticle);
            }

            if (meltParticle != null)
            {
                Destroy(meltParticle);
            }

            turnOfLaser();

        }
        // addColliderToLine clears DefenseLaser at once, so this starts only one coroutine per
        // request.
        if (DefenseLaser == true && canAdjustLaserPoint == false)
        {
            StartCoroutine(addColliderToLine());
        }




    }

    /// <summary>
    /// Only lasers that started in defense mode respond; with QuickSwitchNeeded the beam also turns
    /// on after 0.49 s, with no deactiveLaser scheduled.
    /// </summary>
    public void DefenseLaserChecking()
    {
        if (defenseLayerCheck == true)
        {
            DefenseLaser = true;

            if(QuickSwitchNeeded == true)
            {
                StartCoroutine(DefenseLaseris());
            }
        }
    }

    IEnumerator DefenseLaseris()
    {
        yield return new WaitForSeconds(0.49f);
        laserOn = true;
    }

    /// <summary>
    /// Advances the shared timer by the frame time and returns currentLerpTime / lerpTime, held at
    /// 1; for example, 0.25 s of frames gives 0.25.
    /// </summary>
    float _lerpLaser()
    {

        currentLerpTime += Time.deltaTime;
        if (currentLerpTime > lerpTime)
        {
            currentLerpTime = lerpTime;
        }


        return currentLerpTime / lerpTime;
    }



    /// <summary>
    /// Shrinks the beam by lerping its current end toward the start each frame. If currentLerpTime
    /// already reached lerpTime while growing, the factor is 1 and the end jumps to the start in
    /// one frame. The next frame measures length 0, hides the line and resets the timer for the
    /// next grow.
    /// </summary>
    void turnOfLaser()
    {
        Vector2 startPos = lineRenderer.GetPosition(0);
        Vector2 endPosAnimate = lineRenderer.GetPosition(1);

        length = (endPosAnimate - startPos).magnitude;

        var theLerp = _lerpLaser();

        var lerpPoin = Vector2.Lerp(endPosAnimate, startPos, theLerp);

        if (length > 0.3f)
        {
            lineRenderer.SetPosition(1, lerpPoin);
        }
        else
        {

            lineRenderer.enabled = false;
            currentLerpTime = 0;
        }
    }

    /// <summary>
    /// Public entry that starts a shot cycle after the FireLaser delay.
    /// </summary>
    public void FireLaserSwitch()
    {
        StartCoroutine(FireLaser());
    }

    private GameObject hitParticle;
    private GameObject meltParticle;
    private Vector2 endPos;
    /// <summary>
    /// Copied from DefenseLaser in Start; DefenseLaserChecking acts only when it is set.
    /// </summary>
    private bool defenseLayerCheck;

    IEnumerator addColliderToLine()
    {
        // Cleared before the wait so Update does not start more copies during it.
        DefenseLaser = false;
        // addColliderWaitTime is 0 on the first run, 0.48 s afterwards, and 0 again inside the
        // readjust loop.
        yield return new WaitForSeconds(0.01f + addColliderWaitTime);
        col.enabled = true;
        float lineLength = Vector3.Distance(rayBeginPos.transform.position, laserEnd.transform.position); // length of line
        col.size = new Vector3(lineLength, 0.01f, 1f);                                                         // size of collider is set where X is length of line, Y is width of line, Z will be unchanged
        Vector3 midPoint = (rayBeginPos.transform.position + laserEnd.transform.position) / 2;
        col.transform.position = midPoint;                                                                      // now the position of the collider will be in between the two array positions
                                                                                                                // finding the angle needed to rotate the collider object to in order to be on the same path as the line
        float angle = Mathf.Abs(rayBeginPos.transform.position.y - laserEnd.transform.position.y) / Mathf.Abs(rayBeginPos.transform.position.x - laserEnd.transform.position.x);
        // The slope |dy|/|dx| is negated when dx and dy have opposite signs. Example: begin (0,0)
        // and end (2,-2) give -1, atan -45°, and with angleCorrection -90 the result is -135°. A
        // vertical beam gives an infinite slope and atan 90°.
        if ((rayBeginPos.transform.position.y < laserEnd.transform.position.y && rayBeginPos.transform.position.x > laserEnd.transform.position.x) || (laserEnd.transform.position.y < rayBeginPos.transform.position.y && laserEnd.transform.position.x > rayBeginPos.transform.position.x))
        {
            angle *= -1;
        }

        angle = Mathf.Rad2Deg * Mathf.Atan(angle) + angleCorrection;
        col.transform.rotation = Quaternion.Euler(0, 0, angle);

        addColliderWaitTime = 0.48f;
        // The coroutine restarts itself with no extra wait and re-arms canAdjustLaserPoint, so
        // laserEnd is re-pinned at the next hit and the collider is rebuilt about every 0.01 s
        // while the flag stays set.
        if (readjustDefCollider == true)
        {
            canAdjustLaserPoint = true;
            addColliderWaitTime = 0;
            StartCoroutine(addColliderToLine());
        }
    }

    /// <summary>
    /// Degrees added after the slope angle; the default -90 rotates the result by a quarter turn.
    /// </summary>
    public float angleCorrection = -90f;
    public bool QuickSwitchNeeded;
    public bool destroyCatDollars;
    float addColliderWaitTime;
    public bool readjustDefCollider;
}
