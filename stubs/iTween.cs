// Stand-in for iTween, the tween library the scripts call (Hash, FadeTo, MoveTo, ScaleTo, Stop).
// Own code, written from the scripts' calls: linear tweens over "time" seconds of frame time on
// active objects, then the "onComplete" message to "onCompletetarget" (else the tweened object).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
    internal class Tween
    {
        public GameObject target;
        public string kind;
        public Hashtable args;
        public float elapsed;
        public Vector3 from;
        public bool begun;
    }

    internal static readonly List<Tween> tweens = new List<Tween>();
    static readonly string[] Axes = { "x", "y", "z" };

    /// <summary>Pairs of key and value; keys match whatever their case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Fades the alpha of the object's material and its children's to "alpha".</summary>
    public static void FadeTo(GameObject target, Hashtable args) { Add(target, "fade", args); }

    /// <summary>Moves the named axes of the world position.</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Add(target, "move", args); }

    /// <summary>Scales the named axes of localScale.</summary>
    public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "scale", args); }

    /// <summary>Ends the object's tweens without their onComplete.</summary>
    public static void Stop(GameObject target)
    {
        tweens.RemoveAll(t => t.target == target);
    }

    static void Add(GameObject target, string kind, Hashtable args)
    {
        tweens.RemoveAll(t => t.target == target && t.kind == kind);
        tweens.Add(new Tween { target = target, kind = kind, args = args });
    }

    internal static void Tick(float deltaTime)
    {
        foreach (Tween t in tweens.ToList())
        {
            if (!tweens.Contains(t)) continue;
            if (t.target == null)
            {
                tweens.Remove(t);
                continue;
            }
            if (!t.target.activeInHierarchy) continue;
            if (!t.begun)
            {
                t.from = Current(t);
                t.begun = true;
            }
            t.elapsed += deltaTime;
            float time = Convert.ToSingle(t.args["time"]);
            float k = time > 0 ? Math.Min(1f, t.elapsed / time) : 1f;
            Vector3 now = Current(t);
            float[] values = { now.x, now.y, now.z };
            float[] from = { t.from.x, t.from.y, t.from.z };
            for (int i = 0; i < 3; i++)
            {
                string key = t.kind == "fade" ? (i == 0 ? "alpha" : null) : Axes[i];
                if (key != null && t.args.ContainsKey(key))
                    values[i] = from[i] + (Convert.ToSingle(t.args[key]) - from[i]) * k;
            }
            Apply(t, new Vector3(values[0], values[1], values[2]));
            if (k < 1) continue;
            tweens.Remove(t);
            if (t.args["onComplete"] is string message)
                (t.args["onCompletetarget"] as GameObject ?? t.target).SendMessage(message);
        }
    }

    static Vector3 Current(Tween t)
    {
        if (t.kind == "fade") return new Vector3(t.target.renderer.material.color.a, 0, 0);
        return t.kind == "move" ? t.target.transform.position : t.target.transform.localScale;
    }

    static void Apply(Tween t, Vector3 value)
    {
        if (t.kind == "fade") SetAlpha(t.target, value.x);
        else if (t.kind == "move") t.target.transform.position = value;
        else t.target.transform.localScale = value;
    }

    static void SetAlpha(GameObject o, float alpha)
    {
        Color c = o.renderer.material.color;
        o.renderer.material.color = new Color(c.r, c.g, c.b, alpha);
        for (int i = 0; i < o.transform.childCount; i++)
            SetAlpha(o.transform.GetChild(i).gameObject, alpha);
    }
}
