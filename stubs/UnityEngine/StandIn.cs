// Plain stand-in for the engine: the frame loop and the small driver API that host/ and tests use.
// Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();    // creation order
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();   // creation order
        static readonly List<Object> destroyQueue = new List<Object>();

        // Where Debug.Log* lines go. Default: the console.
        public static Action<string> Log = Console.WriteLine;
        // Folder that Resources.Load reads (text files and placeholders.txt).
        internal static readonly string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        // false (default, as the engine): an exception in game code is logged as an error and the frame
        // goes on. true: it is rethrown out of Step (for tests).
        public static bool ThrowExceptions;

        public static bool QuitRequested { get; internal set; }
        public static int Frame { get { return Time.frameCount; } }

        public static IEnumerable<GameObject> RootObjects
        {
            get
            {
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && g.transform.parent == null) yield return g;
            }
        }

        // Drops every object (no callbacks), and clears time, input, prefs cache, placeholder cache and
        // the quit flag; Random is seeded with 0. Log and ThrowExceptions are kept.
        public static void Reset()
        {
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Placeholders.Reset();
            QuitRequested = false;
            Random.InitState(0);
        }

        // Keys: Press holds from the next Step on; Release lets go; Tap presses now and releases after
        // the next Step (so GetKeyDown is seen in that Step, GetKeyUp in the one after).
        public static void Press(KeyCode key) { Input.Press(key); }
        public static void Release(KeyCode key) { Input.Release(key); }
        public static void Tap(KeyCode key) { Input.Tap(key); }
        // The mouse pointer in screen pixels, origin bottom left; its button is the key Mouse0.
        public static void SetMouse(Vector2 position) { Input.mousePosition = new Vector3(position.x, position.y, 0f); }

        // One frame: Start for new behaviours, Update, coroutines, LateUpdate (each in creation order),
        // audio and video time, due Destroys, then time advances by 1/60 s and input edges are cleared.
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) StepOne();
        }

        static void StepOne()
        {
            Behaviour[] snap = behaviours.ToArray();
            foreach (Behaviour b in snap)
                if (b is MonoBehaviour m && !m.started && m.isActiveAndEnabled) m.CallStart();
            foreach (Behaviour b in snap)
                if (b is MonoBehaviour m && m.started && m.isActiveAndEnabled) m.CallUpdate();
            foreach (Behaviour b in snap)
                if (b is MonoBehaviour m && !m.destroyed && !m.dying && m.go.activeInHierarchy) m.StepCoroutines();
            foreach (Behaviour b in snap)
                if (b is MonoBehaviour m && m.started && m.isActiveAndEnabled) m.CallLateUpdate();
            foreach (Behaviour b in snap)
                if (!(b is MonoBehaviour) && b.isActiveAndEnabled) b.Tick(Time.FrameSeconds);
            RunDestroys();
            Time.frameCount++;
            Time.timeD += Time.FrameSeconds;
            Input.EndFrame();
        }

        internal static void Write(string line)
        {
            Action<string> h = Log;
            if (h != null) h(line);
        }

        internal static void Report(Exception e)
        {
            if (ThrowExceptions) ExceptionDispatchInfo.Capture(e).Throw();
            Write("Error: " + e);
        }

        internal static void Register(GameObject g) { objects.Add(g); }
        internal static void Register(Component c) { if (c is Behaviour b) behaviours.Add(b); }

        // Re-evaluates Awake/OnEnable/OnDisable for every behaviour under g after an active-state change.
        internal static void RefreshTree(GameObject g)
        {
            if (g == null || g.destroyed) return;
            foreach (Component c in g.comps.ToArray()) if (c is Behaviour b) b.Refresh();
            foreach (Transform t in g.transform.children.ToArray()) RefreshTree(t.go);
        }

        internal static void QueueDestroy(Object obj) { destroyQueue.Add(obj); }

        static void RunDestroys()
        {
            Object[] due = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in due) DestroyNow(o);
            if (!removed) return;
            removed = false;
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }
        static bool removed;

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.dying) return;
            removed = true;
            if (obj is GameObject g)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(g, tree);
                foreach (GameObject x in tree) x.dying = true;
                foreach (GameObject x in tree)
                    foreach (Component c in x.comps.ToArray()) if (c is Behaviour b) { b.dying = true; b.Refresh(); }
                foreach (GameObject x in tree)
                    foreach (Component c in x.comps.ToArray()) if (c is Behaviour b) b.OnDestroyed();
                if (g.transform.mParent != null) g.transform.mParent.children.Remove(g.transform);
                foreach (GameObject x in tree)
                {
                    foreach (Component c in x.comps) c.destroyed = true;
                    x.destroyed = true;
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                c.dying = true;
                if (c is Behaviour b) { b.Refresh(); b.OnDestroyed(); }
                if (c.go != null) c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.dying = true;
                obj.destroyed = true;
            }
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform t in g.transform.children) Collect(t.go, into);
        }
    }
}
