/*
 * xUnit tests for settings, planet themes, the comic intro, music and sound, a tween demo, and the
 * mine, missile, laser and spike hazards. Each test either loads a scene or builds objects through
 * the World helpers, which can also fill in fields as the scene would. It then advances frames or
 * seconds with Step and Run and fires triggers with Send, Enter or Tap. Finally it checks the
 * result on the objects and on the shared static Data, DataCtrl and GameCtrl state. Tests assign
 * the Data fields they depend on before acting. Several tests end by asserting that Errors is
 * empty, so any error logged along the way fails them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static UnityEngine.StandInHost;

/// <summary>Settings, themes, comic, music and sound, tween demo and hazards.</summary>
public class SettingsTests : World
{
    /// <summary>The six resolution toggles, then 60 and 30 FPS, as 1 (on) or 0.</summary>
    static string Toggles()
    {
        // Builds a fresh panel with the scene's wiring; the Step lets it read Data and switch its
        // toggles on.
        var s = Make<ScreenResolutionSettings>((r, g) => Scenes.Wire(r));
        Step();
        // Digits follow the array order, so "00100001" means the third resolution toggle and the
        // 30 FPS toggle are on and all others are off.
        return string.Concat(new[] { s.pirmas, s.antras, s.trecias, s.ketvirtas, s.penktas, s.sestas, s.FPSsesiasdesimtl, s.FPStrisdesimt }.Select(t => t.isOn ? 1 : 0));
    }

    [Fact]
    public void SlidersSetVolumesAndTogglesKeepResolutionAndFps()
    {
        Load(Scenes.Settings);
        Step();
        var sound = Find<SettingsSound>();
        // A freshly loaded Settings scene is expected to show music at 0.4 and sound at full
        // volume.
        Assert.Equal((0.4f, 1f), (sound.musicSlider.value, sound.audioSlider.value));
        sound.SetMusicVolume(0.7f);
        sound.SetSoundVolume(0.25f);
        // Both setters write straight through to the DataCtrl audio sources, not only to the
        // sliders.
        Assert.Equal((0.7f, 0.25f), (DataCtrl.instance.audioSource.volume, DataCtrl.instance.soundSource.volume));

        var panel = Make<ScreenResolutionSettings>((r, g) => Scenes.Wire(r));
        // The toggle carries a 1280 by 720 resolution at 30 FPS and points at the panel it
        // refreshes.
        var toggle = Make<ScreenSettings>((s, g) => (s.screenResolutionTest, s.ScreenasX, s.ScreenasY, s.FPS) = (panel.gameObject, 1280, 720, 30));
        toggle.SendScreenSettings(true);
        toggle.ChangeFPS(false);
        // Zeroing these fields before LoadData proves the values come back from saved storage
        // rather than from memory.
        Data.ScreenX = Data.targetFPS = 0;
        DataCtrl.instance.LoadData();
        Assert.Equal((1280, 720, 30, 0.7f, 0.25f), (Data.ScreenX, Data.ScreenY, Data.targetFPS, Data.musicVolume, Data.soundVolume));
        // The single resolution toggle on is the third, which matches the saved 1280 by 720.
        Assert.Equal("00100001", Toggles());
        (Data.ScreenX, Data.targetFPS) = (800, 45); // not listed: no resolution on; not 60: 30 FPS on
        Assert.Equal("00000001", Toggles());

        // Restores the saved values that the previous assignment overwrote, so the level starts
        // from the stored choice.
        DataCtrl.instance.LoadData();
        PlayLevel(); // the game applies the saved choice; the pause panel's sliders show the volumes
        // Entering a level applies the saved resolution and frame rate to the screen.
        Assert.Equal((1280, 720, 30), (Screen.width, Screen.height, Application.targetFrameRate));
        var game = GameCtrl.instance;
        Assert.Equal((0.7f, 0.25f), (game.musicSlider.value, game.soundSlider.value));
        (Data.musicVolume, Data.soundVolume) = (0.6f, 0.5f);
        // Opening the pause panel re-reads Data into the sliders, so the changed values 0.6 and
        // 0.5 appear.
        game.ShowPausePanel();
        Assert.Equal((0.6f, 0.5f), (game.musicSlider.value, game.soundSlider.value));
        Assert.Empty(Errors);
    }

    /// <summary>
    /// The camera rect always keeps 16:9 content. For 2000 by 1000, a 16:9 picture 1000 high is
    /// 1777.8 wide, so the width is 0.8889 and each side bar is 0.0556. For 2160 by 1440, a
    /// full-width picture is 1215 high, so the height is 0.8438 with bars of 0.0781.
    /// </summary>
    [Theory]
    [InlineData(1920, 1080, 169, 0, 0, 1, 1)]
    [InlineData(2000, 1000, 169, 0.0556f, 0, 0.8889f, 1)]
    [InlineData(2160, 1440, 32, 0, 0.0781f, 1, 0.8438f)]
    [InlineData(1024, 768, 43, 0, 0.125f, 1, 0.75f)]
    public void ScreenShapeSetsAspectAndLetterboxOrPillarbox(int w, int h, int ratio, float x, float y, float rw, float rh)
    {
        (ScreenWidth, ScreenHeight) = (w, h);
        // The main menu measures the screen and sets the camera during its first frame.
        Load(Scenes.MainMenu);
        Step();
        var r = Find<Camera>().rect;
        Assert.Equal(ratio, Data.AspectRatioScreen);
        // Compares within 0.001 because the expected fractions are rounded.
        Assert.Equal(new[] { x, y, rw, rh }, new[] { r.x, r.y, r.width, r.height }, (a, b) => Math.Abs(a - b) < 1e-3f);
    }
}

public class ThemeTests : World
{
    /// <summary>
    /// The tile starts with a sprite named "scene", so "scene" as a result means the changer left
    /// it alone. The name is read once Make returns, after the changer has acted on creation.
    /// </summary>
    static string Tile(Action<TileSpriteChanger> flags) => Make("Tile", g =>
    {
        g.AddComponent<SpriteRenderer>().sprite = new Sprite("scene");
        flags(g.AddComponent<TileSpriteChanger>());
    }).GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>
    /// Builds the button colour chooser wired as in the scene, so it applies the current planet's
    /// colours.
    /// </summary>
    static btnColorChooser Colours() => Make<btnColorChooser>((c, g) => Scenes.Wire(c));
    /// <summary>
    /// Parallax scrolls by moving the main texture's horizontal offset, so this reads the scroll
    /// position.
    /// </summary>
    static float Scroll(Parallax p) => p.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x;

    [Fact]
    public void PlanetChoiceColoursTilesBackgroundAndButtonsAndJetpackScrolls()
    {
        // Choosing the violet planet from the menu sets theme 3 as a fixed, non-random choice.
        StartLevel(m => m.level1(), m => m.randomModePlanetUMeniu.ChooseVioletine());
        Assert.Equal((3, false), (Data.tileColor, Data.tileColorRandom));
        var parallax = Find<Parallax>();
        Assert.Equal("bg_viol", parallax.GetComponent<SpriteRenderer>().sprite.name);
        // Theme 3 maps the tiles_11 flag to tile_32.
        Assert.Equal("tile_32", Tile(t => t.tiles_11 = true));
        // The sound slider fill takes the violet colour 60, 13, 92.
        Assert.Equal((Color)new Color32(60, 13, 92, 255), Colours().soundFillColor.color);

        var marker = Find<PlayerControllerSelector>();
        marker.controlChooseris = new bool[23];
        marker.controlChooseris[8] = true; // the jetpack scheme
        // Touching the control chooser starts the background scrolling.
        Enter("ControlChooser");
        float start = Scroll(parallax);
        Run(0.5f);
        // The offset moves by 0.03 in half a second, checked to four decimals.
        Assert.Equal(start + 0.03f, Scroll(parallax), 4);
        // Touching the end scene stops the scroll and resets the offset to 0.
        Enter("EndScene");
        Run(0.5f);
        Assert.Equal(0, Scroll(parallax));
        Assert.Empty(Errors);
    }

    /// <summary>
    /// Each row maps a theme number to three flag sprites. Theme 0 changes nothing, so every tile
    /// keeps "scene".
    /// </summary>
    [Theory]
    [InlineData(1, "tile_29", "tile_42", "tile_10")]
    [InlineData(2, "tile_31", "tile_46", "tile_04")]
    [InlineData(4, "tile_30", "tile_45", "tile_01")]
    [InlineData(0, "scene", "scene", "scene")]
    public void TilesTakeTheThemeSpriteOfTheFirstFlag(int theme, string tile11, string moving, string crystal1)
    {
        Data.tileColor = theme;
        // A tile with both tiles_11 and kolona set takes the tiles_11 sprite, the first flag
        // checked.
        Assert.Equal((tile11, moving, crystal1), (Tile(t => t.tiles_11 = t.kolona = true), Tile(t => t.tile_moving = true), Tile(t => t.crystal1 = true)));
        // The full-spikes flag keeps the original sprite under every theme in this table.
        Assert.Equal("scene", Tile(t => t.spygliai_pilni = true));
    }

    [Fact]
    public void RandomPlanetRollsOneThemePerLoadedScene()
    {
        // The menu component is built directly, wired like the scene, without loading the menu.
        var planets = Scenes.Wire(new GameObject("Planets").AddComponent<RandomModePlanetuMeniu>());
        // Choosing green and then random keeps theme 4 but marks it random, so later scenes roll a
        // new theme.
        planets.ChooseZalia();
        planets.ChooseRandom();
        Assert.Equal((4, true), (Data.tileColor, Data.tileColorRandom));
        // Each sprite's index in this array equals its theme number. An unmatched sprite such as
        // "scene" gives -1.
        var themes = new[] { "", "tile_29", "tile_31", "tile_32", "tile_30" };
        var seen = Enumerable.Range(0, 60).Select(_ =>
        {
            Step(); // the next scene's tiles wake together
            // Three tiles built in one frame must all report one theme, and it must be the one now
            // in Data.
            var scene = Enumerable.Range(0, 3).Select(_ => Array.IndexOf(themes, Tile(t => t.tiles_11 = true))).Distinct().ToList();
            Assert.Equal(new[] { Data.tileColor }, scene);
            return scene[0];
        }).ToList();
        // Over 60 rolled scenes every theme from 1 to 4 appears, and no roll yields 0 or an
        // unmatched sprite.
        Assert.Equal(new[] { 1, 2, 3, 4 }, seen.Distinct().OrderBy(i => i));
    }

    [Fact]
    public void GreenPlanetNeverScrollsAndHasGreenButtons()
    {
        Data.tileColor = 4;
        // The parallax follows its own object as the player.
        var parallax = Make<Parallax>((p, g) => { g.AddComponent<SpriteRenderer>(); p.player = g; });
        parallax.parallaxActive = true;
        Run(0.2f);
        // On the green planet the background switches sprite but the offset stays at 0, even
        // though parallax is active.
        Assert.Equal(("bg_zalia", 0f), (parallax.GetComponent<SpriteRenderer>().sprite.name, Scroll(parallax)));
        var ui = Colours();
        // The green theme also changes the slider handle, pause button and leaderboard button
        // sprites.
        Assert.Equal(("zaliaNata", "btn_23", "btnRest_2"), (ui.soundHandle.sprite.name, ui.btnPauseOriginaliamUI.sprite.name, ui.leaderboard.sprite.name));
    }
}

public class ComicIntroTests : World
{
    [Fact]
    public void PanelsAppearInTurnThenFadeToLevelSelect()
    {
        // Loads the comic scene, whose panels are driven by the Komiksas component.
        Load(Scenes.Comic);
        var c = Find<Komiksas>();
        var panels = new[] { c.pirmasAnim, c.antrasAnim, c.treciasAnim, c.ketvirtasAnim, c.stumdymoAnim, c.penktasAnim, c.sestasAnim, c.septintasAnim };
        var cover = Find<FadingScreenCtrl>().GetComponent<Image>();
        var shown = new float[panels.Length];
        float pushed = 0, loaded = 0;
        // Steps at 60 frames a second for up to 21 seconds, stopping once the level select scene
        // becomes active.
        for (float t = 0; t < 21 && loaded == 0; t += 1 / 60f)
        {
            Step();
            // Records the first time each panel's animator is enabled.
            for (int i = 0; i < panels.Length; i++) if (panels[i].enabled && shown[i] == 0) shown[i] = t;
            if (pushed == 0 && c.stumdymoAnim.GetBool("test")) pushed = t;
            // Until the level select loads, the fading cover must stay fully transparent before
            // 18.8 seconds.
            if (SceneManager.GetActiveScene().buildIndex == Scenes.LevelSelect) loaded = t;
            else Assert.True(cover.color.a == 0 || t > 18.8f);
        }
        // Panels appear a second apart from 0.3 to 4.3 seconds, then at 6.8, 8.8 and 15.8, within
        // 0.2 seconds.
        Assert.Equal(new[] { 0.3f, 1.3f, 2.3f, 3.3f, 4.3f, 6.8f, 8.8f, 15.8f }, shown, (a, b) => Math.Abs(a - b) < 0.2f);
        // The pushing panel's "test" flag is expected to turn on between 11.8 and 12 seconds.
        Assert.InRange(pushed, 11.8f, 12f);
        Assert.InRange(loaded, 18.9f, 19.6f);
        Assert.Empty(Errors);
    }
}

public class MusicAndSoundTests : World
{
    [Fact]
    public void MusicFadesInWhilePausedAndOutToSilence()
    {
        var data = DataCtrl.instance;
        Data.musicVolume = 0.35f;
        Time.timeScale = 0; // as the menu leaves it when a level starts
        // Starting the music selects the regular track and enables the source.
        data.ActivateBackgroundMusic();
        Assert.True(data.audioSource.clip == data.reguliariMuzika && data.audioSource.enabled);
        Run(0.6f);
        // The fade-in reaches the saved volume even while timeScale is 0. The range allows a value
        // up to 0.4.
        Assert.InRange(data.audioSource.volume, 0.35f, 0.4f);

        Data.shouldLaserSoundBeWorking = true;
        // With the laser sound flag set, this call plays the laser on the sound source.
        AudioCtrl.instance.Laser();
        data.DeactivateBackgroundMusic();
        Run(0.2f);
        // 0.2 seconds into the fade-out, the music is still audible and the laser still plays.
        Assert.True(data.audioSource.enabled && data.audioSource.volume > 0 && data.soundSource.isPlaying);
        Run(0.4f);
        Assert.True(data.audioSource.volume <= 0);
        // Once the volume reaches zero, the music source is disabled and the sound source has
        // stopped as well.
        Assert.False(data.audioSource.enabled || data.soundSource.isPlaying);
        Assert.Empty(Errors);
    }

    [Fact]
    public void DestroyedThingsExplodeOrSmokeUnlessCollectedOrSceneEnds()
    {
        PlayLevel();
        // The sound source keeps a list of played clips, so the last entry names the latest sound.
        var played = DataCtrl.instance.soundSource.played;
        void DestroyBoth()
        {
            // One object explodes on destruction and the other uses the default, so the test
            // expects both an explosion and a smoke effect.
            Object.Destroy(Make<OnDestroyExplosion>((e, g) => e.explodes = true).gameObject);
            Object.Destroy(Make<OnDestroyExplosion>((e, g) => { }).gameObject);
            Step();
        }
        DestroyBoth();
        Assert.True(Spawned("explosion") && Spawned("smoke"));
        // The exploding object plays the mine explosion clip.
        Assert.Equal("MineBombExplosion", played.Last().name);

        Enter("CatDollar");
        // Collecting a coin plays the pick-up clip and spawns neither effect.
        Assert.Equal("catDollarPickUp", played.Last().name);
        Assert.False(Spawned("explosion") || Spawned("smoke"));
        // While the scene is ending, destroyed objects spawn neither effect.
        GameCtrl.instance.sceneEnding = true;
        DestroyBoth();
        Assert.False(Spawned("explosion") || Spawned("smoke"));
        Assert.Empty(Errors);
    }
}

public class TweenDemoTests : World
{
    [Fact]
    public void CubesMoveByMinusTwoTwoAndBackAgain()
    {
        // Both cubes move by (-2, 2) and back. At 4.5 seconds they are halfway out, with cube A
        // near (0, 1).
        var basics = new GameObject("Basics").AddComponent<Basics>();
        (basics.cubeA, basics.cubeB) = (At(1, 0), At(5, 0));
        float start = Time.time;
        foreach (var (time, moved) in new[] { (1f, 1f), (2f, 0f), (3f, 1f), (4.5f, 0.5f) })
        {
            // Runs up to an absolute time measured from start, so frame rounding does not build up
            // between checkpoints.
            Run(start + time - Time.time);
            Assert.True((basics.cubeA.position - new Vector3(1 - 2 * moved, 2 * moved, 0)).magnitude < 0.05f);
            Assert.True((basics.cubeB.position - new Vector3(5 - 2 * moved, 2 * moved, 0)).magnitude < 0.05f);
        }
    }
}

public class MineTests : World
{
    /// <summary>
    /// A mine has physics, movement and an exploding destruction effect, and carries the
    /// EnemyExplosion tag.
    /// </summary>
    static GameObject Mine() => Make("Mina", g =>
    {
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<CircleCollider2D>();
        g.AddComponent<SimpleMovement>();
        g.AddComponent<OnDestroyExplosion>().explodes = true;
    }, "EnemyExplosion");

    /// <summary>
    /// The activator charges its mine at speed 5. When auto-exploding, it blows up after 1 second.
    /// </summary>
    static MinaActivator Activator(GameObject mine, bool autoExplode) => Make<MinaActivator>((a, g) =>
    {
        (a.enemy, a.boxCol, a.anim) = (mine, g.AddComponent<BoxCollider2D>(), g.AddComponent<Animator>());
        (a.chargeSpeed, a.autoExplode, a.autoExploatAfter) = (5, autoExplode, 1);
    });

    [Fact]
    public void MineChargesAtTheCatAndKillsIt()
    {
        PlayLevel();
        int lives = Data.lives;
        var mine = Mine();
        var activator = Activator(mine, false);
        Step();
        Send(activator.gameObject, Player);
        Run(0.1f);
        // At 0.1 seconds the warning animation 1 plays and the mine has not moved yet.
        Assert.Equal((1, 0f), (activator.anim.GetInteger("animationNumber"), Rb(mine.transform).velocity.x));
        Run(0.2f);
        Assert.Equal(2, activator.anim.GetInteger("animationNumber"));
        // The charge velocity is speed times 60 times the physics step; at a step of 0.02 seconds
        // that is 6.
        Assert.Equal(5 * 60 * Time.fixedDeltaTime, Rb(mine.transform).velocity.x, 3);
        // Touching the charging mine counts one explosion and costs the cat a life.
        Send(Player, mine);
        Assert.Equal(1, Data.howManyTimesExploded);
        AssertCatDied(lives);
    }

    [Fact]
    public void AutoMineBlowsUpAndStaticMineGoesByCatOrBullet()
    {
        PlayLevel();
        var mine = Mine();
        var activator = Activator(mine, true);
        Send(activator.gameObject, Player);
        Run(1.1f);
        // An auto mine and its activator still exist 1.1 seconds after the cat is seen, and both
        // are gone by 1.3 seconds.
        Assert.True(activator && mine);
        Run(0.2f);
        Assert.False(activator || mine);
        Assert.True(Spawned("explosion"));

        var mines = Enumerable.Range(0, 3).Select(_ => Make("Mina", g => g.AddComponent<MinaStatDestroy>())).ToArray();
        // A collision with the cat destroys a static mine, and so does a bullet entering its
        // trigger. The cat entering the trigger leaves the third mine standing.
        mines[0].SendMessage("OnCollisionEnter2D", new Collision2D(Player));
        Send(mines[1], Make("bullet", g => g.AddComponent<CircleCollider2D>(), "Bullet"));
        Send(mines[2], Player);
        Step();
        // A destroyed Unity object converts to false.
        Assert.Equal(new[] { false, false, true }, mines.Select(m => (bool)m));
    }

    [Theory]
    [InlineData(-3, -4)]
    [InlineData(3, 4)]
    public void BossMinesChargeTheCatsWayAndHarmAfterASecond(float catVelocity, float charge)
    {
        // The cat's horizontal velocity sets the direction of the charge.
        var cat = Make<BoxCollider2D>((c, g) => g.AddComponent<Rigidbody2D>().velocity = new Vector2(catVelocity, 0), "Player");
        // Each mine starts with its capsule collider disabled, so it cannot harm the cat yet.
        CapsuleCollider2D Enemy() => Make<CapsuleCollider2D>((c, g) => { g.AddComponent<Rigidbody2D>(); g.AddComponent<SimpleMovement>(); c.enabled = false; });
        var boss = Make<MinaActivatorBoss>((b, g) =>
        {
            (b.enemycapsCol, b.enemy2capsCol, b.chargeSpeed) = (Enemy(), Enemy(), 4);
            (b.enemy, b.enemy2) = (b.enemycapsCol.gameObject, b.enemy2capsCol.gameObject);
            (b.anim, b.anim2, b.boxCol) = (g.AddComponent<Animator>(), b.enemy.AddComponent<Animator>(), g.AddComponent<BoxCollider2D>());
        });
        Step();
        Send(boss.gameObject, cat.gameObject);
        Run(0.25f);
        // The trigger box is removed once the cat is seen, so the charge fires once.
        Assert.Null(boss.GetComponent<BoxCollider2D>());
        // Both mines take speed 4 in the cat's direction: -4 for a cat moving left, 4 for one
        // moving right.
        Assert.Equal((charge, charge), (boss.enemy.GetComponent<SimpleMovement>().speed, boss.enemy2.GetComponent<SimpleMovement>().speed));
        Assert.False(boss.enemycapsCol.enabled);
        Run(1);
        // The capsules are enabled a further second later, which lets the mines harm the cat.
        Assert.True(boss.enemycapsCol.enabled && boss.enemy2capsCol.enabled);
    }

    [Fact]
    public void BossSpawnsMinesWithSmokeAndSendsThemAtTheGoal()
    {
        var spawner = Make<MinaSpawnerBoss>((s, g) =>
        {
            s.mina = Prefab("mina", p => p.AddComponent<Rigidbody2D>());
            // Twenty spawn points lie 6 units up, from x = -10 to x = 9. The goal is the origin.
            s.minaInitPos = Enumerable.Range(0, 20).Select(i => At(i - 10, 6)).ToArray();
            (s.minaGoalPos, s.minaSpeed, s.spawnMinaAfter) = (At(0, 0), 120, 0.5f);
        });
        for (int i = 0; i < 2; i++)
        {
            // The first mine is expected by 2.1 seconds, then one every 0.5 seconds.
            Run(i == 0 ? 2.1f : 0.5f);
            var mine = GameObject.Find("mina(Clone)");
            // Smoke is spawned at the new mine's position, which is one of the spawn points.
            Assert.Equal(mine.transform.position, GameObject.Find("smoke(Clone)").transform.position);
            Assert.Contains(spawner.minaInitPos, p => p.position == mine.transform.position);
            // A fresh mine waits at rest before it is sent off.
            Assert.Equal(Vector2.zero, Rb(mine.transform).velocity);
            for (int frame = 0; frame < 11; frame++) Step(1 / 30f); // at 30 FPS
            var expected = -(Vector2)mine.transform.position.normalized * 2.4f; // minaSpeed a physics step of 1/50 s
            Assert.True((Rb(mine.transform).velocity - expected).magnitude < 1e-3f);
            // Renaming the found pair lets the next pass find the newly spawned clones by name.
            mine.name = GameObject.Find("smoke(Clone)").name = "seen";
        }
    }
}

public class MissileTests : World
{
    /// <summary>
    /// The route gets a null prepended, so the route points sit at indices 1 onward. The missile
    /// starts at (x, 0) with speed 2, tagged Enemy.
    /// </summary>
    static HomingMissile Missile(float x, params Transform[] route) => Make<HomingMissile>((m, g) =>
    {
        g.transform.position = new Vector3(x, 0, 0);
        g.AddComponent<Rigidbody2D>();
        m.spriteRendererr = g.AddComponent<SpriteRenderer>();
        (m.path, m.notPatrolling, m.speed, m.rotateSpeed) = (route.Prepend(null).ToArray(), false, 2, 100);
    }, "Enemy");

    [Fact]
    public void SeenCatDrawsTheMissileWhichKillsIt()
    {
        PlayLevel();
        int lives = Data.lives;
        var missile = Missile(0, At(5, 0), At(5, 5));
        var eye = Make<MissileActivator>((a, g) =>
        {
            g.AddComponent<SpriteRenderer>();
            (a.enemy, a.boxCol, a.visionAttack, a.missileAttack) = (missile.gameObject, g.AddComponent<BoxCollider2D>(), new Sprite("vision"), new Sprite("attack"));
        });
        Step();
        var rb = Rb(missile);
        Assert.True(rb.angularVelocity < 0 && rb.velocity.magnitude == 2); // turning right, to its route
        Send(eye.gameObject, Player);
        Step();
        Assert.Equal(("vision", "attack"), (eye.GetComponent<SpriteRenderer>().sprite.name, missile.spriteRendererr.sprite.name));
        // The trigger is removed, so the missile is only drawn once.
        Assert.Null(eye.GetComponent<BoxCollider2D>());
        Assert.True(rb.angularVelocity > 0); // turning left, to the cat
        // Once it chases the cat, the missile's speed rises from 2 to 4.15.
        Assert.Equal(4.15f, rb.velocity.magnitude, 3);

        // The collision is sent from both sides, so the missile and the cat each react.
        missile.SendMessage("OnCollisionEnter2D", new Collision2D(Player));
        Player.SendMessage("OnCollisionEnter2D", new Collision2D(missile.gameObject));
        Step();
        // The missile is destroyed with an explosion.
        Assert.True(!missile && Spawned("explosion"));
        AssertCatDied(lives);
    }

    [Fact]
    public void PatrolWaitsThenLoopsItsPointsNotTheCat()
    {
        PlayLevel();
        Player.transform.position = new Vector3(-5, -8, 0); // below point 2: no turn to it from there
        var missile = Missile(5, At(5, 0), At(-5, 0));
        (missile.willWaitBeforeStarting, missile.waitBeforeMoving) = (true, 0.5f);
        Run(0.4f);
        // At 0.4 seconds it is still waiting, so it has no velocity.
        Assert.Equal(Vector2.zero, Rb(missile).velocity);
        Run(0.2f);
        Assert.True(Rb(missile).angularVelocity > 0); // reached point 1, heading to point 2
        // Placing the missile on point 2 makes it turn back toward point 1.
        missile.transform.position = new Vector3(-5, 0, 0);
        Run(0.05f);
        Assert.True(Rb(missile).angularVelocity < 0); // back to point 1, not to the cat
    }
}

/// <summary>Stands in for the laser clip: its event turns the beam on when "startLaser" is set.</summary>
public class LaserFireClip : MonoBehaviour
{
    /// <summary>
    /// Holds the animator flag from the previous frame.
    /// </summary>
    bool on;
    void LateUpdate()
    {
        bool now = GetComponent<Animator>().GetBool("startLaser");
        // Fires the beam only on the frame the flag turns on, not on every frame it stays set.
        if (now && !on) SendMessage("actvieLaser");
        on = now;
    }
}

public class LaserTests : World
{
    /// <summary>
    /// The emitter sits at (x, 3) aiming down at (x, -6), with beams that last 1 second, 1 second
    /// apart, and a maximum length of 20.
    /// </summary>
    static LaserBeam Laser(float x, int layers, float firstShot) => Make<LaserBeam>((l, g) =>
    {
        g.transform.position = new Vector3(x, 3, 0);
        g.AddComponent<LineRenderer>();
        g.AddComponent<Animator>();
        g.AddComponent<LaserFireClip>();
        (l.rayBeginPos, l.laserEnd, l.enemyHitLayer, l.maxLaserSize) = (g.transform, At(x, -6), layers, 20);
        (l.rayDuration, l.waitBetweenLaserShots, l.waitBeforeFirstShot) = (1, 1, firstShot);
        (l.laserHitEmitter, l.laserMeltEmitter) = (Prefab("hit"), Prefab("melt"));
    });

    [Fact]
    public void BeamOnTheCatKillsIt()
    {
        PlayLevel();
        int lives = Data.lives;
        // Layer mask bit 8 lets the ray stop on the cat.
        var line = Laser(Player.transform.position.x, 1 << 8, 0.3f).GetComponent<LineRenderer>();
        Run(0.2f);
        Assert.False(line.enabled);
        // Steps up to 20 frames after the first-shot delay, until the beam turns on.
        for (int i = 0; i < 20 && !line.enabled; i++) Step();
        Assert.Equal(-1.05f, line.GetPosition(1).y, 2); // the beam ends on the cat
        // A laser hit on the cat is counted.
        Assert.Equal((true, 1), (Data.gotHitByLaser, Data.howManyTimesGotHitByLaser));
        AssertCatDied(lives);
    }

    [Fact]
    public void DefenseLaserColliderLiesAlongTheBeamEachTimeItIsFitted()
    {
        Make("wall", g => g.AddComponent<BoxCollider2D>().transform.position = new Vector3(2, 1, 0));
        // The beam starts at (0, 3) and aims at (4, -1), along the line y = 3 - x.
        var laser = Laser(0, 1, 0.1f);
        laser.laserEnd.position = new Vector3(4, -1, 0);
        // The beam collider sits on layer 2, so the ray is not stopped by the beam's own collider.
        laser.col = Make("beam collider", g => g.layer = 2).AddComponent<BoxCollider2D>();
        (laser.DefenseLaser, laser.readjustDefCollider, laser.angleCorrection) = (true, true, 0);
        Run(1.5f); // fitted at the wall, then again every frame
        var beam = (laser.laserEnd.position - laser.transform.position).normalized;
        // The wall's unit box spans x 1.5 to 2.5 and y 0.5 to 1.5. The line y = 3 - x first meets
        // it at its corner (1.5, 1.5), so the beam end moves there.
        Assert.Equal(new Vector3(1.5f, 1.5f, 0), laser.laserEnd.position);
        // With no angle correction, the collider's right axis points along the beam.
        Assert.True((laser.col.transform.right - beam).magnitude < 1e-3f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BeamFiresRestsAndFiresWithSoundBurningEnemiesAndMaybeCoins(bool destroyCatDollars)
    {
        // The coin sits at the origin and the enemy at (0, 1.5), both below the emitter at (0, 3).
        var coin = Make("coin", g => g.AddComponent<BoxCollider2D>(), "CatDollar");
        var enemy = Make("enemy", g => g.AddComponent<BoxCollider2D>().transform.position = new Vector3(0, 1.5f, 0), "Enemy");
        var laser = Laser(0, 1, 0.5f);
        laser.destroyCatDollars = destroyCatDollars;
        var line = laser.GetComponent<LineRenderer>();
        var sound = DataCtrl.instance.soundSource;
        Run(0.9f);
        // At 0.9 seconds, past the 0.5-second first wait, the beam is on and has burned the enemy.
        Assert.True(line.enabled && !enemy);
        Assert.Equal(destroyCatDollars, !coin);
        // If coins are not destroyed, the beam stops on the top of the coin's box at 0.5.
        // Otherwise it reaches the end point at -6.
        Assert.Equal(destroyCatDollars ? -6 : 0.5f, line.GetPosition(1).y, 2);
        Run(1);
        // After the 1-second beam, both the line and the sound are off.
        Assert.False(line.enabled || sound.isPlaying);
        Run(0.8f);
        // After the 1-second rest, it fires again and plays the "laser" clip.
        Assert.True(line.enabled && sound.isPlaying && sound.played.Last().name == "laser");

        // A Line component draws a line renderer from a start object to an end object.
        var l = Make<LineRenderer>((r, g) => g.AddComponent<Line>().startPosition = At(1, 2).gameObject);
        l.GetComponent<Line>().endPosition = coin;
        coin.transform.position = new Vector3(4, 4, 0);
        // One step moves the ends to the objects' current positions, including the moved coin.
        Step(0.02f);
        Assert.Equal((new Vector3(1, 2, 0), new Vector3(4, 4, 0)), (l.GetPosition(0), l.GetPosition(1)));
        Assert.Empty(Errors);
    }
}

public class SpikeTests : World
{
    [Fact]
    public void SpikeDropsOnTheCatAndKillsIt()
    {
        PlayLevel();
        int lives = Data.lives;
        var spike = Make<Spike_Gravity>((s, g) =>
        {
            // The spike hangs kinematic and falls only once released.
            g.AddComponent<Rigidbody2D>().isKinematic = true;
            g.AddComponent<CircleCollider2D>();
            (s.boxCollider, s.boxCollider2) = (g.AddComponent<BoxCollider2D>(), g.AddComponent<BoxCollider2D>());
        }, "EnemySpikes");
        Step();
        // Ground entering the trigger does not release the spike.
        Send(spike.gameObject, Make("Ground", g => g.AddComponent<BoxCollider2D>()));
        Assert.True(Rb(spike).isKinematic);
        Send(spike.gameObject, Player);
        Step();
        Assert.False(Rb(spike).isKinematic);
        // Seeing the cat drops the spike and removes both trigger boxes, so it falls only once.
        Assert.Empty(spike.GetComponents<BoxCollider2D>());
        Player.SendMessage("OnCollisionEnter2D", new Collision2D(spike.gameObject));
        // A collision between the cat and the spike counts a spike death and costs a life.
        Assert.Equal(1, Data.howManyTimesSpikes);
        AssertCatDied(lives);
    }

    [Fact]
    public void TapsSlideSpikesEndToEndAndTurnThemMidway()
    {
        Time.fixedDeltaTime = 1 / 120f; // two physics steps a frame: a tap still turns the spikes once
        // Both spike types slide between y = 0 and y = 1 at speed 6.
        var spikes = Make<SpikesTrigger>((s, g) => { g.AddComponent<Rigidbody2D>(); (s.pos1, s.pos2, s.speed) = (At(0, 0), At(0, 1), 6); }).transform;
        var other = Make<TriggerTheSpikes>((s, g) => { g.AddComponent<Rigidbody2D>(); (s.pos1, s.pos2, s.speed) = (At(0, 0), At(0, 1), 6); }).transform;
        Run(0.4f);
        Assert.Equal((0f, 1f), (spikes.position.y, other.position.y)); // only the second starts by itself
        Tap();
        Run(0.4f);
        // One tap sends each spike set to its other end.
        Assert.Equal((1f, 0f), (spikes.position.y, other.position.y));
        Tap();
        // A second tap during the slide turns the spikes back, so they end where they were.
        Tap();
        Run(0.4f);
        Assert.Equal((1f, 0f), (spikes.position.y, other.position.y)); // turned back midway
        Tap();
        Run(0.4f);
        // One more tap swaps the ends again.
        Assert.Equal((0f, 1f), (spikes.position.y, other.position.y));
    }
}
