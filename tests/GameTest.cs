using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the game's static state: one at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for every test, so this constructor puts the engine and every static
/// back to a fresh start before each one.
/// </summary>
public abstract class GameTest
{
    // The game's static fields as a fresh start has them, taken before the first test runs.
    static readonly (FieldInfo field, object value)[] statics = typeof(MenuManager).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        // Only standard output is dropped; standard error stays live so a test can capture it and
        // fail on anything written there.
        Console.SetOut(TextWriter.Null);
        Engine.Reset();
        // Statics go back to their first-run values after the engine reset and before scenes
        // register, so nothing one test set leaks into the next.
        foreach (var (field, value) in statics) field.SetValue(null, value);
        Scenes.Register();
        Scenes.Timer();
    }

    protected static void Do(params string[] commands)
    {
        // Commands run in order, each finishing before the next starts.
        foreach (string c in commands) Host.Run(c);
    }

    /// <summary>Progress saved by an earlier play, then the game started: Loading, the menu and its intro.</summary>
    protected static void Start(int unlocked = 1, int coins = 0, bool tutorialDone = true)
    {
        // One star digit per level for the 20 levels and one strength digit per item; all '0'
        // means nothing earned or bought.
        PlayerPrefs.SetString("unlockedStars", new string('0', 20));
        PlayerPrefs.SetInt("unlockedLevls", unlocked);
        PlayerPrefs.SetString("unlockedStrength", "00000");
        PlayerPrefs.SetInt("totalScore", coins);
        PlayerPrefs.SetString("tutoComplete", tutorialDone ? "true" : "false");
        // Thirty frames take Loading through to the menu with its intro already shown; the intro
        // is still pending at frame 8.
        Do("scene Loading", "frames 30");
    }

    /// <summary>The last open level played by the chosen fighter from the menu's buttons, and 110 frames (5.5 s) of it by default: the first enemy in reach.</summary>
    protected static void Fight(int unlocked = 1, int coins = 0, bool tutorialDone = true, int player = 0, int frames = 110)
    {
        Start(unlocked, coins, tutorialDone);
        // Five levels per theme, so the theme is (unlocked - 1) / 5: 1 gives theme 0, 6 gives
        // theme 1 and 20 gives theme 3.
        Do("call MenuManager OnPlayClick", "call MenuManager OnTheme " + (unlocked - 1) / 5, "call MenuManager OnPlayer " + player,
            "call MenuManager GOTOLEVELselect", "call MenuManager GamePlayButtonClick", "frames 6");
        // Frames are 0.05 s each, so the default 110 frames are the 5.5 s it takes the first enemy
        // to come into reach.
        Do("frames " + frames);
    }

    protected static void KickSelected(bool leg = false)
    {
        // Aim at the side the enemy comes from: a tap at x 100 or a right-to-left swipe for the
        // left, and a tap at x 1100 or a left-to-right swipe for the right.
        bool left = EnemyManager._instance.selectedEnemy.fromLeft;
        Do(leg ? (left ? "touch 700 400 300 400" : "touch 300 400 700 400") : (left ? "touch 100 400" : "touch 1100 400"));
    }

    /// <summary>
    /// A null name matches any object; First throws if no object carries a T, so a missing object
    /// fails the test.
    /// </summary>
    protected static T Get<T>(string name = null) where T : Component =>
        Engine.objects.Where(g => name == null || g.name == name).Select(g => g.GetComponent<T>()).First(c => c != null);

    /// <summary>
    /// Uses activeInHierarchy, so an object under an inactive parent counts as hidden, and a
    /// missing object reads as false.
    /// </summary>
    protected static bool Active(string name) => Engine.objects.Any(g => g.name == name && g.activeInHierarchy);

    protected static string Text(string name) => Get<Text>(name).text;

    protected static MenuManager Menu => MenuManager._instance;
    protected static GameManager Game => GameManager._instance;
}
