// Replacement of the iTween tween library: Hash, MoveTo and ScaleFrom, tweened over game time,
// each ending exactly on its target value.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo }

    Hashtable args;
    bool scale, local, begun;
    Vector3 from, to;
    float time, delay, elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // Moves the position (or, with "islocal", the local position) to the given axes.
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);

    // The given axes of the scale start at the given values at once and return to the object's own.
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, true);
        tween.to = target.transform.localScale;
        tween.from = tween.Axes(tween.to);
        target.transform.localScale = tween.from;
    }

    static iTween Launch(GameObject target, Hashtable args, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.scale = scale;
        tween.local = args["islocal"] is true;
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.ease = args["easetype"] is EaseType ease ? ease : EaseType.easeOutExpo;
        return tween;
    }

    static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    Vector3 Axes(Vector3 v) => new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));

    Vector3 Value
    {
        get => scale ? transform.localScale : local ? transform.localPosition : transform.position;
        set
        {
            if (scale) transform.localScale = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!begun && !scale)
        {
            from = Value;
            to = Axes(from);
        }
        begun = true;
        float done = time <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / time);
        float eased = ease == EaseType.linear ? done : 1f - MathF.Pow(2f, -10f * done);
        Value = done >= 1f ? to : from + (to - from) * eased;
        if (done >= 1f)
        {
            Destroy(this);
        }
    }
}
