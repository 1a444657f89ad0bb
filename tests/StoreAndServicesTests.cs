using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The host's moves these tests share: boot, load a scene, start level 1, read the log.</summary>
static class ServicesStage
{
    public static GameData Boot()
    {
        Scenes.Register();
        Load(Scenes.Boot);
        return DataCtrl.instance.data;
    }

    public static void Load(int index)
    {
        SceneManager.LoadScene(index);
        StandInHost.Step(); // loaded at the frame's end
        StandInHost.Step(); // Start
    }

    /// <summary>As menu.play leaves it: the level saved, scene 3 loaded, the level in and running.</summary>
    public static GameCtrl Play()
    {
        DataCtrl.instance.data.LevelToLoad = Scenes.FirstLevel;
        DataCtrl.instance.SaveData();
        Load(Scenes.Game);
        StandInHost.Run(0.5f);
        return GameCtrl.instance;
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static ParduotuvesNumerisIrKaina Button(string name) =>
        GameObject.Find(name).GetComponent<ParduotuvesNumerisIrKaina>();

    /// <summary>What the scripts write through Debug.Log while the action runs.</summary>
    public static string Logged(Action action)
    {
        var before = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Debug.Quiet = false;
        try { action(); }
        finally { Debug.Quiet = true; Console.SetOut(before); }
        return log.ToString();
    }
}

public class ShopTests : World
{
    [Fact]
    public void Store_buttons_buy_with_CatDollars_and_wear_owned_items_for_free()
    {
        var d = ServicesStage.Boot();
        d.catDollars = 675;
        ServicesStage.Load(Scenes.Store);
        var label = ServicesStage.Find<menu>().catDollarzAmount;
        Assert.Equal("675", label.text);

        ServicesStage.Button("Spalva1").Pirkimas();
        ServicesStage.Button("Priedas1").PirkimasPriedas();
        ServicesStage.Button("Kostiumas1").PirkimasKostiumas();
        ServicesStage.Button("Gyvybes").PerkamGyvybes();
        ServicesStage.Button("SkipScene").PerkamSkipScene();
        ServicesStage.Button("ResetScene").PerkamResetScene(); // the last 100, exactly the price

        // An owned colour is put on again at no cost, with no CatDollars left.
        var colour = ServicesStage.Button("Spalva1");
        colour.spalvosKodas = 0;
        colour.Pirkimas();
        Assert.Equal(0, DataCtrl.instance.data.zaidejoSpalva);
        colour.spalvosKodas = 1;
        colour.Pirkimas();

        Assert.Equal("0", label.text);
        DataCtrl.instance.LoadData(); // what game.dat keeps
        d = DataCtrl.instance.data;
        Assert.Equal(0, d.catDollars);
        Assert.True(d.arNupirktaSpalva[1] && d.arNupirktasPriedas[1] && d.arNupirktasKostiumas[1]);
        Assert.Equal((1, 1, 1), (d.zaidejoSpalva, d.zaidejoPriedas, d.zaidejoApranga));
        Assert.Equal((1, 1, 1), (d.howManyColorsBought, d.howManyAccessoriesBought, d.howManyCostumesBought));
        Assert.Equal((15, 1), (d.startingLivesStoreBonus, d.kiekLivesBonusuPirkta));
        Assert.Equal((1, 1), (d.skipScenePowerUpsAmount, d.resetScenePowerUpsAmount));
        Assert.Equal(6, d.totalThingsBought);
        Assert.Empty(StandInHost.Errors);
    }

    [Fact]
    public void One_CatDollar_short_buys_nothing_but_saves_and_shows_the_amount()
    {
        var d = ServicesStage.Boot();
        ServicesStage.Load(Scenes.Store);
        var label = ServicesStage.Find<menu>().catDollarzAmount;
        var clicks = new (string button, Action<ParduotuvesNumerisIrKaina> click, int price)[]
        {
            ("Spalva1", b => b.Pirkimas(), 100), ("Priedas1", b => b.PirkimasPriedas(), 100),
            ("Kostiumas1", b => b.PirkimasKostiumas(), 100), ("Gyvybes", b => b.PerkamGyvybes(), d.gyvybiuKaina),
            ("SkipScene", b => b.PerkamSkipScene(), 100), ("ResetScene", b => b.PerkamResetScene(), 100),
        };
        foreach (var (button, click, price) in clicks)
        {
            DataCtrl.instance.data.catDollars = price - 1;
            click(ServicesStage.Button(button));
            Assert.Equal((price - 1).ToString(), label.text);
            DataCtrl.instance.data.catDollars = -5;
            DataCtrl.instance.LoadData();
            Assert.Equal(price - 1, DataCtrl.instance.data.catDollars);
        }
        d = DataCtrl.instance.data;
        Assert.False(d.arNupirktaSpalva[1] || d.arNupirktasPriedas[1] || d.arNupirktasKostiumas[1]);
        Assert.Equal((0, 0, 0), (d.zaidejoSpalva, d.zaidejoPriedas, d.zaidejoApranga));
        Assert.Equal((0, 0, 0, 0), (d.startingLivesStoreBonus, d.skipScenePowerUpsAmount, d.resetScenePowerUpsAmount, d.totalThingsBought));
    }

    [Fact]
    public void Lives15_costs_3_and_an_old_lives_price_of_100_becomes_175()
    {
        var d = ServicesStage.Boot();
        ServicesStage.Load(Scenes.Store);
        var items = ServicesStage.Find<ItemsStore>();
        d.catDollars = 2;
        items.Lives15();
        Assert.Equal((2, 0), (d.catDollars, d.startingLivesStoreBonus));
        d.catDollars = 3;
        items.Lives15();
        Assert.Equal((0, 15), (d.catDollars, d.startingLivesStoreBonus));

        d.gyvybiuKaina = 100;
        DataCtrl.instance.SaveData();
        StandInHost.Reset(); // the app starts again on the same game.dat
        d = ServicesStage.Boot();
        Assert.Equal((175, 15), (d.gyvybiuKaina, d.startingLivesStoreBonus));
    }
}

public class CatLookTests : World
{
    [Fact]
    public void The_cat_in_play_wears_the_colour_costume_and_accessory_bought_in_the_store()
    {
        var d = ServicesStage.Boot();
        d.catDollars = 300;
        ServicesStage.Load(Scenes.Store);
        var colour = ServicesStage.Button("Spalva1");
        var accessory = ServicesStage.Button("Priedas1");
        var costume = ServicesStage.Button("Kostiumas1");
        (colour.spalvosKodas, accessory.pridoKodas, costume.aprangosKodas) = (3, 5, 2);
        colour.Pirkimas();
        accessory.PirkimasPriedas();
        costume.PirkimasKostiumas();

        var player = ServicesStage.Play().playeris.GetComponent<PlayerCtrl>();
        Assert.Equal("geltona", ServicesStage.Find<HeadChooser>().naudojama.sprite.name);
        foreach (var (layer, look) in new[] { (player.apranga, "apranga2"), (player.katinoPriedai, "priedas5") })
        {
            Assert.Equal(look, layer.GetComponent<Animator>().runtimeAnimatorController.name);
            Assert.True(layer.GetComponent<Animator>().enabled);
            Assert.True(layer.GetComponent<SpriteRenderer>().enabled);
        }
        Assert.Empty(StandInHost.Errors);
    }

    [Fact]
    public void Nothing_worn_keeps_the_layers_hidden_and_each_colour_has_its_own_head()
    {
        ServicesStage.Boot();
        var player = ServicesStage.Play().playeris.GetComponent<PlayerCtrl>();
        Assert.Equal("regular", ServicesStage.Find<HeadChooser>().naudojama.sprite.name);
        foreach (var layer in new[] { player.apranga, player.katinoPriedai })
            Assert.False(layer.GetComponent<Animator>().enabled || layer.GetComponent<SpriteRenderer>().enabled);

        var heads = new[] { "regular", "melynaSv", "melynaTamsiai", "geltona", "oranzine", "raudona", "rozine", "violetine", "zalia" };
        for (int code = 0; code < heads.Length; code++)
        {
            DataCtrl.instance.data.zaidejoSpalva = code;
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
    public void Packs_add_CatDollars_only_when_the_store_approves_them()
    {
        var d = ServicesStage.Boot();
        ServicesStage.Load(Scenes.BuyExtra);
        var purchaser = ServicesStage.Find<Purchaser>();
        purchaser.Buy10000CatDollar();
        purchaser.Buy30000CatDollar();
        purchaser.Buy75000CatDollar();
        Assert.Equal(0, d.catDollars);

        Assert.Equal(PurchaseProcessingResult.Complete, StandInStore.ApproveForTest(Purchaser.PRODUCT_10000CatDollars));
        Assert.Equal(10000, d.catDollars);
        StandInStore.ApproveForTest(Purchaser.PRODUCT_30000CatDollars);
        Assert.Equal(40000, d.catDollars);
        StandInStore.ApproveForTest(Purchaser.PRODUCT_75000CatDollars);
        Assert.Equal(115000, d.catDollars);
        Assert.Empty(StandInHost.Errors);
    }

    [Fact]
    public void Restoring_goes_through_the_apple_store_only_on_apple_devices()
    {
        ServicesStage.Boot();
        ServicesStage.Load(Scenes.BuyExtra);
        var purchaser = ServicesStage.Find<Purchaser>();
        var android = ServicesStage.Logged(purchaser.RestorePurchases);
        Assert.Contains("Not supported on this platform", android);
        Assert.DoesNotContain("RestorePurchases continuing", android);
        try
        {
            StandInHost.Platform = RuntimePlatform.IPhonePlayer;
            Assert.Contains("RestorePurchases continuing: True", ServicesStage.Logged(purchaser.RestorePurchases));
        }
        finally { StandInHost.Platform = RuntimePlatform.Android; }
    }
}

public class AdRewardTests : World
{
    static Router Router => ServicesStage.Find<Router>();

    static GameCtrl OutOfLives()
    {
        ServicesStage.Boot();
        var ctrl = ServicesStage.Play();
        DataCtrl.instance.data.lives = 1;
        ctrl.PlayerDied(ctrl.playeris);
        Assert.True(ctrl.panelSecondChance.activeSelf);
        Assert.Equal("15 extra lives?", ctrl.extraLivesOrSkipBoss.text);
        return ctrl;
    }

    [Fact]
    public void After_a_loss_the_menu_plays_the_video_ad_then_uncovers_itself()
    {
        var d = ServicesStage.Boot();
        ServicesStage.Play();
        int shown = Advertisement.StandInShown.Count;
        ServicesStage.Find<Router>().btnReloadSceneSuAd(); // the restart after a loss
        for (int i = 0; i < 600 && SceneManager.GetActiveScene().buildIndex != Scenes.Restart; i++) StandInHost.Step();
        StandInHost.Step();
        var overlay = ServicesStage.Find<menu>().overlayAds;
        Assert.Equal("video", Advertisement.StandInShown.Skip(shown).Single());
        Assert.False(d.reikiaRodytAdNesPralose);
        Assert.True(overlay.activeSelf);
        StandInHost.Run(0.5f);
        Assert.False(overlay.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void The_extra_lives_ad_gives_15_lives_in_the_reloaded_scene()
    {
        var before = OutOfLives();
        Router.Extra15LivesForAd();
        StandInHost.Run(0.5f);
        Assert.NotSame(before, GameCtrl.instance);
        var d = DataCtrl.instance.data;
        Assert.Equal((15, 1, 1), (d.lives, d.diedAndWatchedAdForExtraLives, d.howManyAdsWatched));
        Assert.False(d.get15ExtraLives || d.gotTheExtraLives);
        Assert.Equal("15", GameCtrl.instance.txtLives.text);
        Assert.False(GameCtrl.instance.panelSecondChance.activeSelf);
        Assert.Empty(StandInHost.Errors);
    }

    [Fact]
    public void The_double_CatDollars_ad_adds_this_levels_CatDollars_again()
    {
        ServicesStage.Boot();
        var ctrl = ServicesStage.Play();
        DataCtrl.instance.data.catDollars = 20;
        DataCtrl.instance.data.catDollarsTotalThisLevel = 7;
        ctrl.LevelCompleted();
        Router.DoubleCatDollars();
        Assert.Equal(27, DataCtrl.instance.data.catDollars);
        Assert.False(ctrl.doubleCatdollarsbtn.interactable);
        Assert.Equal("Bonus added", ctrl.catDollarsBonusReceived.text);
        Assert.Equal("Total CatDollars: 27", ctrl.totalCatDollarsText.text);
        Assert.False(DataCtrl.instance.data.doubleCatDollars);
    }

    [Theory]
    [InlineData(15, 50)]   // (10 + 15) doubled
    [InlineData(95, 205)]  // 105 or more: 100 added instead
    public void The_double_lives_ad_starts_the_level_with_doubled_lives(int storeBonus, int lives)
    {
        ServicesStage.Boot().startingLivesStoreBonus = storeBonus;
        ServicesStage.Load(Scenes.LevelSelect);
        var m = ServicesStage.Find<menu>();
        m.level1();
        m.DoubleLives();
        m.CheckIfAdShouldPlay();
        for (int i = 0; i < 300 && !(GameCtrl.instance && SceneManager.sceneCount == 2); i++) StandInHost.Step();
        StandInHost.Step();
        var d = DataCtrl.instance.data;
        Assert.Equal(lives, d.lives);
        Assert.Equal(lives.ToString(), GameCtrl.instance.txtLives.text);
        Assert.False(d.doubLivesEnabled || d.doubleTheLives || d.timeToStartTheGame);
    }

    [Fact]
    public void The_skip_the_boss_ad_ends_the_level_without_a_score()
    {
        ServicesStage.Boot();
        var ctrl = ServicesStage.Play();
        var d = DataCtrl.instance.data;
        (d.didYouReachTheBoss, d.livesLostOnScene, d.lives) = (true, 14, 30);
        ctrl.PlayerDied(ctrl.playeris);
        Assert.Equal("Skip the boss?", ctrl.extraLivesOrSkipBoss.text);
        Router.Extra15LivesForAd();
        Assert.True(ctrl.panele_levelComplete.activeSelf);
        Assert.Equal(29, d.lives);
        Assert.Empty(PlayGamesPlatform.Instance.Scores);
    }

    [Fact]
    public void A_skipped_ad_gives_nothing_and_clears_the_requests()
    {
        var ctrl = OutOfLives();
        var d = DataCtrl.instance.data;
        Advertisement.StandInNextResult = ShowResult.Skipped;
        Router.Extra15LivesForAd();
        d.catDollarsTotalThisLevel = 7;
        Advertisement.StandInNextResult = ShowResult.Skipped;
        Router.DoubleCatDollars();
        StandInHost.Run(0.5f);
        Assert.Equal((0, 0, 0, 0), (d.lives, d.catDollars, d.howManyAdsWatched, d.diedAndWatchedAdForExtraLives));
        Assert.False(d.get15ExtraLives || d.gotTheExtraLives || d.doubleCatDollars);
        Assert.Same(ctrl, GameCtrl.instance);
        Assert.True(ctrl.panelSecondChance.activeSelf);
    }

    [Fact]
    public void The_reward_button_waits_for_a_loaded_ad()
    {
        try
        {
            Advertisement.StandInAdsLoaded = false;
            var ctrl = OutOfLives();
            StandInHost.Run(1);
            Assert.False(ctrl.btnRewardVideo.interactable);
            Assert.True(ctrl.adStillLoadingText.enabled);
            Advertisement.StandInAdsLoaded = true;
            StandInHost.Step();
            Assert.True(ctrl.btnRewardVideo.interactable);
            Assert.False(ctrl.adStillLoadingText.enabled);
        }
        finally { Advertisement.StandInAdsLoaded = true; }
    }
}

public class PlayGamesTests : World
{
    [Fact]
    public void Scores_screens_and_the_level_board_reach_the_play_games_service()
    {
        ServicesStage.Boot();
        var play = PlayGamesPlatform.Instance;
        for (int level = 0; level <= 13; level++) ManagerScript.Instance.TapsMade(100 + level, level);
        Assert.Equal(Enumerable.Range(1, 12).Select(n => ("LEADERBOARD_LEVEL_" + n + "_ID", 100L + n)),
            play.Scores.Select(s => (s.leaderboardID, s.value)));

        for (int level = 0; level <= 14; level++)
        {
            DataCtrl.instance.data.whichLevelToCheckForStars = level;
            PlayGamesScript.ShowCustomLeaderboard();
        }
        UIScript.Instance.ShowAchievements();
        UIScript.Instance.ShowLeaderboards();
        Assert.Equal(Enumerable.Range(1, 13).Select(n => "LEADERBOARD_ID_" + n).Append("achievements").Append("leaderboards"),
            play.ScreensShown);

        PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ID_TEST", 42);
        var log = ServicesStage.Logged(PlayGamesScript.test);
        Assert.Contains("LEADERBOARD_ID_TEST", log);
        Assert.Contains("42", log);
        Assert.Empty(StandInHost.Errors);
    }

    [Fact]
    public void Every_milestone_unlocks_its_own_achievement_and_other_counts_none()
    {
        var d = ServicesStage.Boot();
        var ui = UIScript.Instance;
        var progress = PlayGamesPlatform.Instance.Progress;
        var rows = new (Action<int> set, Action unlock, int[] hits, int[] misses)[]
        {
            (v => d.totalLivesLost = v, ui.UnlockLivesAchievements, new[] { 1, 100, 500, 1000, 2500, 5000, 10000 }, new[] { 0, 2, 99 }),
            (v => d.kelintasBosas = v, ui.UnlockBossAchievements, new[] { 364, 365, 366, 367, 368 }, new[] { 0, 363, 369 }),
            (v => d.howManyTimesExploded = v, ui.UnlockExplosionAchievements, new[] { 1, 25, 100, 200, 500 }, new[] { 2, 26 }),
            (v => d.howManyTimesSpikes = v, ui.UnlockSpikesAchievements, new[] { 1, 100, 500, 1000, 2500 }, new[] { 2, 101 }),
            (v => d.howManyTimesGotHitByLaser = v, ui.UnlockLaserAchievements, new[] { 1, 100, 500, 1000, 2500 }, new[] { 2, 101 }),
            (v => d.totalTimePlayed = v, ui.UnlockTimeAchievement, new[] { 600, 3600, 10800, 25200, 72000 }, new[] { 0, 599 }),
            (v => d.startingLivesStoreBonus = v, ui.UnlockBoughtLivesAchievement, new[] { 10, 100, 500 }, new[] { 9, 50, 99, 200, 499 }),
            (v => d.howManyAdsWatched = v, ui.UnlockAdsWatched, new[] { 1, 10, 50, 100, 200 }, new[] { 2, 11 }),
            (v => d.catDollarsAllTime = v, ui.UnlockCatDollarsAchievements, new[] { 1, 250, 750, 1500, 3000, 4500, 6000, 7000, 8500, 10000 }, new[] { 0, 10, 249, 260, 10010 }),
            (v => d.howManyCostumesBought = v, ui.UnlockCostumesAchievements, new[] { 1, 2, 4 }, new[] { 3, 5 }),
            (v => d.howManyColorsBought = v, ui.UnlockColorAchievements, new[] { 1, 4, 8 }, new[] { 2, 9 }),
            (v => d.howManyAccessoriesBought = v, ui.UnlockAccessoriesAchievements, new[] { 1, 6, 22 }, new[] { 2, 23 }),
            (v => d.totalThingsBought = v, ui.UnlockTotalBoughtAchievements, new[] { 10, 50, 100 }, new[] { 1, 11 }),
            (v => d.howManyLevelsUnlocked = v, ui.UnlockLevelsAchievements, new[] { 3, 9, 12 }, new[] { 1, 4 }),
            (v => d.howManyLevelsFullyCompleted = v, ui.UnlockEpicnessAchievements, new[] { 1, 6, 12 }, new[] { 2, 13 }),
        };
        foreach (var (set, unlock, _, misses) in rows)
            foreach (var v in misses) { set(v); unlock(); }
        Assert.Empty(progress);

        // Each milestone adds an achievement not reported before: all 68 are distinct.
        foreach (var (set, unlock, hits, _) in rows)
            foreach (var v in hits)
            {
                int before = progress.Count;
                set(v);
                unlock();
                Assert.Equal(before + 1, progress.Count);
            }
        Assert.All(progress.Values, p => Assert.Equal(100, p));
    }
}

public class RateUsTests : World
{
    [Fact]
    public void The_prompt_shows_from_the_fifth_start_until_the_player_rates()
    {
        for (int start = 1; start <= 5; start++)
        {
            StandInHost.Reset(); // the app starts again on the same game.dat
            ServicesStage.Boot();
            ServicesStage.Load(Scenes.MainMenu);
            Assert.Equal(start == 5, ServicesStage.Find<RateUsCtrl>().rateUsGO.activeSelf);
            DataCtrl.instance.SaveData(); // as the app does on quitting
        }

        var rate = ServicesStage.Find<RateUsCtrl>();
        rate.GoToStore();
        Assert.StartsWith("market://", StandInHost.OpenedUrls.Single());
        Assert.True(rate.rateUsAnim.GetBool("PaspaudeRateUs"));
        ServicesStage.Load(Scenes.MainMenu);
        Assert.False(ServicesStage.Find<RateUsCtrl>().rateUsGO.activeSelf);
    }
}
