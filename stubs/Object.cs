// Stand-in for the Unity engine's objects and components: not the engine's code, only what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T copy = Clone(original, out GameObject root);
            root.transform.SetParent(parent, false);
            return Enter(copy, root);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            T copy = Clone(original, out GameObject root);
            root.transform.SetParent(parent, false);
            root.transform.position = position;
            root.transform.rotation = rotation;
            return Enter(copy, root);
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.doomed.Add((obj, Time.time + t));

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            // No OnDestroy or OnDisable is sent to destroyed scripts here, while Unity calls
            // OnDestroy on the scripts of objects that were once active.
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                Engine.components.Remove(c);
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (Transform child in go.transform) DestroyImmediate(child.gameObject);
            foreach (Component part in go.components.ToArray()) DestroyImmediate(part);
            go.transform.SetParent(null, false);
            Engine.objects.Remove(go);
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<Component>().OfType<T>().FirstOrDefault();

        // Copies the hierarchy out of the scene; references into it point at the copy's parts.
        static T Clone<T>(T original, out GameObject root) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            root = Copy(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (Component part in map.Keys.OfType<Component>())
                for (Type t = part.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                            f.SetValue(map[part], Remap(f.GetValue(part), map));
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, isPrefab = parent == null };
            go.SetActive(source.activeSelf);
            go.transform.SetParent(parent, false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform) Copy(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Only Object references and arrays are remapped or copied, so lists and serializable
        /// class instances stay shared with the original, while Unity's Instantiate copies them by
        /// value.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (!(value is Array a)) return value;
            a = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
            return a;
        }

        static T Enter<T>(T copy, GameObject root)
        {
            root.isPrefab = false;
            root.Awaken();
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = Attach(new Transform());
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // In the scene and active: prefabs and what lies under them are out of it.
        internal bool live
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.isPrefab) return false;
                return !destroyed && activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Awaken();
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives null in this stub, while Unity throws for an undefined
        /// tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.live);

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
            if (c is MonoBehaviour m && live) m.DoAwake();
            return c;
        }

        internal void Awaken()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && !m.awoken && live) m.DoAwake();
            foreach (Transform child in transform) child.gameObject.Awaken();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null && child.gameObject.activeInHierarchy) found = child.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Starts even on an inactive object and runs to its first yield before the frame loop
        /// drops it, while Unity refuses with an error when the object is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void StopAllCoroutines() => Engine.Stop(this);

        internal void DoAwake()
        {
            awoken = true;
            // Only Awake is sent; unlike Unity, no OnEnable follows it, and neither enabled nor
            // SetActive ever sends OnEnable or OnDisable.
            Engine.Send(this, "Awake");
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Coroutine waitFor;
        internal bool done;
        internal int frame;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Returns a plain new instance, while Unity's CreateInstance also calls the object's Awake
        /// and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
