/*
 * Exercises the game's store, the cat's worn look, app-store CatDollar packs, rewarded ads, Play
 * Games scores and achievements, and the rate-us prompt, driving the game scripts through the
 * World base class. Each fact starts on a fresh data folder with the boot scene loaded, so saved
 * state is not carried between tests. Static flags such as Platform or
 * Advertisement.StandInAdsLoaded are set back in finally blocks so later tests see their usual
 * values. Purchases are checked on the live objects and again after LoadData or Restart reads the
 * saved data back, which shows the store saves as it sells.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.StandInHost;

/// <summary>The store, the cat's look, app-store packs, ads, achievements and leaderboards, rate-us.</summary>
public class ShopTests : World
{
    [Fact]
    public void StoreButtonsBuyWithCatDollarsAndWearOwnedItemsForFree()
    {
        var d = Data;
        // 675 is exactly the six buys below: five items at 100 each plus the lives pack at 175
        // (675 - 500 = 175), so the last purchase leaves 0.
        d.catDollars = 675;
        Load(Scenes.Store);
        // Load already runs one frame for the scene to come in; this second Step lets the scene's
        // Start fill in the label.
        Step();
        var label = Find<menu>().catDollarzAmount;
        Assert.Equal("675", label.text);

        // Each call is the button's own handler, the same one a click runs; the button is found by
        // its GameObject name.
        StoreButton("Spalva1").Pirkimas();
        StoreButton("Priedas1").PirkimasPriedas();
        StoreButton("Kostiumas1").PirkimasKostiumas();
        StoreButton("Gyvybes").PerkamGyvybes();
        StoreButton("SkipScene").PerkamSkipScene();
        StoreButton("ResetScene").PerkamResetScene(); // the last 100, exactly the price

        // An owned colour is put on again at no cost, with no CatDollars left.
        var colour = StoreButton("Spalva1");
        // Switching to code 0 and back to code 1 wears two colours with a balance of 0; had either
        // cost anything it could not be paid, yet colour 1 ends up worn and the balance stays 0.
        colour.spalvosKodas = 0;
        colour.Pirkimas();
        Assert.Equal(0, Data.zaidejoSpalva);
        colour.spalvosKodas = 1;
        colour.Pirkimas();

        Assert.Equal("0", label.text);
        DataCtrl.instance.LoadData(); // what game.dat keeps
        // LoadData replaces the GameData object, so d is fetched again; the old reference would
        // only show the in-memory values and prove nothing about the save.
        d = Data;
        Assert.Equal(0, d.catDollars);
        Assert.True(d.arNupirktaSpalva[1] && d.arNupirktasPriedas[1] && d.arNupirktasKostiumas[1]);
        Assert.Equal((1, 1, 1), (d.zaidejoSpalva, d.zaidejoPriedas, d.zaidejoApranga));
        Assert.Equal((1, 1, 1), (d.howManyColorsBought, d.howManyAccessoriesBought, d.howManyCostumesBought));
        Assert.Equal((15, 1), (d.startingLivesStoreBonus, d.kiekLivesBonusuPirkta));
        Assert.Equal((1, 1), (d.skipScenePowerUpsAmount, d.resetScenePowerUpsAmount));
        // Six buys are counted; putting owned colours back on adds nothing to totalThingsBought.
        Assert.Equal(6, d.totalThingsBought);
        Assert.Empty(Errors);
    }

    [Fact]
    public void OneCatDollarShortBuysNothingButSavesAndShowsTheAmount()
    {
        var d = Data;
        Load(Scenes.Store);
        Step();
        var label = Find<menu>().catDollarzAmount;
        // Each entry pairs a store button with its handler and price; the lives price is read from
        // the live data rather than written as a number.
        var clicks = new (string button, Action<ParduotuvesNumerisIrKaina> click, int price)[]
        {
            ("Spalva1", b => b.Pirkimas(), 100), ("Priedas1", b => b.PirkimasPriedas(), 100),
            ("Kostiumas1", b => b.PirkimasKostiumas(), 100), ("Gyvybes", b => b.PerkamGyvybes(), d.gyvybiuKaina),
            ("SkipScene", b => b.PerkamSkipScene(), 100), ("ResetScene", b => b.PerkamResetScene(), 100),
        };
        foreach (var (button, click, price) in clicks)
        {
            // One short of the price, so the buy must be refused and the balance left as it was.
            Data.catDollars = price - 1;
            click(StoreButton(button));
            Assert.Equal((price - 1).ToString(), label.text);
            // The -5 is only in memory: if the refused click had not saved, LoadData would bring
            // back whatever the file held before, not price - 1.
            Data.catDollars = -5;
            DataCtrl.instance.LoadData();
            Assert.Equal(price - 1, Data.catDollars);
        }
        d = Data;
        // After all six refusals nothing is owned, worn or counted.
        Assert.False(d.arNupirktaSpalva[1] || d.arNupirktasPriedas[1] || d.arNupirktasKostiumas[1]);
        Assert.Equal((0, 0, 0), (d.zaidejoSpalva, d.zaidejoPriedas, d.zaidejoApranga));
        Assert.Equal((0, 0, 0, 0), (d.startingLivesStoreBonus, d.skipScenePowerUpsAmount, d.resetScenePowerUpsAmount, d.totalThingsBought));
    }

    [Fact]
    public void Lives15Costs3AndAnOldLivesPriceOf100Becomes175()
    {
        var d = Data;
        Load(Scenes.Store);
        Step();
        var items = Find<ItemsStore>();
        // With 2 the pack is refused and nothing changes; with exactly 3 it empties the balance
        // and adds 15 starting lives.
        d.catDollars = 2;
        items.Lives15();
        Assert.Equal((2, 0), (d.catDollars, d.startingLivesStoreBonus));
        d.catDollars = 3;
        items.Lives15();
        Assert.Equal((0, 15), (d.catDollars, d.startingLivesStoreBonus));

        // A saved gyvybiuKaina of 100 is read back on the next start as 175, while the bought
        // lives bonus survives unchanged.
        d.gyvybiuKaina = 100;
        DataCtrl.instance.SaveData();
        Restart();
        d = Data;
        Assert.Equal((175, 15), (d.gyvybiuKaina, d.startingLivesStoreBonus));
    }
}

public class CatLookTests : World
{
    [Fact]
    public void TheCatInPlayWearsTheColourCostumeAndAccessoryBoughtInTheStore()
    {
        var d = Data;
        // 300 pays for the three 100-price items below, so each buy succeeds.
        d.catDollars = 300;
        Load(Scenes.Store);
        Step();
        var colour = StoreButton("Spalva1");
        var accessory = StoreButton("Priedas1");
        var costume = StoreButton("Kostiumas1");
        (colour.spalvosKodas, accessory.pridoKodas, costume.aprangosKodas) = (3, 5, 2);
        colour.Pirkimas();
        accessory.PirkimasPriedas();
        costume.PirkimasKostiumas();

        // PlayLevel reaches the level from the main menu, so the look is applied to a fresh player
        // from the saved data.
        var player = PlayLevel().playeris.GetComponent<PlayerCtrl>();
        // Colour code 3 gives the fourth head in the table of the next test, geltona.
        Assert.Equal("geltona", Find<HeadChooser>().naudojama.sprite.name);
        // Costume code 2 and accessory code 5 pick the animator controllers; both layers must also
        // be switched on to be seen.
        foreach (var (layer, look) in new[] { (player.apranga, "apranga2"), (player.katinoPriedai, "priedas5") })
        {
            Assert.Equal(look, layer.GetComponent<Animator>().runtimeAnimatorController.name);
            Assert.True(layer.GetComponent<Animator>().enabled);
            Assert.True(layer.GetComponent<SpriteRenderer>().enabled);
        }
        Assert.Empty(Errors);
    }

    [Fact]
    public void NothingWornKeepsTheLayersHiddenAndEachColourHasItsOwnHead()
    {
        // A fresh data folder holds code 0 everywhere, so the cat shows the regular head and both
        // extra layers stay off.
        var player = PlayLevel().playeris.GetComponent<PlayerCtrl>();
        Assert.Equal("regular", Find<HeadChooser>().naudojama.sprite.name);
        foreach (var layer in new[] { player.apranga, player.katinoPriedai })
            Assert.False(layer.GetComponent<Animator>().enabled || layer.GetComponent<SpriteRenderer>().enabled);

        // The index is the colour code: zaidejoSpalva n must show heads[n].
        var heads = new[] { "regular", "melynaSv", "melynaTamsiai", "geltona", "oranzine", "raudona", "rozine", "violetine", "zalia" };
        for (int code = 0; code < heads.Length; code++)
        {
            Data.zaidejoSpalva = code;
            // The object stays inactive while its fields are set and Scenes.Wire runs, so
            // HeadChooser first runs with the chosen code and a SpriteRenderer in place, as it
            // would from a scene file.
            var go = new GameObject("head");
            go.SetActive(false);
            var head = go.AddComponent<HeadChooser>();
            head.naudojama = go.AddComponent<SpriteRenderer>();
            Scenes.Wire(head);
            go.SetActive(true);
            Assert.Equal(heads[code], head.naudojama.sprite.name);
        }
    }
}

public class PurchaserTests : World
{
    [Fact]
    public void PacksAddCatDollarsOnlyWhenTheStoreApprovesThem()
    {
        var d = Data;
        Load(Scenes.BuyExtra);
        Step();
        var purchaser = Find<Purchaser>();
        // These calls only start the purchases; CatDollars stay 0 until the store approves each
        // one.
        purchaser.Buy10000CatDollar();
        purchaser.Buy30000CatDollar();
        purchaser.Buy75000CatDollar();
        Assert.Equal(0, d.catDollars);

        // Approval returns Complete and credits the pack: 10000, then 10000 + 30000 = 40000, then
        // 40000 + 75000 = 115000, so credits add to the balance.
        Assert.Equal(PurchaseProcessingResult.Complete, StandInStore.ApproveForTest(Purchaser.PRODUCT_10000CatDollars));
        Assert.Equal(10000, d.catDollars);
        StandInStore.ApproveForTest(Purchaser.PRODUCT_30000CatDollars);
        Assert.Equal(40000, d.catDollars);
        StandInStore.ApproveForTest(Purchaser.PRODUCT_75000CatDollars);
        Assert.Equal(115000, d.catDollars);
        Assert.Empty(Errors);
    }

    [Fact]
    public void RestoringGoesThroughTheAppleStoreOnlyOnAppleDevices()
    {
        Load(Scenes.BuyExtra);
        Step();
        var purchaser = Find<Purchaser>();
        // Platform is Android here, as the finally block below restores it, and RestorePurchases
        // only logs that it is not supported.
        var android = Logged(purchaser.RestorePurchases);
        Assert.Contains("Not supported on this platform", android);
        Assert.DoesNotContain("RestorePurchases started", android);
        try
        {
            // Platform is static and shared, so the finally block puts it back to Android before
            // later tests run.
            Platform = RuntimePlatform.IPhonePlayer;
            Assert.Contains("RestorePurchases started", Logged(purchaser.RestorePurchases));
        }
        finally { Platform = RuntimePlatform.Android; }
    }
}

public class AdRewardTests : World
{
    /// <summary>
    /// With one life left a single death ends the lives, leaving a level with the second-chance
    /// panel open and offering 15 extra lives.
    /// </summary>
    static GameCtrl OutOfLives()
    {
        var ctrl = PlayLevel();
        Data.lives = 1;
        ctrl.PlayerDied(ctrl.playeris);
        Assert.True(ctrl.panelSecondChance.activeSelf);
        Assert.Equal("15 extra lives?", ctrl.extraLivesOrSkipBoss.text);
        return ctrl;
    }

    [Fact]
    public void AfterALossTheMenuPlaysTheVideoAdThenUncoversItself()
    {
        PlayLevel();
        // Counts the ads shown so far, so the assert below can check that exactly one more, a
        // video, played.
        int shown = Advertisement.StandInShown.Count;
        Find<Router>().btnReloadSceneSuAd(); // the restart after a loss
        WaitFor(() => Active == Scenes.Restart);
        Step();
        var overlay = Find<menu>().overlayAds;
        Assert.Equal("video", Advertisement.StandInShown.Skip(shown).Single());
        Assert.False(Data.reikiaRodytAdNesPralose);
        Assert.True(overlay.activeSelf);
        // Half a second lets the overlay hide itself; a timeScale of 1 shows the game is no longer
        // paused.
        Run(0.5f);
        Assert.False(overlay.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheExtraLivesAdGives15LivesInTheReloadedScene()
    {
        var before = OutOfLives();
        Find<Router>().Extra15LivesForAd();
        Run(0.5f);
        // The reward reloads the scene, so a new GameCtrl takes over; the request flags are
        // cleared there after the 15 lives are given.
        Assert.NotSame(before, GameCtrl.instance);
        var d = Data;
        Assert.Equal((15, 1, 1), (d.lives, d.diedAndWatchedAdForExtraLives, d.howManyAdsWatched));
        Assert.False(d.get15ExtraLives || d.gotTheExtraLives);
        Assert.Equal("15", GameCtrl.instance.txtLives.text);
        Assert.False(GameCtrl.instance.panelSecondChance.activeSelf);
        Assert.Empty(Errors);
    }

    [Fact]
    public void TheDoubleCatDollarsAdAddsThisLevelsCatDollarsAgain()
    {
        var ctrl = PlayLevel();
        // 7 earned this level on a balance of 20: doubling adds the 7 again, 20 + 7 = 27, and the
        // button is then disabled.
        Data.catDollars = 20;
        Data.catDollarsTotalThisLevel = 7;
        ctrl.LevelCompleted();
        Find<Router>().DoubleCatDollars();
        Assert.Equal(27, Data.catDollars);
        Assert.False(ctrl.doubleCatdollarsbtn.interactable);
        Assert.Equal("Bonus added", ctrl.catDollarsBonusReceived.text);
        Assert.Equal("Total CatDollars: 27", ctrl.totalCatDollarsText.text);
        Assert.False(Data.doubleCatDollars);
    }

    [Theory]
    [InlineData(15, 50)]   // (10 + 15) doubled
    [InlineData(95, 205)]  // 105 or more: 100 added instead
    public void TheDoubleLivesAdStartsTheLevelWithDoubledLives(int storeBonus, int lives)
    {
        Data.startingLivesStoreBonus = storeBonus;
        Load(Scenes.LevelSelect);
        Step();
        var m = Find<menu>();
        m.level1();
        // DoubleLives only records the choice; CheckIfAdShouldPlay plays the ad and starts the
        // level, after which the three flags checked below are clear.
        m.DoubleLives();
        m.CheckIfAdShouldPlay();
        WaitFor(() => GameCtrl.instance && SceneManager.sceneCount == 2);
        Step();
        var d = Data;
        Assert.Equal(lives, d.lives);
        Assert.Equal(lives.ToString(), GameCtrl.instance.txtLives.text);
        Assert.False(d.doubLivesEnabled || d.doubleTheLives || d.timeToStartTheGame);
    }

    [Fact]
    public void TheSkipTheBossAdEndsTheLevelWithoutAScore()
    {
        var ctrl = PlayLevel();
        var d = Data;
        (d.didYouReachTheBoss, d.livesLostOnScene, d.lives) = (true, 14, 30);
        // Having reached the boss, the panel offers to skip it instead of extra lives; the death
        // still costs a life, 30 down to 29.
        ctrl.PlayerDied(ctrl.playeris);
        Assert.Equal("Skip the boss?", ctrl.extraLivesOrSkipBoss.text);
        // The same Router call serves both offers; here it completes the level and posts no
        // leaderboard score.
        Find<Router>().Extra15LivesForAd();
        Assert.True(ctrl.panele_levelComplete.activeSelf);
        Assert.Equal(29, d.lives);
        Assert.Empty(PlayGamesPlatform.Instance.Scores);
    }

    [Fact]
    public void ASkippedAdGivesNothingAndClearsTheRequests()
    {
        var ctrl = OutOfLives();
        var d = Data;
        // A skipped result is set before each of the two ads; neither may give lives, double the 7
        // CatDollars or count as watched.
        Advertisement.StandInNextResult = ShowResult.Skipped;
        Find<Router>().Extra15LivesForAd();
        d.catDollarsTotalThisLevel = 7;
        Advertisement.StandInNextResult = ShowResult.Skipped;
        Find<Router>().DoubleCatDollars();
        Run(0.5f);
        Assert.Equal((0, 0, 0, 0), (d.lives, d.catDollars, d.howManyAdsWatched, d.diedAndWatchedAdForExtraLives));
        Assert.False(d.get15ExtraLives || d.gotTheExtraLives || d.doubleCatDollars);
        // No reload happened: the same GameCtrl still shows the second-chance panel.
        Assert.Same(ctrl, GameCtrl.instance);
        Assert.True(ctrl.panelSecondChance.activeSelf);
    }

    [Fact]
    public void TheRewardButtonWaitsForALoadedAd()
    {
        try
        {
            // With ads not loaded the reward button stays disabled with the loading text shown
            // even after a second; one frame after they load it is enabled, and finally restores
            // the shared flag.
            Advertisement.StandInAdsLoaded = false;
            var ctrl = OutOfLives();
            Run(1);
            Assert.False(ctrl.btnRewardVideo.interactable);
            Assert.True(ctrl.adStillLoadingText.enabled);
            Advertisement.StandInAdsLoaded = true;
            Step();
            Assert.True(ctrl.btnRewardVideo.interactable);
            Assert.False(ctrl.adStillLoadingText.enabled);
        }
        finally { Advertisement.StandInAdsLoaded = true; }
    }
}

public class PlayGamesTests : World
{
    [Fact]
    public void ScoresScreensAndTheLevelBoardReachThePlayGamesService()
    {
        var play = PlayGamesPlatform.Instance;
        // Levels 0 and 13 post nothing: only levels 1 to 12 reach a leaderboard, each with its
        // value 100 + level.
        for (int level = 0; level <= 13; level++) ManagerScript.Instance.TapsMade(100 + level, level);
        Assert.Equal(Enumerable.Range(1, 12).Select(n => ("LEADERBOARD_LEVEL_" + n + "_ID", 100L + n)),
            play.Scores.Select(s => (s.leaderboardID, s.value)));

        // Levels 0 to 14 are tried; only 1 to 13 open a board, in order, followed by the
        // achievements and leaderboards screens.
        for (int level = 0; level <= 14; level++)
        {
            Data.whichLevelToCheckForStars = level;
            PlayGamesScript.ShowCustomLeaderboard();
        }
        UIScript.Instance.ShowAchievements();
        UIScript.Instance.ShowLeaderboards();
        Assert.Equal(Enumerable.Range(1, 13).Select(n => "LEADERBOARD_ID_" + n).Append("achievements").Append("leaderboards"),
            play.ScreensShown);

        PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ID_TEST", 42);
        // PlayGamesScript.test writes through Debug.Log, which Logged captures, and its output
        // holds the test id and 42.
        var log = Logged(PlayGamesScript.test);
        Assert.Contains("LEADERBOARD_ID_TEST", log);
        Assert.Contains("42", log);
        Assert.Empty(Errors);
    }

    [Fact]
    public void EveryMilestoneUnlocksItsOwnAchievementAndOtherCountsNone()
    {
        var d = Data;
        var ui = UIScript.Instance;
        var progress = PlayGamesPlatform.Instance.Progress;
        // Each row sets one counter, runs its unlock method, and holds a value that must unlock
        // and one that must not; some misses lie above the hit, such as 101 spikes or 369 for
        // kelintasBosas, so these milestones are not plain at-least thresholds.
        var rows = new (Action<int> set, Action unlock, int hit, int miss)[]
        {
            (v => d.totalLivesLost = v, ui.UnlockLivesAchievements, 100, 99),
            (v => d.kelintasBosas = v, ui.UnlockBossAchievements, 364, 369),
            (v => d.howManyTimesExploded = v, ui.UnlockExplosionAchievements, 25, 26),
            (v => d.howManyTimesSpikes = v, ui.UnlockSpikesAchievements, 100, 101),
            (v => d.howManyTimesGotHitByLaser = v, ui.UnlockLaserAchievements, 100, 101),
            (v => d.totalTimePlayed = v, ui.UnlockTimeAchievement, 600, 599),
            (v => d.startingLivesStoreBonus = v, ui.UnlockBoughtLivesAchievement, 100, 50),
            (v => d.howManyAdsWatched = v, ui.UnlockAdsWatched, 10, 11),
            (v => d.catDollarsAllTime = v, ui.UnlockCatDollarsAchievements, 250, 260),
            (v => d.howManyCostumesBought = v, ui.UnlockCostumesAchievements, 2, 3),
            (v => d.howManyColorsBought = v, ui.UnlockColorAchievements, 4, 2),
            (v => d.howManyAccessoriesBought = v, ui.UnlockAccessoriesAchievements, 6, 2),
            (v => d.totalThingsBought = v, ui.UnlockTotalBoughtAchievements, 10, 11),
            (v => d.howManyLevelsUnlocked = v, ui.UnlockLevelsAchievements, 3, 4),
            (v => d.howManyLevelsFullyCompleted = v, ui.UnlockEpicnessAchievements, 6, 2),
        };
        // Misses first: any unlock here would leave an entry in progress.
        foreach (var (set, unlock, _, miss) in rows) { set(miss); unlock(); }
        Assert.Empty(progress);

        // Each milestone reports an achievement of its own.
        foreach (var (set, unlock, hit, _) in rows) { set(hit); unlock(); }
        // One entry per row shows each milestone reports an id of its own, none shared, each at
        // progress 100.
        Assert.Equal(rows.Length, progress.Count);
        Assert.All(progress.Values, p => Assert.Equal(100, p));
    }
}

public class RateUsTests : World
{
    [Fact]
    public void ThePromptShowsFromTheFifthStartUntilThePlayerRates()
    {
        // Each pass is one app start on the same data folder; the prompt must stay hidden on
        // starts 1 to 4 and appear on the fifth.
        for (int start = 1; start <= 5; start++)
        {
            if (start > 1) Restart();
            Load(Scenes.MainMenu);
            Step();
            Assert.Equal(start == 5, Find<RateUsCtrl>().rateUsGO.activeSelf);
            DataCtrl.instance.SaveData(); // as the app does on quitting
        }

        var rate = Find<RateUsCtrl>();
        rate.GoToStore();
        // Rating opens one store url and sets the animator flag; afterwards the main menu no
        // longer shows the prompt.
        Assert.StartsWith("market://", OpenedUrls.Single());
        Assert.True(rate.rateUsAnim.GetBool("PaspaudeRateUs"));
        Load(Scenes.MainMenu);
        Step();
        Assert.False(Find<RateUsCtrl>().rateUsGO.activeSelf);
    }
}
