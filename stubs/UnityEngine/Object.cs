// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and the
// attributes the scripts use. A destroyed object compares equal to null and tests false, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        static bool IsNull(Object o) => o is null || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b) =>
            IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Host.Instantiate(original, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Host.Instantiate(original, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeField = true;
        internal bool isPrefab;
        internal bool kept;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(t);
            Host.objects.Add(this);
            foreach (Type type in components.Where(c => c != typeof(RectTransform) && c != typeof(Transform)))
                AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        internal bool inScene => !destroyed && !transform.root.gameObject.isPrefab;

        public bool activeSelf => activeField;

        public bool activeInHierarchy =>
            activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        [Obsolete("Use activeSelf or SetActive")]
        public bool active
        {
            get => activeInHierarchy;
            set => SetActive(value);
        }

        public void SetActive(bool value)
        {
            if (activeField == value)
                return;
            activeField = value;
            if (value)
                Host.AwakeTree(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Host.SerializerDefaults(c);
            Attach(c);
            if (c is MonoBehaviour mb)
                Host.TryAwake(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => !c.destroyed).ToArray();

        public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            if (!go.activeInHierarchy)
                return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform)
                Collect(child.gameObject, found);
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() is T c)
                    return c;
            return null;
        }

        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();

        /// <summary>The first active object in the scene with this name.</summary>
        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(o => o.inScene && o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A tag that no object carries only gives an empty array in this stub, unlike Unity, which
        /// throws when the tag is not defined in its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(o => o.inScene && o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public string tag
        {
            get => go.tag;
            set => go.tag = value;
        }

        public override string name
        {
            get => go.name;
            set => go.name = value;
        }

        [Obsolete("Use gameObject.activeSelf")]
        public bool active
        {
            get => go.activeInHierarchy;
            set => go.SetActive(value);
        }

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
        public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() where T : Component => go.GetComponentInParent<T>();

        public Collider collider => go.collider;
        public Rigidbody rigidbody => go.rigidbody;
        public AudioSource audio => go.audio;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only stores the flag in this stub, unlike Unity, where turning a
        /// MonoBehaviour on or off calls its OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time) =>
            Host.invokes.Add((this, methodName, Time.time + time));

        /// <summary>
        /// Returns nothing in this stub, unlike Unity, where StartCoroutine returns a Coroutine
        /// that can be yielded on or passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.RunCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
