// Stand-in for the Unity engine's player loop (not the engine): scenes, frames, coroutines,
// destruction and the assets that Resources serves. The host (stubs/Player, the tests) defines
// the scenes and steps the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
        internal static bool loading;

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static int next_scene = -1;
        static double clock;
        static long tick;

        /// <summary>
        /// Builds scene i's objects; set by the host.
        /// </summary>
        public static System.Action<int> build;

        public static int scene { get; private set; }

        /// <summary>
        /// Puts an asset where Resources.LoadAll(folder) finds it; a GameObject leaves the scene.
        /// </summary>
        public static void AddAsset(string folder, Object asset)
        {
            if (!assets.ContainsKey(folder))
            {
                assets[folder] = new List<Object>();
            }
            assets[folder].Add(asset);
            if (asset is GameObject prefab)
            {
                roots.Remove(prefab);
            }
        }

        /// <summary>
        /// Destroys every object of the scene, builds scene i and wakes it.
        /// </summary>
        public static void Load(int i)
        {
            foreach (GameObject root in roots.ToArray())
            {
                Kill(root);
            }
            coroutines.Clear();
            doomed.Clear();
            next_scene = -1;
            scene = i;
            loading = true;
            build(i);
            loading = false;
            foreach (GameObject root in roots.ToArray())
            {
                Wake(root);
            }
            Print("scene " + i + " loaded");
        }

        internal static void LoadAtEndOfFrame(int i)
        {
            next_scene = i;
        }

        /// <summary>
        /// Plays that much game time, a frame at a time.
        /// </summary>
        public static void Play(float seconds)
        {
            for (int n = (int)System.Math.Round(seconds / Time.deltaTime); n > 0; n--)
            {
                Step();
            }
        }

        /// <summary>
        /// One frame: Start where it is due, Update, the coroutines, the end of the frame, then
        /// what was destroyed and the scene that was asked for.
        /// </summary>
        public static void Step()
        {
            tick++;
            clock += Time.deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in ActiveObjects())
            {
                behaviours.AddRange(obj.components.OfType<MonoBehaviour>());
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.awoken && Runs(behaviour))
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && Runs(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            Resume(false);
            tick++;
            Resume(true);
            foreach (KeyValuePair<Object, double> due in doomed.ToArray())
            {
                if (due.Value <= clock + 1e-6)
                {
                    doomed.Remove(due);
                    Kill(due.Key);
                }
            }
            if (next_scene >= 0)
            {
                Load(next_scene);
            }
        }

        public static void Print(string line)
        {
            System.Console.WriteLine(line);
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.gameObject && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// The active objects of the loaded scene, each before its children.
        /// </summary>
        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, found);
            }
            return found;
        }

        static void Collect(GameObject obj, List<GameObject> found)
        {
            if (!obj.activeSelf)
            {
                return;
            }
            found.Add(obj);
            foreach (Transform child in obj.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        /// <summary>
        /// Awake, once, on each behaviour of an active object and its active children.
        /// </summary>
        internal static void Wake(GameObject obj)
        {
            if (loading || !obj.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in obj.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a life-cycle method, private ones included, if the behaviour has it.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string method)
        {
            for (System.Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (found != null)
                {
                    found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine coroutine)
        {
            coroutine.tick = tick;
            if (coroutine.routine.MoveNext())
            {
                coroutine.wait = coroutine.routine.Current;
                if (coroutine.wait is WaitForSeconds seconds)
                {
                    coroutine.until = clock + seconds.seconds;
                }
            }
            else
            {
                coroutine.done = true;
            }
        }

        /// <summary>
        /// Resumes each coroutine whose wait is over: null the next frame, WaitForSeconds once its
        /// game time has passed, WaitForEndOfFrame at the end of the frame.
        /// </summary>
        static void Resume(bool end_of_frame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner)
                {
                    coroutine.done = true;
                }
                if (coroutine.done || coroutine.tick >= tick || (coroutine.wait is WaitForEndOfFrame) != end_of_frame)
                {
                    continue;
                }
                if (!(coroutine.wait is WaitForSeconds) || coroutine.until <= clock + 1e-6)
                {
                    Advance(coroutine);
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        internal static void Destroy(Object obj, float t)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, clock + t));
        }

        /// <summary>
        /// A GameObject goes with its children; a component just leaves its GameObject.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject gone)
            {
                foreach (Transform child in gone.transform.children.ToArray())
                {
                    Kill(child.gameObject);
                }
                foreach (Component component in gone.components)
                {
                    component.destroyed = true;
                }
                if (gone.transform.parent != null)
                {
                    gone.transform.parent.children.Remove(gone.transform);
                }
                roots.Remove(gone);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object wait;
        internal double until;
        internal long tick;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        /// <summary>
        /// One frame at Application.targetFrameRate, in game time.
        /// </summary>
        public static float deltaTime
        {
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Resources
    {
        public static Object[] LoadAll(string path)
        {
            return Engine.assets.TryGetValue(path, out List<Object> found) ? found.ToArray() : new Object[0];
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Scene i replaces the loaded one at the end of the frame.
        /// </summary>
        public static void LoadScene(int i)
        {
            Engine.LoadAtEndOfFrame(i);
        }
    }
}
