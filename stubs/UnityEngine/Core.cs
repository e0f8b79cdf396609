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

        // Removed at the end of the frame (children and components too; OnDestroy is called).
        public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.QueueDestroy(obj); }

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
    }

    public class Behaviour : Component
    {
        internal bool awoken;     // Awake has run (first time the object was active)
        internal bool signalled;  // last state told to OnEnable/OnDisable

        /// <summary>
        /// Behaviours have no enabled switch in this stub, so one counts as enabled whenever its
        /// object is active in the hierarchy and is not being destroyed; in the engine
        /// Behaviour.enabled can turn a single component off, and isActiveAndEnabled is public.
        /// </summary>
        internal bool isActiveAndEnabled { get { return !dying && !destroyed && go != null && go.activeInHierarchy; } }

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
        // Deactivating the object stops its coroutines, as in the engine.
        internal override void OnDisabled() { Call(DISABLE); StopAllCoroutines(); }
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
        internal void StopAllCoroutines()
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
                co.lastFrame = Time.frameCount;
                co.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public sealed class Coroutine
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Coroutine waitFor;
        Coroutine waiter;          // the coroutine that yielded this one
        internal int lastFrame;

        internal Coroutine(IEnumerator routine) { stack.Push(routine); }
        internal void Stop() { done = true; stack.Clear(); }

        // Runs to the next wait. A yielded IEnumerator runs nested; a yielded Coroutine is waited for;
        // anything else (null, 0, ...) waits one frame.
        internal void Advance()
        {
            waitFor = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Stop(); Engine.Report(e); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object cur = top.Current;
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

        public Transform transform { get { return mTransform; } }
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

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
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
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in comps) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            // Matches only the exact name of an active object; the engine's Find also accepts a
            // path with slashes, a parent name followed by a child name.
            foreach (GameObject g in Engine.objects) if (!g.destroyed && g.activeInHierarchy && g.mName == name) return g;
            return null;
        }
    }

    // Positions compose by parent position plus parent scale times local position; rotation is stored only.
    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Vector3 ls = Vector3.one;
        Quaternion lr;

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        /// <summary>
        /// Gives and sets the local rotation even under a rotated parent, while the engine's
        /// rotation is the world rotation composed through all the parents.
        /// </summary>
        public Quaternion rotation { get { return lr; } set { lr = value; } }
        internal Vector3 lossyScale { get { return mParent == null ? ls : Vector3.Scale(mParent.lossyScale, ls); } }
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
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where the
        /// engine throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.mParent) if (t == p) return true; return false; }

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
        /// <summary>
        /// A camera here starts orthographic with size 5, while a camera component added in the
        /// engine starts in perspective mode.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        // Orthographic mapping: the screen height spans 2 * orthographicSize world units.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The mapping is always orthographic: the orthographic flag and the camera's rotation
            // are not used, and the point's z is copied to the result, whereas the engine treats z
            // as a distance in front of the camera and projects through the frustum when
            // orthographic is false. For example, with size 5 and height 1080 one pixel is 10/1080
            // world units, so screen x 1920 lies 960 * 10 / 1080, about 8.89 units, right of the
            // camera.
            float unit = 2f * orthographicSize / Mathf.Max(1, Screen.height);
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    public static class Time
    {
        internal static double timeD;
        internal const float FrameSeconds = 1f / 60f;
        public static float time { get { return (float)timeD; } }
        internal static int frameCount;
        internal static void Reset() { timeD = 0; frameCount = 0; }
    }

    public static class Debug
    {
        static string Text(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Engine.Write(Text(message)); }
        public static void LogWarning(object message) { Engine.Write("Warning: " + Text(message)); }
        public static void LogError(object message) { Engine.Write("Error: " + Text(message)); }
    }

    // A 1920 x 1080 screen.
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        /// <summary>
        /// Setting it only stores the value; the engine switches the window mode.
        /// </summary>
        public static bool fullScreen { get; set; } = true;
        internal static void Reset() { fullScreen = true; }
    }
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
