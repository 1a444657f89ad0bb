/*
 * Keeps one GameData object alive across scenes. It loads the data from a binary file when
 * enabled, writes defaults on the first run, and saves on disable and on quit. Unity calls Awake,
 * then OnEnable (which loads), then Start, so Start's life reset and volume setting act on the
 * loaded data. It also draws level numbers without repeats from a pool that RandomBegin refills.
 * The music fade-in and fade-out coroutines share the deactivateMusic flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class DataCtrl : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioSource soundSource;

    public static DataCtrl instance;
    public GameData data;
    public AudioClip bosoMuzika;
    public AudioClip reguliariMuzika;
    /// <summary>
    /// Holds the level numbers not yet drawn since the last RandomBegin; RandomLevel removes each
    /// one it draws.
    /// </summary>
    private List<int> randomLevelPool = new List<int>();
    [HideInInspector]
    public List<int> catDollarsList = new List<int>();
    private string dataFilePath;
    private BinaryFormatter bf;
    public int randomNumber;
    private int randomPicks;
    public int sceneForLoading;
    public int rangeOfLevels;
    public int listLength;
    private float laikas;
    private bool deactivateMusic;
    private Coroutine musicFadeOut;

    private void Awake()
    {// singleton pattern
        useGUILayout = false;
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        bf = new BinaryFormatter();
        dataFilePath = Application.persistentDataPath + "/game.dat";

    }

    void Start()
    {
        data.BossBattleOnThisLevel = false;
        // Resets lives every time this object starts, overwriting the loaded value, and saves.
        StartingLives();
        audioSource.volume = instance.data.musicVolume;
    }

    public void RandomBegin()
    {
        randomLevelPool.RemoveAll(item => true);
        // Fills the pool from rangeOfLevels up to rangeOfLevels + randomRange - 1; for example, 5
        // and 3 give 5, 6 and 7.
        for (int k = rangeOfLevels; k < (rangeOfLevels + data.randomRange); k++)
        {
            randomLevelPool.Add(k);
        }
        randomPicks = 0;
    }

    public void RandomLevel()
    {
        // Draws without repeats until randomRange picks are made. After that, or when randomizing
        // is off, randomNumber keeps its last value and the same scene is chosen again.
        if (data.canRandomize == true && randomPicks < data.randomRange)
        {
            randomPicks++;
            int pos = UnityEngine.Random.Range(0, randomLevelPool.Count);
            randomNumber = randomLevelPool[pos];
            randomLevelPool.RemoveAt(pos);
        }
        sceneForLoading = randomNumber;
    }

    public void RefreshData()
    {
        if (File.Exists(dataFilePath))
        {
            using (FileStream file = File.Open(dataFilePath, FileMode.Open))
            {
                data = (GameData)bf.Deserialize(file);
            }

            // A stored 100 is rewritten to 175 on every load; other values stay as saved.
            if (data.gyvybiuKaina == 100)
            {
                data.gyvybiuKaina = 175;
            }

            data.howManyTimesTheGameWasStarted++;//VIS STARTUOJANT ZAIDIMA vienu skaiciumi didina starts is eiles
            data.reikiaRodytAdNesPralose = false;
        }
        else
            //pirma kart paleides programa init duomenis
        {
            // Fields not set here keep whatever values data already holds.
            data.tapsCount = 0;
            data.lives = 10;
            data.startingLivesStoreBonus = 0;
            data.catDollars = 0;
            data.savedTapsCount = 0;
            data.SkipScene = 0;

            data.arNupirktaSpalva = new bool[9];
            data.arNupirktaSpalva[0] = true;
            data.arNupirktasPriedas = new bool[23];
            data.arNupirktasPriedas[0] = true;
            data.arNupirktasKostiumas = new bool[5];
            data.arNupirktasKostiumas[0] = true;
            data.arZvaigzduteUzdirbta = new bool[36];
            data.arKarunaUzdirbta = new bool[12];

            data.arJauGavoAchievementUzPilanLygosBaigima = new bool[13];
            data.kiekLivesBonusuPirkta = 0;
            data.ScreenX = 1664;
            data.ScreenY = 936;
            data.targetFPS = 60;
            data.howManyLevelsUnlocked = 0;
            data.musicVolume = 0.4f;
            data.soundVolume = 1;
            data.totalTimePlayed = 0;
            data.showKomiksa = true;

            // Writes the defaults at once, so the next run takes the load branch.
            SaveData();
        }
    }

    public void SaveData()
    {
        FileStream file = File.Create(dataFilePath);
        bf.Serialize(file, data);
        file.Close();
    }

    public void LoadData()
    {
        // Unlike RefreshData, this only reloads: it changes no counters and does nothing when the
        // file is missing.
        if (File.Exists(dataFilePath))
        {
            using (FileStream file = File.Open(dataFilePath, FileMode.Open))
            {
                data = (GameData)bf.Deserialize(file);
            }
        }
    }

    void OnEnable()
    {
        RefreshData();
    }

    void OnDisable()
    {
        SaveTimeBeforeQuitting();
        SaveData();
    }

    /// <summary>
    /// Unity calls this before OnDisable on quit, so the data is saved twice, and the second save
    /// has the session time added.
    /// </summary>
    void OnApplicationQuit()
    {
        data.reikiaRodytAdNesPralose = false;
        SaveData();
    }

    public void StartingLives()
    {
        // For example, a store bonus of 3 gives 13 lives.
        data.lives = (10 + instance.data.startingLivesStoreBonus);
        SaveData();
    }

    public void CheckCatDollarsListLength()
    {
        // Adds to the running total instead of replacing it, so repeated calls keep growing
        // listLength.
        listLength = listLength + catDollarsList.Count;
    }


    public void ActivateBackgroundMusic()
    {
        // A fade-out still running from DeactivateBackgroundMusic would pull the volume back down
        // and then switch the music off.
        if (musicFadeOut != null) StopCoroutine(musicFadeOut);
        deactivateMusic = false;
        audioSource.clip = reguliariMuzika;
        audioSource.enabled = true;
        StartCoroutine(GarsejaMuzika());
    }

    public void DeactivateBackgroundMusic()
    {
        deactivateMusic = true;
        musicFadeOut = StartCoroutine(TylstaMuzika());
    }

    void SaveTimeBeforeQuitting()
    {
        data.totalTimePlayed = data.totalTimePlayed + Time.realtimeSinceStartup;
    }

    public void PeriodicTimeCheck()
    {
        laikas = data.totalTimePlayed + Time.realtimeSinceStartup;
    }

    public IEnumerator GarsejaMuzika()
    {
        // Starts from silence and rises by 0.07 every 0.05 s of real time, so it also runs while
        // timeScale is 0. With musicVolume 0.4 it stops at about 0.42 after six steps.
        audioSource.volume = 0;

        while (audioSource.volume < data.musicVolume)
        {
            audioSource.volume += 0.07f;
            yield return new WaitForSecondsRealtime(0.05f);
        }
    }

    public IEnumerator TylstaMuzika()
    {
        while (audioSource.volume > 0)
        {
            audioSource.volume -= 0.07f;
            yield return new WaitForSecondsRealtime(0.05f);
        }

        // Skipped when ActivateBackgroundMusic has cleared the flag, so music that was turned back
        // on is not switched off.
        if (deactivateMusic == true)
        {
            deactivateMusic = false;
            audioSource.enabled = false;
            soundSource.Stop();
        }
    }

}
