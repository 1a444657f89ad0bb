/*
 * Drives the move from one level to the next, with each level loaded additively beside the scenes
 * already open. When the player crosses this trigger, a cover fades in, the old level is unloaded
 * and the next one loaded, and an optional tip is shown before the cover fades out and the cycle
 * starts again. Start picks the numbering mode and calls Loading, and OnTriggerEnter2D chooses the
 * next level, the boss level, an extended random run or LevelCompleted. After that, Fading,
 * Unloading, EasyModeEnd, ClearingFade and EndSceneTeleporter run in that order. State is shared
 * through DataCtrl.instance.data and GameCtrl.instance, and canCall stops one trigger from
 * starting two transitions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SceneManageris : MonoBehaviour
{
    private AsyncOperation sceneLoading;
    private AsyncOperation sceneUnloading;

    /// <summary>
    /// In regular mode this is the build index of the level to load next, and the level on screen
    /// is scene - 1. Example: sceneToLoad 5 gives scene 6 with level 5 active. After the switch,
    /// level 6 is active and scene is 7.
    /// </summary>
    public int scene; //current scene number
    /// <summary>
    /// Used only in randomized mode. It holds the build index of the level on screen, while scene
    /// holds the one to load next.
    /// </summary>
    private int previousScene;
    public SpriteRenderer sr;
    public Animator anim;

    public GameData data;

    private AnyManager anyManageris;
    public GameObject AnyManager;
    public GameObject player;

    /// <summary>
    /// True loads levels in build-index order. Start sets it false when the saved data asks for
    /// randomized loading.
    /// </summary>
    public bool regularLoad = true;
    /// <summary>
    /// Set when Loading finishes and cleared when a transition starts, so repeated trigger hits are
    /// ignored in between.
    /// </summary>
    private bool canCall;
    public bool reloadPressed;
    /// <summary>
    /// Unloading waits for this before it finishes and then resets it. Nothing in this class sets
    /// it true.
    /// </summary>
    public bool canFadeOut;
    public bool buttonsActive;
    /// <summary>
    /// Set when the boss branch is taken. It tells Unloading to load kelintasBosas instead of the
    /// usual next level and to switch the music.
    /// </summary>
    private bool bosoMetas;
    public GameObject easyModeTips;


    public Text EasyModeHelperext;
    public string dabartineScena;

    public PowerUpManager powerUPManager;

    public ResetSceneMnager resetSceneMnager;

    /// <summary>
    /// Makes Unloading show the tip panel even outside easy mode.
    /// </summary>
    private bool showBOSSText;
    /// <summary>
    /// Handle to the music fade-out, so Unloading can wait for it to end.
    /// </summary>
    private Coroutine musicFadeOut;

    // Start is called before the first frame update
    void Start()
    {
        if(DataCtrl.instance.data.loadRandomized == true)
        {
            regularLoad = false;
        }
        
        useGUILayout = false;
        anyManageris = AnyManager.GetComponent<AnyManager>();


        if (regularLoad == true)
        {
            scene = anyManageris.sceneToLoad + 1;
        }
        else
        {
            // The level on screen is sceneToLoad and the next one comes from sceneForLoading. The
            // current level is saved as the resume point.
            previousScene = anyManageris.sceneToLoad;
            scene = DataCtrl.instance.sceneForLoading;
            DataCtrl.instance.data.LevelToLoad = previousScene;
            GameCtrl.instance.SaveData();
            DataCtrl.instance.data.LevelToLoad = previousScene;
        }

        
        



        StartCoroutine(Loading());
    }

    /// <summary>
    /// Readies the level on screen. It makes that level the active scene, waits, enables the
    /// power-up buttons that still have uses, and reopens the trigger through canCall.
    /// EndSceneTeleporter runs it again after every switch, when scene and previousScene already
    /// point past the new level.
    /// </summary>
    IEnumerator Loading()
    {
        if (regularLoad == true)
        {
         SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(scene - 1));   
        }
        else
        {
            SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(previousScene));
        }
        
        

        // Index 1 is the second loaded scene, read here as the level. Flappy levels wait 0.55 s
        // instead of 0.4 s before power-ups and the trigger come alive.
        dabartineScena = SceneManager.GetSceneAt(1).name;
        if (dabartineScena.Contains("Flappy") == true)
        {
            yield return new WaitForSeconds(0.55f);
        }
        else
        {
          yield return new WaitForSeconds(0.4f);  
        }

        // Once the boss is reached, the skip and reset buttons stay disabled.
        if (DataCtrl.instance.data.bossReachedDisablePowerUps == false)
        {

            buttonsActive = true;
            if (DataCtrl.instance.data.skipScenePowerUpsAmount > 0)
            {
                GameCtrl.instance.skipScene.interactable = true;
            }

            if (DataCtrl.instance.data.resetScenePowerUpsAmount > 0)
            {
                GameCtrl.instance.resetScene.interactable = true;
            }
            
        }
        
        canCall = true;
        if (DataCtrl.instance.data.DiedOnThisLevel == false)
        {
            DataCtrl.instance.CheckCatDollarsListLength();
        }
    }


    /// <summary>
    /// Handles the player reaching the end of a level. The player is first moved into the scene
    /// with build index 3, because objects in a scene are destroyed when that scene unloads.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {

            SceneManager.MoveGameObjectToScene(player, SceneManager.GetSceneByBuildIndex(3));

            DataCtrl.instance.soundSource.Stop();
            DataCtrl.instance.data.livesLostOnScene = 0;


            // Counter values up to 29 advance normally, which gives thirty levels. From 30 on, the
            // boss or the extended random run takes over.
            if (canCall == true && DataCtrl.instance.data.totalLevelsLoaded <= 29)
            {
                canCall = false;
                DataCtrl.instance.data.DiedOnThisLevel = false;
                DataCtrl.instance.data.FirstTimeDiedOnThisLevel = true;
                 DataCtrl.instance.data.totalLevelsLoaded += 1;
                if (regularLoad == true)
                {
                   DataCtrl.instance.data.LevelToLoad = scene;
                   GameCtrl.instance.SaveData();
                   DataCtrl.instance.data.LevelToLoad = scene; 
                }
                
                GameCtrl.instance.sceneEnding = true;
                StartCoroutine(Fading());
                


            }
            else if (canCall == true && DataCtrl.instance.data.totalLevelsLoaded > 29)
            {
                // Boss branch: fade the music and lock the power-ups. It also records the lives
                // held at this point and makes the boss level both the next load and the saved
                // resume point.
                if (DataCtrl.instance.data.BossBattleOnThisLevel == true)
                {
               musicFadeOut = StartCoroutine(DataCtrl.instance.TylstaMuzika());

               DataCtrl.instance.data.bossReachedDisablePowerUps = true;
                    
                    DataCtrl.instance.data.BossBattleOnThisLevel = false;
                    DataCtrl.instance.data.didYouReachTheBoss = true;
                    DataCtrl.instance.data.howManyLivesYouHadWhenTheBossWasReached = DataCtrl.instance.data.lives;
                    bosoMetas = true;
                    canCall = false;
                    DataCtrl.instance.data.DiedOnThisLevel = false;
                    DataCtrl.instance.data.FirstTimeDiedOnThisLevel = true;
                    DataCtrl.instance.data.LevelToLoad = DataCtrl.instance.data.kelintasBosas;
                    GameCtrl.instance.SaveData();
                    DataCtrl.instance.data.LevelToLoad = DataCtrl.instance.data.kelintasBosas;
                
                    GameCtrl.instance.sceneEnding = true;
                    StartCoroutine(Fading());
                }
                else if(DataCtrl.instance.data.randomRange > 100 && regularLoad == false && DataCtrl.instance.data.totalLevelsLoaded < 359)
                {
                    canCall = false;
                    DataCtrl.instance.data.DiedOnThisLevel = false;
                    DataCtrl.instance.data.FirstTimeDiedOnThisLevel = true;
                    DataCtrl.instance.data.totalLevelsLoaded += 1;
                    GameCtrl.instance.sceneEnding = true;
                    StartCoroutine(Fading());
                    
                }
                else
                {
                    
                    // Any other case at a counter of 30 or more goes to LevelCompleted, and
                    // canCall stays set here.
                    GameCtrl.instance.LevelCompleted();
                }

            }

            // Empties the list on every player entry, even when canCall blocked the branches
            // above.
            DataCtrl.instance.catDollarsList.RemoveAll(item => true);



        }
    }

    /// <summary>
    /// Fades the cover in at speed 0.4 and locks the power-up buttons. Once the sprite is fully
    /// opaque, it pauses time and starts unloading the level on screen (scene - 1, or previousScene
    /// in randomized mode).
    /// </summary>
    IEnumerator Fading ()
    {
        anim.speed = 0.4f;
        anim.SetBool("Fade", true);
        buttonsActive = false;
        GameCtrl.instance.skipScene.interactable = false;
        GameCtrl.instance.resetScene.interactable = false;
        

        // Needs alpha to reach exactly 1, so the Fade animation must end on a fully opaque colour
        // or this wait never returns.
        yield return new WaitUntil(() => sr.color.a == 1);
        // WaitUntil and WaitWhile are polled every frame whatever Time.timeScale is, so the waits
        // that follow still finish while the game is paused. WaitForSeconds would not.
        Time.timeScale = 0;
        GameCtrl.instance.isPaused = true;
        if (regularLoad == true)
        {
            sceneUnloading = SceneManager.UnloadSceneAsync(scene - 1);
        }
        else
        {
            sceneUnloading = SceneManager.UnloadSceneAsync(previousScene);
        }
        
        StartCoroutine("Unloading");

    }

    /// <summary>
    /// Unlocks achievements and waits for the old level to unload. It then loads the next level
    /// additively, advances the numbering and moves the player to the start point, before showing a
    /// tip or ending the transition.
    /// </summary>
    IEnumerator Unloading()
    {
        UIScript.Instance.UnlockCatDollarsAchievements();
        UIScript.Instance.UnlockTimeAchievement();
        yield return new WaitWhile(() => !sceneUnloading.isDone);

        if (bosoMetas == true)
        {

            // In regular mode, scene then becomes kelintasBosas + 1 below, so the level after the
            // boss follows in build order.
            scene = DataCtrl.instance.data.kelintasBosas;
            showBOSSText = true;
            // Waits for the fade-out started in OnTriggerEnter2D to end before changing the clip.
            yield return musicFadeOut;
            DataCtrl.instance.audioSource.clip = DataCtrl.instance.bosoMuzika;
            DataCtrl.instance.audioSource.Play();
            StartCoroutine(DataCtrl.instance.GarsejaMuzika());



        }


        // Additive loading keeps the scenes already loaded, including the one now holding the
        // player.
        sceneLoading = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        if(regularLoad == true)
        {
            // Example: after loading 6, scene becomes 7, and the level on screen is scene - 1 = 6.
            scene += 1;
        }
        else
        {
            // Randomized mode: the level just requested becomes previousScene and a new random
            // number is drawn as the next one. The just-loaded level is saved as the resume point.
            DataCtrl.instance.data.canRandomize = true;
            previousScene = scene; //isiloadina beveik random lvliai
            DataCtrl.instance.RandomLevel();
            scene = DataCtrl.instance.randomNumber;
            DataCtrl.instance.data.LevelToLoad = previousScene;
            GameCtrl.instance.SaveData();
            DataCtrl.instance.data.LevelToLoad = previousScene;
        }
        // The same fixed start position is used for every level.
        player.transform.position = new Vector3(-7.789999f, -1.55f, 1f);

        //isiloadina sekanti scena
        yield return new WaitUntil(() => sceneLoading.isDone && canFadeOut == true);
        // Collects only generation 0, the youngest objects.
        System.GC.Collect(0);
        // Reset so that the next transition waits for canFadeOut again.
        canFadeOut = false;

        // With easy mode or the boss text, a tip is shown and time stays paused, and the chain
        // goes on only when EasyModeEnd is called. Otherwise EasyModeEnd runs at once.
        if (DataCtrl.instance.data.easyModeEnabled == true)
        {
            GameCtrl.instance.pauseBeforeTipActive = true;
            easyModeTips.SetActive(true);
            dabartineScena = SceneManager.GetSceneAt(1).name;
            KokiTekstaRodyt();

        }
        else if (showBOSSText == false)
        {
            EasyModeEnd();
        }
        else if (showBOSSText == true)
        {
            GameCtrl.instance.pauseBeforeTipActive = true;
            easyModeTips.SetActive(true);
            dabartineScena = SceneManager.GetSceneAt(1).name;
            KokiTekstaRodyt(); 

        }



    }


    /// <summary>
    /// Closes the tip and resumes play. It restores the pause button and the time scale, then
    /// starts the cover fade-out and, after a short delay, Loading for the new level.
    /// </summary>
    public void EasyModeEnd()
    {
        GameCtrl.instance.btnPause.interactable = true;
        easyModeTips.SetActive(false);
        GameCtrl.instance.isPaused = false;
        // Must come before EndSceneTeleporter starts. Its WaitForSeconds uses scaled time and
        // would never finish at timeScale 0.
        Time.timeScale = 1;

        StartCoroutine(EndSceneTeleporter());
        StartCoroutine(ClearingFade());

    }
    IEnumerator ClearingFade()
    {
        anim.SetBool("Fade", false);

        // Clearing "Fade" fades the cover out; the level is in view once it is clear.
        yield return new WaitUntil(() => sr.color.a == 0);
        // Only once the cover is clear is sceneEnding cleared and the tap data saved.
        GameCtrl.instance.sceneEnding = false;
        GameCtrl.instance.SaveTapsData();
    }

    /// <summary>
    /// The 0.01 s wait defers Loading past this frame. It runs on scaled time, so time must already
    /// be running.
    /// </summary>
    IEnumerator EndSceneTeleporter()
    {
        yield return new WaitForSeconds(.01f);
        StartCoroutine(Loading());
    }

    public void SaveData()
    {
        DataCtrl.instance.SaveData();
    }


    /// <summary>
    /// Spends one skip power-up and moves the player straight to a fixed point. When none remain,
    /// the button is disabled and hidden. With none left, nothing happens.
    /// </summary>
    public void SkipScene()
    {
        if (DataCtrl.instance.data.skipScenePowerUpsAmount > 0)
        {
            DataCtrl.instance.data.skipScenePowerUpsAmount -= 1;
            DataCtrl.instance.data.howManyPowerUpsWereUsed += 1;
            player.transform.position = new Vector3(0.26f, -36.75f, 1f);

            if (DataCtrl.instance.data.skipScenePowerUpsAmount <= 0)
            {
                GameCtrl.instance.skipScene.interactable = false;
                GameCtrl.instance.skipSceneGO.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Spends one reset power-up and points LevelToLoad at the level on screen, clearing
    /// canRandomize in randomized mode. It then reloads scene 3 in single mode, which replaces
    /// every loaded scene.
    /// </summary>
    public void ResetScene()
    {
        if (DataCtrl.instance.data.resetScenePowerUpsAmount > 0)
        {
            DataCtrl.instance.data.resetScenePowerUpsAmount -= 1;
            DataCtrl.instance.data.howManyPowerUpsWereUsed += 1;
            if (regularLoad == true)
            {
                DataCtrl.instance.data.LevelToLoad = scene - 1;
            }
            else
            {
                DataCtrl.instance.data.LevelToLoad = previousScene;
                DataCtrl.instance.data.canRandomize = false;
            }
        }

        // The button check, the save and the reload below run whether or not a power-up was spent.
        if (DataCtrl.instance.data.resetScenePowerUpsAmount <= 0)
        {
            GameCtrl.instance.resetScene.interactable = false;
            GameCtrl.instance.resetSceneGO.SetActive(false);
        }
                
        GameCtrl.instance.ResetPowerUpClicked();
        GameCtrl.instance.SaveData();
        GameCtrl.instance.sceneEnding = true;
        SceneManager.LoadScene(3);
        
    }
    /// <summary>
    /// Moves the player to a fixed point, then fades out to either a restart or scene 2, chosen by
    /// reloadPressed.
    /// </summary>
    public void ReloadENDLevels()
    {
        player.transform.position = new Vector3(25f, -36.75f, 1f);
        StartCoroutine(FadeAndReloadEndLevels());
    }

    IEnumerator FadeAndReloadEndLevels()
    {
        anim.SetBool("Fade", true);
        anim.speed = .15f;
        GameCtrl.instance.sceneEnding = true;

        yield return new WaitUntil(() => sr.color.a == 1);

        if (reloadPressed == true)
        {
            // The level starts over: a boss already reached waits at its end again, and the run's
            // counters and power-ups start afresh, as in btnReloadScene.
            if (DataCtrl.instance.data.didYouReachTheBoss == true)
            {
                DataCtrl.instance.data.BossBattleOnThisLevel = true;
            }
            DataCtrl.instance.data.bossReachedDisablePowerUps = false;
            GameCtrl.instance.StartingData();
            // Restarts from reloadSceneNumber. In randomized mode it also becomes rangeOfLevels
            // before RandomBegin.
            DataCtrl.instance.data.LevelToLoad = DataCtrl.instance.data.reloadSceneNumber;
            if (regularLoad == false)
            {
                DataCtrl.instance.rangeOfLevels = DataCtrl.instance.data.reloadSceneNumber;
                DataCtrl.instance.RandomBegin();
                DataCtrl.instance.data.canRandomize = true;
            }
            GameCtrl.instance.SaveData();
            SceneManager.LoadScene(3);
        }
        else
        {
            GameCtrl.instance.sceneEnding = true;
            // LoadScene takes effect on the next frame, so DeactivateBackgroundMusic below still
            // runs.
            SceneManager.LoadScene(2);
            DataCtrl.instance.DeactivateBackgroundMusic();
        }
        
    }

    public void ReloadPress()
    {
        StartCoroutine(btnReloadScene());
    }

    /// <summary>
    /// Resets the starting data before the fade. Once the cover is opaque, it loads build index 371
    /// in single mode and turns off the background music.
    /// </summary>
    IEnumerator btnReloadScene()
    {
        anim.SetBool("Fade", true);
        anim.speed = .15f;
        GameCtrl.instance.sceneEnding = true;
        GameCtrl.instance.StartingData();

        yield return new WaitUntil(() => sr.color.a == 1);

        GameCtrl.instance.sceneEnding = true;
        SceneManager.LoadScene(371);
        DataCtrl.instance.DeactivateBackgroundMusic();
    }


    /// <summary>
    /// Picks the tip text from the level name. Checks run in order and the first substring found
    /// wins. Contains is case-sensitive, so "jump_walk" is not caught by "Walk". Any unmatched name
    /// shows "BOSS".
    /// </summary>
    public void KokiTekstaRodyt()
    {

        // Stays disabled until EasyModeEnd turns it back on.
        GameCtrl.instance.btnPause.interactable = false;

        if (dabartineScena.Contains("Attack") == true)
        {
            EasyModeHelperext.text = "Tap to attack";
        }
        else if (dabartineScena.Contains("Change_X_Dir") == true)
        {
            EasyModeHelperext.text = "Tap to turn around";
        }
        else if (dabartineScena.Contains("MoveFaster") == true)
        {
            EasyModeHelperext.text = "Tap to dash";
        }
        else if (dabartineScena.Contains("Reverse") == true)
        {
            EasyModeHelperext.text = "Tap to reverse walk";
        }
        else if (dabartineScena.Contains("StopAndJump") == true)
        {
            EasyModeHelperext.text = "Tap to stop and jump";
        }
        else if (dabartineScena.Contains("StopAndChargeJump") == true)
        {
            EasyModeHelperext.text = "Hold tap to stop and charge jump";
        }
        else if (dabartineScena.Contains("Freeze") == true)
        {
            EasyModeHelperext.text = "Hold tap to freeze";
        }
        else if (dabartineScena.Contains("Move_A_Square") == true)
        {
            EasyModeHelperext.text = "Tap to advance to the next tile";
        }
        else if (dabartineScena.Contains("Walk") == true)
        {
            EasyModeHelperext.text = "Hold tap to walk";
        }
        else if (dabartineScena.Contains("TeleportDoor") == true)
        {
            EasyModeHelperext.text = "Tap to enter the door";
        }
        else if (dabartineScena.Contains("Crouch") == true)
        {
            EasyModeHelperext.text = "Hold tap to crouch";
        }
        else if (dabartineScena.Contains("Flappy") == true)
        {
            EasyModeHelperext.text = "Tap to go higher";
        }
        else if (dabartineScena.Contains("Gravity") == true)
        {
            EasyModeHelperext.text = "Tap to change gravity";
        }
        else if (dabartineScena.Contains("HoldClickRisePlatform") == true)
        {
            EasyModeHelperext.text = "Hold tap to keep ascending";
        }
        else if (dabartineScena.Contains("jump_stat") == true)
        {
            EasyModeHelperext.text = "Hold tap to charge jump";
        }
        else if (dabartineScena.Contains("jump_walk") == true)
        {
            EasyModeHelperext.text = "Hold tap to charge jump";
        }
        else if (dabartineScena.Contains("JumpDirectional") == true)
        {
            EasyModeHelperext.text = "Hold tap and move the finger around to aim";
        }
        else if (dabartineScena.Contains("Keep_Click_To_Move") == true)
        {
            EasyModeHelperext.text = "Keep tapping to move";
        }
        else if (dabartineScena.Contains("Ninja") == true)
        {
            EasyModeHelperext.text = "Hold tap to become a ninja";
        }
        else if (dabartineScena.Contains("RiseUpDownPlatform") == true)
        {
            EasyModeHelperext.text = "Hold tap to stop in place and release to change direction";
        }
        else if (dabartineScena.Contains("Rolling") == true)
        {
            EasyModeHelperext.text = "Hold tap to roll";
        }
        else if (dabartineScena.Contains("SpikesUpDown") == true)
        {
            EasyModeHelperext.text = "Tap to activate/deactivate spikes";
        }
        else if (dabartineScena.Contains("Trampoline") == true)
        {
            EasyModeHelperext.text = "Hold tap to walk";
        }
        else
        {
            EasyModeHelperext.text = "BOSS";
        }


    }
}
