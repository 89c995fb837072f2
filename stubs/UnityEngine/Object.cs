// Stand-in for Unity (UnityEngine), not the engine: objects, components and their activation
// (Awake, OnEnable, OnDisable, SendMessage, Instantiate, Destroy), as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool dead;
        public virtual string name { get; set; }

        static bool Dead(Object o) => o is null || o.dead || (o is Component c && c.gameObject.dead);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        // the live objects (active in the hierarchy) and their components of that type
        public static Object[] FindObjectsOfType(Type type) => GameObject.live.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        /// <summary>
        /// Destruction is immediate here and calls no OnDisable or OnDestroy; Unity defers it to
        /// the end of the frame and calls both.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.dead = true;
            if (obj is GameObject go)
            {
                GameObject.live.Remove(go);
                foreach (var child in go.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                go.transform.parent = null;
            }
        }

        // copies the original's object with its components and children; fields that point into the original point into the copy
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original.gameObject, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                for (var t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    // Every field not marked NonSerialized is copied, private ones included; Unity
                    // copies only serialized fields.
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))))
                    {
                        var value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
                    }
                }
            }
            copy.self = false;
            copy.transform.parent = parent;
            copy.SetActive(original.gameObject.activeSelf);
            return (T)map[original];
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { self = false, tag = original.tag, layer = original.layer };
            map[original] = copy;
            foreach (var c in original.components)
            {
                map[c] = copy.AddComponent(c.GetType());
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.parent = copy.transform;
            }
            copy.self = original.self;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            live.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (activeInHierarchy != was)
            {
                Turn(!was);
            }
        }

        // the object and its active children come on (Awake once, OnEnable) or go off (OnDisable)
        void Turn(bool on)
        {
            foreach (var c in components.ToArray())
            {
                if (activeInHierarchy != on) return;
                if (on) c.Wake(); else c.Call("OnDisable");
            }
            foreach (var child in transform.children.ToArray().Where(t => t.gameObject.self))
            {
                child.gameObject.Turn(on);
            }
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            if (c is Transform t)
            {
                transform = t;
                components[0] = t;
            }
            else
            {
                components.Add(c);
            }
            if (activeInHierarchy) c.Wake();
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // calls the method on every component of the object, private ones too
        public void SendMessage(string methodName, object value = null)
        {
            // Missing methods are skipped silently, and inactive objects still receive the
            // message; Unity logs an error for a missing receiver and sends nothing to inactive
            // objects.
            foreach (var c in components.ToArray())
            {
                c.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] bool awoken;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (go.activeInHierarchy) Call("OnEnable");
        }

        internal void Call(string methodName, object value = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class MonoBehaviour : Component { }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable runs on creation here, unlike Unity's CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is stored per object, so moving a parent leaves its children where they are; in
        /// Unity children move with their parent.
        /// </summary>
        public Vector3 position;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
