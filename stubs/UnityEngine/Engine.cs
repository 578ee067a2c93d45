// Stand-in for the Unity engine's player loop (UnityEngine): a simulated clock, the frame
// (Start, Update, then coroutines), coroutines, cloning of prefabs and destruction.
// Engine.Frame() and Engine.Run(seconds) are how the example and the tests drive it;
// Engine.Reset() destroys every object, as a new run of the engine would start with none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame, in seconds.</summary>
        public const float step = 0.05f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        private static readonly List<GameObject> unloading = new List<GameObject>();
        private static int frameCount;

        public static void Frame()
        {
            // Each frame sets deltaTime to a fixed 0.05 seconds and adds that to time and
            // realtimeSinceStartup. In Unity, deltaTime is the measured length of the frame and
            // realtimeSinceStartup follows the wall clock.
            Time.deltaTime = step;
            Time.time += step;
            Time.realtimeSinceStartup += step;
            frameCount++;
            foreach (GameObject go in unloading) DestroyObject(go);
            unloading.Clear();
            GameObject[] scene = objects.ToArray();
            foreach (Component c in Live(scene))
            {
                if (c.started) continue;
                c.started = true;
                Call(c, "Start");
            }
            foreach (Component c in Live(scene)) Call(c, "Update");
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (Ready(c)) Step(c);
            }
            routines.RemoveAll(c => c.done);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / step); i > 0; i--) Frame();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyObject(go);
            routines.Clear();
            unloading.Clear();
        }

        /// <summary>Application.LoadLevel: the root objects of the old scene, but those kept on load, go at the next frame.</summary>
        internal static void UnloadScene()
        {
            unloading.AddRange(objects.FindAll(go => go.transform.parent == null && !go.keptOnLoad));
        }

        private static IEnumerable<Component> Live(GameObject[] scene)
        {
            foreach (GameObject go in scene)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c.enabledCalled && !c.destroyed) yield return c;
                }
            }
        }

        /// <summary>Calls a parameterless method found by name (private ones too), as Unity's messages do.</summary>
        internal static void Call(Component target, string method)
        {
            var key = new KeyValuePair<Type, string>(target.GetType(), method);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = key.Key; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Write(LogType.Exception, e.InnerException);
            }
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (!c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enabledCalled = true;
                Call(c, "OnEnable");
            }
        }

        internal static void Enable(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray()) Enable(child.gameObject);
        }

        internal static void Disable(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Retire(c, false);
            foreach (Transform child in go.transform.children.ToArray()) Disable(child.gameObject);
        }

        private static void Retire(Component c, bool destroy)
        {
            if (c.destroyed) return;
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Call(c, "OnDisable");
            }
            if (!destroy) return;
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
        }

        internal static void DestroyComponent(Component c)
        {
            Retire(c, true);
            c.gameObject.components.Remove(c);
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
            foreach (Component c in go.components.ToArray()) Retire(c, true);
            go.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
        }

        /// <summary>
        /// Copies the objects, components and field values of original; a field that points inside
        /// original points at the matching copy, as Unity's Instantiate does.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CloneTree(original, map, pairs);
            copy.active = false;
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is copied as it stands, private and unserialized ones
                    // included, so a list or array is shared with the original. Unity copies only
                    // serialized fields and gives the clone its own lists.
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        Object target;
                        if (value is Object && map.TryGetValue((Object)value, out target)) value = target;
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            // The copy keeps the original's name, whereas Unity's Instantiate appends "(Clone)" to
            // the top object's name.
            var copy = new GameObject(original.name) { active = false };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component cc = copy.Attach(c.GetType());
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, map, pairs).transform.parent = copy.transform;
            }
            copy.active = original.activeSelf;
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner);
            c.stack.Push(routine);
            // The first step runs even when the owner's object is inactive, and the coroutine is
            // dropped at the next frame if the object is still inactive. Unity refuses to start
            // such a coroutine and logs an error.
            Step(c);
            if (!c.done) routines.Add(c);
            return c;
        }

        // A routine runs until its next yield: null and WWW wait a frame, WaitForSeconds waits game
        // time, a Coroutine waits for that routine, and a nested IEnumerator runs to its end first.
        private static void Step(Coroutine c)
        {
            try
            {
                while (c.stack.Count > 0)
                {
                    IEnumerator top = c.stack.Peek();
                    if (!top.MoveNext())
                    {
                        c.stack.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerator)
                    {
                        c.stack.Push((IEnumerator)top.Current);
                        continue;
                    }
                    c.wait = top.Current;
                    c.frame = frameCount;
                    var wait = c.wait as WaitForSeconds;
                    if (wait != null) c.resumeAt = Time.time + wait.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Write(LogType.Exception, e);
            }
            c.done = true;
        }

        private static bool Ready(Coroutine c)
        {
            if (c.frame == frameCount) return false;
            if (c.wait is WaitForSeconds) return Time.time >= c.resumeAt;
            var other = c.wait as Coroutine;
            // Any other yielded value, WWW included, is ready one frame later, whereas Unity holds
            // a WWW until its download is done.
            return other == null || other.done;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner)
        {
            this.owner = owner;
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

    /// <summary>The simulated clock that Engine.Frame advances.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }
}
