// Stand-in for the iTween library: MoveTo and RotateBy as a component on the moved object that
// runs in its Update (so it waits while the object is inactive), with ping-pong loops and the
// "oncomplete" message sent to the object at the end; every ease is plain (linear).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine, easeOutBack }

    public enum LoopType { none, loop, pingPong }

    bool rotate, local, started;
    Vector3 from, to, amount;
    float time = 1f, passed;
    LoopType loop;
    string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static float Number(Hashtable args, string key, float fallback) => args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;

    static iTween Begin(GameObject target, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.time = Number(args, "time", 1f);
        t.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        t.oncomplete = args["oncomplete"] as string;
        return t;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween t = Begin(target, args);
        t.to = (Vector3)args["position"];
        t.local = args.Contains("islocal") && (bool)args["islocal"];
    }

    /// <summary>x, y and z are whole turns, so 0.25 is a quarter turn.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        iTween t = Begin(target, args);
        t.rotate = true;
        t.amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f)) * 360f;
    }

    void Apply(Vector3 v)
    {
        if (rotate) transform.localEulerAngles = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }

    void Update()
    {
        if (!started)
        {
            started = true;
            from = rotate ? transform.localEulerAngles : local ? transform.localPosition : transform.position;
            if (rotate) to = from + amount;
        }
        passed += Time.deltaTime;
        float t = time > 0f ? Math.Min(passed / time, 1f) : 1f;
        Apply(from + (to - from) * t);
        if (t < 1f) return;
        if (loop != LoopType.none)
        {
            if (loop == LoopType.pingPong) (from, to) = (to, from);
            passed = 0f;
            return;
        }
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete);
    }
}
