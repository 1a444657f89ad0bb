/*
 * Plays a short scripted session of the game and prints, at each step, the active scene with the
 * HUD numbers or the saved CatDollars. Time only advances through StandInHost: Load runs one Step,
 * Press runs one second after the button's method, and WaitFor steps frame by frame until its
 * condition holds or its time runs out.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays a short session through the game's own entry points (the buttons' methods,
/// taps as touches, triggers as messages) and prints what the game shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        StandInHost.Reset();
        // The folder sits under the temp path and nothing here deletes it, so a later run finds
        // what this one left there.
        StandInHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "cat-platformer-example");
        Directory.CreateDirectory(StandInHost.PersistentDataPath);
        Scenes.Register();

        Load(Scenes.Boot);
        Show("started " + DataCtrl.instance.data.howManyTimesTheGameWasStarted + " times before; data in " + StandInHost.PersistentDataPath);
        Load(Scenes.MainMenu);
        Show("main menu");

        Press<menu>(m => m.LevelSelectMenu());
        // The first visit may go to the comic instead of the level select, so the session waits up
        // to 30 s for the level select to become active.
        if (SceneManager.GetActiveScene().buildIndex == Scenes.Comic)
        {
            Show("the comic plays once");
            WaitFor(() => SceneManager.GetActiveScene().buildIndex == Scenes.LevelSelect, 30);
        }
        Show("level select");

        Press<menu>(m => m.level1());
        Show("level 1 popup: " + Find<menu>().objectiveOne.text + " / " + Find<menu>().objectiveTwo.text);
        Press<menu>(m => m.CheckIfAdShouldPlay());
        // Two scenes means scene 3 plus the level that AnyManager.Awake loads additively next to
        // it.
        WaitFor(() => GameCtrl.instance && SceneManager.sceneCount == 2, 5);
        Show("level " + SceneManager.GetSceneAt(1).name + " is in");
        Run(1);

        var player = GameObject.FindGameObjectWithTag("Player");
        Scenes.Enter(player, GameObject.FindGameObjectWithTag("ControlChooser"));
        Show("control scheme taken from the level's marker");
        for (int i = 0; i < 5; i++) Scenes.Tap();
        Scenes.Enter(player, GameObject.FindGameObjectWithTag("CatDollar"));
        Run(2);
        Show("after 5 taps and a CatDollar");

        Scenes.Enter(player, GameObject.FindGameObjectWithTag("EndScene"));
        // Done once the level after the first one (build index 5) has replaced the old one and
        // GameCtrl is no longer paused.
        WaitFor(() => SceneManager.sceneCount == 2 && SceneManager.GetSceneAt(1).buildIndex == Scenes.FirstLevel + 1 && !GameCtrl.instance.isPaused, 10);
        Show("the next level loaded: " + SceneManager.GetSceneAt(1).name);
        Run(1);
        Show("end of the session");

        foreach (var error in StandInHost.Errors) Console.WriteLine("error: " + error);
    }

    static void Show(string what)
    {
        var line = $"[scene {SceneManager.GetActiveScene().buildIndex} {SceneManager.GetActiveScene().name}] {what}";
        var ctrl = GameCtrl.instance;
        // The HUD text only exists while GameCtrl is present and active; in the menus the saved
        // CatDollars are printed instead.
        if (ctrl && ctrl.gameObject.activeInHierarchy)
            line += $" | taps {ctrl.txtTapsCount.text}, lives {ctrl.txtLives.text}, CatDollars {ctrl.txtCatDollars.text}, timer {ctrl.txtTimer.text}";
        else
            line += $" | CatDollars {DataCtrl.instance.data.catDollars}";
        Console.WriteLine(line);
    }

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    static void Press<T>(Action<T> button) where T : UnityEngine.Object
    {
        button(Find<T>());
        StandInHost.Run(1);
    }

    static void Load(int index)
    {
        SceneManager.LoadScene(index);
        // One Step after the load lets the new scene's objects run before Show reads DataCtrl.
        StandInHost.Step();
    }

    static void Run(float seconds) => StandInHost.Run(seconds);

    static void WaitFor(Func<bool> done, float seconds)
    {
        // Frames are 1/60 s, so a 5 s limit allows up to 300 steps; the condition is checked
        // before each step and once more at the end.
        for (float t = 0; t < seconds && !done(); t += 1 / 60f) StandInHost.Step();
        if (!done()) Console.WriteLine("(still waiting after " + seconds + " s)");
    }


}
