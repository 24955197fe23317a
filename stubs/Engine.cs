// Stand-in for the Unity engine's player loop: scene loads, the script messages (Awake, OnEnable,
// Start, Update, OnDisable), coroutines and invokes, stepped frame by frame by the example host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public float at; public int frame; }
        internal class Repeat { public MonoBehaviour owner; public string method; public float at, rate; }

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        internal static bool building;
        internal static float time;
        internal static int frame, level = -1;
        internal static int? pendingLevel;
        internal static string levelName;
        internal static bool pointerDown, pointerUp;
        internal static Vector3 pointer;
        internal static KeyCode keyUp;
        public static bool quit;

        /// <summary>Every scene object in the order it was made, the newest last.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

        /// <summary>A new run of the player: no scenes, no objects, time at rest.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            scenes.Clear();
            routines.Clear();
            invokes.Clear();
            time = 0;
            frame = 0;
            level = -1;
            levelName = null;
            pendingLevel = null;
            quit = false;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            SetInput(Vector3.zero, false, false, KeyCode.None);
        }

        /// <summary>Adds the scene of the next index; build makes its objects as its scene file would.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Takes a host-made object out of the scene, as a prefab: it gets no calls and nothing finds it.</summary>
        public static GameObject Prefab(GameObject g)
        {
            objects.Remove(g);
            g.inScene = false;
            return g;
        }

        /// <summary>The pointer and key for the next frame only.</summary>
        public static void SetInput(Vector3 position, bool down, bool up, KeyCode key)
        {
            pointer = position;
            pointerDown = down;
            pointerUp = up;
            keyUp = key;
        }

        /// <summary>Runs what the host hands in between frames, then a load it asked for.</summary>
        public static void Run(Action action)
        {
            action();
            LoadPending();
        }

        /// <summary>One frame of that much real time: Update, then the coroutines and invokes that are due.</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (GameObject g in Active())
            {
                foreach (Component c in g.components.ToList())
                {
                    if (c is MonoBehaviour && !c.destroyed && c.awoken && g.activeInHierarchy)
                    {
                        if (!c.started)
                        {
                            c.started = true;
                            Call(c, "Start", null);
                        }
                        Call(c, "Update", null);
                    }
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && frame >= r.frame && time >= r.at - 1e-4f)
                {
                    Advance(r);
                }
            }
            foreach (Repeat r in invokes.ToList())
            {
                if (invokes.Contains(r) && !r.owner.destroyed && time >= r.at - 1e-4f)
                {
                    r.at += r.rate;
                    Call(r.owner, r.method, null);
                }
            }
            SetInput(pointer, false, false, KeyCode.None);
            LoadPending();
        }

        static void LoadPending()
        {
            if (pendingLevel == null)
            {
                return;
            }
            int index = pendingLevel.Value;
            pendingLevel = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
            {
                Destroy(g);
            }
            level = index;
            levelName = scenes[index].Key;
            building = true;
            scenes[index].Value();
            building = false;
            Console.WriteLine("scene " + index + " (" + levelName + ") loaded");
            foreach (GameObject g in Active())
            {
                g.components.ToList().ForEach(Wake);
            }
        }

        internal static List<GameObject> Active()
        {
            return objects.Where(g => g.activeInHierarchy).ToList();
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken && !c.destroyed)
            {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            if (!c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enabledCalled = true;
                Call(c, "OnEnable", null);
            }
        }

        internal static void Sleep(Component c)
        {
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Call(c, "OnDisable", null);
            }
            routines.RemoveAll(r => r.owner == c);
        }

        /// <summary>
        /// Destruction takes effect at once here: OnDisable runs, the object compares equal to null
        /// and leaves Objects within this call, unlike Unity, which delays destruction to the end
        /// of the current frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            Component component = obj as Component;
            if (component != null && !(component is Transform))
            {
                Sleep(component);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject root = obj as GameObject ?? component.gameObject;
            foreach (Transform t in root.transform.Tree().ToList())
            {
                t.gameObject.components.ToList().ForEach(Sleep);
                t.gameObject.components.ForEach(c => c.destroyed = true);
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            root.transform.parent = null;
        }

        /// <summary>A copy of the prefab standing at position, woken at once unless a scene is being built.</summary>
        internal static GameObject Clone(GameObject prefab, Vector3 position)
        {
            bool wasBuilding = building;
            building = true;
            GameObject copy = new GameObject(prefab.name + "(Clone)");
            copy.tag = prefab.tag;
            copy.activeSelf = prefab.activeSelf;
            copy.transform.position = position;
            copy.transform.eulerAngles = prefab.transform.eulerAngles;
            copy.transform.localScale = prefab.transform.localScale;
            foreach (Component c in prefab.components.Where(c => !(c is Transform)))
            {
                Component k = c.Copy();
                k.gameObject = copy;
                k.awoken = k.enabledCalled = k.started = k.destroyed = false;
                copy.components.Add(k);
            }
            building = wasBuilding;
            if (!building && copy.activeInHierarchy)
            {
                copy.components.ToList().ForEach(Wake);
            }
            return copy;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps != null)
            {
                Routine r = new Routine { owner = owner, steps = steps };
                routines.Add(r);
                Advance(r);
            }
        }

        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            // Any other yielded value, a nested IEnumerator included, just waits one frame here;
            // Unity runs a yielded IEnumerator as a nested coroutine and resumes this one only
            // when it ends.
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.at = time + (wait == null ? 0 : wait.seconds);
            r.frame = frame + 1;
        }

        /// <summary>Calls a script's method by name whatever its access, as the engine sends messages; an
        /// exception is logged and the frame goes on.</summary>
        internal static object Call(Component c, string name, object value)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            MethodInfo method = c.GetType().GetMethods(all).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (value == null ? 0 : 1));
            if (method != null)
            {
                try
                {
                    return method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            return null;
        }
    }
}
