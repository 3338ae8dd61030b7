// Stand-in for the Unity engine's player loop, not Unity: scene loads, fixed 0.02 s frames,
// Awake/OnEnable/Start/Update by name, Invoke, coroutines, Instantiate and Destroy. The host (start/)
// registers the scenes, loads the first one and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;

        internal class Invocation { public MonoBehaviour target; public string method; public double due; public double rate; }
        private class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double until; }

        /// <summary>
        /// The scenes by name, each a method that creates its objects and sets their fields.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName { get; private set; }

        // Live objects of the scene and those kept on load, in creation order; prefabs are not here.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<GameObject> doomed = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int frame;
        private static double time;
        private static bool loading;
        private static string pendingScene;

        /// <summary>
        /// Destroys every object, kept ones too, and loads the scene at time 0, as a new run of the program.
        /// </summary>
        public static void Start(string scene)
        {
            foreach (GameObject go in Roots().ToList())
            {
                DestroyNow(go);
            }
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            frame = 0;
            time = 0;
            pendingScene = null;
            Load(scene);
        }

        /// <summary>
        /// One frame: pending Starts, due invokes, the host's input, Updates, coroutines, then the
        /// destroys and a scene load asked for during the frame.
        /// </summary>
        public static void Frame(Action input = null)
        {
            frame++;
            time = frame * (double)frameTime;
            RunStarts();
            RunInvokes();
            if (input != null)
            {
                Guard(input);
            }
            // Behaviours added during Update are not started yet; destroys wait for the end of the frame.
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started && b.isActiveAndEnabled)
                {
                    Call(b, "Update");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routines.Contains(routine) && frame > routine.frame && time + 1e-6 >= routine.until)
                {
                    Step(routine);
                }
            }
            foreach (GameObject go in doomed.ToList())
            {
                DestroyNow(go);
            }
            doomed.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        internal static void LoadScene(string scene) => pendingScene = scene;

        internal static IEnumerable<GameObject> Roots() => objects.Where(go => go.transform.parent == null);

        /// <summary>
        /// Takes a prefab out of the scene: it is kept as an asset and gets no Awake, Start or Update.
        /// </summary>
        public static void Asset(GameObject prefab)
        {
            foreach (GameObject go in Tree(prefab))
            {
                objects.Remove(go);
                behaviours.RemoveAll(b => b.gameObject == go);
            }
        }

        private static void Load(string scene)
        {
            foreach (GameObject go in Roots().Where(go => !go.kept).ToList())
            {
                DestroyNow(go);
            }
            sceneName = scene;
            loading = true;
            scenes[scene]();
            loading = false;
            AwakeNew();
            // Start would run before the first Update anyway; running it now leaves no frame
            // between a load and the scene's first state.
            RunStarts();
        }

        private static void AwakeNew()
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    Awake(b);
                }
            }
        }

        private static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled)
            {
                Call(b, "OnEnable");
            }
        }

        private static void RunStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        private static void RunInvokes()
        {
            while (true)
            {
                Invocation next = invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).FirstOrDefault();
                if (next == null)
                {
                    return;
                }
                if (next.rate > 0)
                {
                    next.due += next.rate;
                }
                else
                {
                    invokes.Remove(next);
                }
                Call(next.target, next.method);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate) =>
            invokes.Add(new Invocation { target = target, method = method, due = time + delay, rate = rate });

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            bool more = false;
            Guard(() => more = routine.body.MoveNext());
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.until = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (!loading && b.gameObject.activeInHierarchy)
                {
                    Awake(b);
                }
            }
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (loading)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                foreach (MonoBehaviour b in Tree(go).Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                {
                    if (!b.awoken)
                    {
                        Awake(b);
                    }
                    else if (b.enabled)
                    {
                        Call(b, "OnEnable");
                    }
                }
            }
            else
            {
                // Deactivating an object stops its coroutines.
                routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Clones the hierarchy: each component is a new instance of its type with the public fields
        /// copied, and a field that points into the original points at the matching clone.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            bool wasLoading = loading;
            loading = true;
            GameObject clone = CloneTree(original, parent, original.name + "(Clone)", map);
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value != null && map.TryGetValue(value, out object inClone) ? inClone : value);
                }
            }
            loading = wasLoading;
            if (!loading)
            {
                AwakeNew();
            }
            return clone;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, string name, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            clone.tag = original.tag;
            clone.active = original.active;
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.SetParent(parent);
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                map[component] = clone.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, clone.transform, child.gameObject.name, map);
            }
            return clone;
        }

        internal static void Destroy(GameObject go)
        {
            if (go)
            {
                doomed.Add(go);
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (!go)
            {
                return;
            }
            go.transform.parent?.children.Remove(go.transform);
            foreach (GameObject o in Tree(go))
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(child => Tree(child.gameObject)));

        /// <summary>
        /// Calls a script's method by name, private ones too; a script without it is skipped.
        /// </summary>
        private static void Call(MonoBehaviour target, string method)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                info = methods[(type, method)] = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            }
            if (info != null)
            {
                Guard(() => info.Invoke(target, null));
            }
        }

        /// <summary>
        /// As in Unity, an exception in a script is written to the log and the game goes on.
        /// </summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Console.Error.WriteLine(inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace?.Split('\n')[0].Trim());
            }
        }
    }
}
