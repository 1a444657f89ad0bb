/*
 * Keeps one persistent instance that other code calls to unlock achievements and to open the
 * achievement and leaderboard screens. Each Unlock method reads one counter from
 * DataCtrl.instance.data. When that counter meets a threshold, it passes a fixed achievement ID to
 * PlayGamesScript.UnlockAchievement. Most of these methods test for an exact value, so the call
 * must come while the counter equals the threshold. The time, bought-lives and cat-dollar methods
 * test ranges instead. No method here changes any counter.
 */
using UnityEngine;

public class UIScript : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to reach Start. The private setter means only this class assigns
    /// it.
    /// </summary>
    public static UIScript Instance { get; private set; }

    void Start()
    {
        // A later copy destroys its whole GameObject, so Instance stays the first one. Because
        // this happens in Start, Instance is null until the first copy's Start has run.
        if (Instance == null)
        {
            Instance = this;
            // Keeping the object across scene loads lets the same Instance serve every scene.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void UnlockLivesAchievements()
    {
        // Thresholds are exact: called when totalLivesLost is 1, 100, 500, 1000, 2500, 5000 or
        // 10000, it sends that tier's ID. A call at 101 sends nothing. A counter that steps past a
        // threshold between calls never matches it. Nothing records what was sent, so a repeated
        // call at the same value sends the same ID again.
        switch (DataCtrl.instance.data.totalLivesLost)
        {
            case 1:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAH");

                    break;
                }
            case 100:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAI");

                    break;
                }
            case 500:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAJ");

                    break;
                }
            case 1000:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAK");

                    break;
                }
            case 2500:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAL");

                    break;
                }
            case 5000:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAM");

                    break;
                }
            case 10000:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAN");

                    break;
                }
        }
      
    }

    public void UnlockBossAchievements()
    {

        // kelintasBosas is matched against five specific values, each with its own ID. Any other
        // value sends nothing.
        switch (DataCtrl.instance.data.kelintasBosas)
        {
            case 367:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAC");

                    break;
                }
            case 366:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAD");

                    break;
                }
            case 364:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAE");

                    break;
                }
            case 365:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAF");

                    break;
                }
            case 368:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAG");

                    break;
                }
        }

        
    }

    public void UnlockExplosionAchievements()
    {

        // Uses the same exact-match pattern, at 1, 25, 100, 200 and 500 explosions.
        switch (DataCtrl.instance.data.howManyTimesExploded)
        {
            case 1:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAO");

                    break;
                }
            case 25:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAP");

                    break;
                }
            case 100:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAQ");

                    break;
                }
            case 200:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAR");

                    break;
                }
            case 500:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAS");

                    break;
                }
        }
       
    }

    public void UnlockSpikesAchievements()
    {

        // Spike counter thresholds are exact values: 1, 100, 500, 1000 and 2500.
        switch (DataCtrl.instance.data.howManyTimesSpikes)
        {
            case 1:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA7");
                    break;
                }
            case 100:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA8");
                    break;
                }
            case 500:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA9");
                    break;
                }
            case 1000:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA-");
                    break;
                }
            case 2500:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA_");
                    break;
                }
        }

        
    }

    public void UnlockLaserAchievements()
    {

        // The laser counter uses the same five exact thresholds as the spike counter.
        switch (DataCtrl.instance.data.howManyTimesGotHitByLaser)
        {
            case 1:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAY");
                    break;
                }
            case 100:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAZ");
                    break;
                }
            case 500:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAa");
                    break;
                }
            case 1000:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAb");
                    break;
                }
            case 2500:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAc");
                    break;
                }
        }
    }

    public void UnlockTimeAchievement()
    {
        // Adds the saved total to the seconds since the app started, then truncates to int. Only
        // the band containing that value sends its ID. For example, 500 saved plus 3500 elapsed
        // gives 4000, which lies in 3600 to 10799 and sends only the second ID. Below 600 nothing
        // is sent.
        float time = DataCtrl.instance.data.totalTimePlayed + Time.realtimeSinceStartup;

        if ((int)time >= 600 && (int)time < 3600)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAT");
        }
        else if ((int)time >= 3600 && (int)time < 10800)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAU");
        }
        else if ((int)time >= 10800 && (int)time < 25200)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAV");
        }
        else if ((int)time >= 25200 && (int)time < 72000)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAW");
        }
        else if ((int)time >= 72000)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAX");
        }
    }

    public void UnlockBoughtLivesAchievement()
    {
        // startingLivesStoreBonus from 10 to 49 sends the first ID, 100 to 199 the second, and 500
        // or more the third. Values in between, such as 60 or 300, send none.
        if (DataCtrl.instance.data.startingLivesStoreBonus >= 10 && DataCtrl.instance.data.startingLivesStoreBonus < 50)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA1");
        }
        else if (DataCtrl.instance.data.startingLivesStoreBonus >= 100 && DataCtrl.instance.data.startingLivesStoreBonus < 200)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA2");
        }
        else if (DataCtrl.instance.data.startingLivesStoreBonus >= 500)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA3");
        }
    }

    public void UnlockAdsWatched()
    {
        // The ads counter thresholds are exact: 1, 10, 50, 100 and 200.
        switch (DataCtrl.instance.data.howManyAdsWatched)
        {
            case 1:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhBD");
                    break;
                }
            case 10:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhBE");
                    break;
                }
            case 50:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhBF");
                    break;
                }
            case 100:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhBG");
                    break;
                }
            case 200:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhBH");
                    break;
                }
        }
    }

    public void UnlockCatDollarsAchievements()
    {
        // Each tier fires only while catDollarsAllTime lies in a 10-wide window starting at its
        // threshold, for example 250 to 259. If the total goes from 245 to 262 between calls, it
        // misses that window. The first tier covers 1 to 9.
        if (DataCtrl.instance.data.catDollarsAllTime > 0 && DataCtrl.instance.data.catDollarsAllTime < 10)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAd");
        }
        else if (DataCtrl.instance.data.catDollarsAllTime >= 250 && DataCtrl.instance.data.catDollarsAllTime < 260)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAe");
        }
        else if (DataCtrl.instance.data.catDollarsAllTime >= 750 && DataCtrl.instance.data.catDollarsAllTime < 760)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAf");
        }
        else if (DataCtrl.instance.data.catDollarsAllTime >= 1500 && DataCtrl.instance.data.catDollarsAllTime < 1510)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAg");
        }
        else if (DataCtrl.instance.data.catDollarsAllTime >= 3000 && DataCtrl.instance.data.catDollarsAllTime < 3010)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAh");
        }
        else if (DataCtrl.instance.data.catDollarsAllTime >= 4500 && DataCtrl.instance.data.catDollarsAllTime < 4510)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAi");
        }
        else if (DataCtrl.instance.data.catDollarsAllTime >= 6000 && DataCtrl.instance.data.catDollarsAllTime < 6010)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAj");
        }
        else if (DataCtrl.instance.data.catDollarsAllTime >= 7000 && DataCtrl.instance.data.catDollarsAllTime < 7010)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAk");
        }
        else if (DataCtrl.instance.data.catDollarsAllTime >= 8500 && DataCtrl.instance.data.catDollarsAllTime < 8510)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAl");
        }
        else if (DataCtrl.instance.data.catDollarsAllTime >= 10000 && DataCtrl.instance.data.catDollarsAllTime < 10010)
        {
            PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAm");
        }
    }

    public void UnlockCostumesAchievements()
    {
        // The costume count matches exactly at 1, 2 and 4.
        switch (DataCtrl.instance.data.howManyCostumesBought)
        {
            case 1:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAn");
                    break;
                }
            case 2:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAq");
                    break;
                }
            case 4:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAr");
                    break;
                }
        }
     }

    public void UnlockColorAchievements()
    {

        // The colour count matches exactly at 1, 4 and 8.
        switch (DataCtrl.instance.data.howManyColorsBought)
        {
            case 1:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA4");
                    break;
                }
            case 4:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA5");
                    break;
                }
            case 8:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA6");
                    break;
                }
        }
    }

    public void UnlockAccessoriesAchievements()
    {

        // The accessory count matches exactly at 1, 6 and 22.
        switch (DataCtrl.instance.data.howManyAccessoriesBought)
        {
            case 1:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAv");
                    break;
                }
            case 6:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAw");
                    break;
                }
            case 22:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAx");
                    break;
                }
        }
    }

    public void UnlockTotalBoughtAchievements()
    {
        // The total-purchases count matches exactly at 10, 50 and 100.
        switch(DataCtrl.instance.data.totalThingsBought)
        {
            case 10:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAy");
                    break;
                }
            case 50:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAz");
                    break;
                }
            case 100:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhA0");
                    break;
                }
        }
    }

    public void UnlockLevelsAchievements()
    {
        // The unlocked-level count matches exactly at 3, 9 and 12.
        switch (DataCtrl.instance.data.howManyLevelsUnlocked)
        {
            case 3:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAs");
                    break;
                }
            case 9:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAt");
                    break;
                }
            case 12:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhAu");
                    break;
                }
        }
    }

    public void UnlockEpicnessAchievements()
    {
        // The fully-completed-level count matches exactly at 1, 6 and 12.
        switch (DataCtrl.instance.data.howManyLevelsFullyCompleted)
        {
            case 1:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhBA");
                    break;
                }
            case 6:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhBB");
                    break;
                }
            case 12:
                {

                    PlayGamesScript.UnlockAchievement("CggIocW-0hEQAhBC");
                    break;
                }
        }
    }

    public void ShowAchievements()
    {
        // Both Show methods pass straight to PlayGamesScript with no checks of their own.
        PlayGamesScript.ShowAchievementsUI();
    }

    public void ShowLeaderboards()
    {
        PlayGamesScript.ShowLeaderboardsUI();
    }

    public void ShowSpecificLeaderboard()
    {
    }
}
