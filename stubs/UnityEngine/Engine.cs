// Stand-in for the Unity player: the frame loop with its messages and coroutines, scene loading,
// prefabs, and the few calls with which a host (example/, the tests) builds scenes and drives the
// frames, the screen and the touches of a phone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public bool endOfFrame;
            public float until;
            public double realUntil;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static Touch[] touches = new Touch[0];
        internal static int frame;
        internal static string sceneName = "";
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static string nextScene;
        static int building;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void RegisterPrefab(string name, Action<GameObject> build) =>
            prefabs[name] = new GameObject(name, false) { build = build };

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetTouches(params Touch[] frameTouches) => touches = frameTouches;

        /// <summary>
        /// Starts afresh on the data folder, made if missing: no objects, time 0, and the
        /// PlayerPrefs saved there.
        /// </summary>
        public static void Open(string dataPath)
        {
            roots.Clear();
            doomed.Clear();
            routines.Clear();
            frame = 0;
            sceneName = "";
            nextScene = null;
            Application.persistentDataPath = dataPath;
            System.IO.Directory.CreateDirectory(dataPath);
            PlayerPrefs.Load();
        }

        /// <summary>
        /// Unloads the scene, then saves the PlayerPrefs.
        /// </summary>
        public static void Quit()
        {
            foreach (var root in roots.ToList()) Kill(root);
            PlayerPrefs.Save();
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal);

        /// <summary>
        /// A frame here only sends Start and Update and steps coroutines; unlike Unity, this stub
        /// never sends FixedUpdate or LateUpdate.
        /// </summary>
        public static void Frame()
        {
            for (var pending = Live().Where(b => !b.started).ToList(); pending.Count > 0; pending = Live().Where(b => !b.started).ToList())
            {
                foreach (var b in pending)
                {
                    if (b.started || !b || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in Live().Where(b => b.started).ToList())
            {
                if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            }
            foreach (var r in routines.Where(r => !r.endOfFrame).ToList())
            {
                if (routines.Contains(r) && r.frame < frame && Time.fixedTime >= r.until && clock.Elapsed.TotalSeconds >= r.realUntil) Step(r);
            }
            foreach (var r in routines.Where(r => r.endOfFrame).ToList())
            {
                if (routines.Contains(r)) Step(r);
            }
            foreach (var o in doomed.ToList()) Kill(o);
            doomed.Clear();
            if (nextScene != null)
            {
                foreach (var root in roots.ToList()) Kill(root);
                sceneName = nextScene;
                nextScene = null;
                building++;
                scenes[sceneName]();
                building--;
                foreach (var root in roots.ToList())
                {
                    if (root.activeSelf) Notify(root, true);
                }
            }
            touches = new Touch[0];
            frame++;
        }

        internal static void LoadScene(string name)
        {
            if (scenes.ContainsKey(name)) nextScene = name;
            else Console.WriteLine("Scene '" + name + "' couldn't be loaded: it is not in the build");
        }

        internal static Object Load(string name) => prefabs.TryGetValue(name, out var prefab) ? prefab : null;

        internal static GameObject Instantiate(GameObject prefab)
        {
            building++;
            var copy = new GameObject(prefab.name + "(Clone)");
            prefab.build(copy);
            building--;
            Notify(copy, true);
            return copy;
        }

        internal static void Activation(GameObject g, bool was)
        {
            if (building == 0 && g.activeInHierarchy != was) Notify(g, !was);
        }

        internal static void Enable(MonoBehaviour b, bool on)
        {
            if (building > 0) return;
            if (on) b.awoken = true;
            // Only OnEnable or OnDisable goes out here. This stub never sends Awake, which Unity
            // calls before a behaviour's first OnEnable.
            Send(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return;
            }
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        // g has just become active or inactive in the hierarchy: so have its children that are
        // active themselves.
        static void Notify(GameObject g, bool on)
        {
            var children = g.transform.children.ToList();
            foreach (var b in g.GetComponents<MonoBehaviour>())
            {
                if (!on) StopCoroutines(b);
                if (b.enabled) Enable(b, on);
            }
            foreach (var child in children)
            {
                if (child.gameObject.activeSelf) Notify(child.gameObject, on);
            }
        }

        static void Kill(Object o)
        {
            if (!(o is GameObject g) || g.destroyed) return;
            if (g.activeInHierarchy) Notify(g, false);
            var parent = g.transform.parent;
            if (parent != null) parent.children.Remove(g.transform);
            else roots.Remove(g);
            void Finish(GameObject x)
            {
                foreach (var b in x.GetComponents<MonoBehaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
                foreach (Transform child in x.transform) Finish(child.gameObject);
                x.destroyed = true;
                foreach (var c in x.components) c.destroyed = true;
            }
            Finish(g);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            var found = new List<MonoBehaviour>();
            void Walk(GameObject g)
            {
                if (!g.activeSelf) return;
                found.AddRange(g.GetComponents<MonoBehaviour>().Where(b => b.enabled));
                foreach (var child in g.transform.children) Walk(child.gameObject);
            }
            foreach (var root in roots) Walk(root);
            return found;
        }

        static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    routines.Remove(r);
                    return;
                }
            }
            catch (Exception e)
            {
                routines.Remove(r);
                LogException(e);
                return;
            }
            r.frame = frame;
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            r.until = r.body.Current is WaitForSeconds w ? Time.fixedTime + w.seconds : 0;
            r.realUntil = r.body.Current is WaitForSecondsRealtime rt ? clock.Elapsed.TotalSeconds + rt.seconds : 0;
        }

        static void Send(MonoBehaviour b, string message)
        {
            if (!messages.TryGetValue((b.GetType(), message), out var method))
            {
                for (var t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(b.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        static void LogException(Exception e) =>
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
    }
}
