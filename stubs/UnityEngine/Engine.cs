// Stand-in for the Unity engine, not Unity itself: the frame loop that the host drives. It runs the scripts'
// lifecycle by method name as Unity does, their Invokes and coroutines, scene loads and trigger contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.05f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> live = new List<GameObject>();
        public static IReadOnlyList<GameObject> objects => live;

        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly object missing = new object();
        static bool loading;
        static string nextScene;
        static AsyncOperation loadingOperation;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        internal static void Register(GameObject go)
        {
            go.live = true;
            live.Add(go);
        }

        /// <summary>Takes an object out of the scene, as a prefab: it runs only when instantiated.</summary>
        public static void Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.live = false;
                live.Remove(g);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static void Sync(GameObject go)
        {
            if (loading) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) SyncOne(mb);
            foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static void SyncOne(MonoBehaviour mb)
        {
            if (loading) return;
            GameObject go = mb.gameObject;
            bool Runs() => go.live && go.activeInHierarchy && go.components.Contains(mb);
            if (Runs() && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (Runs() && mb.enabled && !mb.on)
            {
                mb.on = true;
                Call(mb, "OnEnable");
            }
            else if (!(Runs() && mb.enabled) && mb.on)
            {
                mb.on = false;
                // Disabling only the component stops its coroutines here; in Unity they stop when
                // the GameObject is deactivated or destroyed, not when the component is disabled.
                routines.RemoveAll(r => r.owner == mb);
                Call(mb, "OnDisable");
            }
        }

        public static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                methods[key] = found;
            }
            return found;
        }

        internal static object Call(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name, args.Length);
            if (m == null) return missing;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (body != null && Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            r.frame = Time.frameCount;
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        static bool Ready(Routine r)
        {
            switch (r.body.Current)
            {
                case WaitForSeconds _: return Time.time >= r.until;
                case AsyncOperation op: return op.isDone;
                default: return Time.frameCount > r.frame;
            }
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>()) Relink(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            loading = wasLoading;
            Sync(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.SetActive(source.activeSelf);
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rt) ((RectTransform)go.transform).pivot = rt.pivot;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Copy();
                k.gameObject = go;
                if (k is MonoBehaviour mb) mb.awoken = mb.started = mb.on = false;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        // Fields that point into the original's hierarchy point into the copy's, as Unity's Instantiate does.
        static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] array)
                    {
                        Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++)
                            copy.SetValue(array[i] != null && map.TryGetValue(array[i], out Object m) ? m : array[i], i);
                        f.SetValue(c, copy);
                    }
                }
        }

        internal static void Destroy(Object obj)
        {
            if (!doomed.Contains(obj)) doomed.Add(obj);
        }

        static void Kill(GameObject go)
        {
            List<GameObject> tree = Tree(go).ToList();
            // Destroyed scripts get OnDisable only; unlike Unity, OnDestroy is never called.
            foreach (GameObject g in tree) g.live = false;
            Sync(go);
            foreach (GameObject g in tree)
            {
                live.Remove(g);
                invokes.RemoveAll(i => i.owner.gameObject == g);
                routines.RemoveAll(r => r.owner.gameObject == g);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        static void Remove(Component c)
        {
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                SyncOne(mb);
                invokes.RemoveAll(i => i.owner == mb);
            }
        }

        internal static void LoadScene(string name, AsyncOperation operation)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
                return;
            }
            nextScene = name;
            loadingOperation = operation;
        }

        static void Load(string name)
        {
            foreach (GameObject go in live.Where(g => g.transform.parent == null && !g.keep).ToArray()) Kill(go);
            loading = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in live.Where(g => g.transform.parent == null).ToArray()) Sync(go);
        }

        /// <summary>Runs one frame: a pending scene load, Start, triggers, Update, Invokes, coroutines, then destruction.</summary>
        public static void Frame()
        {
            if (nextScene != null)
            {
                AsyncOperation op = loadingOperation;
                // Unlike Unity, where progress follows the real load, an async load here gains 0.3
                // a frame up to 0.9 and swaps on the frame after: 0.3, 0.6, 0.9, then loaded.
                if (op == null || op.progress >= 0.9f)
                {
                    string name = nextScene;
                    nextScene = null;
                    loadingOperation = null;
                    if (op != null)
                    {
                        op.progress = 1;
                        op.isDone = true;
                    }
                    Load(name);
                }
                else op.progress = Math.Min(0.9f, op.progress + 0.3f);
            }
            Time.frameCount++;
            // A fixed 0.05 seconds times timeScale, where Unity measures the real time between
            // frames.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> behaviours = live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in behaviours)
                if (mb.on && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            Triggers();
            foreach (MonoBehaviour mb in behaviours)
                if (mb.on && mb.started) Call(mb, "Update");

            foreach (var due in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(due);
                if (due.owner.gameObject.live && Call(due.owner, due.method) == missing)
                    Debug.LogError("Trying to Invoke method: " + due.owner.GetType().Name + "." + due.method + " couldn't be called.");
            }
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && Ready(r) && !Advance(r)) routines.Remove(r);

            foreach (Object obj in doomed.ToList())
            {
                if (obj is GameObject go) Kill(go);
                else if (obj is Component c) Remove(c);
            }
            doomed.Clear();
            Input.touches = new Touch[0];
            Input.keys.Clear();
        }

        // Each pair of enabled colliders that overlap now and did not the frame before enters: OnTriggerEnter on both.
        static void Triggers()
        {
            // Unlike Unity, no collider needs to be marked a trigger, and OnTriggerStay and
            // OnTriggerExit are never sent.
            List<Collider> colliders = live.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// Compares axis-aligned boxes that ignore scale, where Unity tests the real, scaled
        /// shapes, a CharacterController being a capsule there; boxes that only touch do not count.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            a.Bounds(out Vector3 ca, out Vector3 ea);
            b.Bounds(out Vector3 cb, out Vector3 eb);
            return Math.Abs(ca.x - cb.x) < ea.x + eb.x && Math.Abs(ca.y - cb.y) < ea.y + eb.y && Math.Abs(ca.z - cb.z) < ea.z + eb.z;
        }

        /// <summary>Ends everything: the objects (OnDisable runs), time, input, PlayerPrefs and the random seed.</summary>
        public static void Reset()
        {
            foreach (GameObject go in live.Where(g => g.transform.parent == null).ToArray()) Kill(go);
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            nextScene = null;
            loadingOperation = null;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.touches = new Touch[0];
            Input.keys.Clear();
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
            AudioListener.volume = 1;
        }
    }
}
