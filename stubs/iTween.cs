// Stand-in for the iTween animation library: a small working replacement. ScaleTo and MoveTo add
// this component to the target, which tweens localScale or localPosition to the given x/y/z
// (missing axes stay) over "time" seconds of game time along "easeType", looping as "looptype"
// says. Time 0 sets the value at once; a new tween of the same kind replaces the old one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBack, easeOutBack, easeInOutBack, easeOutBounce }
    public enum LoopType { none, loop, pingPong }

    bool scale;
    Vector3 from, to;
    float time, elapsed;
    EaseType ease;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Begin(target, args, true); }
    public static void MoveTo(GameObject target, Hashtable args) { Begin(target, args, false); }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>()) Engine.Remove(tween);
    }

    static void Begin(GameObject target, Hashtable args, bool scale)
    {
        foreach (var old in target.GetComponents<iTween>().Where(t => t.scale == scale)) Engine.Remove(old);
        var from = scale ? target.transform.localScale : target.transform.localPosition;
        var to = new Vector3(Axis(args, "x", from.x), Axis(args, "y", from.y), Axis(args, "z", from.z));
        float time = Axis(args, "time", 1);
        if (time <= 0) { Set(target.transform, scale, to); return; }
        var tween = target.AddComponent<iTween>();
        tween.scale = scale; tween.from = from; tween.to = to; tween.time = time;
        // A missing easeType gives linear in this stub, while iTween defaults to easeOutExpo; the
        // stub also accepts only an EaseType value here, where iTween also takes the ease's name
        // as a string.
        tween.ease = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
        tween.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    static float Axis(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    static void Set(Transform t, bool scale, Vector3 value)
    {
        if (scale) t.localScale = value; else t.localPosition = value;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (loop != LoopType.none) elapsed %= loop == LoopType.pingPong ? 2 * time : time;
        float p = Math.Min(elapsed / time, loop == LoopType.pingPong ? 2 : 1);
        if (p > 1) p = 2 - p;
        Set(transform, scale, from + (to - from) * Ease(ease, p));
        if (loop == LoopType.none && elapsed >= time) Engine.Remove(this);
    }

    static float Ease(EaseType type, float p)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.easeInBack: return p * p * ((s + 1) * p - s);
            case EaseType.easeOutBack: p -= 1; return p * p * ((s + 1) * p + s) + 1;
            case EaseType.easeInOutBack:
                const float s2 = s * 1.525f;
                return p < 0.5f ? 2 * p * p * ((s2 + 1) * 2 * p - s2)
                    : 0.5f * ((2 * p - 2) * (2 * p - 2) * ((s2 + 1) * (2 * p - 2) + s2) + 2);
            case EaseType.easeOutBounce:
                if (p < 1 / 2.75f) return 7.5625f * p * p;
                if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
                if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
                p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
            default: return p;
        }
    }
}
