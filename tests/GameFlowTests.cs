/*
 * xUnit tests run the game's scenes end to end through the World base class and helpers imported
 * from StandInHost, then assert on the static Data fields, the GameCtrl and DataCtrl instances and
 * the index of the active or loaded scene. Most tests set Data fields first and start a level
 * through a menu callback passed to StartLevel. They then advance time with Run, Step or WaitFor
 * and check the outcome. Several tests change Data in mid-level to steer the next event. Where a
 * test ends with Assert.Empty(Errors), nothing may have been collected in Errors during the run.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.StandInHost;

/// <summary>
/// The game's flow through the scenes that example/Scenes.cs builds: data, menus, a level's start,
/// taps, control schemes, progression, death, pause, power-ups and the level's end.
/// </summary>
public class DataAndMenuTests : World
{
    /// <summary>
    /// The first three asserts read the state the test starts with, so they pin the defaults a
    /// first run writes. The save has to come before Restart so that 42 catDollars are there to be
    /// read back, and after Restart the start counter is expected at exactly 1.
    /// </summary>
    [Fact]
    public void FirstRunWritesDefaultsAndLaterRunsLoadThemAndCountTheStart()
    {
        Assert.True(File.Exists(Path.Combine(dataFolder, "game.dat")));
        Assert.Equal(0.4f, Data.musicVolume);
        Assert.True(Data.arNupirktaSpalva[0] && !Data.arNupirktaSpalva[1]);
        Data.catDollars = 42;
        new GameObject("button").AddComponent<SaveDataButton>().SaveData();

        Restart();
        Assert.Equal(42, Data.catDollars);
        Assert.Equal(1, Data.howManyTimesTheGameWasStarted);
    }

    [Fact]
    public void MenuButtonsFadeThenLoadTheirScene()
    {
        // Each press starts from a freshly loaded main menu. The scene must not have changed yet
        // right after the press, because the change waits on the fade; the wait then allows up to
        // 3 for the target scene.
        void Press(Action<menu> button, int expected)
        {
            Load(Scenes.MainMenu);
            button(Find<menu>());
            Assert.Equal(Scenes.MainMenu, Active);
            WaitFor(() => Active == expected, 3);
            Assert.True(Find<FadingScreenCtrl>().fadedOUT == false);
        }

        // The same LevelSelectMenu press is expected to open the comic the first time and the
        // level select the second time.
        Press(m => m.LevelSelectMenu(), Scenes.Comic);
        Press(m => m.LevelSelectMenu(), Scenes.LevelSelect);
        Press(m => m.Store(), Scenes.Store);
        Press(m => m.Settings(), Scenes.Settings);
        Press(m => m.BuyExtra(), Scenes.BuyExtra);
        Load(Scenes.Store);
        Find<menu>().MainMenu();
        WaitFor(() => Active == Scenes.MainMenu, 3);
        Find<menu>().ExitGame();
        WaitFor(() => QuitRequested, 3);
        Assert.Empty(Errors);
    }

    [Fact]
    public void LevelPopupShowsObjectivesStarsAndChoices()
    {
        // Star 6 lights only the first full star of level 3's popup, and crown 2 is the one that
        // lets level 3's random button be pressed; level 2 below finds its crown unset.
        Data.arZvaigzduteUzdirbta[6] = true;
        Data.arKarunaUzdirbta[2] = true;
        Load(Scenes.LevelSelect);
        var m = Find<menu>();
        m.level3();
        Assert.Equal("Reach the boss", m.objectiveOne.text);
        Assert.True(m.startPanels.activeSelf && m.startPanelsAnimator.GetBool("PirkimoPatvirtinimas"));
        Assert.True(m.fullStars[0].enabled && !m.fullStars[1].enabled && m.emptyStars[1].enabled);
        Assert.True(m.btnRandom.interactable);
        Assert.True(Data.BossBattleOnThisLevel);

        // Hard is asserted only after two ChangeToHardMed presses that follow Easy, and choosing
        // Hard also clears easyModeEnabled.
        m.ChangeToEasyMed();
        Assert.Equal("Easy", m.modeText.text);
        m.ChangeToHardMed();
        m.ChangeToHardMed();
        Assert.Equal("Hard", m.modeText.text);
        Assert.True(Data.hardModeEnabled && !Data.easyModeEnabled);
        m.RandomModeEnabler();
        Assert.True(Data.loadRandomized);
        m.DoubleLives();
        Assert.Equal("Yes", m.doubleLivesYesNo.text);
        m.InfoTab();
        Assert.True(m.InfoExplainedGO.activeSelf && !m.ObjectiveGO.activeSelf);

        // A level without a boss after a boss level's popup does not end in a boss fight.
        m.level2();
        Assert.False(Data.BossBattleOnThisLevel);
        Assert.False(m.btnRandom.interactable);
        // Opening another level's popup sets the mode back to Medium and clears the random and
        // double-lives choices made for level 3.
        Assert.Equal("Medium", m.modeText.text);
        Assert.False(Data.loadRandomized || Data.doubLivesEnabled);

        // The start panels are expected to go inactive only after Run(0.5f), not at the moment
        // ExitStartPanels is called.
        m.ExitStartPanels();
        Run(0.5f);
        Assert.False(m.startPanels.activeSelf);
        m.ExitMenu();
        Assert.Equal(1, m.exitMenuPanel.GetInteger("IsApacios"));
        m.ShowAchievementsMenu();
        Assert.Equal(1, m.achievementsPanel.GetInteger("IsApacios"));
    }

    [Fact]
    public void LockedLevelsAndReopeningTheLastLevelsPopup()
    {
        // With howManyLevelsUnlocked at 1, the first two locks are expected off, so that count
        // leaves two levels open; Run(0.1f) gives LevelsUnlocker time to set the locks after the
        // load.
        Data.howManyLevelsUnlocked = 1;
        Data.showKomiksa = false;
        Load(Scenes.LevelSelect);
        Run(0.1f);
        var locks = Find<LevelsUnlocker>().locks;
        Assert.False(locks[0].enabled || locks[1].enabled);
        Assert.True(locks[2].enabled);

        // With every level unlocked, the restart of level 5 reopens its popup.
        Data.howManyLevelsUnlocked = 13;
        StartLevel(m => m.level5());
        // The reload passes through Scenes.Restart, where level 5's popup opens again with its own
        // objective and, at 13 unlocked, no lock shown.
        Find<Router>().btnReloadScene();
        WaitFor(() => Active == Scenes.Restart);
        Run(0.1f);
        Assert.Equal("Reach the boss with more than 15 lives", Find<menu>().objectiveOne.text);
        Assert.DoesNotContain(Find<LevelsUnlocker>().locks, l => l.enabled);
        Assert.Empty(Errors);
    }
}

public class LevelPlayTests : World
{
    [Fact]
    public void PlayLoadsTheChosenLevelWithLivesAndHudAndUnpauses()
    {
        // Without a bonus a level starts at 10 lives, which the death tests see drop to 9, so a
        // store bonus of 15 gives 25; the level is expected as the second loaded scene, at index
        // 1.
        Data.startingLivesStoreBonus = 15;
        StartLevel(m => m.level1());
        Assert.Equal(Scenes.FirstLevel, SceneManager.GetSceneAt(1).buildIndex);
        Assert.Equal(25, Data.lives);
        Assert.Equal("25", GameCtrl.instance.txtLives.text);
        Assert.Equal("0", GameCtrl.instance.txtTapsCount.text);
        Assert.False(GameCtrl.instance.isPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Errors);
    }

    [Fact]
    public void EasyModeTipHoldsTheGameUntilTheFirstTap()
    {
        // The second callback runs in the level popup before play, here choosing Easy, and the tap
        // that clears the tip is expected not to add to the tap count.
        StartLevel(m => m.level1(), m => m.ChangeToEasyMed());
        Assert.True(GameCtrl.instance.isPaused);
        Assert.True(GameCtrl.instance.sceneManageris.easyModeTips.activeSelf);
        Assert.Equal("Tap to reverse walk", GameCtrl.instance.sceneManageris.EasyModeHelperext.text);
        Tap();
        Assert.False(GameCtrl.instance.isPaused);
        Assert.False(GameCtrl.instance.sceneManageris.easyModeTips.activeSelf);
        Assert.Equal("0", GameCtrl.instance.txtTapsCount.text);
    }

    [Fact]
    public void TapsAreCountedWhilePlayingAndTheTimerRuns()
    {
        StartLevel(m => m.level1());
        Tap();
        Tap();
        // The tap at x 1079 is expected not to count, so three taps give 2. After ShowPausePanel,
        // one Step lets the pause take hold, and the next tap is not counted either.
        Tap(1079);
        Assert.Equal("2", GameCtrl.instance.txtTapsCount.text);
        Run(2);
        Assert.Equal("00:02", GameCtrl.instance.txtTimer.text);
        GameCtrl.instance.ShowPausePanel();
        Step();
        Tap();
        Assert.Equal(2, Data.tapsCount);
    }

    [Fact]
    public void TapsCountOnFourToThreeScreens()
    {
        // Data.ScreenX and ScreenY are set apart from the host's screen size. One Step after the
        // main menu loads sets AspectRatioScreen to 43 for 1024 by 768, and a tap at x 384 still
        // counts.
        ScreenWidth = 1024;
        ScreenHeight = 768;
        Data.ScreenX = 1024;
        Data.ScreenY = 768;
        Load(Scenes.MainMenu);
        Step();
        Assert.Equal(43, Data.AspectRatioScreen);
        StartLevel(m => m.level1());
        Tap(384);
        Assert.Equal(1, Data.tapsCount);
    }

    [Fact]
    public void TheMarkerPicksTheSchemeTapsDriveTheCatAndTheEndTearsItDown()
    {
        StartLevel(m => m.level1());
        var rb = Player.GetComponent<Rigidbody2D>();
        Enter("ControlChooser");
        Run(0.1f);
        Assert.True(rb.velocity.x > 0);
        Assert.False(rb.isKinematic);
        Tap();
        Run(0.1f);
        Assert.True(rb.velocity.x < 0);
        Enter("EndScene");
        Assert.True(rb.isKinematic);
        Assert.Equal(Vector2.zero, rb.velocity);
        Assert.True(GameCtrl.instance.sceneManageris.canFadeOut);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(15)]
    public void EachSchemeIsSetUpAndTornDownAgain(int scheme)
    {
        StartLevel(m => m.level1());
        // Step lets the Destroy of the level's marker complete before the new marker, which
        // carries only the given scheme's flag, is added.
        UnityEngine.Object.Destroy(Find<PlayerControllerSelector>().gameObject);
        Step();
        var marker = new GameObject("marker").AddComponent<PlayerControllerSelector>();
        marker.controlChooseris[scheme] = true;
        var ctrl = Player.GetComponent<PlayerCtrl>();
        var rb = Player.GetComponent<Rigidbody2D>();
        Enter("ControlChooser");
        // Scheme 3 is expected to show the cat's canvas, and scheme 15 to push gravity's y below
        // -90. EndScene must undo both: gravityScale goes back to 4, the canvas is hidden and, for
        // scheme 15, gravity returns to -9.8.
        Assert.True(scheme == 3 ? ctrl.canvass.activeSelf : Physics2D.gravity.y < -90);
        Enter("EndScene");
        Assert.Equal(4f, rb.gravityScale);
        Assert.False(ctrl.canvass.activeSelf);
        if (scheme == 15) Assert.Equal(-9.8f, Physics2D.gravity.y, 3);
    }

    [Fact]
    public void InTheArrowSchemeATapLaunchesTheCatAlongTheArrowOnce()
    {
        // After 0.5, the first tap adds 600 times Time.fixedDeltaTime to the x velocity, which is
        // one fixed step at 600 per second; a second tap adds nothing more.
        var rb = Rb(Cat(22).transform);
        Run(0.5f);
        float before = rb.velocity.x;
        Tap();
        Assert.Equal(before + 600 * Time.fixedDeltaTime, rb.velocity.x, 3);
        Tap();
        Assert.Equal(before + 600 * Time.fixedDeltaTime, rb.velocity.x, 3); // one press arms one launch
    }

    [Fact]
    public void TheExitLoadsTheNextLevelAndSavesItForAResume()
    {
        StartLevel(m => m.level1());
        Enter("ControlChooser");
        Enter("EndScene");
        // The wait ends once the next build index is loaded and the game is unpaused. Two scenes
        // are still loaded, the new level is kept in LevelToLoad for a resume, and
        // totalLevelsLoaded has gone from 1 to 2.
        WaitFor(() => Level == Scenes.FirstLevel + 1 && !GameCtrl.instance.isPaused);
        Assert.Equal(2, SceneManager.sceneCount);
        Assert.Equal(Scenes.FirstLevel + 1, Data.LevelToLoad);
        Assert.Equal(2, Data.totalLevelsLoaded);
        Run(1);
        Assert.True(GameCtrl.instance.sceneManageris.buttonsActive);
    }

    [Fact]
    public void RandomModePicksFromTheLevelsRangeAndKeepsItsPickAfterADeath()
    {
        // Crown 0 is set inside the popup, and level1 is called again so the popup reads it anew
        // and the random button can be used before RandomModeEnabler.
        StartLevel(m => m.level1(), m => { Data.arKarunaUzdirbta[0] = true; m.level1(); m.RandomModeEnabler(); });
        int level = Level, next = DataCtrl.instance.sceneForLoading;
        // sceneForLoading holds the level picked to come next, somewhere in the 30 build indices
        // from FirstLevel to FirstLevel + 29. A death keeps that pick; finishing the level loads
        // it and picks again.
        Assert.InRange(next, Scenes.FirstLevel, Scenes.FirstLevel + 29);
        Enter(Player, Trigger("enemy", 0, 0, "Enemy"));
        WaitFor(() => Data.lives == 9 && !GameCtrl.instance.isPaused);
        Assert.Equal((level, next), (Level, DataCtrl.instance.sceneForLoading));

        Run(0.5f);
        Enter("ControlChooser");
        Enter("EndScene");
        WaitFor(() => !GameCtrl.instance.sceneEnding);
        Assert.Equal(next, Level);
        Assert.NotEqual(next, DataCtrl.instance.sceneForLoading);
    }

    [Fact]
    public void AfterThirtyLevelsTheLevelEndsOrTheBossComes()
    {
        // With totalLevelsLoaded at 30, finishing level 3 is expected to load build index 367,
        // mark the boss as reached, disable power-ups and switch the music to the boss clip.
        StartLevel(m => m.level3());
        Data.totalLevelsLoaded = 30;
        Enter("ControlChooser");
        Enter("EndScene");
        WaitFor(() => Level == 367);
        Assert.True(Data.didYouReachTheBoss && Data.bossReachedDisablePowerUps);
        Assert.Equal(DataCtrl.instance.bosoMuzika, DataCtrl.instance.audioSource.clip);
        Enter("ControlChooser"); // the boss fight's scheme: the boomerang
        Assert.True(Player.GetComponent<PlayerCtrl>().boomerang.activeSelf);
        Assert.Empty(Errors);
        Run(1);
        Assert.InRange(DataCtrl.instance.audioSource.volume, Data.musicVolume, Data.musicVolume + 0.07f);

        WaitFor(() => GameCtrl.instance.pauseBeforeTipActive);
        Assert.Equal("BOSS", GameCtrl.instance.sceneManageris.EasyModeHelperext.text);
        Tap();
        Run(1);
        Assert.False(GameCtrl.instance.isPaused);
        // totalLevelsLoaded is set back to 30 before the player is sent into the scene manager's
        // trigger, and the level-complete panel is expected instead of another level load.
        Data.totalLevelsLoaded = 30;
        Send(GameCtrl.instance.sceneManageris.gameObject, Player);
        Assert.True(GameCtrl.instance.panele_levelComplete.activeSelf);
    }
}

public class DeathAndPauseTests : World
{
    [Fact]
    public void AHazardKillsTheCatALifeIsLostAndTheSceneReloads()
    {
        StartLevel(m => m.level1());
        // The hazard disables PlayerCtrl at once, but the lost life and the reload come later, so
        // the wait checks lives, the label and the unpause together.
        Enter(Player, Trigger("enemy", 0, 0, "Enemy"));
        Assert.False(Player.GetComponent<PlayerCtrl>().enabled);
        WaitFor(() => Data.lives == 9 && GameCtrl.instance.txtLives.text == "9" && !GameCtrl.instance.isPaused);
        Assert.Equal(1, Data.totalLivesLost);
        Assert.Equal(Scenes.FirstLevel, SceneManager.GetSceneAt(1).buildIndex);

    }

    [Fact]
    public void OutOfLivesOffersExtraLivesOnceThenGameOver()
    {
        StartLevel(m => m.level1());
        var player = Player;
        // With 1 life, a death leaves none, and the first time the panel offers 15 extra lives.
        // Once diedAndWatchedAdForExtraLives is 1, the next such death goes to Scenes.GameOver,
        // and lives are reset to 10.
        Data.lives = 1;
        GameCtrl.instance.PlayerDied(player);
        Assert.Equal("15 extra lives?", GameCtrl.instance.extraLivesOrSkipBoss.text);
        Assert.True(GameCtrl.instance.panelSecondChance.activeSelf);

        Data.diedAndWatchedAdForExtraLives = 1;
        Data.lives = 1;
        GameCtrl.instance.PlayerDied(player);
        WaitFor(() => Active == Scenes.GameOver);
        Assert.Equal(10, Data.lives);
    }

    [Theory]
    [InlineData(225, true)]
    [InlineData(16, false)]
    public void TheSkipTheBossOfferComesEveryFifteenLivesLostAfterTheBoss(int lostOnScene, bool offered)
    {
        // livesLostOnScene is set one short, so the death brings it to the given count: 225, which
        // is fifteen times fifteen, gets the skip offer and giveUpBonus, and 16 does not. The 300
        // lives keep the death from emptying them.
        StartLevel(m => m.level1());
        Data.didYouReachTheBoss = true;
        Data.lives = 300;
        Data.livesLostOnScene = lostOnScene - 1;
        GameCtrl.instance.PlayerDied(Player);
        Assert.Equal(offered, GameCtrl.instance.panelSecondChance.activeSelf);
        Assert.Equal(offered, Data.giveUpBonus);
    }

    [Fact]
    public void PauseWaitsForTheCloseClipAndTheButtonsRestartOrLeave()
    {
        StartLevel(m => m.level1());
        var router = Find<Router>();
        // ShowPausePanel needs one Step before timeScale reads 0. After HidePausePanel, the game
        // stays paused while the close clip plays, which is done within 0.1.
        router.ShowPausePanel();
        Step();
        Assert.Equal(0f, Time.timeScale);
        router.HidePausePanel();
        Assert.True(GameCtrl.instance.isPaused);
        Run(0.1f);
        Assert.False(GameCtrl.instance.isPaused);
        Assert.False(GameCtrl.instance.panelPause.activeSelf);

        // Restarted from a later scene, with gravity flipped and the boss reached, the level starts over.
        var marker = Find<PlayerControllerSelector>();
        // A fresh array of 23 flags leaves only scheme 15 set, which flips gravity once the
        // ControlChooser is entered.
        marker.controlChooseris = new bool[23];
        marker.controlChooseris[15] = true;
        Enter("ControlChooser");
        Tap();
        (Data.tapsCount, Data.totalLevelsLoaded, Data.didYouReachTheBoss, Data.bossReachedDisablePowerUps) = (7, 4, true, true);
        // The old GameCtrl is kept so the wait can tell it from the reloaded level's instance. The
        // reload is expected to reset taps to 0 and totalLevelsLoaded to 1, clear
        // bossReachedDisablePowerUps and restore gravity.
        var before = GameCtrl.instance;
        router.ReloadingScene();
        WaitFor(() => GameCtrl.instance != before && GameCtrl.instance && Level == Scenes.FirstLevel);
        Assert.Equal((0, 1, true, false), (Data.tapsCount, Data.totalLevelsLoaded, Data.BossBattleOnThisLevel, Data.bossReachedDisablePowerUps));
        Assert.Equal(-9.8f, Physics2D.gravity.y, 3);

        Run(0.5f);
        Find<Router>().GoToMenuSuAd();
        WaitFor(() => Active == Scenes.LevelSelect);
        Run(1);
        Assert.False(Data.reikiaRodytAdNesPralose);
        Assert.Equal(1f, Time.timeScale);
    }
}

public class PowerUpAndLevelEndTests : World
{
    [Fact]
    public void SkipAndResetSpendThePowerUpsAndTheirLabelsShowOnlyWhenOwned()
    {
        // With one skip and no reset owned, the power-up label fades in above 0.8 alpha within 1,
        // and the reset button stays hidden.
        Data.skipScenePowerUpsAmount = 1;
        Data.resetScenePowerUpsAmount = 0;
        StartLevel(m => m.level1());
        Run(1);
        Assert.True(GameCtrl.instance.sceneManageris.powerUPManager.GetComponent<TextMesh>().color.a > 0.8f);
        Assert.False(GameCtrl.instance.resetSceneGO.activeSelf);

        // Used before the cat reaches the ControlChooser, the skip still ends the level cleanly.
        Find<Router>().SkipScene();
        // The skip spends its only charge, puts the cat at a fixed point and hides the skip button
        // once none are left.
        Assert.Equal(0, Data.skipScenePowerUpsAmount);
        Assert.Equal(new Vector3(0.26f, -36.75f, 1f), Player.transform.position);
        Assert.False(GameCtrl.instance.skipSceneGO.activeSelf);
        Enter("EndScene");
        WaitFor(() => Level == Scenes.FirstLevel + 1 && Time.timeScale == 1);
        Run(0.5f);
        Assert.Empty(Errors);

        (Data.resetScenePowerUpsAmount, Data.skipScenePowerUpsAmount) = (1, 1);
        Data.tapsCount = 3;
        // SaveTapsData keeps a count of 3. ResetScene reloads the same level with that 3, not the
        // 9 set afterwards, and one skip plus one reset make howManyPowerUpsWereUsed 2.
        GameCtrl.instance.SaveTapsData();
        Data.tapsCount = 9;
        Find<Router>().ResetScene();
        WaitFor(() => GameCtrl.instance && GameCtrl.instance.txtTapsCount.text == "3");
        Assert.Equal(Scenes.FirstLevel + 1, SceneManager.GetSceneAt(1).buildIndex);
        Assert.Equal(2, Data.howManyPowerUpsWereUsed);

        // From the hit on, no power-up can be spent on the dying cat.
        WaitFor(() => GameCtrl.instance.skipScene.interactable);
        Player.GetComponent<PlayerCtrl>().LaserHit();
        Assert.False(GameCtrl.instance.skipScene.interactable || GameCtrl.instance.resetScene.interactable);
    }

    [Fact]
    public void LevelCompleteUnlocksScoresAndAwardsStarsAndCrown()
    {
        // Hard mode is chosen in the popup. LevelCompleted's results are checked after Run(2): the
        // level 1 leaderboard gets the 123 taps, all three of level 1's stars and its crown are
        // set, and the success clip is played.
        StartLevel(m => m.level1(), m => m.ChangeToHardMed());
        Data.catDollarsTotalThisLevel = 60;
        Data.tapsCount = 123;
        GameCtrl.instance.LevelCompleted();
        Run(2);
        Assert.Equal(1, Data.howManyLevelsUnlocked);
        Assert.Contains(PlayGamesPlatform.Instance.Scores, s => s.leaderboardID == "LEADERBOARD_LEVEL_1_ID" && s.value == 123);
        Assert.True(Data.arZvaigzduteUzdirbta[0] && Data.arZvaigzduteUzdirbta[1] && Data.arZvaigzduteUzdirbta[2]);
        Assert.True(Data.arKarunaUzdirbta[0]);
        Assert.Equal(1, Data.howManyLevelsFullyCompleted);
        Assert.Contains(DataCtrl.instance.soundSource.played, c => c.name == "success");
    }

    /// <summary>
    /// The taps star is checked with gotHitByLaser set. For level 11 the limit lies between 200 and
    /// 250 taps, since 200 earns star 30 and 250 does not, while level 9 still grants star 24 at
    /// 250.
    /// </summary>
    [Theory]
    [InlineData(2, 200, 5, true)]
    [InlineData(9, 250, 24, true)]
    [InlineData(11, 250, 30, false)]
    [InlineData(11, 200, 30, true)]
    public void TheTapsStarFollowsTheLevelsObjective(int level, int taps, int star, bool earned)
    {
        StartLevel(m => m.level1());
        Data.whichLevelToCheckForStars = level;
        Data.tapsCount = taps;
        Data.gotHitByLaser = true;
        GameCtrl.instance.LevelCompleted();
        Run(2);
        Assert.Equal(earned, Data.arZvaigzduteUzdirbta[star]);
    }
}
