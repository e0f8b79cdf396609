// Plain stand-in for the engine's object model (Object, GameObject, Transform, components,
// MonoBehaviour, coroutines, Time, Debug, Screen, Camera). Not the engine: written from how src/ uses it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal string mName = "";
        internal bool destroyed;   // gone: compares equal to null
        internal bool dying;       // being destroyed at the end of this frame's destroy pass
        readonly int id = ++nextId;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return mName; }
        internal virtual void SetName(string v) { mName = v ?? ""; }
        public int GetInstanceID() { return id; }

        // Removed at the end of the frame (children and components too; OnDestroy is called).
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        // There are no scene loads in the stand-in, so every object already survives them.
        public static void DontDestroyOnLoad(Object target) { }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go is T g) return g;
                foreach (Component c in go.comps) if (c is T t && !c.destroyed) return t;
            }
            return null;
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        internal override string GetName() { return go != null ? go.name : mName; }
        internal override void SetName(string v) { if (go != null) go.name = v; else mName = v ?? ""; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        internal bool awoken;     // Awake has run (first time the object was active)
        internal bool signalled;  // last state told to OnEnable/OnDisable

        public bool enabled
        {
            get { return mEnabled; }
            set { if (mEnabled == value) return; mEnabled = value; Refresh(); }
        }
        public bool isActiveAndEnabled { get { return mEnabled && !dying && !destroyed && go != null && go.activeInHierarchy; } }

        // Brings Awake / OnEnable / OnDisable up to date with the active state.
        internal void Refresh()
        {
            if (destroyed) return;
            if (!awoken && !dying && go != null && go.activeInHierarchy) { awoken = true; OnAwake(); }
            bool now = isActiveAndEnabled;
            if (now == signalled) return;
            signalled = now;
            if (now) OnEnabled(); else OnDisabled();
        }
        internal virtual void OnAwake() { }
        internal virtual void OnEnabled() { }
        internal virtual void OnDisabled() { }
        internal virtual void OnDestroyed() { }
        internal virtual void Tick(float dt) { }
    }

    public class MonoBehaviour : Behaviour
    {
        const int AWAKE = 0, START = 1, UPDATE = 2, LATE = 3, DESTROY = 4, ENABLE = 5, DISABLE = 6;
        static readonly string[] names = { "Awake", "Start", "Update", "LateUpdate", "OnDestroy", "OnEnable", "OnDisable" };
        static readonly Dictionary<Type, MethodInfo[]> cache = new Dictionary<Type, MethodInfo[]>();

        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        MethodInfo[] methods;

        static MethodInfo[] Lookup(Type type)
        {
            MethodInfo[] found;
            if (cache.TryGetValue(type, out found)) return found;
            found = new MethodInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType)
                    found[i] = t.GetMethod(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            cache[type] = found;
            return found;
        }

        internal bool Has(int which) { if (methods == null) methods = Lookup(GetType()); return methods[which] != null; }
        object Call(int which)
        {
            if (!Has(which)) return null;
            try { return methods[which].Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Engine.Report(e); return null; }
        }

        internal override void OnAwake() { Call(AWAKE); }
        internal override void OnEnabled() { Call(ENABLE); }
        internal override void OnDisabled()
        {
            Call(DISABLE);
            // Deactivating the object (not just disabling the behaviour) stops its coroutines, as in the engine.
            if (dying || go == null || !go.activeInHierarchy) StopAllCoroutines();
        }
        internal override void OnDestroyed() { if (awoken) Call(DESTROY); StopAllCoroutines(); }
        internal void CallStart()
        {
            started = true;
            if (Call(START) is IEnumerator routine) StartCoroutine(routine);
        }
        internal void CallUpdate() { if (Has(UPDATE)) Call(UPDATE); }
        internal void CallLateUpdate() { if (Has(LATE)) Call(LATE); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("StartCoroutine: routine is null");
            if (go == null || !go.activeInHierarchy || dying || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(routine);
            coroutines.Add(co);
            co.lastFrame = Time.frameCount;
            co.Advance();
            if (co.done) coroutines.Remove(co);
            return co;
        }
        public void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.Stop();
            coroutines.Remove(co);
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.root == routine) StopCoroutine(co);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray()) co.Stop();
            coroutines.Clear();
        }

        internal void StepCoroutines()
        {
            if (coroutines.Count == 0) return;
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.lastFrame == Time.frameCount) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (Time.timeD + 1e-6 < co.resumeAt) continue;
                co.lastFrame = Time.frameCount;
                co.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Waits one frame, like null.
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> pred;
        public WaitUntil(Func<bool> predicate) { pred = predicate; }
        public override bool keepWaiting { get { return !pred(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> pred;
        public WaitWhile(Func<bool> predicate) { pred = predicate; }
        public override bool keepWaiting { get { return pred(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal double resumeAt;
        internal Coroutine waitFor;
        Coroutine waiter;          // the coroutine that yielded this one
        internal int lastFrame;

        internal Coroutine(IEnumerator routine) { root = routine; stack.Push(routine); }
        internal void Stop() { done = true; stack.Clear(); }

        // Runs to the next wait. A yielded IEnumerator runs nested; a yielded Coroutine is waited for;
        // WaitForSeconds waits by Time.time; anything else (null, 0, ...) waits one frame.
        internal void Advance()
        {
            waitFor = null;
            resumeAt = 0;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Stop(); Engine.Report(e); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is WaitForSeconds w) { resumeAt = Time.timeD + w.seconds; return; }
                if (cur is Coroutine c) { if (c.done) continue; waitFor = c; c.waiter = this; return; }
                if (cur is IEnumerator e2) { stack.Push(e2); continue; }
                return;
            }
            done = true;
            // A coroutine that waited on this one goes on in the same frame, as a nested one would.
            Coroutine w2 = waiter;
            waiter = null;
            if (w2 != null && !w2.done && w2.waitFor == this) { w2.lastFrame = Time.frameCount; w2.Advance(); }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        bool mActive = true;
        readonly Transform mTransform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            mName = name ?? "";
            mTransform = new Transform();
            mTransform.go = this;
            comps.Add(mTransform);
            Engine.Register(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) { return tag == t; }
        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !mActive) return false;
                Transform p = mTransform.parent;
                return p == null || p.go.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            mActive = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: not a component type: " + type);
            if (type == typeof(Transform)) return mTransform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Engine.Register(c);
            if (c is Behaviour b) b.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in comps) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> list)
        {
            if (!inactive && !g.activeInHierarchy) return;
            foreach (Component c in g.comps) if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in g.mTransform.children) Collect(child.go, inactive, list);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.objects) if (!g.destroyed && g.activeInHierarchy && g.mName == name) return g;
            return null;
        }
    }

    // Positions compose by parent position plus parent scale times local position; rotation is stored only.
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Vector3 ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Quaternion rotation { get { return lr; } set { lr = value; } }
        public Vector3 lossyScale { get { return mParent == null ? ls : Vector3.Scale(mParent.lossyScale, ls); } }
        public Vector3 position
        {
            get { return mParent == null ? lp : mParent.position + Vector3.Scale(mParent.lossyScale, lp); }
            set { lp = mParent == null ? value : Div(value - mParent.position, mParent.lossyScale); }
        }
        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public Transform Find(string n) { foreach (Transform c in children) if (c.name == n) return c; return null; }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.mParent) if (t == p) return true; return false; }
        public void Translate(Vector3 d) { position = position + d; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public int GetSiblingIndex() { return mParent == null ? 0 : mParent.children.IndexOf(this); }
        public void SetAsLastSibling() { if (mParent != null) { mParent.children.Remove(this); mParent.children.Add(this); } }
        public void SetAsFirstSibling() { if (mParent != null) { mParent.children.Remove(this); mParent.children.Insert(0, this); } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p != null && p.destroyed) p = null;
            if (p == mParent) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("SetParent: a transform cannot be parented to its own child"); return; }
            Vector3 wp = position, ws = lossyScale;
            if (mParent != null) mParent.children.Remove(this);
            mParent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                ls = p == null ? ws : Div(ws, p.lossyScale);
            }
            Engine.RefreshTree(go);
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float depth { get; set; }
        public static Camera main
        {
            get
            {
                foreach (Behaviour b in Engine.behaviours) if (b is Camera c && c.isActiveAndEnabled) return c;
                return null;
            }
        }
        // Orthographic mapping: the screen height spans 2 * orthographicSize world units.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Mathf.Max(1, Screen.height);
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Mathf.Max(1, Screen.height);
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z);
        }
    }

    public static class Time
    {
        internal static double timeD, unscaledD;
        internal const float FrameSeconds = 1f / 60f;
        public static float time { get { return (float)timeD; } }
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return FrameSeconds * timeScale; } }
        public static float unscaledDeltaTime { get { return FrameSeconds; } }
        public static int frameCount { get; internal set; }
        internal static void Reset() { timeD = 0; unscaledD = 0; timeScale = 1f; frameCount = 0; }
    }

    public static class Debug
    {
        static string Text(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Engine.Write(Text(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Engine.Write("Warning: " + Text(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Engine.Write("Error: " + Text(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Engine.Write("Error: " + e); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        internal static void Reset() { SetResolution(1920, 1080, true); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}

namespace UnityEngine.UI
{
    // Placeholder so that `using UnityEngine.UI;` compiles; src/ uses no UI type.
    public sealed class UIPlaceholder { }
}

namespace UnityEngine.SceneManagement
{
    // Placeholder so that `using UnityEngine.SceneManagement;` compiles; the stand-in has one scene.
    public static class SceneManager { }
}
