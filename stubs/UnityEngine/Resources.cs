// Stand-in for the Unity engine's Resources (UnityEngine). There are no asset files: Load builds a
// placeholder prefab, an inactive GameObject named after the path's last part, carrying the
// component of that name when one exists, and for each of its public Component or GameObject
// fields left null a child object that carries it. Missing art stays a blank placeholder.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(GameObject));
        }

        public static Object Load(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            var prefab = new GameObject(name) { active = false };
            Type componentType = typeof(Resources).Assembly.GetType(name);
            if (componentType != null && componentType.IsSubclassOf(typeof(Component)))
            {
                Component component = prefab.AddComponent(componentType);
                foreach (FieldInfo field in componentType.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    Type t = field.FieldType;
                    if (field.GetValue(component) != null || t.IsAbstract || (t != typeof(GameObject) && !t.IsSubclassOf(typeof(Component)))) continue;
                    var child = new GameObject(field.Name);
                    child.transform.parent = prefab.transform;
                    field.SetValue(component, t == typeof(GameObject) ? (object)child : child.AddComponent(t));
                }
            }
            return typeof(Component).IsAssignableFrom(type) ? (Object)prefab.GetComponent(type) : prefab;
        }
    }
}
