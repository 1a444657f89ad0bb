/*
 * Routes UI button actions to shared singletons: game flow goes to GameCtrl.instance, flags go
 * into DataCtrl.instance.data, ads go to UnityAdsCtrl, leaderboards go to PlayGamesScript, and
 * scene reloads go to a SceneManageris found in Start. Several methods set a data flag or
 * reloadPressed first and only then trigger the action, so that value is already in place when the
 * action runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Router : MonoBehaviour {
    /// <summary>
    /// Stays null until Start runs, or if the scene has no SceneManageris; every method that uses
    /// it would then throw.
    /// </summary>
    private SceneManageris sceneManageris;
    void Start() {
        sceneManageris = FindObjectOfType(typeof(SceneManageris)) as SceneManageris;
    }

    public void ShowPausePanel()
    {
        GameCtrl.instance.ShowPausePanel();
    }
    public void HidePausePanel()
    {
        GameCtrl.instance.HidePausePanel();
    }

    public void ReloadingScene()
    {
        // Set before ReloadENDLevels so that call sees true; GoToMenu sets it false before the
        // same call.
        sceneManageris.reloadPressed = true;
        sceneManageris.ReloadENDLevels();
        GameCtrl.instance.ReloadingScene();
    }
    public void btnReloadScene()
    {
        sceneManageris.ReloadPress();
        GameCtrl.instance.ReloadingScene();
    }
    

    public void btnReloadSceneSuAd()
    {
        // Written to shared data before the reload starts, so the flag is already set when it
        // runs.
        DataCtrl.instance.data.reikiaRodytAdNesPralose = true;
        sceneManageris.ReloadPress();
        GameCtrl.instance.ReloadingScene();            
    }
    public void StartingData()
    {
        GameCtrl.instance.StartingData();
    }
    public void GoToMenu()
    {
        sceneManageris.reloadPressed = false;
        sceneManageris.ReloadENDLevels();
        GameCtrl.instance.ReloadingScene();
       
    }
    public void GoToMenuSuAd()
    {
        DataCtrl.instance.data.reikiaRodytAdNesPralose = true;
        sceneManageris.reloadPressed = false;
        sceneManageris.ReloadENDLevels();
        GameCtrl.instance.ReloadingScene();
    }
    public void StartingDataDelayed()
    {
        StartCoroutine(TapsAndLivesReset());
    }
    public void SkipScene()
    {
        sceneManageris.SkipScene();
    }
    public void ResetScene()
    {
        sceneManageris.ResetScene();
    }
    private IEnumerator TapsAndLivesReset()
    {
        // GameCtrl.StartingData runs 0.3 seconds after the button press, not at once.
        yield return new WaitForSeconds(0.3f);
        GameCtrl.instance.StartingData();
    }
    public void DiedAndNoSecondChance()
    {
        GameCtrl.instance.DiedAndNoSecondChance();
    }
    public void Extra15LivesForAd()
    {
        // The extra-lives flag is set only if no extra-lives ad was watched yet and giveUpBonus is
        // false; the ad is shown either way.
        if (DataCtrl.instance.data.diedAndWatchedAdForExtraLives < 1 && !DataCtrl.instance.data.giveUpBonus)
        {
            DataCtrl.instance.data.get15ExtraLives = true;
        }
        UnityAdsCtrl.instance.ShowRewardedVideoAdUnity();
    }
    public void DoubleCatDollars()
    {
        // The flag is set before the ad is shown, so it is already in data when the ad finishes.
        DataCtrl.instance.data.doubleCatDollars= true;
        UnityAdsCtrl.instance.ShowRewardedVideoAdUnity();
    }
    public void ShowCurrentLevelLeaderboard()
    {
        PlayGamesScript.ShowCustomLeaderboard();
    }
    public void GiveUp()
    {
        GameCtrl.instance.DidNotChooseGiveU();
    }
}
