// Stand-in for the Unity engine (UnityEngine): objects, components and their life cycle.
// Awake and OnEnable run when a component joins an active object (or when its object becomes
// active), Start and Update run from Engine.Frame, OnDisable on deactivation, OnDestroy on Destroy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>The object (a root object, as in Unity) outlives the next scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keptOnLoad = true;
        }

        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                // Destruction happens at once here. Unity's Destroy waits until the end of the
                // frame, so there the object still reads as non-null until then.
                Engine.DestroyObject(go);
            }
            else if (obj is Component)
            {
                Engine.DestroyComponent((Component)obj);
            }
        }

        /// <summary>Clones a GameObject with its children and components, as an asset copy.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here, whereas Unity also takes a component and
            // returns the matching component of the copy.
            return Engine.Clone((GameObject)original);
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, enabledCalled, started;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Reparenting calls no OnEnable or OnDisable here, though in Unity it does when it
                // changes activeInHierarchy.
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keptOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Enable(this);
            else if (was && !activeInHierarchy) Engine.Disable(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (activeInHierarchy) Engine.Wake(component);
            return component;
        }

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        /// <summary>Calls the method of that name on every component, as Unity does; inactive objects get nothing.</summary>
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy) return;
            foreach (Component component in components.ToArray())
            {
                // A method name that no component has is skipped silently, whereas Unity's
                // SendMessage logs an error by default.
                Engine.Call(component, methodName);
            }
        }
    }
}
