/*
 * Drives the menu screens through one shared record, DataCtrl.instance.data, which almost every
 * method reads or writes. A level button sets sceneToLoad and fills the popup. LevelSelectPopUp
 * resets the toggles, and the toggle methods change them. CheckIfAdShouldPlay, or the
 * timeToStartTheGame flag that Update polls, leads to play, which clears per-run fields, runs
 * RandomStartInfo, saves and fades out. Every scene change goes through FadeAndLoadScene, which
 * picks its target from the nextScreen code the caller sets first. Start can pause the game with
 * timeScale 0 while an ad runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main menu and level-select controller. Level buttons fill the start panel and store the chosen
/// scene in DataCtrl; play() resets per-run state and FadeAndLoadScene() fades out before loading
/// a scene.
/// </summary>
public class menu : MonoBehaviour
{
    private string levelManagerFilePath;
    private BinaryFormatter bf;
    private string gameDataFilePath;
    public GameData data;
    public TileSpriteChanger tileSpriteChanger;

    void Start()
    {
        bf = new BinaryFormatter();
        levelManagerFilePath = Application.persistentDataPath + "/levelmanager.dat";
        gameDataFilePath = Application.persistentDataPath + "/game.dat";
        catDollarzAmountUpdater();

        Application.targetFrameRate = 60;

        // When the flag is set, the game is frozen behind overlayAds while the video ad plays.
        // Otherwise timeScale is forced back to 1, because timeScale persists across scene loads
        // and FadeAndLoadScene can leave it at 0.
        if(DataCtrl.instance.data.reikiaRodytAdNesPralose)
        {
            if (overlayAds != null)
            {
                overlayAds.SetActive(true);
            }

            Time.timeScale = 0;
            UnityAdsCtrl.instance.ShowVideoAdUnity();

            StartCoroutine(PajungtKnopkes());
        }
        else
        {
            Time.timeScale = 1;
        }
            
    }
    /// <summary>
    /// Polls the ad flag every 0.3 s of real time. WaitForSecondsRealtime is needed because Start
    /// set timeScale to 0, and under that WaitForSeconds would never end. While the flag stays set,
    /// it starts a fresh copy of itself instead of looping. Once the flag clears, overlayAds is
    /// hidden and polling stops.
    /// </summary>
    IEnumerator PajungtKnopkes()
    {
        yield return new WaitForSecondsRealtime(0.3f);
        if (!DataCtrl.instance.data.reikiaRodytAdNesPralose)
        {
            if (overlayAds != null)
            {
                overlayAds.SetActive(false);
            }
                
        }
        else
        {
            StartCoroutine(PajungtKnopkes());
        }
    }
    public Text catDollarzAmount;
    /// <summary>
    /// Shows the stored catDollars count, and does nothing when no Text is assigned.
    /// </summary>
    public void catDollarzAmountUpdater()
    {
        if (catDollarzAmount != null)
        {
            catDollarzAmount.text = DataCtrl.instance.data.catDollars.ToString();
        }
    }

    /// <summary>
    /// Start-button path. Without double lives, calculateTotalLivesLostWithBonus is cleared and the
    /// run starts at once. With double lives, only a rewarded ad is shown here; play is not called,
    /// and Update calls it once data.timeToStartTheGame turns true.
    /// </summary>
    public void CheckIfAdShouldPlay()
    {
        if(!DataCtrl.instance.data.doubLivesEnabled)
        {
            DataCtrl.instance.data.calculateTotalLivesLostWithBonus = false;
            play();
        }
        else
        {
            UnityAdsCtrl.instance.ShowRewardedVideoAdUnity();
        }
       
    }


    void Update()
    {
        // The flag is cleared before play, so one setting starts one run instead of a run every
        // frame.
        if(DataCtrl.instance.data.timeToStartTheGame == true)
        {
            DataCtrl.instance.data.timeToStartTheGame = false;
            play();
        }

        // Runs every frame, whether or not a run is started.
        UIScript.Instance.UnlockTimeAchievement();
    }
  
    /// <summary>
    /// Target code for FadeAndLoadScene, set by the method that starts the fade: 0 play, 1
    /// LevelSelectMenu, 2 Store, 3 MainMenu, 4 Settings, 5 ExitGame, 6 BuyExtra.
    /// </summary>
    int nextScreen = 0;
    public void play()
    {
        // Resets the per-run counters and flags, records sceneToLoad as LevelToLoad and empties
        // catDollarsList, so nothing from an earlier run carries over. sceneToLoad must already be
        // set by a level, random or boss button; otherwise it is 0 or the last choice.
        nextScreen = 0;
        DataCtrl.instance.data.DiedOnThisLevel = false;
        DataCtrl.instance.data.FirstTimeDiedOnThisLevel = true;
        DataCtrl.instance.data.diedAndWatchedAdForExtraLives = 0;
        DataCtrl.instance.data.LevelToLoad = sceneToLoad;
        DataCtrl.instance.data.livesLostOnLevel = 0;

        DataCtrl.instance.data.catDollarsTotalThisLevel = 0;
        DataCtrl.instance.listLength = 0;

        DataCtrl.instance.data.howManyPowerUpsWereUsed = 0;
        DataCtrl.instance.data.gameFirstStart = true;


        DataCtrl.instance.data.startingDataGame = true;

        
        DataCtrl.instance.data.livesAmountAtStart = 0;

        DataCtrl.instance.data.isLaserWorking = false;
        DataCtrl.instance.data.shouldLaserSoundBeWorking = true;
        DataCtrl.instance.data.bossReachedDisablePowerUps = false;
        DataCtrl.instance.data.alreadyDoubledCatDollars = false;
        DataCtrl.instance.data.livesLostOnScene = 0;
        DataCtrl.instance.data.giveUpBonus = false;
        DataCtrl.instance.data.numestDarkScreenPirmamScene = false;

        // A predicate that is always true makes RemoveAll empty the list in place.
        DataCtrl.instance.catDollarsList.RemoveAll(item => true);
        // Order matters: RandomStartInfo reads finalRandom before clearing it and sets
        // loadRandomized and randomRange. SaveData is called after both, so it sees the values
        // they set.
        RandomStartInfo();
         SaveData();

        // Closes the start panel before the fade; the null check lets this run where that animator
        // is not assigned.
        if(startPanelsAnimator != null)
        {
            startPanelsAnimator.SetBool("PirkimoPatvirtinimas", false);
        }
        
        // nextScreen 0 makes FadeAndLoadScene() load scene 3 once the fade completes.
        StartCoroutine(FadeAndLoadScene());
    }

    /// <summary>
    /// LevelSelectPopUp opens the panels only when overlay is assigned. ExitStartPanels, ExitMenu,
    /// cancelExitMenu and the achievement methods use it without a check, so it must be set
    /// wherever they are called.
    /// </summary>
    public GameObject overlay;
    public GameObject overlayAds;

    public Animator exitMenuPanel;
    public Animator achievementsPanel;
    public GameObject exitPanel;

    /// <summary>
    /// Scene index chosen by the last level, random or boss button. It is read by play,
    /// LevelSelectPopUp and RandomStartInfo.
    /// </summary>
    private int sceneToLoad;

    public Animator startPanelsAnimator;
    public GameObject startPanels;
    public Text objectiveOne;
    public Text objectiveTwo;
    public Text objectiveThree;

    public GameObject star1GO;
    public GameObject star2GO;
    public GameObject star3GO;
    public GameObject ObjectiveGO;

    /// <summary>
    /// Both arrays need at least three entries, one per star slot 0 to 2.
    /// </summary>
    public Image[] fullStars;
    public Image[] emptyStars;
    public Text modeText;
    public Text randomModeEnableDisable;
    public Text doubleLivesYesNo;

    public GameObject InfoExplainedGO;
    /// <summary>
    /// Tracks whether the info panel replaces the stars and objectives. InfoTab flips it and
    /// ExitStartPanels clears it.
    /// </summary>
    private bool InfoEnabled;

    public Button btnRandom;
    public Text txtRandomMode;
    public Text txtRandomEnableDisable;

    public Text objectives;

    public RandomModePlanetuMeniu randomModePlanetUMeniu; 

    /// <summary>
    /// Every level button follows one pattern. Level n loads scene 4 + 30 × (n − 1) for both load
    /// and reload, reads stars from index 3 × (n − 1) and sets whichLevelToCheckForStars to n;
    /// tileColor rises by one every three levels. For example, level5 gives scene 124, stars 12 to
    /// 14 and tileColor 2.
    /// </summary>
    public void level1()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = false;
        sceneToLoad = 4;
        DataCtrl.instance.data.reloadSceneNumber = 4;
        DataCtrl.instance.data.tileColor = 1;

        objectiveOne.text = "Lose less than 5 lives";
        objectiveTwo.text = "Collect at least 70% of CatDollars";
        objectiveThree.text = "Finish the level";
        StarsInPopUpMenu(0);
        // Must be set before LevelSelectPopUp, which uses it for the tutorial text and the
        // arKarunaUzdirbta index.
        DataCtrl.instance.data.whichLevelToCheckForStars = 1;
        LevelSelectPopUp();
    }
    public void level2()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = false;
        sceneToLoad = 34;
        DataCtrl.instance.data.reloadSceneNumber = 34;
        DataCtrl.instance.data.tileColor = 1;

        objectiveOne.text = "Don't die from the lasers";
        objectiveTwo.text = "Complete the level in under 4 minutes 30 seconds";
        objectiveThree.text = "Use less than 200 taps";
        StarsInPopUpMenu(3);
        DataCtrl.instance.data.whichLevelToCheckForStars = 2;
        LevelSelectPopUp();
    }
    public void level3()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = true;
        // Boss levels (3, 5, 8, 10 and 12) also set kelintasBosas; the other levels leave its
        // previous value in place.
        DataCtrl.instance.data.kelintasBosas = 367;
        sceneToLoad = 64;
        DataCtrl.instance.data.reloadSceneNumber = 64;
        DataCtrl.instance.data.tileColor = 1;

        objectiveOne.text = "Reach the boss";
        objectiveTwo.text = "Use at least one power up";
        objectiveThree.text = "Defeat the boss";
        StarsInPopUpMenu(6);
        DataCtrl.instance.data.whichLevelToCheckForStars = 3;
        LevelSelectPopUp();
    }






    public void level4()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = false;
        sceneToLoad = 94;
        DataCtrl.instance.data.reloadSceneNumber = 94;
        DataCtrl.instance.data.tileColor = 2;

        objectiveOne.text = "Collect at least 80% of CatDollars";
        objectiveTwo.text = "Complete the level in under 5:00 minutes";
        objectiveThree.text = "Lose less than 10 lives";
        StarsInPopUpMenu(9);
        DataCtrl.instance.data.whichLevelToCheckForStars = 4;
        LevelSelectPopUp();
    }
    public void level5()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = true;
        DataCtrl.instance.data.kelintasBosas = 366;
        sceneToLoad = 124;
        DataCtrl.instance.data.reloadSceneNumber = 124;
        DataCtrl.instance.data.tileColor = 2;

        objectiveOne.text = "Reach the boss with more than 15 lives";
        objectiveTwo.text = "Don't use any power up";
        objectiveThree.text = "Defeat the boss";
        StarsInPopUpMenu(12);
        DataCtrl.instance.data.whichLevelToCheckForStars = 5;
        LevelSelectPopUp();
    }
    public void level6()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = false;
        sceneToLoad = 154;
        DataCtrl.instance.data.reloadSceneNumber = 154;
        DataCtrl.instance.data.tileColor = 2;

        objectiveOne.text = "Collect at least 85% of CatDollars";
        objectiveTwo.text = "Complete the level in under 4:45 minutes";
        objectiveThree.text = "Use at least one piece of clothing";
        StarsInPopUpMenu(15);
        DataCtrl.instance.data.whichLevelToCheckForStars = 6;
        LevelSelectPopUp();
    }

    public void level7()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = false;
        sceneToLoad = 184;
        DataCtrl.instance.data.reloadSceneNumber = 184;
        DataCtrl.instance.data.tileColor = 3;

        objectiveOne.text = "Don't die from lasers";
        objectiveTwo.text = "Complete the level in under 5:15 minutes";
        objectiveThree.text = "Use at least 3 power ups";
        StarsInPopUpMenu(18);
        DataCtrl.instance.data.whichLevelToCheckForStars = 7;
        LevelSelectPopUp();
    }
    public void level8()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = true;
        DataCtrl.instance.data.kelintasBosas = 364;
        sceneToLoad = 214;
        DataCtrl.instance.data.reloadSceneNumber = 214;
        DataCtrl.instance.data.tileColor = 3;

        objectiveOne.text = "Use at least 2 pieces of clothing";
        objectiveTwo.text = "Collect at least 90% of CatDollars";
        objectiveThree.text = "Defeat the boss";
        StarsInPopUpMenu(21);
        DataCtrl.instance.data.whichLevelToCheckForStars = 8;
        LevelSelectPopUp();
    }
    public void level9()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = false;
        sceneToLoad = 244;
        DataCtrl.instance.data.reloadSceneNumber = 244;
        DataCtrl.instance.data.tileColor = 3;

        objectiveOne.text = "Use less than 250 taps";
        objectiveTwo.text = "Don't use any power up";
        objectiveThree.text = "Complete the level in under 5:00 minutes";
        StarsInPopUpMenu(24);
        DataCtrl.instance.data.whichLevelToCheckForStars = 9;
        LevelSelectPopUp();
    }
    public void level10()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = true;
        DataCtrl.instance.data.kelintasBosas = 365;
        sceneToLoad = 274;
        DataCtrl.instance.data.reloadSceneNumber = 274;
        DataCtrl.instance.data.tileColor = 4;

        objectiveOne.text = "Collect at least 95% of CatDollars";
        objectiveTwo.text = "Start the level with more than 100 lives";
        objectiveThree.text = "Defeat the boss";
        StarsInPopUpMenu(27);
        DataCtrl.instance.data.whichLevelToCheckForStars = 10;
        LevelSelectPopUp();
    }
    public void level11()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = false;
        sceneToLoad = 304;
        DataCtrl.instance.data.reloadSceneNumber = 304;
        DataCtrl.instance.data.tileColor = 4;
        objectiveOne.text = "Use less than 200 taps";
        objectiveTwo.text = "Complete the level in under 4:45 minutes";
        objectiveThree.text = "Lose less than 15 lives";
        StarsInPopUpMenu(30);
        DataCtrl.instance.data.whichLevelToCheckForStars = 11;
        LevelSelectPopUp();
    }
    public void level12()
    {
        DataCtrl.instance.data.finalRandom = false;
        DataCtrl.instance.data.BossBattleOnThisLevel = true;
        DataCtrl.instance.data.kelintasBosas = 368;
        sceneToLoad = 334;
        DataCtrl.instance.data.reloadSceneNumber = 334;
        DataCtrl.instance.data.tileColor = 4;
        objectiveOne.text = "Collect 100% of CatDollars";
        objectiveTwo.text = "Complete the level in under 5:30 minutes";
        objectiveThree.text = "Defeat the boss without losing any lives";
        StarsInPopUpMenu(33);
        DataCtrl.instance.data.whichLevelToCheckForStars = 12;
        LevelSelectPopUp();
    }
    /// <summary>
    /// Sets up the random run over all levels. whichLevelToCheckForStars 13 is the value
    /// LevelSelectPopUp tests for this mode, finalRandom marks the mode for RandomStartInfo, and
    /// the scene starts at 4, the first level's index. RandomBegin runs here and again from play
    /// through RandomStartInfo.
    /// </summary>
    public void RandomAllLevels()
    {
        DataCtrl.instance.data.BossBattleOnThisLevel = false;
        sceneToLoad = 4;
        DataCtrl.instance.data.reloadSceneNumber = 4;
        DataCtrl.instance.data.tileColor = 1;
        objectiveOne.text = string.Empty;
        objectiveTwo.text = string.Empty;
        objectiveThree.text = string.Empty;
        DataCtrl.instance.data.whichLevelToCheckForStars = 13;

        DataCtrl.instance.data.finalRandom = true;
        DataCtrl.instance.data.canRandomize = true;
        DataCtrl.instance.rangeOfLevels = sceneToLoad;
        DataCtrl.instance.RandomBegin();

        // StarsInPopUpMenu is not called for this mode; all six star images are hidden instead.
        emptyStars[0].enabled = false;
        emptyStars[1].enabled = false;
        emptyStars[2].enabled = false;
        fullStars[0].enabled = false;
        fullStars[1].enabled = false;
        fullStars[2].enabled = false;

        LevelSelectPopUp();
    }
    /// <summary>
    /// Flips hard mode directly, without touching easyModeEnabled or modeText. newAnimationSpeed is
    /// set to 0.8 only when hard mode is turned on.
    /// </summary>
    public void HardModeTest()
    {
        if(DataCtrl.instance.data.hardModeEnabled == false)
        {
            DataCtrl.instance.data.hardModeEnabled = true;
            DataCtrl.instance.data.hardModeAnimation = true;
            DataCtrl.instance.data.newAnimationSpeed = 0.8f;
        }
        else
        {
            DataCtrl.instance.data.hardModeEnabled = false;
            DataCtrl.instance.data.hardModeAnimation = false;
        }
    }

    /// <summary>
    /// Boss buttons set only the scene and tileColor. whichLevelToCheckForStars, finalRandom,
    /// objectives and stars stay as the previous button left them, and LevelSelectPopUp reads
    /// those. The last three share scene 365 and differ only in tileColor.
    /// </summary>
    public void bosynas()
    {
        sceneToLoad = 364;
        DataCtrl.instance.data.reloadSceneNumber = 364;
        DataCtrl.instance.data.tileColor = 1;
        LevelSelectPopUp();
    }
    public void bosynas2()
    {
        sceneToLoad = 365;
        DataCtrl.instance.data.reloadSceneNumber = 365;
        DataCtrl.instance.data.tileColor = 2;
        LevelSelectPopUp();
    }
    public void bosynas3()
    {
        sceneToLoad = 365;
        DataCtrl.instance.data.reloadSceneNumber = 365;
        DataCtrl.instance.data.tileColor = 3;
        LevelSelectPopUp();
    }
    public void bosynas4()
    {
        sceneToLoad = 365;
        DataCtrl.instance.data.reloadSceneNumber = 365;
        DataCtrl.instance.data.tileColor = 4;
        LevelSelectPopUp();
    }

    /// <summary>
    /// Shows three stars from arZvaigzduteUzdirbta[firstStarIndex] and the two after it. The array
    /// must hold at least firstStarIndex + 3 entries. The top index used here is 35.
    /// </summary>
    private void StarsInPopUpMenu(int firstStarIndex)
    {
        // Each of the three slots checks one flag and enables exactly one of its two images.
        if(DataCtrl.instance.data.arZvaigzduteUzdirbta[firstStarIndex] == true)
        {
            emptyStars[0].enabled = false;
            fullStars[0].enabled = true;
        }
        else
        {
            emptyStars[0].enabled = true;
            fullStars[0].enabled = false;
        }

        if (DataCtrl.instance.data.arZvaigzduteUzdirbta[firstStarIndex + 1] == true)
        {
            emptyStars[1].enabled = false;
            fullStars[1].enabled = true;
        }
        else
        {
            emptyStars[1].enabled = true;
            fullStars[1].enabled = false;
        }

        if (DataCtrl.instance.data.arZvaigzduteUzdirbta[firstStarIndex + 2] == true)
        {
            emptyStars[2].enabled = false;
            fullStars[2].enabled = true;
        }
        else
        {
            emptyStars[2].enabled = true;
            fullStars[2].enabled = false;
        }

    }

    public GameObject tutorialTextGO;

    /// <summary>
    /// Prepares and opens the start panel for the last button's choice. When their Text fields are
    /// assigned, difficulty goes back to Medium, random mode to Off and double lives to No, so
    /// toggles from an earlier popup do not carry over.
    /// </summary>
    public void LevelSelectPopUp()
    {
        // Only level 1 shows the tutorial text; any other value hides it.
        if(DataCtrl.instance.data.whichLevelToCheckForStars == 1 && tutorialTextGO != null)
        {
            tutorialTextGO.SetActive(true);
        }
        else if(tutorialTextGO != null)
        {
            tutorialTextGO.SetActive(false);
        }


        // Scene 334 is level 12, and only its popup uses font size 29 for the third objective.
        if(sceneToLoad == 334)
        {
            objectiveThree.fontSize = 29;
        }
        else
        {
            objectiveThree.fontSize = 30;
        }

        // 13 is the random-all value from RandomAllLevels; it changes the heading and shows the
        // planet menu instead of hiding it.
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 13)
        {
            objectives.text = "Style";
        }
        else
        {
            objectives.text = "Objectives:";
        }

        if (randomModePlanetUMeniu != null && DataCtrl.instance.data.whichLevelToCheckForStars == 13)
        {
            randomModePlanetUMeniu.AtradinamMeniu();
        }
        else
        {
            if (randomModePlanetUMeniu != null)
            {
                // tileColorRandom is cleared only here: when the planet menu exists and the mode
                // is not random-all.
                DataCtrl.instance.data.tileColorRandom = false;
                randomModePlanetUMeniu.NejungiamMeniu();
            }
              
        }

        
        if (modeText!=null)
        {
            DataCtrl.instance.data.easyModeEnabled = false;
            DataCtrl.instance.data.hardModeEnabled = false;
            modeText.text = "Medium";
            DataCtrl.instance.data.hardModeAnimation = false;

        }
        // The random toggle is offered only for a level whose arKarunaUzdirbta entry is true, and
        // never in random-all mode. Disabled text is drawn grey (133, 133, 133) and enabled text
        // white.
        if (randomModeEnableDisable != null)
        {
            if (DataCtrl.instance.data.finalRandom == true)
            {
                btnRandom.interactable = false;
                txtRandomMode.color = new Color32(133, 133, 133, 255);
                txtRandomEnableDisable.color = new Color32(133, 133, 133, 255);
            }
            else
            {

                // Reads arKarunaUzdirbta at index whichLevelToCheckForStars - 1. The value must be
                // 1 to 12; random-all (13) sets finalRandom and is handled above.
                if (DataCtrl.instance.data.arKarunaUzdirbta[DataCtrl.instance.data.whichLevelToCheckForStars - 1] == true)
                {
                    txtRandomMode.color = new Color32(255, 255, 255, 255);
                    txtRandomEnableDisable.color = new Color32(255, 255, 255, 255);
                    btnRandom.interactable = true;
                }
                else
                {
                    btnRandom.interactable = false;
                    txtRandomMode.color = new Color32(133, 133, 133, 255);
                    txtRandomEnableDisable.color = new Color32(133, 133, 133, 255);
                }


            }


            // Random mode starts Off on each opening that has this Text assigned, whatever the
            // button state.
            DataCtrl.instance.data.loadRandomized = false;

            randomModeEnableDisable.text = "Off";
        }
        if(doubleLivesYesNo!=null)
        {
            DataCtrl.instance.data.doubLivesEnabled = false;
            doubleLivesYesNo.text = "No";
        }


        // Opening assumes startPanels and startPanelsAnimator are assigned whenever overlay is.
        // ExitStartPanels and play clear this animator bool to close the panel.
        if (overlay != null)
        {
            overlay.SetActive(true);
            startPanels.SetActive(true);
            startPanelsAnimator.SetBool("PirkimoPatvirtinimas", true);
        }

        
    }

    /// <summary>
    /// Called from play after sceneToLoad is fixed. For random-all, it sets randomRange to 360,
    /// turns finalRandom off and forces loadRandomized on. For a single level, randomRange is 30
    /// and loadRandomized keeps what RandomModeEnabler left. Both paths then pass the chosen scene
    /// to RandomBegin as rangeOfLevels.
    /// </summary>
    private void RandomStartInfo()
    {
        if(DataCtrl.instance.data.finalRandom == true)
        {


            DataCtrl.instance.data.randomRange = 360;

            DataCtrl.instance.data.finalRandom = false;
            DataCtrl.instance.data.loadRandomized = true;

        }
        else
        {
            DataCtrl.instance.data.randomRange = 30;
        }
        
        DataCtrl.instance.data.canRandomize = true;
        DataCtrl.instance.rangeOfLevels = sceneToLoad;
        DataCtrl.instance.RandomBegin();
    }

    /// <summary>
    /// Each navigation button only sets the nextScreen code and starts the fade; the scene change
    /// itself happens in FadeAndLoadScene.
    /// </summary>
    public void LevelSelectMenu()
    {
        nextScreen = 1;
        StartCoroutine(FadeAndLoadScene());
    }
    public void MainMenu()
    {
        nextScreen = 3;
        StartCoroutine(FadeAndLoadScene());
    }
    public void Store()
    {
        nextScreen = 2;
        StartCoroutine(FadeAndLoadScene());
    }
    public void Settings()
    {
        nextScreen = 4;
        StartCoroutine(FadeAndLoadScene());
    }
    public void BuyExtra()
    {
        nextScreen = 6;
        StartCoroutine(FadeAndLoadScene());
    }
    /// <summary>
    /// Closes the start panel and undoes the random, easy, double-lives and random-all choices, so
    /// a later play does not use them. Hard mode is left as set; LevelSelectPopUp resets it on the
    /// next opening when modeText is assigned. The info tab is closed, so the next popup starts on
    /// stars and objectives.
    /// </summary>
    public void ExitStartPanels()
    {
        InfoEnabled = false;
        if (InfoExplainedGO != null)
        {
            InfoExplainedGO.SetActive(false);
            star1GO.SetActive(true);
            star2GO.SetActive(true);
            star3GO.SetActive(true);
            ObjectiveGO.SetActive(true);
        }

        overlay.SetActive(false);
        startPanelsAnimator.SetBool("PirkimoPatvirtinimas", false);
        DataCtrl.instance.data.loadRandomized = false;

        DataCtrl.instance.data.easyModeEnabled = false;
        DataCtrl.instance.data.doubLivesEnabled = false;
        DataCtrl.instance.data.finalRandom = false;
        // startPanels stays active for 0.4 s of scaled time after the animator bool is cleared,
        // then is switched off; with timeScale 0 this wait would not end.
        StartCoroutine(resumeStartPanelMenu());
    }

    public void ExitMenu()
    {
        overlay.SetActive(true);
        // IsApacios 1 goes with opening a panel and 2 with closing it, matching the achievement
        // methods below.
        exitMenuPanel.SetInteger("IsApacios", 1);
    }

    public void ShowAchievementsMenu()
    {
        overlay.SetActive(true);
        achievementsPanel.SetInteger("IsApacios", 1);
    }
    public void HideAchievemetnsMenu()
    {
        overlay.SetActive(false);
        achievementsPanel.SetInteger("IsApacios", 2);
    }
    public void ExitGame()
    {
        nextScreen = 5;
        StartCoroutine(FadeAndLoadScene());
    }
    public void cancelExitMenu()
    {
        
        overlay.SetActive(false);
        exitMenuPanel.SetInteger("IsApacios", 2);
        StartCoroutine(resumeExitingMenu());
    }

    IEnumerator resumeStartPanelMenu()
    {
        yield return new WaitForSeconds(0.4f);
        startPanels.SetActive(false);
    }
    IEnumerator resumeExitingMenu()
    {
        yield return new WaitForSeconds(0.4f);
    }

    public void SaveData()
    {
        DataCtrl.instance.SaveData();
    }


    /// <summary>
    /// Fades the screen, waits until fadedOUT is true, then loads the scene chosen by nextScreen. A
    /// FadingScreenCtrl must exist in the scene, or the next line throws.
    /// </summary>
    IEnumerator FadeAndLoadScene()
    {
        FadingScreenCtrl fadingScreen = FindObjectOfType(typeof(FadingScreenCtrl)) as FadingScreenCtrl;

        fadingScreen.FadeINCaller();

        // WaitUntil is checked every frame and does not depend on timeScale, so it also completes
        // while the game is paused. If fadedOUT never turns true, the coroutine waits forever and
        // nothing loads.
        yield return new WaitUntil(() => fadingScreen.fadedOUT == true);




        // Every branch except 0 and 5 sets timeScale back to 1. The play path therefore loads
        // scene 3 with timeScale still 0.
        Time.timeScale = 0;
        if (nextScreen == 0)
        {
            SceneManager.LoadScene(3);
            DataCtrl.instance.ActivateBackgroundMusic();
        }
        else if(nextScreen==1)
        {
            Time.timeScale = 1;


            // showKomiksa is cleared before scene 374 loads, so that scene is shown once and later
            // calls go to scene 2.
            if (DataCtrl.instance.data.showKomiksa == true)
            {
                DataCtrl.instance.data.showKomiksa = false;
                SceneManager.LoadScene(374);
            }
            else
            {
                SceneManager.LoadScene(2);
            }

            
        }
        else if(nextScreen == 2)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(1);
        }
        else if (nextScreen == 3)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(372);
        }
        else if (nextScreen == 4)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(370);
        }
        else if (nextScreen == 5)
        {
            Application.Quit();
        }
        else if(nextScreen == 6)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(375);
        }
    }

    /// <summary>
    /// Difficulty is held in two flags, and Medium means both are false. This method steps one
    /// notch toward easy: Hard becomes Medium, Medium becomes Easy, and Easy stays Easy.
    /// </summary>
    public void ChangeToEasyMed()
    {
        if(DataCtrl.instance.data.hardModeEnabled == true)
        {
            DataCtrl.instance.data.hardModeEnabled = false;
            DataCtrl.instance.data.hardModeAnimation = false;
            modeText.text = "Medium";
        }
        else if ((DataCtrl.instance.data.hardModeEnabled == false) && (DataCtrl.instance.data.easyModeEnabled == false))
        {
            DataCtrl.instance.data.easyModeEnabled = true;
            modeText.text = "Easy";
        }
    }
    /// <summary>
    /// Mirrors ChangeToEasyMed toward hard: from Easy, two presses give Medium, then Hard.
    /// newAnimationSpeed is set to 0.8 only on entering Hard.
    /// </summary>
    public void ChangeToHardMed()
    {
        if (DataCtrl.instance.data.easyModeEnabled == true)
        {
            DataCtrl.instance.data.easyModeEnabled = false;
            modeText.text = "Medium";

        }
        else if ((DataCtrl.instance.data.easyModeEnabled == false) && (DataCtrl.instance.data.hardModeEnabled == false))
        {
            DataCtrl.instance.data.hardModeEnabled = true;
            DataCtrl.instance.data.hardModeAnimation = true;
            DataCtrl.instance.data.newAnimationSpeed = 0.8f;
            modeText.text = "Hard";
        }
    }
    /// <summary>
    /// Flips loadRandomized, but it can be turned on only while finalRandom is false. This keeps
    /// the random-all setup from being changed here.
    /// </summary>
    public void RandomModeEnabler()
    {
        if (DataCtrl.instance.data.loadRandomized == true)
        {
            DataCtrl.instance.data.loadRandomized = false;
            randomModeEnableDisable.text = "Off";
        }
        else if(DataCtrl.instance.data.finalRandom == false)
        {
            DataCtrl.instance.data.loadRandomized = true;
            randomModeEnableDisable.text = "On";
        }

    }
    /// <summary>
    /// CheckIfAdShouldPlay reads this flag to choose between starting at once and showing a
    /// rewarded ad.
    /// </summary>
    public void DoubleLives()
    {
        if(DataCtrl.instance.data.doubLivesEnabled == true)
        {
            DataCtrl.instance.data.doubLivesEnabled = false;
            doubleLivesYesNo.text = "No";
        }
        else
        {
            DataCtrl.instance.data.doubLivesEnabled = true;
            doubleLivesYesNo.text = "Yes";
        }
    }

    public GameObject exitMenuBool;

    /// <summary>
    /// Each call flips InfoEnabled and swaps the view. When it is on, the three stars and the
    /// objectives are hidden and InfoExplainedGO is shown; when it is off, the reverse.
    /// </summary>
    public void InfoTab()
    {
        if(InfoEnabled == true)
        {
            InfoEnabled = false;
        }
        else if(InfoEnabled == false)
        {
            InfoEnabled = true;
        }

        
        if(InfoEnabled == true)
        {
            star1GO.SetActive(false);
            star2GO.SetActive(false);
            star3GO.SetActive(false);
            ObjectiveGO.SetActive(false);
            InfoExplainedGO.SetActive(true);
        }
       else if(InfoEnabled == false)
        {
            star1GO.SetActive(true);
            star2GO.SetActive(true);
            star3GO.SetActive(true);
            ObjectiveGO.SetActive(true);
            InfoExplainedGO.SetActive(false);
        }

    }


}
