using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the ads and hands out the rewards that the caller asked for through the data flags. Kept
/// across scenes like DataCtrl.
/// </summary>
public class UnityAdsCtrl : MonoBehaviour
{
    public static UnityAdsCtrl instance;

    public string gameId;
    public string videoPlacement = "video";
    public string rewardedVideoPlacement = "rewardedVideo";
    public bool testMode;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        Advertisement.Initialize(gameId, testMode);
    }

    /// <summary>
    /// The ad after a loss; menu waits for reikiaRodytAdNesPralose to clear.
    /// </summary>
    public void ShowVideoAdUnity()
    {
        Advertisement.Show(videoPlacement, new ShowOptions { resultCallback = VideoAdEnded });
    }

    void VideoAdEnded(ShowResult result)
    {
        DataCtrl.instance.data.reikiaRodytAdNesPralose = false;
        Time.timeScale = 1;
    }

    public void ShowRewardedVideoAdUnity()
    {
        Advertisement.Show(rewardedVideoPlacement, new ShowOptions { resultCallback = RewardedVideoAdEnded });
    }

    /// <summary>
    /// Only a finished ad gives the reward; the request flags are cleared either way.
    /// </summary>
    void RewardedVideoAdEnded(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            DataCtrl.instance.data.howManyAdsWatched++;
            UIScript.Instance.UnlockAdsWatched();

            if (DataCtrl.instance.data.get15ExtraLives)
            {
                // GameCtrl.Update turns this into 15 lives.
                DataCtrl.instance.data.gotTheExtraLives = true;
                DataCtrl.instance.data.diedAndWatchedAdForExtraLives++;
            }
            else if (DataCtrl.instance.data.doubleCatDollars)
            {
                DataCtrl.instance.data.catDollars += DataCtrl.instance.data.catDollarsTotalThisLevel;
                DataCtrl.instance.data.alreadyDoubledCatDollars = true;
                GameCtrl.instance.gotExtraCatDollars();
            }
            else if (DataCtrl.instance.data.doubLivesEnabled)
            {
                // menu.Update starts the level, and StartingData doubles the lives.
                DataCtrl.instance.data.doubleTheLives = true;
                DataCtrl.instance.data.calculateTotalLivesLostWithBonus = true;
                DataCtrl.instance.data.timeToStartTheGame = true;
            }
            else if (DataCtrl.instance.data.didYouReachTheBoss)
            {
                // The skip-the-boss offer ends the level with the boss not beaten.
                GameCtrl.instance.LevelCompleted();
            }
        }

        DataCtrl.instance.data.get15ExtraLives = false;
        DataCtrl.instance.data.doubleCatDollars = false;
    }

    /// <summary>
    /// The reward button works only while a rewarded ad is ready; until then the loading text shows.
    /// </summary>
    public void CheckIfRewardedVideoAdLoadedUnity()
    {
        StartCoroutine(WaitForRewardedVideo());
    }

    IEnumerator WaitForRewardedVideo()
    {
        GameCtrl.instance.btnRewardVideo.interactable = false;
        GameCtrl.instance.adStillLoadingText.enabled = true;
        yield return new WaitUntil(() => Advertisement.IsReady(rewardedVideoPlacement));
        GameCtrl.instance.btnRewardVideo.interactable = true;
        GameCtrl.instance.adStillLoadingText.enabled = false;
    }
}
