// Replacement for iTween, the tweening library, written from the game's calls to it (not the original): compiled
// with the game's scripts as Unity compiles a plugin. Each tween is a component on its target that runs in the
// engine's frames on Time.deltaTime and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens a position, a scale or a float: each call adds one iTween component holding the argument
/// table, which waits out the delay, takes its start value on its first running frame, eases toward
/// the x, y, z or "to" values, then destroys itself or restarts according to the loop type. Unlike
/// iTween, whose default ease is easeOutExpo, this stub falls back to linear and knows only linear
/// and easeOutBack.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack }
    public enum LoopType { none, loop, pingPong }

    enum Kind { move, scale, value }

    Kind kind;
    bool islocal, running;
    Hashtable args;
    Vector3 from, to;
    float fromValue, toValue, time, delay, elapsed;
    EaseType ease;
    LoopType loop;
    string onupdate;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.move, args);

    public static void MoveAdd(GameObject target, Hashtable args)
    {
        Vector3 p = target.transform.position;
        args["x"] = p.x + Number(args, "x", 0);
        args["y"] = p.y + Number(args, "y", 0);
        args["z"] = p.z + Number(args, "z", 0);
        args["islocal"] = false;
        Launch(target, Kind.move, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.scale, args);

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 had = target.transform.localScale;
        target.transform.localScale = Axes(args, had);
        args["x"] = had.x;
        args["y"] = had.y;
        args["z"] = had.z;
        Launch(target, Kind.scale, args);
    }

    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, Kind.value, args);

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.islocal = args["islocal"] is bool local && local;
        tween.time = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        tween.ease = args["easetype"] is EaseType e ? e : args["easetype"] is string s && Enum.TryParse(s, out e) ? e : EaseType.linear;
        tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
        tween.onupdate = args["onupdate"] as string;
        tween.fromValue = Number(args, "from", 0);
        tween.toValue = Number(args, "to", 0);
    }

    static float Number(Hashtable args, string name, float fallback) => args[name] == null ? fallback : Convert.ToSingle(args[name]);

    static Vector3 Axes(Hashtable args, Vector3 v) => new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));

    Vector3 Current
    {
        get => kind == Kind.scale ? transform.localScale : islocal ? transform.localPosition : transform.position;
        set
        {
            if (kind == Kind.scale) transform.localScale = value;
            else if (islocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }
        if (!running)
        {
            running = true;
            if (kind != Kind.value)
            {
                from = Current;
                to = Axes(args, from);
            }
        }
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        Apply(Ease(t), t >= 1);
        if (t < 1) return;
        if (loop == LoopType.none)
        {
            Destroy(this);
            return;
        }
        elapsed = 0;
        if (loop == LoopType.pingPong)
        {
            (from, to) = (to, from);
            (fromValue, toValue) = (toValue, fromValue);
        }
    }

    void Apply(float e, bool done)
    {
        if (kind == Kind.value)
        {
            float value = done ? toValue : fromValue + (toValue - fromValue) * e;
            if (onupdate != null) gameObject.SendMessage(onupdate, value, SendMessageOptions.DontRequireReceiver);
        }
        else Current = done ? to : from + (to - from) * e;
    }

    float Ease(float t)
    {
        if (ease == EaseType.linear) return t;
        const float s = 1.70158f;
        t -= 1;
        return t * t * ((s + 1) * t + s) + 1;
    }
}
