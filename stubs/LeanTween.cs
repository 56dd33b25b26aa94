// Stand-in for the LeanTween tween library: tweens run over frames and reach their end value on
// time, ping-pong loops and completion callbacks work; every ease is plain (linear).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutBack, easeInBack, easeOutElastic, easeSpring }

public class LTDescr
{
    internal GameObject target;
    internal Func<Vector3> read;
    internal Action<Vector3> write;
    internal Vector3 from, to;
    internal float time, passed, delay;
    internal bool started, pingPong, estimated;
    internal int legs = 1;
    internal Action onComplete;

    /// <summary>
    /// The ease is ignored, so the value moves at constant speed and stops exactly at the end
    /// value; LeanTween itself shapes the motion with the chosen curve, so easeOutBack and
    /// easeOutElastic overshoot the end value before settling.
    /// </summary>
    public LTDescr setEase(LeanTweenType ease) => this;
    public LTDescr setLoopPingPong() { pingPong = true; legs = -1; return this; }
    public LTDescr setLoopCount(int count) { legs = count; return this; }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { estimated = useEstimatedTime; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }

    /// <summary>One frame of the tween; true when it has ended.</summary>
    internal bool Step()
    {
        float dt = estimated ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f) { delay -= dt; return false; }
        if (!started) { started = true; from = read(); }
        passed += dt;
        float t = time > 0f ? Math.Min(passed / time, 1f) : 1f;
        write(from + (to - from) * t);
        if (t < 1f) return false;
        if (legs > 0) legs--;
        if (legs == 0) return true;
        if (pingPong) (from, to) = (to, from);
        passed = 0f;
        return false;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, Func<Vector3> read, Action<Vector3> write, Vector3 to, float time)
    {
        LTDescr d = new LTDescr { target = target, read = read, write = write, to = to, time = time };
        tweens.Add(d);
        return d;
    }

    static Vector3 Set(Vector3 v, int axis, float value)
    {
        v[axis] = value;
        return v;
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time) =>
        Add(go, () => new Vector3(go.transform.localPosition.y, 0f, 0f), v => go.transform.localPosition = Set(go.transform.localPosition, 1, v.x), new Vector3(to, 0f, 0f), time);

    public static LTDescr moveX(GameObject go, float to, float time) =>
        Add(go, () => new Vector3(go.transform.position.x, 0f, 0f), v => go.transform.position = Set(go.transform.position, 0, v.x), new Vector3(to, 0f, 0f), time);

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) =>
        Add(go, () => go.transform.localPosition, v => go.transform.localPosition = v, to, time);

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, () => go.transform.localScale, v => go.transform.localScale = v, to, time);

    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) =>
        Add(go, () => go.transform.localEulerAngles, v => go.transform.localEulerAngles = v, to, time);

    public static LTDescr rotateZ(GameObject go, float to, float time) =>
        Add(go, () => new Vector3(go.transform.localEulerAngles.z, 0f, 0f), v => go.transform.localEulerAngles = Set(go.transform.localEulerAngles, 2, v.x), new Vector3(to, 0f, 0f), time);

    /// <summary>Stops the object's tweens where they are, without their callbacks.</summary>
    public static void cancel(GameObject go) => tweens.RemoveAll(d => d.target == go);

    internal static void Update()
    {
        foreach (LTDescr d in tweens.ToList())
        {
            if (!tweens.Contains(d)) continue;
            if (!d.target) { tweens.Remove(d); continue; }
            if (!d.Step()) continue;
            tweens.Remove(d);
            d.onComplete?.Invoke();
        }
    }

    internal static void Clear() => tweens.Clear();
}
