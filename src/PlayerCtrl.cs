/*
 * Moves the player's Rigidbody2D under one of several control schemes chosen from a 23-entry flag
 * array. Entering a "ControlChooser" trigger fetches the flags from PlayerControllerSelector and,
 * for the first set flag, subscribes an input handler to myMultiDelegate and a physics handler to
 * myMultiDelegate2. Update runs CheckRaycast and then the input handler; CheckRaycast turns
 * touches into the touching and stopTouching flags. FixedUpdate runs the physics handler before
 * grounding and animation. The two handlers pass intent through shared flags such as canWalk,
 * canMoveCtrl3 and laikasJump. An "EndScene" trigger unsubscribes the same pair and undoes
 * gravity, friction and speed changes made by that setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerCtrl : MonoBehaviour
{

    /// <summary>
    /// Set only by PlatformMove. It picks the branch in AutoMove and StopMoving; in StopMoving only
    /// the moveLeft branch adds platformSpeedY to the vertical speed.
    /// </summary>
    public bool moveLeft;

    /// <summary>
    /// Platform speed in the same per-second units as playerSpeed. AutoMove and StopMoving add it
    /// to x before scaling by Time.deltaTime. It stays 0 until PlatformMove is called.
    /// </summary>
    private float platformSpeedX;
    /// <summary>
    /// Added as is, without Time.deltaTime scaling, to the current vertical speed, and only in the
    /// moveLeft branch of StopMoving.
    /// </summary>
    private float platformSpeedY;

    /// <summary>
    /// Starting charge rate for ChargedJump. Awake copies it into jumpCharge and each release
    /// copies it back, so every new hold charges at this rate again.
    /// </summary>
    [SerializeField]
    public float multiplier;

    /// <summary>
    /// Last values passed to AutoMove; they are only read inside that call.
    /// </summary>
    private float xPlayerSpeed;
    private float yPlayerSpeed;
    /// <summary>
    /// Upward force of the next Jump. ChargedJump builds it up while a held touch finds the player
    /// grounded, it is capped at 1300, and Jump resets it to 0.
    /// </summary>
    public float jumpStrength;
    /// <summary>
    /// Charge rate per second for jumpStrength. At the cap it drops to 1, so on each later frame of
    /// the hold jumpStrength passes 1300 again and is pinned back to it.
    /// </summary>
    public float jumpCharge;
    /// <summary>
    /// Sideways force of the next Jump, taken from each ChargedJump call: 1 in scheme 4 and 350 in
    /// schemes 5 and 20.
    /// </summary>
    public float jumpSpeedX;
    /// <summary>
    /// Parent of the power bar. Awake hides it, the charge and crouch schemes (4, 5, 11, 20) show
    /// it, and their EndScene branches hide it again.
    /// </summary>
    public GameObject canvass;
    public GameObject endSceneGO;
    private SceneManageris sceneManageris;
    /// <summary>
    /// Found by name in Awake and given the range 0 to 10, so powerBarValue is measured against 10.
    /// </summary>
    public Slider powerBar;
    public float powerBarValue;
    /// <summary>
    /// Centre of the OverlapCircle that sets sndGrounded. OnDrawGizmos draws the same circle in the
    /// editor.
    /// </summary>
    public Transform feet;
    public float feetRadius;
    public LayerMask whatIsGround;
    private Animator anim;

    public Transform rightBulletSpawnPos;
    public GameObject rightBullet;
    public GameObject boomernag;

    /// <summary>
    /// Awake assigns this and sr from this object, replacing any value set in the inspector.
    /// </summary>
    public Rigidbody2D rb;
    public SpriteRenderer sr;

    /// <summary>
    /// Flying direction for scheme 14 before MoveActivator: false rises at +300 and true sinks at
    /// -300. Each release swaps it in Controller14Fixed, and EndScene resets both this flag and the
    /// speed.
    /// </summary>
    private bool controller14MovingDown = false;

    private delegate void MultiDelegate();
    /// <summary>
    /// Input handler of the current scheme, run once per Update after touches are read. It starts
    /// null and is checked before each call.
    /// </summary>
    private MultiDelegate myMultiDelegate;
    private delegate void MultiDelegate2();
    /// <summary>
    /// Physics handler of the current scheme, run once per FixedUpdate. Each setup branch adds
    /// handlers with += and the matching EndScene branch removes the same ones with -=. A change to
    /// one side needs the same change on the other, or a handler keeps running in later scenes.
    /// </summary>
    private MultiDelegate2 myMultiDelegate2;

    /// <summary>
    /// Copy of playerSpeed taken in Start. Schemes 10, 15 and 16, flag 20 and Hiding set
    /// playerSpeed back to it, which undoes scaling, sign flips and zeroing.
    /// </summary>
    private float basePlayerSpeed;

    // control choosers
    bool[] controlChoosers = new bool[23];

    // control 1
    public bool canFire; // needed to fire a single bullet

    // control 5
    public bool canJumpFromPlace;
    /// <summary>
    /// Used with canJumpFromPlace, which ChargedJump sets while a touch is held, by
    /// Controller20Fixed. Walking sets tempStop, and the first grounded step of a hold zeroes x
    /// once and clears it.
    /// </summary>
    public bool tempStop;

    // control 14
    private int controller14SpeedY = 300;

    // control 7
    private float controller7Speed = 80f;
    /// <summary>
    /// Factor applied by Controller7 on a tap and divided back out by Boost. 80 × 7 = 560, which
    /// becomes 560/60 ≈ 9.33 units per second for 0.1 s.
    /// </summary>
    private float controller7SpeedBoost = 7f;
    /// <summary>
    /// Cleared for the length of a boost, so taps during it are ignored and the speed is never
    /// multiplied twice.
    /// </summary>
    private bool canBoost = true;

    // control 6 (and 18 and 20)
    public bool canMoveArrow = true;

    // control 6
    bool[] touchingNow = new bool[6];
    /// <summary>
    /// One flag pair per touch index, 0 to 5, set by whichFingerIsTouching for scheme 6.
    /// ClickToMove uses at most one index per physics step, lowest index first.
    /// </summary>
    private bool[] canWalkArray = new bool[6];

    // 3, 12
    private bool canWalk = true;

    // 17
    float xValue = -7.789f, yValue = -1.55f;

    // 11
    bool canCrouch = true;

    // 21
    bool canTeleport = true;

    // for both easy and mystery mode, jump ctrl's (except 5)
    public bool isGrounded;
    /// <summary>
    /// True only when the feet circle overlaps ground, without the ray. Grounded uses it to turn
    /// haltJumpX into haltJump.
    /// </summary>
    public bool sndGrounded;

    /// <summary>
    /// Raised by Delay shortly after a jump or release; the next feet contact then raises haltJump.
    /// Schemes 5 and 20 and flag 22 clear it when they stop the player on landing.
    /// </summary>
    public bool haltJumpX;
    /// <summary>
    /// Landing signal. Controller5 and Controller20Fixed each consume it once to stop horizontal
    /// motion and reset the jump flags.
    /// </summary>
    public bool haltJump;

    public GameObject parallax;
    private Parallax parallaxScript;

    /// <summary>
    /// False from EndScene until a "MoveActivator" trigger is entered. Schemes 14 and 15 use one
    /// movement before it and switch to another after it.
    /// </summary>
    private bool canStartMoving;
    /// <summary>
    /// CheckRaycast sets it when a touch starts and clears it when the touch ends, so it stays true
    /// while a touch is held. Hold schemes read it as is; tap schemes clear it themselves so one
    /// touch acts once.
    /// </summary>
    private bool touching;
    /// <summary>
    /// Set when a touch ends. Each handler that reacts to a release clears it when it uses it.
    /// </summary>
    public bool stopTouching;

    /// <summary>
    /// When false, catAnimations leaves the airborne animation value alone, so the value set by the
    /// scheme stays.
    /// </summary>
    private bool canJumpUpDown = true;
    /// <summary>
    /// Cleared at each FixedUpdate, so the death calls in the trigger and collision callbacks run
    /// at most once per physics step even when several enemies touch at once.
    /// </summary>
    private bool isColliding;
    /// <summary>
    /// Set only by scheme 16. At any other time FixedUpdate resets the rotation to identity each
    /// step.
    /// </summary>
    private bool canRotate;

    // animations True or False
    private bool walkAnimation = true;

    // ctrl 12 touch vs hold screen 
    public bool needsMultipleTouches;

    /// <summary>
    /// Lets mouse or keyboard input stand in for touch. Every mouse or key check in the handlers is
    /// ANDed with it.
    /// </summary>
    public bool TESTMODE;

    public CapsuleCollider2D stand;
    public BoxCollider2D crouch;
    public CircleCollider2D roll;
    public PhysicsMaterial2D NoFriction;

    private PlayerControllerSelector controllerSelector;
    Vector2 targetPosition;
    /// <summary>
    /// Set through kryptis. In Controller17Fixed, 1 is up, 2 down, 3 left and 4 right; any other
    /// value keeps the current position.
    /// </summary>
    int direction;

    public GameObject boomerang;
    FollowPlayer followPlayer;

    public Image rend;

    public GameObject pointA;
    public SpriteRenderer arrowSprite;
    MoveArrow moveArrow;

    /// <summary>
    /// Set while rising, so the first airborne step that is not rising shows value 2 once before
    /// value 6.
    /// </summary>
    bool jumpedUp;

    // new moves stuff
    public GameObject jetpack;
    public SpriteRenderer jetpackSR;
    Animator animJetpack;

    private RaycastHit2D hit;

    /// <summary>
    /// Walk speed in per-second units before AutoMove scales it by Time.deltaTime. The default 200
    /// gives 200 × 1/60 ≈ 3.33 units per second. Schemes flip its sign to reverse direction and
    /// also scale it, so it can be negative.
    /// </summary>
    [SerializeField]
    public float playerSpeed = 200;
    /// <summary>
    /// Velocity that ClickToMove sets for each tap: 335/60 ≈ 5.58.
    /// </summary>
    private float playerSpeedClickToMove = 335;

    /// <summary>
    /// Walk gate for Controller3Fixed, written every frame by Controller3 or Controller8.
    /// </summary>
    private bool canMoveCtrl3;
    /// <summary>
    /// Raised by a release in Controller14 and used once by Controller14Fixed to swap the flying
    /// direction.
    /// </summary>
    private bool canMoveCtrl14;
    /// <summary>
    /// Raised by a tap in Controller17 and used once by Controller17Fixed to make one grid step.
    /// </summary>
    private bool canMoveCtrl17;

    /// <summary>
    /// Makes the hiding effect and sound play once per hide. It is cleared when they play and set
    /// again when the touch lets go.
    /// </summary>
    private bool sfxReady = true;

    Animator clothes;
    Animator priedai;
    public GameObject apranga;
    public GameObject katinoPriedai;
    private AnimatorClothesChooser animClothesChooser;
    private AnimationPriedaiChooser animPriedaiChooser;
    public SpriteRenderer srClothes;
    public SpriteRenderer srPriedai;

    /// <summary>
    /// When set, the mouse branches of ChargedJump are skipped. Touch input is not affected.
    /// </summary>
    public bool bossFight;

    public bool arTuriButParented;

    /// <summary>
    /// Rate per second at which ChargedJump fills the power bar. With a maximum of 10, a hold fills
    /// the bar in 10/17 ≈ 0.59 s. The slider stops its shown value at 10, but powerBarValue itself
    /// keeps growing.
    /// </summary>
    public float powerBarTreshold = 17;

    /// <summary>
    /// ChargedJump raises it on release and Jump clears it once it fires while grounded. If the
    /// player is in the air, it stays set and the jump fires on the next grounded physics step.
    /// </summary>
    public bool laikasJump;

    /// <summary>
    /// Set while a charge is held, so a touch end counts as a jump release only after a hold. It is
    /// cleared on release and at EndScene.
    /// </summary>
    private bool readyToJump = false;

    public SpriteRenderer nindzeSR;

    /// <summary>
    /// Set in Start from AspectRatioScreen. CheckRaycast divides the screen height by it to leave a
    /// strip at the top that does not count as a tap. Any value other than 169, 32 or 43 leaves it
    /// at 0.
    /// </summary>
    private float mainTapRaycastModifier;

    /// <summary>
    /// Per-second speeds for scheme 9. After the 1/60 s scaling, 200 gives 3.33 sideways and 100
    /// gives ±1.67 vertically.
    /// </summary>
    public int controller9XMovement = 200;
    public int controller9YMovement = 100;

    /// <summary>
    /// Caches components and sets the global physics state before any Start runs.
    /// </summary>
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        // Every charge starts from the inspector rate.
        jumpCharge = multiplier;

        // The canvas is switched on around the lookup because GameObject.Find only returns active
        // objects. It is then hidden until a scheme needs the bar.
        canvass.SetActive(true);

        powerBar = GameObject.Find("Power Bar").GetComponent<Slider>();
        powerBar.minValue = 0;
        powerBar.maxValue = 10;

        canvass.SetActive(false);

        followPlayer = boomerang.GetComponent<FollowPlayer>();
        sceneManageris = endSceneGO.GetComponent<SceneManageris>();

        // jetpack stuff

        jetpackSR = jetpack.GetComponent<SpriteRenderer>();
        animJetpack = jetpack.GetComponent<Animator>();

        parallaxScript = parallax.GetComponent<Parallax>();

        // apranga, priedai
        animClothesChooser = apranga.GetComponent<AnimatorClothesChooser>();
        srClothes = apranga.GetComponent<SpriteRenderer>();
        clothes = apranga.GetComponent<Animator>();
        animPriedaiChooser = katinoPriedai.GetComponent<AnimationPriedaiChooser>();
        srPriedai = katinoPriedai.GetComponent<SpriteRenderer>();
        priedai = katinoPriedai.GetComponent<Animator>();

        // The player, clothes and accessory animators always get the same speed, so the three
        // layers stay in step.
        if (DataCtrl.instance.data.hardModeAnimation)
        {
            anim.speed = DataCtrl.instance.data.newAnimationSpeed;
            clothes.speed = DataCtrl.instance.data.newAnimationSpeed;
            priedai.speed = DataCtrl.instance.data.newAnimationSpeed;
        }
        else
        {
            anim.speed = 1;
            clothes.speed = 1;
            priedai.speed = 1;
        }


        // Physics runs at 60 steps per second. The per-second figures worked out in these comments
        // assume this step.
        Time.fixedDeltaTime = 0.01666667f;
        // Gravity is global too, and a run left in the gravity scheme may have changed or flipped it.
        Physics2D.gravity = new Vector2(0, -9.8f);
    }

    void Start()
    {
        // A larger modifier gives a thinner excluded strip. On a screen 1080 px tall, 7 excludes
        // 154 px and 4.5 excludes 240 px.
        if (DataCtrl.instance.data.AspectRatioScreen == 169)
        {
            mainTapRaycastModifier = 7f;
        }
        else if (DataCtrl.instance.data.AspectRatioScreen == 32)
        {
            mainTapRaycastModifier = 5.5f;
        }
        else if (DataCtrl.instance.data.AspectRatioScreen == 43)
        {
            mainTapRaycastModifier = 4.5f;
        }

        anim.enabled = true; // debugs
        // The clothes and accessory animators are enabled only when their chooser reports them
        // active. Every later SetInteger on them checks the same flags.
        if (animClothesChooser.aprangaEnabled)
        {
            clothes.enabled = true;
        }
        if (animPriedaiChooser.priedasEnabled)
        {
            priedai.enabled = true;
        }

        // The arrow stays off until flag 22 enables it.
        moveArrow = pointA.GetComponent<MoveArrow>();
        moveArrow.enabled = false;
        arrowSprite.enabled = false;

        // This is the restore point for every later change to playerSpeed.
        basePlayerSpeed = playerSpeed;

        // The material is shared, so its friction keeps its value across scenes until it is set
        // again. Schemes 5 and 6 raise it to 0.4 and their EndScene branches return it to 0. The
        // collider is toggled off and on so it picks up the new value.
        stand.sharedMaterial.friction = 0;
        stand.enabled = false;
        stand.enabled = true;
    }

    /// <summary>
    /// The order matters. The physics handler runs first with last step's isGrounded. Then the
    /// death guard is reset, rotation is locked, grounding is tested again and the animation is
    /// chosen from the new state.
    /// </summary>
    void FixedUpdate()
    {
        if (myMultiDelegate2 != null)
        {
            myMultiDelegate2();
        }

        isColliding = false;
        if (canRotate == false)
        {
            rb.transform.rotation = Quaternion.identity;
        }

        Grounded();
        catAnimations();
    }

    /// <summary>
    /// Touches are read before the input handler, so the handler sees this frame's starts and ends.
    /// </summary>
    void Update()
    {
        CheckRaycast();
        if (myMultiDelegate != null)
        {
            myMultiDelegate();
        }
    }

    /// <summary>
    /// Turns touches inside the tap area into flags. A touch start while not paused sets touching,
    /// or the per-finger flags in multi-touch mode, and counts a tap. Any start also dismisses the
    /// tip pause. An end sets stopTouching and clears touching.
    /// </summary>
    void CheckRaycast()
    {
        // The rectangle starts height/modifier below the screen and is one screen tall. It
        // therefore covers everything except a strip of that height at the top.
        Rect RectangleArea = new Rect(0, 0 - Screen.height / mainTapRaycastModifier, Screen.width, Screen.height);

        int i = 0;
        while (i < Input.touchCount)
        {
            Touch MyTouch = Input.GetTouch(i);

            if (RectangleArea.Contains(MyTouch.position))
            {
                if (MyTouch.phase == TouchPhase.Began && !GameCtrl.instance.isPaused)
                {
                    if (needsMultipleTouches == false)
                    {
                        touching = true;
                    }
                    else
                    {
                        // Scheme 6 tracks each finger by its touch index instead of the single
                        // touching flag.
                        whichFingerIsTouching(i);
                    }
                    if (GameCtrl.instance.isPaused == false)
                    {
                        GameCtrl.instance.UpdateTapsCount();
                    }
                }

                // This block runs even while paused, so a touch can dismiss the tip pause that the
                // block above ignores.
                if (MyTouch.phase == TouchPhase.Began)
                {
                    // If tipsPradzia is false, the touch calls EasyModeEnd. Otherwise it clears
                    // that flag, hides the tips, makes the pause button usable, unpauses with
                    // timeScale 1 and, if numestDarkScreenPirmamScene is set, enables the scene
                    // manager's animator once.
                    if (GameCtrl.instance.pauseBeforeTipActive) // LEVELUI TIPAS
                    {
                        GameCtrl.instance.pauseBeforeTipActive = false;

                        if (DataCtrl.instance.data.tipsPradzia == false)
                        {
                            sceneManageris.EasyModeEnd();
                        }
                        else
                        {
                            DataCtrl.instance.data.tipsPradzia = false;

                            sceneManageris.easyModeTips.SetActive(false);

                            GameCtrl.instance.btnPause.interactable = true;

                            GameCtrl.instance.isPaused = false;
                            Time.timeScale = 1;

                            DataCtrl.instance.data.gameFirstStart = false;

                            if (DataCtrl.instance.data.numestDarkScreenPirmamScene)
                            {
                                DataCtrl.instance.data.numestDarkScreenPirmamScene = false;
                                sceneManageris.anim.enabled = true;
                            }
                        }
                    }

                    // Counts a second tap for the same start when needExtraTapCheck is set, even
                    // while paused.
                    if (DataCtrl.instance.data.needExtraTapCheck)
                    {
                        GameCtrl.instance.UpdateTapsCount();
                    }
                }

                // Only an Ended phase inside the area clears touching and raises stopTouching.
                if (MyTouch.phase == TouchPhase.Ended)
                {
                    stopTouching = true;
                    touching = false;
                }
            }

            i = i + 1;
        }
    }

    /// <summary>
    /// Uses two tests: a 1.3-unit ray straight down from 0.15 left of centre, and the feet circle.
    /// Either one makes isGrounded true.
    /// </summary>
    void Grounded()
    {
        Vector2 rayDirection = Vector2.down;
        float rayLength = 1.3f;
        Vector2 rayOrigin = new Vector2(transform.position.x - 0.15f, transform.position.y);

        sndGrounded = Physics2D.OverlapCircle(feet.position, feetRadius, whatIsGround);

        if (Physics2D.Raycast(rayOrigin, rayDirection, rayLength, whatIsGround).collider != null || sndGrounded)
        {
            isGrounded = true;
        }
        else
        {
            isGrounded = false;
        }
        // haltJump waits for the feet circle rather than the ray, and only after Delay has raised
        // haltJumpX following a jump.
        if (haltJumpX && sndGrounded)
        {
            haltJump = true;
        }

    }

    /// <summary>
    /// Editor-only drawing of the ground-check circle, used to tune feet and feetRadius.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(feet.position, feetRadius);
    }



    /// <summary>
    /// Handles each tagged trigger the player enters: death, scheme setup and teardown, the
    /// movement start, coin pickup and direction bounce. The checks are separate ifs, so each
    /// collider runs the block for its own tag.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // Death from triggers tagged Enemy, EnemyExplosion, EnemySpikes, GroundEnemy or Boss.
        // Spikes and explosions also add to their counters and check the matching achievements.
        if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("EnemyExplosion") || other.gameObject.CompareTag("EnemySpikes") || other.gameObject.CompareTag("GroundEnemy") || other.gameObject.CompareTag("Boss"))
        {
            if (isColliding) { return; }
            isColliding = true;
            GameCtrl.instance.PlayerDiedAnimation(gameObject);

            if (other.gameObject.CompareTag("EnemySpikes"))
            {
                DataCtrl.instance.data.howManyTimesSpikes++;
                UIScript.Instance.UnlockSpikesAchievements();
            }
            else if (other.gameObject.CompareTag("EnemyExplosion"))
            {
                DataCtrl.instance.data.howManyTimesExploded++;
                UIScript.Instance.UnlockExplosionAchievements();
            }
        }

        // Scheme setup. The flags are fetched fresh from the selector, and the else-if chain
        // applies only the first flag that is set.
        if (other.gameObject.CompareTag("ControlChooser"))
        {
            ClickController();
            // Clears the kinematic state left by the last EndScene, so physics moves the player
            // again.
            rb.isKinematic = false;

            if (controlChoosers[0]) //1
            {
                // Scheme 1: auto-walk plus one boomerang throw per tap, done through FireBullets
                // and FollowPlayer.
                boomerang.SetActive(true);
                myMultiDelegate += Controller1;
                myMultiDelegate2 += Controller2Fixed;

                canFire = true;

                walkAnimation = true;
            }
            else if (controlChoosers[1]) // 2
            {
                myMultiDelegate += Controller2;
                myMultiDelegate2 += Controller2Fixed;

                walkAnimation = true;
            }
            else if (controlChoosers[2]) // 3
            {
                myMultiDelegate += Controller3;
                myMultiDelegate2 += Controller3Fixed;

                walkAnimation = true;

            }
            else if (controlChoosers[3]) // 4
            {
                // Scheme 4: charged jump with a sideways force of 1, and the player keeps walking
                // while it charges. The bar is shown red, and EndScene sets the gravity scale back
                // to 4.
                rb.gravityScale = 4.8f;

                canvass.SetActive(true);
                rend.color = Color.red;

                myMultiDelegate += Controller4;
                myMultiDelegate2 += Controller4Fixed;

                canWalk = true;
            }
            else if (controlChoosers[4]) // 5
            {
                // Scheme 5: charged jump with a sideways force of 350, 0.4 friction on the shared
                // material and gravity scale 5.5. Controller5Fixed only jumps, it never walks.
                canvass.SetActive(true);
                rend.color = Color.red;

                stand.sharedMaterial.friction = 0.4f;
                stand.enabled = false;
                stand.enabled = true;
                rb.gravityScale = 5.5f;

                walkAnimation = true;

                arTuriButParented = true;

                myMultiDelegate += Controller5;
                myMultiDelegate2 += Controller5Fixed;
            }
            else if (controlChoosers[5]) // 6
            {
                // Scheme 6: tap to push, with multi-touch. Single-touch walking is turned off and
                // each finger's start is stored in the per-finger arrays instead.
                rb.gravityScale = 6.5f;

                stand.sharedMaterial.friction = 0.4f;
                stand.enabled = false;
                stand.enabled = true;

                canJumpUpDown = false;
                canWalk = false;

                walkAnimation = true;

                needsMultipleTouches = true;

                myMultiDelegate += Controller6;
                myMultiDelegate2 += Controller6Fixed;
            }
            else if (controlChoosers[6]) // 7
            {
                walkAnimation = true;

                myMultiDelegate += Controller7;
                myMultiDelegate2 += Controller7Fixed;
            }
            else if (controlChoosers[7]) // 8
            {

                walkAnimation = true;

                myMultiDelegate += Controller8;
                myMultiDelegate2 += Controller3Fixed;

                canWalk = true;

            }
            else if (controlChoosers[8]) // 9
            {
                // Scheme 9: jetpack hover with no gravity. Controller9Fixed sets the velocity
                // outright each step, and the parallax runs.
                rb.gravityScale = 0f;

                myMultiDelegate += Controller9;
                myMultiDelegate2 += Controller9Fixed;

                canWalk = false;

                parallaxScript.parallaxActive = true;

                walkAnimation = false;
                canJumpUpDown = false;

                jetpackSR.enabled = true;
                // ForceAnimation3 waits one physics step, so its value replaces the one
                // catAnimations sets in that step.
                StartCoroutine(ForceAnimation3());
            }
            else if (controlChoosers[9]) // 10
            {
                // Scheme 10: each tap gives one upward burst under gravity scale 2, while the
                // sideways speed stays fixed at 110.
                rb.gravityScale = 2;

                myMultiDelegate += Controller10;
                myMultiDelegate2 += Controller10Fixed;

                canWalk = false;

                parallaxScript.parallaxActive = true;

                walkAnimation = false;
                canJumpUpDown = false;

                jetpackSR.enabled = true;

                StartCoroutine(ForceAnimation3());
                animJetpack.SetInteger("busena", 0);
            }
            else if (controlChoosers[10]) // 11
            {
                // Scheme 11: crouch while holding, limited by the bar, which starts full at 10 and
                // is shown green. Controller4Fixed does the walking. Nothing in this scheme raises
                // laikasJump, so that handler's jump call stays idle.
                canvass.SetActive(true);

                powerBarValue = 10;
                powerBar.value = powerBarValue;

                rend.color = Color.green;

                walkAnimation = true;

                myMultiDelegate += Controller11;
                myMultiDelegate2 += Controller4Fixed;

                canWalk = true;
            }
            else if (controlChoosers[11]) // 12
            {
                // Scheme 12: hold to roll fast, release to walk slowly.
                walkAnimation = true;

                myMultiDelegate += Controller12;
                myMultiDelegate2 += Controller12Fixed;

                canWalk = false;
            }
            else if (controlChoosers[12]) // 13
            {
                // Scheme 13: no input handler. The player only auto-walks and turns around on
                // GroundBounce.
                walkAnimation = true;

                myMultiDelegate2 += Controller2Fixed;
            }
            else if (controlChoosers[13]) // 14
            {
                // Scheme 14: zero-gravity jetpack. Before MoveActivator it rises, hovers while
                // held and reverses on release; after MoveActivator it runs ahead at four times
                // playerSpeed.
                rb.gravityScale = 0f;

                walkAnimation = false;
                canJumpUpDown = false;

                jetpackSR.enabled = true;

                parallaxScript.parallaxActive = true;
                StartCoroutine(ForceAnimation3());
                animJetpack.SetInteger("busena", 1);

                myMultiDelegate += Controller14;
                myMultiDelegate2 += Controller14Fixed;

                canStartMoving = false;

                canWalk = false;
                canMoveCtrl14 = false;
            }
            else if (controlChoosers[14]) // 15
            {

                // Scheme 15: playerSpeed × 1.7, so 200 becomes 340. On exit it is restored from
                // basePlayerSpeed rather than divided back.
                playerSpeed *= 1.7f;

                rb.gravityScale = 0f;

                walkAnimation = false;
                canJumpUpDown = false;

                jetpackSR.enabled = true;

                StartCoroutine(ForceAnimation3());
                animJetpack.SetInteger("busena", 1);


                myMultiDelegate += Controller15;
                myMultiDelegate2 += Controller15Fixed;

                canWalk = false;
            }
            else if (controlChoosers[15]) // 16
            {
                // Scheme 16: gravity flip. Global gravity becomes (0, -98) with gravity scale 7, a
                // pull of 686 units/s² against 9.8 × 4 = 39.2 at the exit values. Rotation is
                // unlocked for the 180° turn.
                canRotate = true;

                rb.gravityScale = 7f;
                Physics2D.gravity = new Vector2(0, -98f);
                playerSpeed = basePlayerSpeed;

                walkAnimation = true;

                myMultiDelegate += Controller16;
                myMultiDelegate2 += Controller16Fixed;
            }
            else if (controlChoosers[16]) // 17
            {
                // Scheme 17: grid steps with no gravity. ForceAnimation0 sets the idle value.
                rb.gravityScale = 0f;

                canJumpUpDown = false;
                walkAnimation = true;
                myMultiDelegate += Controller17;
                myMultiDelegate2 += Controller17Fixed;

                StartCoroutine(ForceAnimation0());
            }
            else if (controlChoosers[18]) // 19
            {
                // Scheme 19: a tap queues one JumpUp.
                rb.gravityScale = 4.8f;

                walkAnimation = true;

                myMultiDelegate += Controller19;
                myMultiDelegate2 += Controller19Fixed;

                canWalk = false;
            }
            else if (controlChoosers[19]) // 20
            {
                // Scheme 20: charged jump with a sideways force of 350, walking between jumps,
                // with the bar shown blue.
                canvass.SetActive(true);
                rend.color = Color.blue;

                rb.gravityScale = 5.5f;

                walkAnimation = true;


                myMultiDelegate += Controller20;
                myMultiDelegate2 += Controller20Fixed;
            }
            else if (controlChoosers[20])
            {
                // Flag 20: hold to hide while grounded. Controller2Fixed keeps walking at
                // playerSpeed, which Hiding sets to 0 while hidden.
                walkAnimation = true;

                myMultiDelegate += Controller21;
                myMultiDelegate2 += Controller2Fixed;
            }

            // NAUJI PUOSE

            else if (controlChoosers[21])
            {
                // Flag 21: hold to walk, like scheme 8, but 100 faster and under gravity scale
                // 2.8. The 100 is subtracted on exit, so the two amounts must stay equal.
                rb.gravityScale = 2.8f;
                playerSpeed += 100f;

                canWalk = true;

                walkAnimation = true;

                myMultiDelegate += Controller8;
                myMultiDelegate2 += Controller3Fixed;
            }
            else if (controlChoosers[22])
            {
                // Flag 22: aim with the arrow and release. Gravity drops to 0 after 0.3 s through
                // ChangeGravityToZero, and no physics handler is added.
                moveArrow.enabled = true;
                StartCoroutine(ChangeGravityToZero());
                moveArrow.controllerChoseThis = true;
                arrowSprite.enabled = true;
                walkAnimation = true;

                myMultiDelegate += Controller22;
            }
        }

        // Teardown. The input flags are cleared first so a touch still in progress cannot act
        // after the scene ends. Then the branch for the current flags removes its handler pair and
        // restores what it changed.
        if (other.gameObject.CompareTag("EndScene"))
        {
            canStartMoving = false;
            touching = false;
            stopTouching = true;

            readyToJump = false;

            // The flags are the ones read at the last ControlChooser, so this chain mirrors the
            // setup chain.
            if (controlChoosers[0]) //1
            {
                myMultiDelegate -= Controller1;
                myMultiDelegate2 -= Controller2Fixed;

                canFire = false;

                // The boomerang is recalled to the player before it is hidden.
                followPlayer.GetToTransform();
                boomerang.SetActive(false);

                StopMovingXandY();
            }
            else if (controlChoosers[1]) // 2
            {
                myMultiDelegate -= Controller2;
                myMultiDelegate2 -= Controller2Fixed;

                // Taps may have left the sign negative. Making it positive means the next scheme
                // walks toward positive x.
                if (playerSpeed < 0)
                {
                    playerSpeed = -playerSpeed;
                }
            }
            else if (controlChoosers[2]) // 3
            {
                myMultiDelegate -= Controller3;
                myMultiDelegate2 -= Controller3Fixed;

                StopMovingXandY();

            }
            else if (controlChoosers[3]) // 4
            {
                rb.gravityScale = 4f;

                canvass.SetActive(false);
                myMultiDelegate -= Controller4;
                myMultiDelegate2 -= Controller4Fixed;

                StopMovingXandY();
            }
            else if (controlChoosers[4]) // 5
            {
                canvass.SetActive(false);

                rb.gravityScale = 4f;

                stand.sharedMaterial.friction = 0f;
                stand.enabled = false;
                stand.enabled = true;

                myMultiDelegate -= Controller5;
                myMultiDelegate2 -= Controller5Fixed;



            }
            else if (controlChoosers[5]) // 6
            {
                myMultiDelegate -= Controller6;
                myMultiDelegate2 -= Controller6Fixed;

                rb.gravityScale = 4f;

                stand.sharedMaterial.friction = 0f;
                stand.enabled = false;
                stand.enabled = true;

                canJumpUpDown = true;

                StopMovingXandY();
            }
            else if (controlChoosers[6]) // 7
            {
                myMultiDelegate -= Controller7;
                myMultiDelegate2 -= Controller7Fixed;
            }
            else if (controlChoosers[7]) // 8
            {
                myMultiDelegate -= Controller8;
                myMultiDelegate2 -= Controller3Fixed;

                canMoveCtrl3 = false;

                StopMovingXandY();
            }
            else if (controlChoosers[8]) // 9
            {
                rb.gravityScale = 4f;

                myMultiDelegate -= Controller9;
                myMultiDelegate2 -= Controller9Fixed;

                parallaxScript.parallaxActive = false;
                parallaxScript.ResetParallax();

                walkAnimation = true;
                canJumpUpDown = true;

                jetpackSR.enabled = false;
                StopMovingXandY();
            }
            else if (controlChoosers[9]) // 10
            {
                myMultiDelegate -= Controller10;
                myMultiDelegate2 -= Controller10Fixed;

                parallaxScript.parallaxActive = false;
                parallaxScript.ResetParallax();

                jetpackSR.enabled = false;
                rb.gravityScale = 4f;

                playerSpeed = basePlayerSpeed;

                walkAnimation = true;
                canJumpUpDown = true;

                StopMovingXandY();
            }
            else if (controlChoosers[10]) // 11
            {

                myMultiDelegate -= Controller11;
                myMultiDelegate2 -= Controller4Fixed;

                canvass.SetActive(false);
                powerBarValue = 0;
                powerBar.value = powerBarValue;

                crouch.enabled = false;
                stand.enabled = true;

                AutoMove(playerSpeed, rb.velocity.y);


                StopMovingXandY();
            }
            else if (controlChoosers[11]) // 12
            {
                myMultiDelegate -= Controller12;
                myMultiDelegate2 -= Controller12Fixed;

                stand.enabled = true;
                roll.enabled = false;


                anim.SetInteger("catAnimations", 0);

                if (animClothesChooser.aprangaEnabled)
                {
                    clothes.SetInteger("catAnimations", 0);
                }

                if (animPriedaiChooser.priedasEnabled)
                {
                    priedai.SetInteger("catAnimations", 0);
                }
                StopMovingXandY();
            }
            else if (controlChoosers[12]) // 13
            {
                myMultiDelegate2 -= Controller2Fixed;

                if (playerSpeed < 0)
                {
                    playerSpeed = -playerSpeed;
                }
                sr.flipX = false;
                srClothes.flipX = false;
                srPriedai.flipX = false;

                StopMovingXandY();
            }
            else if (controlChoosers[13]) // 14
            {
                myMultiDelegate -= Controller14;
                myMultiDelegate2 -= Controller14Fixed;

                rb.gravityScale = 4f;

                // Speed and direction go back to rising at +300 for the next use.
                controller14MovingDown = false;
                controller14SpeedY = 300;

                parallaxScript.parallaxActive = false;
                parallaxScript.ResetParallax();

                walkAnimation = true;
                canJumpUpDown = true;

                jetpackSR.enabled = false;
                parallaxScript.parallaxActive = false;
                parallaxScript.ResetParallax();

                StopMovingXandY();
            }
            else if (controlChoosers[14]) // 15
            {
                myMultiDelegate -= Controller15;
                myMultiDelegate2 -= Controller15Fixed;

                playerSpeed = basePlayerSpeed;

                rb.gravityScale = 4f;

                canTeleport = true;

                walkAnimation = true;
                canJumpUpDown = true;

                jetpackSR.enabled = false;
                StopMovingXandY();

                sr.flipX = false;
                jetpackSR.flipX = false;
                srClothes.flipX = false;
                srPriedai.flipX = false;
            }
            else if (controlChoosers[15]) // 16
            {
                // Global gravity and the rotation lock go back to normal. If the player was upside
                // down, the rotation reset in FixedUpdate turns it upright on the next step.
                canRotate = false;
                rb.gravityScale = 4f;
                Physics2D.gravity = new Vector2(0, -9.8f);

                myMultiDelegate -= Controller16;
                myMultiDelegate2 -= Controller16Fixed;

                sr.flipX = false;
                srClothes.flipX = false;
                srPriedai.flipX = false;

                StopMovingXandY();
            }
            else if (controlChoosers[16]) // 17
            {
                rb.gravityScale = 4f;

                myMultiDelegate -= Controller17;
                myMultiDelegate2 -= Controller17Fixed;

                canMoveCtrl17 = false;

                canJumpUpDown = true;
            }
            else if (controlChoosers[18]) // 19
            {
                myMultiDelegate -= Controller19;
                myMultiDelegate2 -= Controller19Fixed;

                rb.gravityScale = 4f;
                StopMovingXandY();
            }
            else if (controlChoosers[19]) // 20
            {
                myMultiDelegate -= Controller20;
                myMultiDelegate2 -= Controller20Fixed;

                canvass.SetActive(false);
                rb.gravityScale = 4f;
                StopMovingXandY();
            }
            else if (controlChoosers[20])
            {
                myMultiDelegate -= Controller21;
                myMultiDelegate2 -= Controller2Fixed;

                stand.enabled = true;
                rb.isKinematic = false;
                playerSpeed = basePlayerSpeed;

                StopMovingXandY();
            }

            // NAUJI PUOSE

            else if (controlChoosers[21])
            {
                myMultiDelegate -= Controller8;
                myMultiDelegate2 -= Controller3Fixed;

                rb.gravityScale = 4f;
                playerSpeed -= 100;
                StopMovingXandY();
            }
            else if (controlChoosers[22])
            {
                myMultiDelegate -= Controller22;
                StopMovingXandY();
                rb.gravityScale = 4f;
                moveArrow.controllerChoseThis = false;
                arrowSprite.enabled = false;
                moveArrow.enabled = false;
            }

            if (needsMultipleTouches)
            {
                needsMultipleTouches = false;
            }

            // These steps run for every scheme: idle animation, default sorting, a kinematic body
            // at rest, canFadeOut set on the scene manager, and any queued jump dropped.
            anim.SetInteger("catAnimations", 0);
            if (animClothesChooser.aprangaEnabled)
            {
                clothes.SetInteger("catAnimations", 0);
            }
            if (animPriedaiChooser.priedasEnabled)
            {
                priedai.SetInteger("catAnimations", 0);
            }

            // debug
            sr.sortingOrder = -1;
            srClothes.sortingOrder = 0;
            srPriedai.sortingOrder = 0;
            // debug

            rb.isKinematic = true;
            StopMovingXandY();

            sceneManageris.canFadeOut = true;

            laikasJump = false;

        }

        // Starts the second phase of schemes 14 and 15.
        if (other.gameObject.CompareTag("MoveActivator"))
        {
            canStartMoving = true;
        }

        // CatDollarShouldExplode is held false around the pickup and destroy. After 0.1 s,
        // catDollarExplosionReset sets it back; Invoke finds that method by name, so its string
        // must match if it is renamed.
        if (other.gameObject.CompareTag("CatDollar"))
        {
            GameCtrl.instance.CatDollarShouldExplode = false;
            GameCtrl.instance.CatDollarCollected();
            Destroy(other.gameObject);
            Invoke("catDollarExplosionReset", 0.1f);
        }

        // Reverses the walk: playerSpeed changes sign and all three sprites flip together.
        // OnCollisionEnter2D runs the same block for solid bounce objects.
        if (other.gameObject.CompareTag("GroundBounce"))
        {
            playerSpeed = playerSpeed * (-1);
            if (sr.flipX)
            {
                sr.flipX = false;
                srClothes.flipX = false;
                srPriedai.flipX = false;
            }
            else
            {
                sr.flipX = true;
                srClothes.flipX = true;
                srPriedai.flipX = true;
            }
        }
    }

    void catDollarExplosionReset()
    {
        GameCtrl.instance.CatDollarShouldExplode = true;
    }

    /// <summary>
    /// Death while staying inside an Enemy, EnemyExplosion or EnemySpikes trigger. The isColliding
    /// guard allows one call per physics step for as long as the overlap lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("EnemyExplosion") || other.gameObject.CompareTag("EnemySpikes"))
        {
            if (isColliding) { return; }
            isColliding = true;
            GameCtrl.instance.PlayerDiedAnimation(gameObject);

            if (other.gameObject.CompareTag("EnemySpikes"))
            {
                DataCtrl.instance.data.howManyTimesSpikes++;
                UIScript.Instance.UnlockSpikesAchievements();
            }
            else if (other.gameObject.CompareTag("EnemyExplosion"))
            {
                DataCtrl.instance.data.howManyTimesExploded++;
                UIScript.Instance.UnlockExplosionAchievements();
            }
        }
    }

    /// <summary>
    /// Solid-collider versions of the bounce and death checks. Here a CatDollar is only destroyed,
    /// without a collection call.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("GroundBounce"))
        {
            playerSpeed = playerSpeed * (-1);
            if (sr.flipX)
            {
                sr.flipX = false;
                srClothes.flipX = false;
                srPriedai.flipX = false;
            }
            else
            {
                sr.flipX = true;
                srClothes.flipX = true;
                srPriedai.flipX = true;
            }
        }

        if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("GroundEnemy") || other.gameObject.CompareTag("EnemyExplosion") || other.gameObject.CompareTag("EnemySpikes"))
        {
            if (isColliding) { return; }
            isColliding = true;
            GameCtrl.instance.PlayerDiedAnimation(gameObject);

            if (other.gameObject.CompareTag("EnemySpikes"))
            {
                DataCtrl.instance.data.howManyTimesSpikes++;
                UIScript.Instance.UnlockSpikesAchievements();
            }
            else if (other.gameObject.CompareTag("EnemyExplosion"))
            {
                DataCtrl.instance.data.howManyTimesExploded++;
                UIScript.Instance.UnlockExplosionAchievements();
            }
        }

        if (other.gameObject.CompareTag("CatDollar"))
        {
            Destroy(other.gameObject);
        }
    }

    /// <summary>
    /// Looks the selector up each time. Senderis fills and returns the flags, and the returned
    /// array replaces controlChoosers.
    /// </summary>
    public void ClickController() //grazino reiksmes is contro selectoriaus i metoda kuris valdo abilitius ir ten issislaiko sito scripto metodus
    {
        controllerSelector = FindObjectOfType(typeof(PlayerControllerSelector)) as PlayerControllerSelector;

        controlChoosers = controllerSelector.Senderis(controlChoosers);
    }

    /// <summary>
    /// Auto-walk at playerSpeed that keeps the vertical speed. Schemes 1, 2 and 13 and flag 20
    /// share it.
    /// </summary>
    private void Controller2Fixed()
    {
        AutoMove(playerSpeed, rb.velocity.y);
    }

    /// <summary>
    /// Walks while canMoveCtrl3 is set, and holds still while canWalk is false; holding still keeps
    /// the platform speed. Scheme 8 and flag 21 never clear canWalk, so for them only canMoveCtrl3
    /// matters.
    /// </summary>
    private void Controller3Fixed() // 7 and 8 a little
    {
        if (canMoveCtrl3)
        {
            AutoMove(playerSpeed, rb.velocity.y);
        }
        if (!canWalk)
        {
            StopMoving();
        }
    }

    /// <summary>
    /// Shared by schemes 4 and 11: walk while canWalk is set, and jump once laikasJump is raised.
    /// </summary>
    private void Controller4Fixed()
    {
        if (canWalk)
        {
            AutoMove(playerSpeed, rb.velocity.y);
        }
        if (laikasJump)
        {
            Jump(jumpSpeedX);
        }
    }

    /// <summary>
    /// Scheme 6 physics step: applies any tap pushes stored since the last step.
    /// </summary>
    private void Controller6Fixed()
    {
        ClickToMove();
    }

    /// <summary>
    /// Sets x to 80/60 ≈ 1.33, or 560/60 ≈ 9.33 during a boost, and leaves y to gravity.
    /// </summary>
    private void Controller7Fixed()
    {
        rb.velocity = new Vector2(controller7Speed * Time.deltaTime, rb.velocity.y);
    }
    /// <summary>
    /// Gravity is 0 here, so the velocity is set outright. The player drifts down at 100/60 ≈ 1.67
    /// until a held touch raises canWalk, which turns the same speed upward.
    /// </summary>
    private void Controller9Fixed()
    {
        rb.velocity = new Vector2(controller9XMovement * Time.deltaTime, -controller9YMovement * Time.deltaTime);

        if (canWalk)
        {
            rb.velocity = new Vector2(controller9XMovement * Time.deltaTime, controller9YMovement * Time.deltaTime);
            animJetpack.SetInteger("busena", 1);
        }
    }

    /// <summary>
    /// x is fixed at 110/60 ≈ 1.83. A tap sets the vertical speed to 400/60 ≈ 6.67 once and clears
    /// canWalk, so each tap gives one burst that gravity scale 2 then slows.
    /// </summary>
    private void Controller10Fixed()
    {
        AutoMove(110f, rb.velocity.y);

        if (canWalk)
        {
            animJetpack.SetInteger("busena", 1);
            rb.velocity = new Vector2(rb.velocity.x, 400f * Time.deltaTime);
            canWalk = false;
        }

    }

    /// <summary>
    /// While held, the player rolls at 400/60 ≈ 6.67. Otherwise it moves at controller7Speed, 80/60
    /// ≈ 1.33.
    /// </summary>
    private void Controller12Fixed()
    {
        if (canWalk)
        {
            rb.velocity = new Vector2(400f * Time.deltaTime, rb.velocity.y);
        }
        else
        {
            rb.velocity = new Vector2(controller7Speed * Time.deltaTime, rb.velocity.y);
        }
    }

    /// <summary>
    /// Before MoveActivator, the player rises or sinks at 300/60 = 5, stops while held and swaps
    /// direction after each release. After it, AutoMove runs at four times playerSpeed with no
    /// vertical speed: 800/60 ≈ 13.3 by default.
    /// </summary>
    private void Controller14Fixed()
    {
        if (!canStartMoving)
        {
            rb.velocity = new Vector2(0, controller14SpeedY * Time.deltaTime);
            if (canWalk)
            {
                rb.velocity = new Vector2(0, 0);
                animJetpack.SetInteger("busena", 1);
            }
            if (canMoveCtrl14)
            {
                if (!controller14MovingDown)
                {
                    controller14SpeedY = -300;
                    controller14MovingDown = true;
                    animJetpack.SetInteger("busena", 0);
                }
                else
                {
                    controller14SpeedY = 300;
                    controller14MovingDown = false;
                    animJetpack.SetInteger("busena", 1);
                }

                canMoveCtrl14 = false;
            }
        }
        else
        {
            AutoMove(playerSpeed * 4, 0);
        }
    }

    /// <summary>
    /// Before MoveActivator, the player flies level at 340/60 ≈ 5.67, and a tap reverses it and
    /// flips every sprite, the jetpack included. After it, the stand collider is turned off once
    /// for 0.3 s and the player rises at |playerSpeed|/15, which AutoMove does not scale: 340/15 ≈
    /// 22.7.
    /// </summary>
    private void Controller15Fixed()
    {

        if (!canStartMoving)
        {
            AutoMove(playerSpeed, 0);

            if (canWalk)
            {
                canWalk = false;

                playerSpeed = -playerSpeed;

                if (sr.flipX)
                {
                    sr.flipX = false;

                    jetpackSR.flipX = false;
                    srClothes.flipX = false;
                    srPriedai.flipX = false;
                }
                else
                {
                    sr.flipX = true;

                    jetpackSR.flipX = true;
                    srClothes.flipX = true;
                    srPriedai.flipX = true;
                }
            }
        }
        else
        {
            if (canTeleport)
            {
                stand.enabled = false;
                canTeleport = false;
                StartCoroutine(TeleportTime());
            }
            AutoMove(0, Mathf.Abs(playerSpeed / 15));
        }
    }

    /// <summary>
    /// Runs in either gravity direction and sets the vertical speed to 0 every step.
    /// </summary>
    private void Controller16Fixed()
    {
        AutoMove(playerSpeed, 0);
    }

    /// <summary>
    /// Reads the position into xValue and yValue each step and holds the body still. Each queued
    /// tap then moves the player directly: 2 units sideways or 1.98 vertically. From (0, 0) with
    /// direction 3, the next position is (-2, 0).
    /// </summary>
    private void Controller17Fixed()
    {
        xValue = transform.position.x;
        yValue = transform.position.y;

        AutoMove(0, 0);

        if (canMoveCtrl17)
        {
            canMoveCtrl17 = false;
            if (direction == 1)
            {
                targetPosition = new Vector2(xValue, yValue + 1.98f);
                yValue += 2;
            }
            else if (direction == 2)
            {
                targetPosition = new Vector2(xValue, yValue - 1.98f);
                yValue -= 2;
            }
            else if (direction == 3)
            {
                targetPosition = new Vector2(xValue - 2, yValue);
                xValue -= 2;
            }
            else if (direction == 4)
            {
                targetPosition = new Vector2(xValue + 2, yValue);
                xValue += 2;
            }
            else { targetPosition = new Vector2(xValue, yValue); }

            transform.position = targetPosition;
        }
    }

    /// <summary>
    /// Walks only while grounded. In the air the sideways speed is 0, so a jump goes straight up. A
    /// tap is used once to jump.
    /// </summary>
    private void Controller19Fixed()
    {
        if (isGrounded)
        {
            AutoMove(playerSpeed, rb.velocity.y);
        }
        else
        {
            AutoMove(0, rb.velocity.y);
        }

        if (canWalk)
        {
            canWalk = false;
            JumpUp();
        }
    }

    /// <summary>
    /// Walks while grounded and not charging; the first grounded step of a hold zeroes x once
    /// through tempStop. On landing after a jump, haltJump stops the player and clears
    /// canJumpFromPlace, so walking resumes.
    /// </summary>
    private void Controller20Fixed()
    {
        if (isGrounded && canJumpFromPlace == false)
        {
            AutoMove(playerSpeed, rb.velocity.y);
            tempStop = true;
        }
        else if (isGrounded && canJumpFromPlace && tempStop)
        {
            AutoMove(0, rb.velocity.y);
            tempStop = false;
        }

        if (haltJump && isGrounded)
        {
            StopMoving();
            haltJump = false;
            haltJumpX = false;
            canJumpFromPlace = false;
        }

        if (laikasJump)
        {
            Jump(jumpSpeedX);
        }
    }

    /// <summary>
    /// In scheme 5 the player moves only by jumping. The stop on landing is in Controller5.
    /// </summary>
    private void Controller5Fixed()
    {
        if (laikasJump)
        {
            Jump(jumpSpeedX);
        }
    }

    private void Controller1()
    {
        FireBullets();
    }
    /// <summary>
    /// Each tap reverses playerSpeed, and Controller2Fixed then walks the other way.
    /// </summary>
    private void Controller2()
    {
        if ((Input.GetMouseButtonDown(0) && TESTMODE) || touching)
        {
            touching = false;
            playerSpeed = -playerSpeed;
        }
    }

    /// <summary>
    /// The reverse of scheme 8: holding stops the player and letting go walks. While canWalk is
    /// false, Controller3Fixed calls StopMoving every step.
    /// </summary>
    private void Controller3()
    {
        if ((Input.GetMouseButton(0) && TESTMODE) || touching)
        {
            canWalk = false;
            canMoveCtrl3 = false;
            arTuriButParented = true;
        }
        else
        {
            canMoveCtrl3 = true;
            canWalk = true;
            arTuriButParented = false;
        }
    }

    /// <summary>
    /// ChargedJump with a sideways force of 1, so the jump goes almost straight up.
    /// </summary>
    private void Controller4()
    {
        ChargedJump(1);
    }

    /// <summary>
    /// Charges with a sideways force of 350. After the jump lands, haltJump stops the horizontal
    /// motion.
    /// </summary>
    private void Controller5()
    {
        ChargedJump(350);

        if (haltJump && isGrounded)
        {
            StopMoving();
            haltJump = false;
            haltJumpX = false;
        }
    }

    private void Controller6()
    {
        if (touching)
        {
            canWalk = true;
        }
    }

    /// <summary>
    /// Records a touch start by touch index for ClickToMove. Each index is cleared only when
    /// ClickToMove uses it.
    /// </summary>
    void whichFingerIsTouching(int i)
    {
        touchingNow[i] = true;
        canWalkArray[i] = true;
    }

    /// <summary>
    /// A tap starts a 0.1 s boost with animation value 3. canBoost blocks another boost until Boost
    /// ends.
    /// </summary>
    private void Controller7()
    {
        if ((Input.GetMouseButtonDown(0) && canBoost && TESTMODE) || (touching && canBoost))
        {
            touching = false;
            walkAnimation = false;

            anim.SetInteger("catAnimations", 3);
            if (animClothesChooser.aprangaEnabled)
            {
                clothes.SetInteger("catAnimations", 3);
            }
            if (animPriedaiChooser.priedasEnabled)
            {
                priedai.SetInteger("catAnimations", 3);
            }

            controller7Speed = controller7Speed * controller7SpeedBoost;

            canJumpUpDown = false;
            StartCoroutine(Boost(0.1f));
        }
    }

    /// <summary>
    /// Hold to walk, release to stop. StopMoving keeps any platform speed, so a stopped player
    /// still rides a moving platform.
    /// </summary>
    private void Controller8()
    {
        if ((Input.GetMouseButton(0) && TESTMODE) || touching)
        {
            canMoveCtrl3 = true;
            arTuriButParented = false;
        }
        else
        {
            canMoveCtrl3 = false;
            arTuriButParented = true;
            StopMoving();
        }
    }

    /// <summary>
    /// A held touch sets canWalk; a release clears it and sets the jetpack state back to 0.
    /// </summary>
    private void Controller9()
    {
        if ((Input.GetMouseButton(0) && TESTMODE) || touching)
        {
            canWalk = true;
        }
        if ((Input.GetMouseButtonUp(0) && TESTMODE) || stopTouching)
        {
            stopTouching = false;
            canWalk = false;
            animJetpack.SetInteger("busena", 0);

        }
    }

    /// <summary>
    /// One upward burst per touch start. The release only resets the jetpack animation.
    /// </summary>
    private void Controller10()
    {
        if ((Input.GetMouseButtonDown(0) && TESTMODE) || touching)
        {
            touching = false;
            canWalk = true;
        }
        if ((Input.GetMouseButtonUp(0) && TESTMODE) || stopTouching)
        {
            stopTouching = false;
            animJetpack.SetInteger("busena", 0);
        }
    }

    /// <summary>
    /// Holding swaps the stand collider for the crouch box, stops walking and drains the bar at 10
    /// per second, so a full bar lasts 1 s. When the bar is empty, canCrouch is cleared and the bar
    /// turns red. Releasing refills it at 6 per second, about 1.67 s from 0 to 10.
    /// </summary>
    private void Controller11()
    {
        if ((Input.GetMouseButton(0) && canCrouch && TESTMODE) || (touching && canCrouch))
        {

            canWalk = false;
            walkAnimation = false;

            anim.SetInteger("catAnimations", 4);
            if (animClothesChooser.aprangaEnabled)
            {
                clothes.SetInteger("catAnimations", 4);
            }
            if (animPriedaiChooser.priedasEnabled)
            {
                priedai.SetInteger("catAnimations", 4);
            }
            
            // Sorting order is raised while crouched and set back on release and at EndScene.
            sr.sortingOrder = 10;
            srClothes.sortingOrder = 11;
            srPriedai.sortingOrder = 11;

            canJumpUpDown = false;
            stand.enabled = false;
            crouch.enabled = true;
            StopMoving();


            powerBarValue -= 10 * Time.deltaTime;
            powerBar.value = powerBarValue;

            if (powerBarValue <= 0)
            {
                canCrouch = false;
                rend.color = Color.red;
            }
        }
        else
        {
            canWalk = true;

            // debug
            sr.sortingOrder = -1;
            srClothes.sortingOrder = 0;
            srPriedai.sortingOrder = 0;
            // debug

            walkAnimation = true;
            canJumpUpDown = true;
            stand.enabled = true;
            crouch.enabled = false;
            // While the bar refills, canCrouch stays false, so a new hold walks instead of
            // crouching until the bar reaches 10.
            if (powerBarValue < 10)
            {
                powerBarValue += 6 * Time.deltaTime;
                powerBar.value = powerBarValue;
            }
            else if (powerBarValue >= 10)
            {
                canCrouch = true;
                rend.color = Color.green;
            }
        }
    }

    /// <summary>
    /// While held, canWalk gives the fast speed in Controller12Fixed and animation value 8 is set.
    /// A release restores the stand collider and the normal animation.
    /// </summary>
    private void Controller12()
    {
        if ((Input.GetMouseButton(0) && TESTMODE) || touching)
        {
            canWalk = true;
            walkAnimation = false;

            canJumpUpDown = false;

            anim.SetInteger("catAnimations", 8);
            if (animClothesChooser.aprangaEnabled)
            {
                clothes.SetInteger("catAnimations", 8);
            }
            if (animPriedaiChooser.priedasEnabled)
            {
                priedai.SetInteger("catAnimations", 8);
            }
        }
        else
        {
            canWalk = false;
            stand.enabled = true;
            roll.enabled = false;

            walkAnimation = true;

            canJumpUpDown = true;
        }
    }
    private void Controller13()
    {
        AutoMove(playerSpeed, rb.velocity.y);
    }

    /// <summary>
    /// Only before MoveActivator: a held touch sets canWalk so the player hovers, and a release
    /// queues a direction swap.
    /// </summary>
    private void Controller14()
    {
        if (!canStartMoving)
        {
            if ((Input.GetMouseButton(0) && TESTMODE) || touching)
            {
                canWalk = true;
            }
            if ((Input.GetMouseButtonUp(0) && TESTMODE) || stopTouching)
            {
                stopTouching = false;
                canWalk = false;
                canMoveCtrl14 = true;
            }
        }
    }

    /// <summary>
    /// Only before MoveActivator: each tap queues one reversal.
    /// </summary>
    private void Controller15()
    {
        if (!canStartMoving)
        {
            if ((Input.GetMouseButtonDown(0) && TESTMODE) || touching)
            {
                touching = false;
                canWalk = true;
            }
        }
    }

    /// <summary>
    /// Turns the stand collider back on 0.3 s after Controller15Fixed turned it off.
    /// </summary>
    IEnumerator TeleportTime()
    {
        yield return new WaitForSeconds(0.3f);
        stand.enabled = true;
    }

    /// <summary>
    /// On a tap while grounded, global gravity changes sign, the body turns 180° about its z axis
    /// and the sprites flip. Physics2D.gravity is global, so every other body's gravity flips as
    /// well.
    /// </summary>
    private void Controller16()
    {
        if ((Input.GetMouseButtonDown(0) && TESTMODE) || touching)
        {
            touching = false;
            if (isGrounded)
            {
                Physics2D.gravity *= (-1);

                transform.RotateAround(transform.position, transform.forward, 180f);

                if (sr.flipX)
                {
                    sr.flipX = false;
                    srClothes.flipX = false;
                    srPriedai.flipX = false;
                }
                else
                {
                    sr.flipX = true;
                    srClothes.flipX = true;
                    srPriedai.flipX = true;
                }
            }
        }
    }

    /// <summary>
    /// A tap queues one grid step in the direction last given to kryptis.
    /// </summary>
    public void Controller17()
    {
        if ((Input.GetMouseButtonDown(0) && TESTMODE) || touching)
        {
            touching = false;
            canMoveCtrl17 = true;
        }
    }

    private void Controller18()
    {
        // nera funkcionalumo
    }

    /// <summary>
    /// A tap queues one JumpUp for Controller19Fixed.
    /// </summary>
    private void Controller19()
    {
        if ((Input.GetMouseButtonDown(0) && TESTMODE) || touching)
        {
            touching = false;
            canWalk = true;
        }
    }

    public void Controller20()
    {
        ChargedJump(350);
    }

    /// <summary>
    /// Hiding runs only while grounded. If the player leaves the ground while hidden, the restoring
    /// branch waits until the player is grounded again.
    /// </summary>
    private void Controller21()
    {
        if (isGrounded)
        {
            Hiding();
        }
    }

    /// <summary>
    /// A press arms the arrow through moveArrow.galiSpaust and clears canMoveArrow, which this
    /// method does not set back. A release calls Delay after 0.1 s. Once grounded after that, the
    /// player stops and moveArrow.canInteract is set.
    /// </summary>
    private void Controller22()
    {
        if (haltJumpX && isGrounded)
        {
            StopMoving();
            arTuriButParented = true;
            moveArrow.canInteract = true;
            haltJumpX = false;
        }

        if ((Input.GetMouseButton(0) && canMoveArrow && TESTMODE) || (touching && canMoveArrow))
        {
            arTuriButParented = true;
            moveArrow.galiSpaust = true;
            canMoveArrow = false;
        }
        if ((Input.GetMouseButtonUp(0) && TESTMODE) || stopTouching)
        {
            stopTouching = false;
            arTuriButParented = false;
            Invoke("Delay", 0.1f);
        }
    }

    /// <summary>
    /// Sets the grid direction used by the next scheme 17 step.
    /// </summary>
    public void kryptis(int kryptiss)
    {
        direction = kryptiss;
    }

    /// <summary>
    /// Waits boostDur of frame time, then divides the boost back out and restores the collider, the
    /// roll flag and the animation flags.
    /// </summary>
    IEnumerator Boost(float boostDur) // ctrl 7
    {
        float time = 0;
        canBoost = false;

        while (boostDur > time)
        {
            time += Time.deltaTime;

            yield return 0;
        }
        
            controller7Speed /= controller7SpeedBoost;

            canBoost = true;
            stand.enabled = true;
            roll.enabled = false;
            canJumpUpDown = true;

            walkAnimation = true;
    }

    /// <summary>
    /// Applies an upward force of 1050 only when grounded; Delay then raises haltJumpX after 0.2 s.
    /// </summary>
    void JumpUp()
    {
        if (isGrounded)
        {
            rb.AddForce(new Vector2(1, 1050));
            Invoke("Delay", 0.2f);
        }
    }

    /// <summary>
    /// While a touch is held and the player is grounded, each frame adds Time.deltaTime ×
    /// jumpCharge to jumpStrength. With multiplier 2000, a 0.5 s hold gives 1000, and a long hold
    /// stops at 1300. A release raises laikasJump for the physics handler. The touch path also
    /// needs readyToJump, so a release without a hold does nothing.
    /// </summary>
    void ChargedJump(float X)
    {
        jumpSpeedX = X;

        if ((Input.GetMouseButton(0) && !bossFight && TESTMODE) || touching)
        {
            readyToJump = true;
            arTuriButParented = true;
            // canJumpFromPlace tells Controller20Fixed that a charge is in progress.
            canJumpFromPlace = true;

            if (isGrounded)
            {
                jumpStrength = jumpStrength + Time.deltaTime * jumpCharge;
                powerBarValue = powerBarValue + powerBarTreshold * Time.deltaTime;
                powerBar.value = powerBarValue;
                if (jumpStrength >= 1300)
                {
                    jumpCharge = 1;
                    jumpStrength = 1300;
                }
            }
        }
        else if ((Input.GetMouseButtonUp(0) && !bossFight && TESTMODE) || (stopTouching && readyToJump))
        {
            readyToJump = false;
            arTuriButParented = false;
            laikasJump = true;

            // Restores the charge rate that the cap had dropped to 1.
            jumpCharge = multiplier;
            stopTouching = false;
        }
    }

    /// <summary>
    /// Only x is scaled by Time.deltaTime; y is used as given. Callers pass rb.velocity.y to keep
    /// the current vertical speed, or 0 to hold height. The platform offset, negative when moveLeft
    /// is set, is added to x, so the player rides a moving platform. For example,
    /// x 200 with offset 30 gives 230 * 0.0167 = 3.83.
    /// </summary>
    public void AutoMove(float x, float y)
    {
        xPlayerSpeed = x;
        yPlayerSpeed = y;

        if (moveLeft)
        {
            rb.velocity = new Vector2((xPlayerSpeed + platformSpeedX) * Time.deltaTime, yPlayerSpeed);
        }
        else
        {
            rb.velocity = new Vector2((xPlayerSpeed + platformSpeedX) * Time.deltaTime, yPlayerSpeed);
        }

    }

    /// <summary>
    /// Each tap source sets the x velocity once to 335/60 ≈ 5.58 and is then cleared. The speed is
    /// not held afterward, so gravity and friction act on it. At most one finger index is used per
    /// step, so simultaneous taps are spread over later steps.
    /// </summary>
    void ClickToMove()
    {

        if (canWalk)
        {
            rb.velocity = new Vector2(playerSpeedClickToMove * Time.deltaTime, rb.velocity.y);
            canWalk = false;
            touching = false;
        }

        if (canWalkArray[0])
        {
            rb.velocity = new Vector2(playerSpeedClickToMove * Time.deltaTime, rb.velocity.y);
            canWalkArray[0] = false;
            touchingNow[0] = false;
        }
        else if (canWalkArray[1])
        {
            rb.velocity = new Vector2(playerSpeedClickToMove * Time.deltaTime, rb.velocity.y);
            canWalkArray[1] = false;
            touchingNow[1] = false;
        }
        else if (canWalkArray[2])
        {
            rb.velocity = new Vector2(playerSpeedClickToMove * Time.deltaTime, rb.velocity.y);
            canWalkArray[2] = false;
            touchingNow[2] = false;
        }
        else if (canWalkArray[3])
        {
            rb.velocity = new Vector2(playerSpeedClickToMove * Time.deltaTime, rb.velocity.y);
            canWalkArray[3] = false;
            touchingNow[3] = false;
        }
        else if (canWalkArray[4])
        {
            rb.velocity = new Vector2(playerSpeedClickToMove * Time.deltaTime, rb.velocity.y);
            canWalkArray[4] = false;
            touchingNow[4] = false;
        }
        else if (canWalkArray[5])
        {
            rb.velocity = new Vector2(playerSpeedClickToMove * Time.deltaTime, rb.velocity.y);
            canWalkArray[5] = false;
            touchingNow[5] = false;
        }
    }



    void ClickToBoost()
    {
        rb.AddForce(new Vector2(1050f, 0));
    }

    /// <summary>
    /// One throw per scheme entry. canFire is cleared on the first tap or key, and nothing in this
    /// class sets it again until scheme 1 is set up again.
    /// </summary>
    void FireBullets()
    {
        if ((canFire && Input.anyKeyDown && TESTMODE) || (canFire && touching))
        {
            canFire = false;
            touching = false;
            followPlayer.StartAttack();

        }
    }

    // MODERN UPDATE METHODS
    public void StopMoving()
    {
        // Keeps only the platform's horizontal speed and the current vertical speed, so a stopped
        // player still rides the platform. The moveLeft branch also adds platformSpeedY to y.
        if (moveLeft)
        {
            rb.velocity = new Vector2(platformSpeedX * Time.deltaTime, rb.velocity.y + platformSpeedY);
        }
        else
        {
            rb.velocity = new Vector2(platformSpeedX * Time.deltaTime, rb.velocity.y);
        }
    }

    /// <summary>
    /// A full stop that ignores platform speed; used on scheme exit.
    /// </summary>
    void StopMovingXandY()
    {
        rb.velocity = new Vector2(0, 0);
    }

    /// <summary>
    /// Fires only when grounded and clears laikasJump, so each release gives one jump. Drag is set
    /// to 0 before the force so nothing damps it. The strength and the bar are reset, and Delay
    /// arms the landing check after 0.1 s.
    /// </summary>
    public void Jump(float x)
    {
        if (isGrounded == true)
        {
            laikasJump = false;

            rb.drag = 0;
            rb.AddForce(new Vector2(x, jumpStrength));
            AudioCtrl.instance.PlayerJump();
            jumpStrength = 0;
            Invoke("Delay", 0.1f);
            powerBarValue = 0;
            powerBar.value = powerBarValue;
        }
    }

    /// <summary>
    /// Called by name through Invoke from Jump, JumpUp and Controller22, so renaming it means
    /// changing those strings too.
    /// </summary>
    void Delay()
    {
        haltJumpX = true;
        arTuriButParented = true;
    }

    /// <summary>
    /// While held and grounded, the body is kinematic, the stand collider is off, speed is 0, the
    /// nindze sprite is shown and the effect and sound play once. Otherwise every one of these is
    /// restored and playerSpeed returns to basePlayerSpeed.
    /// </summary>
    void Hiding()
    {
        if ((touching == true && isGrounded) || (Input.anyKey && isGrounded && TESTMODE))
        {
            stand.enabled = false;
            rb.isKinematic = true;
            playerSpeed = 0;

            rb.velocity = new Vector2(0, 0);
            walkAnimation = false;
            canJumpUpDown = false;

            nindzeSR.enabled = true;

            anim.SetInteger("catAnimations", 3);
            if (animClothesChooser.aprangaEnabled)
            {
                clothes.SetInteger("catAnimations", 3);
            }
            if (animPriedaiChooser.priedasEnabled)
            {
                priedai.SetInteger("catAnimations", 3);
            }

            if (sfxReady)
            {
                SFXCtrl.instance.NinjaDumai(gameObject.transform.position);
                sfxReady = false;
                AudioCtrl.instance.PlayerNindze();
            }
            StopMoving();
        }
        else
        {
            walkAnimation = true;
            canJumpUpDown = true;
            stand.enabled = true;
            rb.isKinematic = false;
            playerSpeed = basePlayerSpeed;
            nindzeSR.enabled = false;
            sfxReady = true;
        }
    }

    /// <summary>
    /// Called with the platform's speed so that AutoMove and StopMoving add it to the player's
    /// velocity. movingLeft tells whether the platform moves left.
    /// </summary>
    public void PlatformMove(float x, float y, bool movingLeft)
    {
        moveLeft = movingLeft;
        platformSpeedX = x;
        platformSpeedY = y;
    }

    /// <summary>
    /// Death without the isColliding guard, for callers outside the collision callbacks.
    /// </summary>
    public void LaserHit()
    {
        GameCtrl.instance.PlayerDiedAnimation(gameObject);
    }

    /// <summary>
    /// Called after Grounded each physics step. Grounded with walkAnimation gives 0. In the air
    /// with canJumpUpDown, rising gives 1, the first step after rising gives 2 and any other
    /// airborne step gives 6. When the matching flag is false, the animator keeps whatever the
    /// scheme set.
    /// </summary>
    public void catAnimations()
    {
        if (isGrounded)
        {
            if (walkAnimation)
            {
                anim.SetInteger("catAnimations", 0);
                if (animClothesChooser.aprangaEnabled)
                {
                    clothes.SetInteger("catAnimations", 0);

                }
                if (animPriedaiChooser.priedasEnabled)
                {
                    priedai.SetInteger("catAnimations", 0);
                }
            }
        }
        else if (canJumpUpDown)
        {
            if (rb.velocity.y > 0)
            {
                anim.SetInteger("catAnimations", 1);
                if (animClothesChooser.aprangaEnabled)
                {
                    clothes.SetInteger("catAnimations", 1);

                }
                if (animPriedaiChooser.priedasEnabled)
                {
                    priedai.SetInteger("catAnimations", 1);
                }
                jumpedUp = true;
            }
            else if (jumpedUp)
            {
                anim.SetInteger("catAnimations", 2);
                if (animClothesChooser.aprangaEnabled)
                {
                    clothes.SetInteger("catAnimations", 2);

                }
                if (animPriedaiChooser.priedasEnabled)
                {
                    priedai.SetInteger("catAnimations", 2);
                }
                jumpedUp = false;
            }
            else
            {
                anim.SetInteger("catAnimations", 6);
                if (animClothesChooser.aprangaEnabled)
                {
                    clothes.SetInteger("catAnimations", 6);

                }
                if (animPriedaiChooser.priedasEnabled)
                {
                    priedai.SetInteger("catAnimations", 6);
                }
            }
        }
    }

    /// <summary>
    /// Waits one physics step, then sets value 3 on each enabled animator. The jetpack scheme
    /// setups use it.
    /// </summary>
    public IEnumerator ForceAnimation3()
    {
        yield return new WaitForFixedUpdate();
        anim.SetInteger("catAnimations", 3);
        if (animClothesChooser.aprangaEnabled)
        {
            clothes.SetInteger("catAnimations", 3);

        }
        if (animPriedaiChooser.priedasEnabled)
        {
            priedai.SetInteger("catAnimations", 3);
        }
    }

    /// <summary>
    /// Same as ForceAnimation3 but with value 0; used by scheme 17.
    /// </summary>
    public IEnumerator ForceAnimation0()
    {
        yield return new WaitForFixedUpdate();
        anim.SetInteger("catAnimations", 0);
        if (animClothesChooser.aprangaEnabled)
        {
            clothes.SetInteger("catAnimations", 0);

        }
        if (animPriedaiChooser.priedasEnabled)
        {
            priedai.SetInteger("catAnimations", 0);
        }
    }

    /// <summary>
    /// Flag 22 keeps normal gravity for 0.3 s before the player floats.
    /// </summary>
    IEnumerator ChangeGravityToZero()
    {
        yield return new WaitForSeconds(0.3f);
        rb.gravityScale = 0;
    }

    /// <summary>
    /// Marks FollowPlayer for the boss fight and starts its attack 0.3 s later by invoking Attack
    /// by name.
    /// </summary>
    public void bossFightBoomernag()
    {
        followPlayer.bossFight = true;
        Invoke("Attack", 0.3f);
    }

    public void Attack()
    {
        followPlayer.StartAttack();
    }

    /// <summary>
    /// Switches the player to the jetpack look: walk and jump animations off, the jetpack shown at
    /// state 1 and the cat animators at value 3.
    /// </summary>
    public void BossFightClickToDestroy()
    {
        walkAnimation = false;

        canJumpUpDown = false;
        jetpackSR.enabled = true;

        anim.SetInteger("catAnimations", 3);
        if (animClothesChooser.aprangaEnabled)
        {
            clothes.SetInteger("catAnimations", 3);
        }

        if (animPriedaiChooser.priedasEnabled)
        {
            priedai.SetInteger("catAnimations", 3);
        }

        animJetpack.SetInteger("busena", 1);
    }

    /// <summary>
    /// Sets the jetpack animator back to state 0.
    /// </summary>
    public void ChangeJetpack()
    {
        animJetpack.SetInteger("busena", 0);
    }
}
