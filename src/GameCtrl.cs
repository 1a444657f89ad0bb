/*
 * Runs one gameplay scene: it keeps the HUD counters, the play timer, pause state and the flows
 * for death, second chance and level completion, while every persistent value lives in
 * DataCtrl.instance.data and is saved through DataCtrl. Each frame Update advances the timer and
 * derives Time.timeScale from isPaused, so pausing anywhere means setting isPaused rather than the
 * time scale. A death goes from PlayerDiedAnimation, or straight from a kill zone, to PlayerDied
 * and then CheckLives, which reloads build index 3, opens the second-chance panel or ends the run
 * through DiedAndNoSecondChance. Start resets the run through StartingData only while
 * startingDataGame is set, and GameData is the serializable record behind these fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using UnityEngine.UI;
using DG.Tweening;

public class GameCtrl : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to run Awake is stored; later ones do not replace it.
    /// </summary>
    public static GameCtrl instance;

    public GameObject playeris;

    /// <summary>
    /// Local record written to game.dat only by ResetData; everything else reads and writes
    /// DataCtrl.instance.data instead.
    /// </summary>
    public GameData data;

    public TextMesh txtTapsCount;
    public TextMesh txtLives;
    public TextMesh txtCatDollars;
    public TextMesh txtTimer;

    public Text adStillLoadingText;
    public Text extraLivesOrSkipBoss;

    public GameObject panelPause;
    public GameObject panelSecondChance;
    public GameObject panele_levelComplete;

    /// <summary>
    /// Overwritten in Start with 10 plus the store bonus, and used by DiedAndNoSecondChance to
    /// refill lives.
    /// </summary>
    public int startingLives = 5;

    public int savedTapsCount = 0;
    /// <summary>
    /// Set by ReloadingScene, read by ResumeGame when the pause menu closes, and cleared again in
    /// Start.
    /// </summary>
    public bool reloadPressed = false;

    /// <summary>
    /// Update turns this into Time.timeScale every frame; while it is true, scaled waits such as
    /// WaitForSeconds stall.
    /// </summary>
    public bool isPaused = false;
    private string dataFilePath;
    private BinaryFormatter bf;



    public Button skipScene;
    public Button resetScene;
    public Button btnRewardVideo;
    public Button btnPause;
    public GameObject btnGiveUp;
    public GameObject btnDenySecondChance;

    private PlatformMovement platformMove;
    public bool sceneEnding;

    public bool CatDollarShouldExplode = true;


    private void Awake()
    {
        // The game stays frozen until Update sees isPaused false, because Update rewrites the time
        // scale from isPaused on every frame.
        Time.timeScale = 0;
        isPaused = true;
        if (instance == null)
            instance = this;

        // Skips Unity's GUILayout pass for this behaviour, which has no OnGUI method.
        useGUILayout = false;


        bf = new BinaryFormatter();
        // Used only by ResetData; regular saving goes through DataCtrl.
        dataFilePath = Application.persistentDataPath + "/game.dat";
        // Loading must come before reading targetFPS, since the frame rate and the resolution come
        // from the loaded DataCtrl data.
        LoadData();
        Application.targetFrameRate = DataCtrl.instance.data.targetFPS;
        // The last argument requests full screen; GameData defaults the size to 1664 by 936.
        Screen.SetResolution(DataCtrl.instance.data.ScreenX, DataCtrl.instance.data.ScreenY, true);
    }


    void Start()
    {

        // Cleared on each scene start; ResumeGame holds it true only while the pause menu is
        // closing.
        DataCtrl.instance.data.needExtraTapCheck = false;

        musicSlider.value = DataCtrl.instance.data.musicVolume;
        soundSlider.value = DataCtrl.instance.data.soundVolume;

        reloadPressed = false;


        // startingDataGame is true in a new GameData and is set again by OnDisable and
        // OnApplicationQuit; clearing it right after StartingData makes the run reset happen once
        // per setting of the flag.
        if (DataCtrl.instance.data.startingDataGame == true)
        {
            StartingData();
            DataCtrl.instance.data.startingDataGame = false;
        }

        // Discards taps made since SaveTapsData took its snapshot: tapsCount 42 with
        // savedTapsCount 30 becomes 30.
        if (DataCtrl.instance.data.resetPowerUpClicked == true)
        {
            DataCtrl.instance.data.tapsCount = DataCtrl.instance.data.savedTapsCount;
            DataCtrl.instance.data.resetPowerUpClicked = false;

        }

        // Same formula StartingData uses for lives, so a store bonus of 30 gives 40.
        startingLives = 10 + (DataCtrl.instance.data.startingLivesStoreBonus);

        // Power-up buttons are hidden, not just disabled, when none are owned; a negative count
        // hides them too.
        if (DataCtrl.instance.data.skipScenePowerUpsAmount <= 0)
        {
            skipSceneGO.SetActive(false);
        }

        if (DataCtrl.instance.data.resetScenePowerUpsAmount <= 0)
        {
            resetSceneGO.SetActive(false);
        }

        txtTapsCount.text = DataCtrl.instance.data.tapsCount.ToString();
        txtLives.text = DataCtrl.instance.data.lives.ToString();
        txtCatDollars.text = DataCtrl.instance.data.catDollars.ToString();
    }



    public AudioSource music;

    void Update()
    {
        // Time.deltaTime is scaled, so the timer stops at time scale 0 and runs 1.2 times as fast
        // in hard mode. Example: elapsedTime 125.7 gives minutes 2 and seconds (int)125.7 % 60 =
        // 5, shown as 02:05.
        if (countTime == true)
        {
            DataCtrl.instance.data.elapsedTime += Time.deltaTime;
            DataCtrl.instance.data.timerisMinutes = Mathf.Floor(DataCtrl.instance.data.elapsedTime / 60);
            DataCtrl.instance.data.timerisSekundes = (int)DataCtrl.instance.data.elapsedTime % 60;

            txtTimer.text = DataCtrl.instance.data.timerisMinutes.ToString("00") + ":" + DataCtrl.instance.data.timerisSekundes.ToString("00");
        }



        // A time scale set elsewhere, as in OnDisable or TipsStartUp, lasts only until the next
        // Update unless isPaused agrees with it.
        if (isPaused == true)
        {
            
                Time.timeScale = 0;
            
        }
        else if (isPaused == false)
        {
            if (DataCtrl.instance.data.hardModeEnabled == true)
            {
                Time.timeScale = 1.2f;
            }
            else
            {
                Time.timeScale = 1f;
            }

        }



        
        // The flag is cleared before DiedAndWatchedAnAd runs, so each reward is applied once.
        if (DataCtrl.instance.data.gotTheExtraLives == true)
        {
            DataCtrl.instance.data.gotTheExtraLives = false;
            DiedAndWatchedAnAd();
        }
    }



    /// <summary>
    /// Delegates to DataCtrl; nothing here writes through dataFilePath.
    /// </summary>
    public void SaveData()
    {
       
        DataCtrl.instance.SaveData();
    }

    /// <summary>
    /// Snapshot that Start restores when resetPowerUpClicked is set.
    /// </summary>
    public void SaveTapsData()
    {

        DataCtrl.instance.data.savedTapsCount = DataCtrl.instance.data.tapsCount;
    }

    /// <summary>
    /// Only marks the request; the restore happens in Start.
    /// </summary>
    public void ResetPowerUpClicked()
    {
        DataCtrl.instance.data.resetPowerUpClicked = true;
    }

    public void LoadData()
    {
        DataCtrl.instance.LoadData();
    }



    /// <summary>
    /// Unity calls OnEnable right after Awake on an active object, so the data is loaded again here
    /// and on every re-enable.
    /// </summary>
    void OnEnable()
    {
        LoadData();
    }

    /// <summary>
    /// SaveData runs before startingDataGame is set, so this save does not carry the flag.
    /// </summary>
    void OnDisable()
    {
        SaveData();
        DataCtrl.instance.data.startingDataGame = true;
        Time.timeScale = 1;
        sceneEnding = true;

    }

    /// <summary>
    /// Unlike OnDisable, the flag is set before saving, so the stored record carries it.
    /// </summary>
    void OnApplicationQuit()
    {

        DataCtrl.instance.data.startingDataGame = true;
        SaveData();
    }



    /// <summary>
    /// File.Create creates or truncates game.dat; only tapsCount (zeroed) and lives (copied from
    /// DataCtrl) are refreshed in the local record before the whole object is serialized.
    /// </summary>
    void ResetData()
    {
        FileStream file = File.Create(dataFilePath);
        data.tapsCount = 0;
        txtTapsCount.text = data.tapsCount.ToString();
        data.lives = DataCtrl.instance.data.lives;
        txtLives.text = data.lives.ToString();
        bf.Serialize(file, data);
        file.Close();

    }
    
    /// <summary>
    /// Buttons are locked first, since CheckLives may pause under a panel or load another scene.
    /// </summary>
    public void PlayerDied(GameObject player)
    {
        sceneManageris.buttonsActive = false;
        skipScene.interactable = false;
        resetScene.interactable = false;

        player.SetActive(false);

        // The second and later deaths on a level clear FirstTimeDiedOnThisLevel, so it stays true
        // only through the first one.
        if (DataCtrl.instance.data.DiedOnThisLevel == true)
        {
            DataCtrl.instance.data.FirstTimeDiedOnThisLevel = false;
        }
        DataCtrl.instance.data.DiedOnThisLevel = true;

        SaveData();
        CheckLives();
    }

    /// <summary>
    /// UpdateLives runs first, so the branch below sees the count after this death: with 1 life
    /// left it drops to 0 and takes the out-of-lives branch.
    /// </summary>
    void CheckLives()
    {
        UpdateLives();
        sceneEnding = true;
        DataCtrl.instance.data.totalLivesLost += 1;

        //achievements
        UIScript.Instance.UnlockLivesAchievements();
        UIScript.Instance.UnlockCatDollarsAchievements();
        UIScript.Instance.UnlockTimeAchievement();

        DataCtrl.instance.data.livesLostOnLevel = DataCtrl.instance.data.livesLostOnLevel + 1;
        DataCtrl.instance.data.livesLostOnScene = DataCtrl.instance.data.livesLostOnScene + 1;

        

        // With lives left the usual result is reloading build index 3 with canRandomize cleared;
        // only the boss-skip offer interrupts it.
        if (DataCtrl.instance.data.lives > 0)
        {

            // After the boss is reached, the skip offer comes back every 15 lives lost on the
            // scene, from 15 up to 255.
            if ( (DataCtrl.instance.data.livesLostOnScene == 15 && DataCtrl.instance.data.didYouReachTheBoss ) || (DataCtrl.instance.data.livesLostOnScene == 30 && DataCtrl.instance.data.didYouReachTheBoss) || ( DataCtrl.instance.data.livesLostOnScene == 45 && DataCtrl.instance.data.didYouReachTheBoss)
                || (DataCtrl.instance.data.livesLostOnScene == 60 && DataCtrl.instance.data.didYouReachTheBoss) || ( DataCtrl.instance.data.livesLostOnScene == 75 && DataCtrl.instance.data.didYouReachTheBoss ) || ( DataCtrl.instance.data.livesLostOnScene == 90 && DataCtrl.instance.data.didYouReachTheBoss)
                || (DataCtrl.instance.data.livesLostOnScene == 105 && DataCtrl.instance.data.didYouReachTheBoss) || ( DataCtrl.instance.data.livesLostOnScene == 120 && DataCtrl.instance.data.didYouReachTheBoss ) || ( DataCtrl.instance.data.livesLostOnScene == 135 && DataCtrl.instance.data.didYouReachTheBoss)
                || (DataCtrl.instance.data.livesLostOnScene == 150 && DataCtrl.instance.data.didYouReachTheBoss) || ( DataCtrl.instance.data.livesLostOnScene == 165 && DataCtrl.instance.data.didYouReachTheBoss ) || ( DataCtrl.instance.data.livesLostOnScene == 180 && DataCtrl.instance.data.didYouReachTheBoss)
                || (DataCtrl.instance.data.livesLostOnScene == 195 && DataCtrl.instance.data.didYouReachTheBoss) || ( DataCtrl.instance.data.livesLostOnScene == 210 && DataCtrl.instance.data.didYouReachTheBoss ) || ( DataCtrl.instance.data.livesLostOnScene == 225 && DataCtrl.instance.data.didYouReachTheBoss) || ( DataCtrl.instance.data.livesLostOnScene == 240 && DataCtrl.instance.data.didYouReachTheBoss) || (DataCtrl.instance.data.livesLostOnScene ==255 && DataCtrl.instance.data.didYouReachTheBoss))
            {
                // Marks the panel as a skip offer made while lives remain; DidNotChooseGiveU
                // clears it when the offer is declined.
                DataCtrl.instance.data.giveUpBonus = true;
                btnGiveUp.SetActive(true);
                btnDenySecondChance.SetActive(false);

                extraLivesOrSkipBoss.text = "Skip the boss?";
                panelSecondChance.SetActive(true);
                overlay.SetActive(true);
                isPaused = true;
                secondChacneMenuAcnimator.SetBool("PirkimoPatvirtinimas", true) ;
                UnityAdsCtrl.instance.CheckIfRewardedVideoAdLoadedUnity();
            }
            else
            {
                DataCtrl.instance.data.canRandomize = false;
                SceneManager.LoadScene(3);
            }
        }
        else
        {

            // Out of lives: Give Up is hidden and the decline button is shown instead.
            btnGiveUp.SetActive(false);
            btnDenySecondChance.SetActive(true);

            // Extra lives are offered only while diedAndWatchedAdForExtraLives is below 1; the
            // reward comes back as gotTheExtraLives, which Update turns into DiedAndWatchedAnAd.
            if (DataCtrl.instance.data.diedAndWatchedAdForExtraLives < 1)
            {
                extraLivesOrSkipBoss.text = "15 extra lives?";
                panelSecondChance.SetActive(true);
                overlay.SetActive(true);
                isPaused = true;
                secondChacneMenuAcnimator.SetBool("PirkimoPatvirtinimas", true);
                UnityAdsCtrl.instance.CheckIfRewardedVideoAdLoadedUnity();
                
            } else if (DataCtrl.instance.data.diedAndWatchedAdForExtraLives > 0 &&  DataCtrl.instance.data.didYouReachTheBoss == true && DataCtrl.instance.data.howManyLivesYouHadWhenTheBossWasReached >= 20)
            {
                extraLivesOrSkipBoss.text = "Skip the boss?";
                panelSecondChance.SetActive(true);
                overlay.SetActive(true);
                isPaused = true;
                secondChacneMenuAcnimator.SetBool("PirkimoPatvirtinimas", true);
                UnityAdsCtrl.instance.CheckIfRewardedVideoAdLoadedUnity();

            } 
            else
            {
                
                DiedAndNoSecondChance();

            }
        }
    }

    /// <summary>
    /// Game over: the run's taps, lives and totalLevelsLoaded are reset before the fade coroutine
    /// loads the next scene.
    /// </summary>
    public void DiedAndNoSecondChance()
    {
        secondChacneMenuAcnimator.SetBool("PirkimoPatvirtinimas", false);
        DataCtrl.instance.data.tapsCount = 0;
        DataCtrl.instance.data.lives = startingLives;
        DataCtrl.instance.data.totalLevelsLoaded = 1;

        sceneEnding = true;

        DataCtrl.instance.DeactivateBackgroundMusic();


        StartCoroutine(UztamsinamPralosus());
    }

    /// <summary>
    /// The fade sprite goes above the dying player (order 5 against 4) and the fade plays at 0.4
    /// speed; the load waits until the sprite's alpha equals exactly 1.
    /// </summary>
    IEnumerator UztamsinamPralosus()
    {
        fadeSortingLayer.sortingOrder = 5;
        sceneManageris.anim.speed = 0.4f;
        sceneManageris.anim.SetBool("Fade", true);
        sceneManageris.buttonsActive = false;
        skipScene.interactable = false;
        resetScene.interactable = false;
        

        yield return new WaitUntil(() => sceneManageris.sr.color.a == 1);

        SceneManager.LoadScene(373);
    }


    /// <summary>
    /// Sets 16 because CheckLives subtracts one at once, leaving the 15 lives the panel offered;
    /// CheckLives also counts this as a lost life and, with lives above 0, usually reloads build
    /// index 3.
    /// </summary>
    public void DiedAndWatchedAnAd()
    {
        DataCtrl.instance.data.lives = 16;
        CheckLives();
    }




    /// <summary>
    /// Player, timer and game are frozen before stars, unlocks and the completion panel are
    /// handled.
    /// </summary>
    public void LevelCompleted()
    {

        fadeSortingLayer.sortingOrder = 5;
        playeris.SetActive(false);
        countTime = false;
        isPaused = true;


        // Stars are recorded through TapsMade in every case except a boss that was reached but not
        // defeated.
        if (DataCtrl.instance.data.didYouReachTheBoss == true && DataCtrl.instance.data.didYouDefeatTheBoss == false)
        {

        } else
        {
            ManagerScript.Instance.TapsMade(DataCtrl.instance.data.tapsCount, DataCtrl.instance.data.whichLevelToCheckForStars);
        }

       

        

        if (DataCtrl.instance.data.didYouDefeatTheBoss == true)
        {

            UIScript.Instance.UnlockBossAchievements();

        }

        // Unlocks only the level just past the highest unlocked one: with 4 unlocked, finishing
        // level 5 sets 5, while replaying level 3 changes nothing.
        if (DataCtrl.instance.data.howManyLevelsUnlocked + 1 == DataCtrl.instance.data.whichLevelToCheckForStars)
        {
            DataCtrl.instance.data.howManyLevelsUnlocked = DataCtrl.instance.data.howManyLevelsUnlocked + 1;
        }
        AudioCtrl.instance.Success();

        UIScript.Instance.UnlockLevelsAchievements();

        panele_levelComplete.SetActive(true);
        overlay.SetActive(true);
        levelCompleteMenuAnimator.SetBool("PirkimoPatvirtinimas", true);
        // Saved after the unlock so the new count is kept.
        DataCtrl.instance.SaveData();

        StartCoroutine(DeactivatingBackgroundMusic());

    }

    /// <summary>
    /// Waits in real time, because isPaused is true here and a scaled wait would never end at time
    /// scale 0.
    /// </summary>
    IEnumerator DeactivatingBackgroundMusic()
    {

        yield return new WaitForSecondsRealtime(3);
        DataCtrl.instance.DeactivateBackgroundMusic();
    }

    public void PlayerDiedAnimation(GameObject player)
    {
        // The power-up buttons are blocked from the hit on, so none is spent on a cat already dying.
        skipScene.interactable = false;
        resetScene.interactable = false;

        Collider2D[] cols = player.transform.GetComponents<Collider2D>();
        foreach (Collider2D c in cols) c.enabled = false;

        Rigidbody2D r2d = player.GetComponent<Rigidbody2D>();
        // A kinematic body ignores gravity but still moves by its velocity, so the launch set
        // below carries the player upward at a steady speed.
        r2d.isKinematic = true;
        r2d.velocity = Vector2.zero;


        SpriteRenderer s = player.GetComponent<SpriteRenderer>();
        s.sortingOrder = 4;


        //Player will appear on top of the tiles
        player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -1);

        SFXCtrl.instance.ExplosionDumai(player.transform.position);

        player.GetComponent<PlayerCtrl>().enabled = false;
        foreach (Transform item in player.transform)
        {
            item.gameObject.SetActive(false);
        }

        Animator anim = player.GetComponent<Animator>();
        // If no cat_angel controller is found, the as cast yields null and the animator is left
        // without a controller.
        anim.runtimeAnimatorController = Resources.Load("cat_angel") as RuntimeAnimatorController;

        deadCatHead.SetActive(true);
        SpriteRenderer deadHead = deadCatHead.GetComponent<SpriteRenderer>();
        deadHead.enabled = true;

        // Scaled by the physics step, so the launch height is the same at any frame rate.
        r2d.velocity = new Vector2(r2d.velocity.x, 500f * Time.fixedDeltaTime);



        // At the default 0.02 s physics step the launch is 500 × 0.02 = 10 units per second.
        // PauseBeforeLoad waits in scaled time, so it stalls while isPaused holds the time scale
        // at 0.
        StartCoroutine("PauseBeforeLoad", player);
    }

    IEnumerator PauseBeforeLoad(GameObject player)
    {
        yield return new WaitForSeconds(0.8f);
        PlayerDied(player);
    }

    public void UpdateTapsCount()
    {
        DataCtrl.instance.data.tapsCount = DataCtrl.instance.data.tapsCount+1;
        txtTapsCount.text = DataCtrl.instance.data.tapsCount.ToString();
    }

    /// <summary>
    /// Lives can drop below zero if this runs at 0; CheckLives treats 0 and below alike.
    /// </summary>
    public void UpdateLives()
    {
        DataCtrl.instance.data.lives = DataCtrl.instance.data.lives - 1;
        txtLives.text = DataCtrl.instance.data.lives.ToString();
    }


    public GameObject overlay;

    public void ShowPausePanel()
    {
        musicSlider.value = DataCtrl.instance.data.musicVolume;
        soundSlider.value = DataCtrl.instance.data.soundVolume;
        panelPause.SetActive(true);
        overlay.SetActive(true);
        
        if(DataCtrl.instance.data.whichLevelToCheckForStars == 13)
        {
            btnRestartLevel.interactable = false;
        } else
        {
            btnRestartLevel.interactable = true;
        }

        isPaused = true;
        pauseMenuAnimator.SetBool("PirkimoPatvirtinimas", true);


    }

    /// <summary>
    /// Closing takes two steps: the animator bool starts the close animation, and ResumeGame
    /// unpauses only after that animation's AnimationEnded flag is set.
    /// </summary>
    public void HidePausePanel()
    {

       
        pauseMenuAnimator.SetBool("PirkimoPatvirtinimas", false);
        animationEnded = pauseMenuBool.GetComponent<AnimationEnded>();
        StartCoroutine(ResumeGame());
    }

    IEnumerator ResumeGame()
    {

        DataCtrl.instance.data.needExtraTapCheck = true;

        // animationEnded must already be fetched, as HidePausePanel does, before this wait starts.
        yield return new WaitUntil(() => animationEnded.animationEnded == true);
        overlay.SetActive(false);
        isPaused = false;
        // A reload chosen from the menu keeps the game paused, raises the fade sprite and locks
        // the pause and power-up buttons.
        if (reloadPressed == true)
        {
            fadeSortingLayer.sortingOrder = 5;
            isPaused = true;
            btnPause.interactable = false;
            skipScene.interactable = false;
            resetScene.interactable = false;
        }
        DataCtrl.instance.data.needExtraTapCheck = false;
        panelPause.SetActive(false);
        // A second-chance panel that was showing is closed as well.
        if (panelSecondChance.activeSelf == true)
        {
            panelSecondChance.SetActive(false);
        }
    }

    public void ReloadingScene()
    {

        reloadPressed = true;
    }

    /// <summary>
    /// Starts a fresh run: taps, timer and boss flags are cleared, lives become 10 plus the store
    /// bonus, and any pending lives boost is applied.
    /// </summary>
    public void StartingData()
    {
        DataCtrl.instance.data.tapsCount = 0;
        DataCtrl.instance.data.lives = 10 + (DataCtrl.instance.data.startingLivesStoreBonus);
        DataCtrl.instance.data.gotHitByLaser = false;
        DataCtrl.instance.data.elapsedTime = 0;
        DataCtrl.instance.data.timerisMinutes = 0;
        DataCtrl.instance.data.timerisSekundes = 0;
        DataCtrl.instance.data.didYouReachTheBoss = false;
        DataCtrl.instance.data.didYouDefeatTheBoss = false;
        DataCtrl.instance.data.howManyLivesYouHadWhenTheBossWasReached = 0;

        if (DataCtrl.instance.data.doubleTheLives == true)
        {

            // Below 100 lives are doubled, from 100 up they gain 100: 25 becomes 50, 130 becomes
            // 230. Both flags are cleared and saved, so the boost applies to one run.
            if (DataCtrl.instance.data.lives >= 100)
            {
                DataCtrl.instance.data.lives = DataCtrl.instance.data.lives + 100;
            } else
            {
                DataCtrl.instance.data.lives = DataCtrl.instance.data.lives * 2;
            }
            
            DataCtrl.instance.data.doubleTheLives = false;
            DataCtrl.instance.data.doubLivesEnabled = false;
            DataCtrl.instance.SaveData();
        }

        // Taken after the boost, so it holds the lives the run really starts with.
        DataCtrl.instance.data.livesAmountAtStart = DataCtrl.instance.data.lives;
        DataCtrl.instance.data.savedTapsCount = 0;
        DataCtrl.instance.data.totalLevelsLoaded = 1;
    }

    /// <summary>
    /// Each pickup raises the spendable balance and both tallies, but only the balance is shown on
    /// the HUD.
    /// </summary>
    public void CatDollarCollected()
    {
        AudioCtrl.instance.CatDollarPickup();
        DataCtrl.instance.data.catDollars = DataCtrl.instance.data.catDollars + 1;
        DataCtrl.instance.data.catDollarsTotalThisLevel = DataCtrl.instance.data.catDollarsTotalThisLevel + 1;
        DataCtrl.instance.data.catDollarsAllTime = DataCtrl.instance.data.catDollarsAllTime + 1;
        txtCatDollars.text = DataCtrl.instance.data.catDollars.ToString();
    }

    /// <summary>
    /// In easy mode this pauses the game and the scene manager's animator and shows tips chosen for
    /// the scene at index 1 of the loaded scenes, so at least two scenes must be loaded; otherwise
    /// it only clears tipsPradzia.
    /// </summary>
    public void TipsStartUp()
    {
        if (DataCtrl.instance.data.easyModeEnabled == true)
        {
            DataCtrl.instance.data.numestDarkScreenPirmamScene = true;
            sceneManageris.anim.enabled = false;
            DataCtrl.instance.data.tipsPradzia = true;
            isPaused = true;
            pauseBeforeTipActive = true;
            Time.timeScale = 0f;
            sceneManageris.easyModeTips.SetActive(true);
            sceneManageris.dabartineScena = SceneManager.GetSceneAt(1).name;
            sceneManageris.KokiTekstaRodyt();
        }
        else
        {
            DataCtrl.instance.data.tipsPradzia = false;
        }

    }


    public void DestroyThis()
    {
    }

    public SceneManageris sceneManageris;

    public bool pauseBeforeTipActive = false;



    public Slider musicSlider;
    public Slider soundSlider;

    public GameObject deadCatHead;
    public GameObject skipSceneGO;
    public GameObject resetSceneGO;

    public Button doubleCatdollarsbtn;
    public Button btnRestartLevel;

    

    public SpriteRenderer fadeSortingLayer;


    public Text catDollarsBonusReceived;
    public Text totalCatDollarsText;


    /// <summary>
    /// Acts only once alreadyDoubledCatDollars is set, then disables the double button and shows
    /// the current total; otherwise nothing changes.
    /// </summary>
    public void gotExtraCatDollars()
    {
        if(DataCtrl.instance.data.alreadyDoubledCatDollars == true)
        {
            doubleCatdollarsbtn.interactable = false;
            catDollarsBonusReceived.text = "Bonus added";
            totalCatDollarsText.text = "Total CatDollars: " + DataCtrl.instance.data.catDollars.ToString();
        }
    }


    public Animator pauseMenuAnimator;
    public Animator secondChacneMenuAcnimator;
    public Animator levelCompleteMenuAnimator;

    public GameObject pauseMenuBool;
    public GameObject secondChanceMenuBool;

    /// <summary>
    /// Cleared by LevelCompleted to freeze the timer.
    /// </summary>
    private bool countTime = true;


    AnimationEnded animationEnded;


    /// <summary>
    /// Declining the skip offer follows the usual death path of CheckLives, with giveUpBonus
    /// cleared too.
    /// </summary>
    public void DidNotChooseGiveU()
    {
        DataCtrl.instance.data.canRandomize = false;
        DataCtrl.instance.data.giveUpBonus = false;
        SceneManager.LoadScene(3);
        
      
    }
}

/// <summary>
/// Serializable so BinaryFormatter can write the record whole, as ResetData does.
/// </summary>
[System.Serializable]
public class GameData
{


    public bool giveUpBonus;

    public int tapsCount = 0;
    /// <summary>
    /// Snapshot taken by SaveTapsData and restored after the reset power-up is used.
    /// </summary>
    public int savedTapsCount = 0;

    /// <summary>
    /// Default for a new record; StartingData replaces it with 10 plus startingLivesStoreBonus.
    /// </summary>
    public int lives = 10;


    public int livesAmountAtStart;

    public int catDollarsAllTime;

    public int catDollarsTotalThisLevel;


    public int catDollars;

    /// <summary>
    /// Grows by 15 with each Lives15 purchase.
    /// </summary>
    public int startingLivesStoreBonus = 0;

    public bool resetPowerUpClicked;

    public int SkipScene;


    public bool DiedOnThisLevel;


    //Skin changing
    public int tileColor;
    public bool tileColorRandom;


    /// <summary>
    /// Applied to Application.targetFrameRate in Awake.
    /// </summary>
    public int targetFPS;

    public bool loadRandomized;
    public int randomRange;


    public bool finalRandom;


    public int zaidejoSpalva;
    public int zaidejoApranga;
    public int zaidejoPriedas;

    public bool[] arNupirktaSpalva;
    public bool[] arNupirktasPriedas;
    public bool[] arNupirktasKostiumas;


    public bool[] arZvaigzduteUzdirbta;
    public bool[] arKarunaUzdirbta;

    public int kiekLivesBonusuPirkta;

    public int howManyLevelsUnlocked;



    public bool easyModeEnabled;


    public bool tipsPradzia;

    public bool gameFirstStart;

    /// <summary>
    /// True in a new record, so the first Start runs StartingData.
    /// </summary>
    public bool startingDataGame = true;




    public bool doubLivesEnabled;
    /// <summary>
    /// Requests the one-time boost in StartingData, which clears both flags.
    /// </summary>
    public bool doubleTheLives;



    public bool calculateTotalLivesLostWithBonus;


    public bool doubleCatDollars;
    public bool alreadyDoubledCatDollars;



    public bool timeToStartTheGame;
    
    /// <summary>
    /// Stays true until a second death on the same level.
    /// </summary>
    public bool FirstTimeDiedOnThisLevel = true;

    

    public bool get15ExtraLives;
    
    /// <summary>
    /// Polled in Update; when true it is cleared and DiedAndWatchedAnAd runs.
    /// </summary>
    public bool gotTheExtraLives;




    /// <summary>
    /// Cleared before CheckLives and DidNotChooseGiveU reload build index 3.
    /// </summary>
    public bool canRandomize = true;


    //achievements



    public bool hardModeEnabled;

    public bool gotHitByLaser;

    public int howManyTimesGotHitByLaser;
    public int howManyTimesExploded;
    public int howManyTimesSpikes;

    public float totalTimePlayed;
    public int howManyAdsWatched;
    public int howManyCostumesBought;
    public int howManyColorsBought;
    public int howManyAccessoriesBought;
    public int totalThingsBought;
    public int howManyLevelsFullyCompleted;


    public bool[] arJauGavoAchievementUzPilanLygosBaigima;



    /// <summary>
    /// Derived from elapsedTime every frame while the timer runs; seconds stay whole numbers from 0
    /// to 59.
    /// </summary>
    public float timerisMinutes;
    public float timerisSekundes;

    public float elapsedTime;

    public bool BossBattleOnThisLevel;
    public int kelintasBosas;
    public bool didYouReachTheBoss;
    public bool didYouDefeatTheBoss;
    public int howManyLivesYouHadWhenTheBossWasReached;
    public int whichLevelToCheckForStars;
    /// <summary>
    /// Counted by CheckLives; after the boss is reached, the skip offer fires at multiples of 15
    /// from 15 to 255.
    /// </summary>
    public int livesLostOnScene;
    public int livesLostOnLevel;
    public int totalLivesLost;
    /// <summary>
    /// Below 1, running out of lives offers 15 extra lives.
    /// </summary>
    public int diedAndWatchedAdForExtraLives;
    public int howManyPowerUpsWereUsed;
    /// <summary>
    /// Zero or less hides the matching power-up button in Start.
    /// </summary>
    public int skipScenePowerUpsAmount;
    public int resetScenePowerUpsAmount;



    //Lives
    public int gyvybiuKaina = 175;



    public bool isLaserWorking;
    public bool shouldLaserSoundBeWorking;


    public bool showKomiksa;

    public int LevelToLoad;


    public int reloadSceneNumber;
    



    public float newAnimationSpeed;
    public bool hardModeAnimation;

    public int ScreenX = 1664;
    public int ScreenY = 936;



    /// <summary>
    /// Copied into the sliders on Start and whenever the pause panel opens.
    /// </summary>
    public float musicVolume;
    public float soundVolume;



    public int AspectRatioScreen;

    public float scaleHeight;
    public float scaleWidth;



    public bool bossReachedDisablePowerUps;

    public bool needExtraTapCheck;


    public bool allowToPressPause = true;

    public bool numestDarkScreenPirmamScene;
    public int totalLevelsLoaded = 1;

    public bool endlessModeKaruna = false;

    public int howManyTimesTheGameWasStarted;
    

    public bool reikiaRodytAdNesPralose;
    public bool clikcedTheRateNowButton;
}
