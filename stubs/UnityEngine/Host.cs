// Not Unity: the host's side of the stand-in engine (frame loop, scenes, touches, screen, paths), used by example/ and tests/.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();
        public static int ScreenWidth { get; set; } = 960;
        public static int ScreenHeight { get; set; } = 640;
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "SniperGame-" + Environment.ProcessId);
        public static List<string> Played { get; } = new List<string>();

        internal static Touch[] s_touches = new Touch[0];
        internal static List<GameObject> s_objects = new List<GameObject>();
        internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static List<Object> s_destroyQueue = new List<Object>();
        internal static List<AsyncOperation> s_loads = new List<AsyncOperation>();
        internal static List<MonoBehaviour> s_pendingAwake = new List<MonoBehaviour>();
        internal static string s_pendingLevel;
        internal static int s_deferDepth;
        internal static int s_frame;

        public static void SetTouches(params Touch[] touches) { s_touches = (Touch[])touches.Clone(); }

        public static void Frame(float dt = 1f / 60f)
        {
            s_frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += dt;
            RunStarts();
            // Frame sends only Update, whereas Unity also calls FixedUpdate and LateUpdate each
            // frame.
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b.m_started && Live(b)) b.Send("Update");
            }
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy) c.m_done = true;
                // One already stepped this frame (just started) waits for the next.
                if (!c.m_done && c.m_frame != s_frame) c.Step();
            }
            s_coroutines.RemoveAll(c => c.m_done);
            foreach (GameObject go in s_objects.ToArray())
            {
                // Bodies move by velocity times the scaled deltaTime once per frame, with no
                // gravity, collisions or fixed timestep, unlike Unity's physics.
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb != null && go.activeInHierarchy) go.transform.position += rb.velocity * Time.deltaTime;
                ParticleSystem ps = go.GetComponent<ParticleSystem>();
                if (ps != null && ps.isPlaying && go.activeInHierarchy) ps.Simulate(Time.deltaTime, true, false);
            }
            foreach (AsyncOperation op in s_loads.ToArray())
            {
                float loaded = (Time.realtimeSinceStartup - op.m_startTime) / AsyncOperation.LoadTime;
                if (loaded < 1f)
                {
                    op.progress = 0.9f * loaded;
                    continue;
                }
                s_loads.Remove(op);
                op.isDone = true;
                op.progress = 1f;
                OpenScene(op.m_scene);
            }
            for (int i = 0; i < s_destroyQueue.Count; i++)
            {
                Object o = s_destroyQueue[i];
                if (o.m_destroyed) continue;
                if (o is GameObject) DestroyNow((GameObject)o);
                else if (o is Component) DestroyComponent((Component)o);
                else o.m_destroyed = true;
            }
            s_destroyQueue.Clear();
            if (s_pendingLevel != null)
            {
                string name = s_pendingLevel;
                s_pendingLevel = null;
                OpenScene(name);
            }
            Sweep();
        }

        // Start for everything made so far, including what a Start creates: each frame before Update,
        // and before the host hands input to the scripts (as Unity does, in the frame's Update).
        public static void RunStarts()
        {
            for (int i = 0; i < s_behaviours.Count; i++)
            {
                MonoBehaviour b = s_behaviours[i];
                if (!b.m_started && b.m_awoken && Live(b))
                {
                    b.m_started = true;
                    b.Send("Start");
                }
            }
        }

        // Destroys every object (OnDisable/OnDestroy as on a scene unload) and clears the engine's state.
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && (object)go.transform.m_parent == null) DestroyNow(go);
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_loads.Clear();
            s_pendingAwake.Clear();
            s_pendingLevel = null;
            s_deferDepth = 0;
            s_touches = new Touch[0];
            Played.Clear();
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.realtimeSinceStartup = 0f;
            Application.loadedLevelName = "";
            PlayerPrefs.DeleteAll();
            global::EasyTouch.ResetStatic();
            global::UIProgressBar.current = null;
        }

        static bool Live(MonoBehaviour b) { return !b.m_destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Sweep()
        {
            s_objects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
        }

        internal static void OpenScene(string name)
        {
            Action builder = Scenes[name];
            // Every root object is destroyed, with none kept the way Unity's DontDestroyOnLoad
            // keeps one.
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && (object)go.transform.m_parent == null) DestroyNow(go);
            }
            Sweep();
            Application.loadedLevelName = name;
            s_deferDepth++;
            try
            {
                builder();
            }
            finally
            {
                EndDefer();
            }
        }

        // Awake for components added while a scene builder or Instantiate runs waits until it returns.
        internal static void EndDefer()
        {
            if (--s_deferDepth > 0) return;
            for (int i = 0; i < s_pendingAwake.Count; i++)
            {
                MonoBehaviour b = s_pendingAwake[i];
                if (!b.m_destroyed && !b.m_awoken && b.gameObject.activeInHierarchy) Awake(b);
            }
            s_pendingAwake.Clear();
        }

        static void Awake(MonoBehaviour b)
        {
            if (s_deferDepth > 0)
            {
                s_pendingAwake.Add(b);
                return;
            }
            b.m_awoken = true;
            b.Send("Awake");
        }

        internal static void Added(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            s_behaviours.Add(b);
            if (c.gameObject.activeInHierarchy) Awake(b);
        }

        // An object that has just become active in the hierarchy: Awake what never had it.
        internal static void Activated(GameObject go)
        {
            var list = new List<MonoBehaviour>();
            CollectBehaviours(go, list, true);
            foreach (MonoBehaviour b in list)
            {
                if (!b.m_awoken && !b.m_destroyed && b.gameObject.activeInHierarchy) Awake(b);
            }
        }

        static void CollectBehaviours(GameObject go, List<MonoBehaviour> list, bool activeOnly)
        {
            if (activeOnly && !go.m_active) return;
            foreach (Component c in go.m_components)
            {
                if (c is MonoBehaviour && !c.m_destroyed) list.Add((MonoBehaviour)c);
            }
            foreach (Transform t in go.transform.m_children) CollectBehaviours(t.gameObject, list, activeOnly);
        }

        // Destroys a GameObject and its children now: OnDisable, then OnDestroy, on their behaviours.
        internal static void DestroyNow(GameObject go)
        {
            var list = new List<MonoBehaviour>();
            CollectBehaviours(go, list, false);
            var enabled = list.ConvertAll(b => b.m_awoken && b.enabled && b.gameObject.activeInHierarchy);
            for (int i = 0; i < list.Count; i++)
            {
                if (enabled[i]) list[i].Send("OnDisable");
            }
            foreach (MonoBehaviour b in list)
            {
                if (b.m_awoken) b.Send("OnDestroy");
            }
            Transform p = go.transform.m_parent;
            if ((object)p != null) p.m_children.RemoveAll(t => ReferenceEquals(t, go.transform));
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            foreach (Component c in go.m_components) c.m_destroyed = true;
            foreach (Transform t in go.transform.m_children) MarkDestroyed(t.gameObject);
        }

        static void DestroyComponent(Component c)
        {
            // A Transform is left in place without a message, whereas Unity keeps it and logs an
            // error.
            if (c is Transform) return;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.m_awoken && b.enabled && b.gameObject.activeInHierarchy) b.Send("OnDisable");
                if (b.m_awoken) b.Send("OnDestroy");
            }
            c.m_destroyed = true;
            c.gameObject.m_components.RemoveAll(x => ReferenceEquals(x, c));
        }
    }
}
