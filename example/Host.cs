// The example host's commands, one a line: what Unity's player does with a scene, a finger, a key or a button.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Commands call Engine.Frame a fixed number of times: scene once after the load, frames N times,
/// touch 2 or 4, key once, call and show never.
/// </summary>
public static class Host
{
    public const string Help = "commands: scene NAME | frames N | call OBJECT METHOD [ARG] | touch X Y | touch X1 Y1 X2 Y2 | key NAME | show";

    public static void Run(string line)
    {
        // Empty entries are dropped, so extra spaces are allowed and a blank line gives no words
        // and returns at the check below. Every word after the first is also read as a float, NaN
        // where it is not a number, whatever the command: "touch 300 400 700 400" gives {300, 400,
        // 700, 400}, a swipe, while "touch 1 x" gives {1, NaN} and is refused.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = w.Skip(1).Select(s => float.TryParse(s, out float f) ? f : float.NaN).ToArray();
        if (w.Length == 0) return;
        // The first branch whose name and word count match runs; a wrong count, an unparsed number
        // or an unknown key name falls through to the message that repeats Help.
        if (w[0] == "scene" && w.Length == 2) Scene(w[1]);
        else if (w[0] == "frames" && w.Length == 2 && int.TryParse(w[1], out int frames)) Frames(frames);
        else if (w[0] == "call" && (w.Length == 3 || w.Length == 4)) Call(w[1], w[2], w.Length == 4 ? w[3] : null);
        else if (w[0] == "touch" && (n.Length == 2 || n.Length == 4) && !n.Any(float.IsNaN)) Touch(n);
        else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], out KeyCode key)) Key(key);
        else if (w[0] == "show" && w.Length == 1) Show();
        else Console.WriteLine("not a command: " + line + " (" + Help + ")");
    }

    public static void Scene(string name)
    {
        SceneManager.LoadScene(name);
        Engine.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>Calls METHOD on the object named OBJECT, active or not, or on its components, as a button or an animation event does.</summary>
    public static void Call(string objectName, string method, string arg = null)
    {
        GameObject go = Engine.objects.FirstOrDefault(g => g.name == objectName);
        if (go == null)
        {
            Console.WriteLine("no object named " + objectName);
            return;
        }
        int count = arg == null ? 0 : 1;
        // The GameObject is tried before its components, in component order, and the first type
        // for which Engine.Method finds METHOD with count parameters is used, so "call SwipeInput
        // SetActive false" reaches GameObject.SetActive rather than any script method of that
        // name.
        object target = new object[] { go }.Concat(go.GetComponents<Component>()).FirstOrDefault(t => Engine.Method(t.GetType(), method, count) != null);
        if (target == null)
        {
            Console.WriteLine("no method " + method + " on " + objectName);
            return;
        }
        MethodInfo m = Engine.Method(target.GetType(), method, count);
        try
        {
            // The single word is converted to the first parameter's type, enums by name through
            // Enum.Parse and others through Convert.ChangeType, so "4" becomes an int and "false"
            // a bool.
            object[] args = count == 0 ? new object[0] : new[] { Parse(arg, m.GetParameters()[0].ParameterType) };
            m.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Exceptions thrown inside the called method are unwrapped and logged, so a failing
            // game method does not end the command loop.
            Debug.LogException(e.InnerException);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
        {
            Console.WriteLine("can't read " + arg + " as " + m.GetParameters()[0].ParameterType.Name);
        }
    }

    static object Parse(string arg, Type type) => type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type);

    /// <summary>A tap (x, y) or a swipe (x1, y1, x2, y2), over the frames that a finger takes.</summary>
    public static void Touch(params float[] p)
    {
        Vector2 from = new Vector2(p[0], p[1]), to = p.Length == 4 ? new Vector2(p[2], p[3]) : from;
        Finger(TouchPhase.Began, from);
        if (p.Length == 4)
        {
            // A swipe takes four frames: Began at the start, Moved at the midpoint, then Moved and
            // Ended at the end; "touch 300 400 700 400" passes through (500, 400). A tap takes two
            // frames.
            Finger(TouchPhase.Moved, new Vector2((p[0] + p[2]) / 2, (p[1] + p[3]) / 2));
            Finger(TouchPhase.Moved, to);
        }
        Finger(TouchPhase.Ended, to);
    }

    static void Finger(TouchPhase phase, Vector2 position)
    {
        Input.touches = new[] { new UnityEngine.Touch { phase = phase, position = position } };
        Engine.Frame();
    }

    public static void Key(KeyCode key)
    {
        Input.keys.Add(key);
        Engine.Frame();
    }

    /// <summary>Prints the active texts, images, buttons and sliders, the open pages and popups, the music and the volume, then the PlayerPrefs.</summary>
    public static void Show()
    {
        foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy))
            foreach (object c in go.GetComponents<Component>())
            {
                string shown = c is Text t ? "\"" + t.text + "\"" : c is Image i && i.enabled ? "image, fill " + i.fillAmount
                    : c is Button b ? (b.interactable ? "button" : "button, not interactable") : c is Slider s ? "slider " + s.value
                    : c is TextMesh m ? "\"" + m.text + "\"" : null;
                if (shown != null) Console.WriteLine(go.name + ": " + shown);
            }
        string[] popups = { "exitPopUp", "WelcomeBonus", "SharePanel", "RewardObj", "SkipLevelPopUp", "GameOverPopUp" };
        foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy && (g.GetComponent<ForMenuAnimations>() != null || popups.Contains(g.name))))
            Console.WriteLine("open " + go.name);
        if (AudioManager._instance != null && AudioManager._instance._bgAudio.clip != null) Console.WriteLine("music " + AudioManager._instance._bgAudio.clip.name);
        Console.WriteLine("volume " + AudioListener.volume);
        foreach (var pref in PlayerPrefs.all) Console.WriteLine("PlayerPrefs " + pref.Key + " = " + pref.Value);
    }
}
