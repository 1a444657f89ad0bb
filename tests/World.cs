using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.StandInHost;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world of the engine stand-in and its own data folder, with the
/// scenes of example/Scenes.cs registered and the boot scene loaded, as the game starts. The
/// helpers load scenes, play levels, find objects and give the player's input.
/// </summary>
public abstract class World : IDisposable
{
    protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "cat-tests-" + Guid.NewGuid().ToString("N"));

    protected World()
    {
        Directory.CreateDirectory(dataFolder);
        Restart();
        Debug.Quiet = true;
    }

    public void Dispose()
    {
        Reset();
        Directory.Delete(dataFolder, true);
    }

    /// <summary>The app starts again on the same data folder.</summary>
    protected void Restart()
    {
        Reset();
        PersistentDataPath = dataFolder;
        Scenes.Register();
        Load(Scenes.Boot);
        Step();
    }

    protected static GameData Data => DataCtrl.instance.data;
    protected static int Active => SceneManager.GetActiveScene().buildIndex;
    /// <summary>The level loaded beside the game scene, or -1.</summary>
    protected static int Level => SceneManager.sceneCount > 1 ? SceneManager.GetSceneAt(1).buildIndex : -1;
    protected static GameObject Player => Tagged("Player");
    protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static Rigidbody2D Rb(Component c) => c.GetComponent<Rigidbody2D>();
    protected static ParduotuvesNumerisIrKaina StoreButton(string name) => GameObject.Find(name).GetComponent<ParduotuvesNumerisIrKaina>();

    /// <summary>The scene is in at the end of this frame; its Start runs in the next.</summary>
    protected static void Load(int index)
    {
        SceneManager.LoadScene(index);
        Step();
    }

    protected static void WaitFor(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds && !done(); t += 1 / 60f) Step();
        Assert.True(done(), "timed out");
    }

    /// <summary>Level select, a level's button and the popup's choices, then play; waits until the level runs.</summary>
    protected static void StartLevel(Action<menu> levelButton, Action<menu> options = null)
    {
        Data.showKomiksa = false;
        Load(Scenes.LevelSelect);
        Step();
        var m = Find<menu>();
        levelButton(m);
        options?.Invoke(m);
        m.CheckIfAdShouldPlay();
        WaitFor(() => Active != Scenes.LevelSelect && GameCtrl.instance && SceneManager.sceneCount == 2);
        Run(0.5f);
    }

    /// <summary>From the main menu (its ScreenTest reads the screen's shape), a level in the game
    /// scene as menu.play leaves it, saved first, running; a test's own builder may stand for the
    /// level's scene file.</summary>
    protected static GameCtrl PlayLevel(int level = Scenes.FirstLevel, Action builder = null)
    {
        if (builder != null) AddScene(level, Scenes.LevelName(level), builder);
        Load(Scenes.MainMenu);
        Step();
        Data.LevelToLoad = level;
        DataCtrl.instance.SaveData();
        Load(Scenes.Game);
        WaitFor(() => GameCtrl.instance && Level == level && Time.timeScale == 1);
        Run(0.5f);
        return GameCtrl.instance;
    }

    /// <summary>The level with its marker set to the given scheme; the cat enters the ControlChooser.</summary>
    protected static GameObject Cat(int scheme)
    {
        PlayLevel();
        var marker = Find<PlayerControllerSelector>();
        marker.controlChooseris = new bool[23];
        marker.controlChooseris[scheme] = true;
        Enter("ControlChooser");
        return Player;
    }

    protected static void Tap(float? y = null) => Scenes.Tap(y);

    protected static void Enter(GameObject a, GameObject b) => Scenes.Enter(a, b);

    protected static void Enter(string tag) => Enter(Player, Tagged(tag));

    /// <summary>One side of a meeting: only the target gets the message, and no frame runs.</summary>
    protected static void Send(GameObject target, GameObject other, string message = "OnTriggerEnter2D") =>
        target.SendMessage(message, other.GetComponent<Collider2D>());

    /// <summary>An object whose fields are set before its Awake, as in a scene file.</summary>
    protected static GameObject Make(string name, Action<GameObject> setup, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        setup(go);
        go.SetActive(true);
        return go;
    }

    protected static T Make<T>(Action<T, GameObject> setup, string tag = "Untagged") where T : Component =>
        Make(typeof(T).Name, g => setup(g.AddComponent<T>(), g), tag).GetComponent<T>();

    /// <summary>An object with a trigger box at a point.</summary>
    protected static GameObject Trigger(string name, float x, float y, string tag = "Untagged") => Make(name, g =>
    {
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<BoxCollider2D>().isTrigger = true;
    }, tag);

    protected static Transform At(float x, float y) => new GameObject("point") { transform = { position = new Vector3(x, y, 0) } }.transform;

    /// <summary>A hazard killed the cat: the angel clip, then a life lost and the cat gone.</summary>
    protected static void AssertCatDied(int livesBefore)
    {
        var player = Player;
        Assert.Equal("cat_angel", player.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.False(player.GetComponent<PlayerCtrl>().enabled);
        Run(1);
        Assert.Equal(livesBefore - 1, Data.lives);
        Assert.False(player.activeSelf);
        Assert.Empty(Errors);
    }

    /// <summary>Whether a clone of the prefab appeared since the last look.</summary>
    protected static bool Spawned(string prefab)
    {
        var clone = GameObject.Find(prefab + "(Clone)");
        if (clone) clone.name = "seen";
        return clone;
    }

    /// <summary>What the scripts write through Debug.Log while the action runs.</summary>
    protected static string Logged(Action action)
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
