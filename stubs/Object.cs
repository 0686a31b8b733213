// Stand-in for the Unity engine (not the engine): objects, components and the scene they live in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // Destroyed objects compare equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued here; passing a component does nothing, whereas Unity
            // removes that component.
            if (obj is GameObject g) EngineLoop.pendingDestroy.Add(g);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // A component passed as original gives a null GameObject and Copy throws, whereas
            // Unity clones the component's object and returns the copy's component.
            var copy = Copy(original as GameObject, parent);
            return copy as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = Copy(original as GameObject, parent);
            copy.transform.position = position;
            return copy as T;
        }

        private static GameObject Copy(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            copy.transform.parent = parent;
            return copy;
        }

        private static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                if (component is Transform) continue;
                var c = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(c);
                map[component] = c;
            }
            foreach (var child in original.transform.children)
            {
                Clone(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        // Fields are copied; a reference into the copied object points at its copy.
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                    else if (value is Array array) value = array.Clone();
                    f.SetValue(to, value);
                }
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineLoop.roots.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next EngineLoop.Frame here, whereas Unity calls it inside
            // AddComponent on an active object.
            var c = new T();
            Attach(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        // Finds an active object by its path from a root, "Parent/Child".
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            // The first name must be a root here; Unity also finds a name without a slash anywhere
            // in the scene.
            GameObject found = EngineLoop.roots.FirstOrDefault(g => g.name == names[0] && g.activeSelf && !g.destroyed);
            for (int i = 1; i < names.Length && found != null; i++)
            {
                found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == names[i] && g.activeSelf);
            }
            return found;
        }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The parent's rotation and scale are ignored here; Unity applies both.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform == null) EngineLoop.roots.Remove(gameObject);
                else parentTransform.children.Remove(this);
                // localPosition is kept, so the world position moves with the new parent, whereas
                // Unity keeps the world position.
                parentTransform = value;
                if (value == null) EngineLoop.roots.Add(gameObject);
                else value.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // A child by its name, inactive ones too.
        public Transform Find(string childName) => children.FirstOrDefault(t => t.gameObject.name == childName);
    }
}
