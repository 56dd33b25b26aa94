// Stand-in for the Unity engine's player loop: object life cycle (Awake, OnEnable, Start,
// OnDisable), the frame loop (FixedUpdate, physics, OnMouseDown, Update, Invoke, coroutines,
// tweens, LateUpdate, OnGUI, end of frame), SendMessage and scene loading. Unity is the host and
// is not rebuilt: the host side (the example, the tests) drives this through Run, Tap and Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static List<Component> building;
        static string pendingLevel;
        static bool inFrame, endPhase;

        /// <summary>Empties the scene and every stand-in's state, PlayerPrefs included.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) g.destroyed = true;
            objects.Clear();
            kept.Clear();
            scenes.Clear();
            routines.Clear();
            invokes.Clear();
            pendingLevel = null;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            LeanTween.Clear();
            GUI.drawn.Clear();
            Debug.messages.Clear();
            Social.Reset();
            StoreBilling.Reset();
            AdNetwork.Reset();
            Application.loadedLevelName = "";
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Builds objects the way a scene loads: fields are set before any Awake or OnEnable.</summary>
        public static void Build(Action build)
        {
            building = new List<Component>();
            try { build(); }
            finally
            {
                List<Component> added = building;
                building = null;
                foreach (Component c in added.Where(c => c.gameObject.activeInHierarchy)) Awake(c);
                foreach (Component c in added.Where(c => c.gameObject.activeInHierarchy)) Enable(c);
            }
        }

        /// <summary>Runs frames of the given step until the seconds have passed.</summary>
        public static void Run(float seconds, float step = 0.02f)
        {
            int frames = Mathf.Max(1, (int)Math.Round(seconds / step));
            for (int i = 0; i < frames; i++) Frame(step);
        }

        /// <summary>A tap: a touch and a left mouse press at the object's screen point, then the release.</summary>
        public static void Tap(GameObject target, float step = 0.02f)
        {
            Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
            Input.mousePosition = new Vector3(p.x, p.y, 0f);
            Input.SetMouseButton(0, true);
            Input.SetTouches(new Touch { position = p, phase = TouchPhase.Began });
            Frame(step);
            Input.SetMouseButton(0, false);
            Input.SetTouches(new Touch { position = p, phase = TouchPhase.Ended });
            Frame(step);
            Input.SetTouches();
        }

        static void Frame(float dt)
        {
            inFrame = true;
            endPhase = false;
            Time.Advance(dt);
            Input.BeginFrame();
            foreach (Behaviour b in Behaviours(false).Where(b => !b.started))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator e) StartCoroutine((MonoBehaviour)b, e);
            }
            // FixedUpdate and the physics step run once per frame here, using the frame's own
            // delta; Unity runs them at the fixed timestep, so a frame may hold none or several of
            // them.
            if (Time.deltaTime > 0f)
            {
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            // Only OnMouseDown is sent, and only on the frame the left button goes down; Unity
            // also sends OnMouseUp, OnMouseUpAsButton, OnMouseDrag, OnMouseEnter, OnMouseOver and
            // OnMouseExit.
            if (Input.GetMouseButtonDown(0) && Camera.main != null
                && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                Send(hit.collider.gameObject, "OnMouseDown", null, false);
            Each("Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                // An Invoke whose method is not found does nothing here, where Unity logs an error
                // that the method couldn't be called.
                if (i.owner) Call(i.owner, i.method);
            }
            Resume();
            LeanTween.Update();
            Each("LateUpdate");
            GUI.drawn.Clear();
            // OnGUI is called once per frame here, and only its last call's drawing is kept; Unity
            // calls it for each GUI event, which is usually several times per frame (layout,
            // repaint and each input event).
            Each("OnGUI");
            endPhase = true;
            Resume();
            inFrame = false;
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadNow(level);
            }
        }

        static List<Behaviour> Behaviours(bool startedOnly) => ActiveComponents().OfType<Behaviour>()
            .Where(b => b.awoken && b.enabled && (!startedOnly || b.started)).ToList();

        static void Each(string method)
        {
            foreach (Behaviour b in Behaviours(true))
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, method);
        }

        internal static IEnumerable<Component> ActiveComponents() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed);

        // ---- life cycle ----

        internal static void Register(GameObject g) => objects.Add(g);

        internal static void Added(Component c)
        {
            if (building != null) building.Add(c);
            else if (c.gameObject.activeInHierarchy) { Awake(c); Enable(c); }
        }

        static void Awake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        static void Enable(Component c)
        {
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            List<GameObject> changed = new List<GameObject>();
            Collect(g, changed);
            if (nowActive)
            {
                foreach (GameObject o in changed) foreach (Component c in o.components.ToList()) Awake(c);
                foreach (GameObject o in changed) foreach (Component c in o.components.ToList()) Enable(c);
                return;
            }
            foreach (GameObject o in changed)
                foreach (Component c in o.components.ToList())
                {
                    if (c is Behaviour b && b.awoken && b.enabled) Call(b, "OnDisable");
                    if (c is MonoBehaviour m) StopCoroutines(m);
                }
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.active) Collect(child.gameObject, into);
        }

        /// <summary>
        /// The object is gone at once here and OnDestroy is never called, whereas Unity's
        /// Object.Destroy takes effect only after the current Update loop and then calls OnDestroy
        /// on the scripts it removes.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) ActivationChanged(g, false);
                List<GameObject> all = new List<GameObject>();
                CollectAll(g, all);
                foreach (GameObject d in all)
                {
                    d.destroyed = true;
                    foreach (Component c in d.components) c.destroyed = true;
                    objects.Remove(d);
                }
                g.transform.parent?.children.Remove(g.transform);
                return;
            }
            Component comp = (Component)o;
            if (comp is Behaviour b && b.awoken && b.enabled && comp.gameObject.activeInHierarchy) Call(b, "OnDisable");
            if (comp is MonoBehaviour m) StopCoroutines(m);
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
        }

        static void CollectAll(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform child in g.transform.children) CollectAll(child.gameObject, into);
        }

        internal static void Keep(Object o)
        {
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            while (t.parent != null) t = t.parent;
            kept.Add(t.gameObject);
        }

        // ---- scenes ----

        internal static void Load(string level)
        {
            if (inFrame) pendingLevel = level;
            else LoadNow(level);
        }

        static void LoadNow(string level)
        {
            if (!scenes.TryGetValue(level, out Action build))
            {
                Debug.LogError("Level '" + level + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) Destroy(g);
            Application.loadedLevelName = level;
            Build(build);
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                if (found.Length > 0) break;
            }
            return methods[(type, name)] = found ?? new MethodInfo[0];
        }

        static bool Has(Component c, string name) => Methods(c.GetType(), name).Length > 0;

        /// <summary>Calls a method by name as Unity does: private ones too; an exception is logged and the loop goes on.</summary>
        internal static object Call(Component c, string name, object value = null)
        {
            MethodInfo[] candidates = Methods(c.GetType(), name);
            MethodInfo method = candidates.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1))
                ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0)
                ?? candidates.FirstOrDefault();
            if (method == null) return null;
            try
            {
                return method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static void Send(GameObject g, string name, object value, bool requireReceiver)
        {
            List<Component> receivers = g.components.Where(c => c is MonoBehaviour && !c.destroyed && Has(c, name)).ToList();
            if (receivers.Count == 0 && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
            foreach (Component c in receivers) Call(c, name, value);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { c.done = true; return; }
            c.wait = c.routine.Current;
            c.endOfFrame = c.wait is WaitForEndOfFrame;
            c.readyFrame = c.endOfFrame && inFrame && !endPhase ? Time.frameCount : Time.frameCount + 1;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (c.endOfFrame != endPhase || Time.frameCount < c.readyFrame) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.until;
                case WWW www: return www.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void Resume()
        {
            foreach (Coroutine c in routines.ToList())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c)) Advance(c);
            }
            routines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in routines.Where(c => c.owner == owner)) c.done = true;
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay) =>
            invokes.Add((owner, method, Time.time + delay));
    }
}
