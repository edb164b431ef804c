// Stand-in for the Unity player itself: the scene, the frame loop (Awake, Start, FixedUpdate with
// physics, Update, Invoke, coroutines, OnGUI, deferred Destroy), Instantiate, level loading, and
// the host-side calls a program uses to build a scene, feed input and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour mb, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour mb, IEnumerator routine, float due, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static float fixedTime;
        static int frameCount;
        static int pendingLevel = -1;

        /// <summary>Builds the scene of a level by its index; Application.LoadLevel calls it.</summary>
        public static Action<int> LevelBuilder;

        /// <summary>Level names by index, for Application.LoadLevel by name.</summary>
        public static string[] LevelNames = new string[0];

        /// <summary>Exceptions thrown by scripts; the frame goes on, as in Unity.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Where PlayerPrefs are kept; setting it reads that file.</summary>
        public static string PrefsFile
        {
            get => PlayerPrefs.file;
            set => PlayerPrefs.Open(value);
        }

        /// <summary>Empties the world and starts building a new scene; the first frame wakes it.</summary>
        public static void NewWorld()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            Errors.Clear();
            Physics.Reset();
            Input.Reset();
            GUI.labels.Clear();
            Time.Reset();
            Screen.Reset();
            fixedTime = 0;
            frameCount = 0;
            pendingLevel = -1;
            LevelBuilder = null;
            QuitRequested = false;
            Application.loadedLevel = 0;
            building = true;
        }

        /// <summary>A prefab asset: outside the scene, never found, woken or updated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        /// <summary>Ends the building of the scene: Awake runs on every active component.</summary>
        static void EndBuild()
        {
            if (!building)
                return;
            building = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    AwakeTree(go);
        }

        public static void Frames(int count, float deltaTime = 1f / 60)
        {
            for (int i = 0; i < count; i++)
                Frame(deltaTime);
        }

        /// <summary>Runs frames until the game time has passed this many seconds.</summary>
        public static void Seconds(float seconds, float deltaTime = 1f / 60)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-4f && Time.timeScale > 0)
                Frame(deltaTime);
        }

        public static void Frame(float deltaTime = 1f / 60)
        {
            EndBuild();
            // Unlike Unity, which caps a frame's deltaTime at Time.maximumDeltaTime, this stub
            // uses the given step in full, so a long frame runs every fixed step it covers.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = frameDelta;
            }
            // This stub sends no LateUpdate, which Unity calls on each running script after Update
            // every frame.
            Send("Update");
            RunInvokes();
            RunCoroutines();
            GUI.labels.Clear();
            // OnGUI is sent once a frame here. Unity calls it several times a frame, once for the
            // layout event and again for each other GUI event such as repaint.
            Send("OnGUI");
            RunDestroys();
            Input.EndFrame();
            frameCount++;
            if (pendingLevel >= 0)
                LoadNow();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.inScene).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        static bool Running(MonoBehaviour mb) =>
            !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Running(mb))
                    Call(mb, message);
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message method with its argument, or with none when it takes none.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null)
                return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine)
                    RunCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Sends a physics message to every script on the object, enabled or not.</summary>
        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && mb.awoken && go.activeInHierarchy)
                    Call(mb, name, arg);
        }

        internal static void TryAwake(MonoBehaviour mb)
        {
            if (mb.awoken || building || !mb.gameObject.inScene || !mb.gameObject.activeInHierarchy)
                return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                TryAwake(mb);
            foreach (Transform child in go.transform)
                AwakeTree(child.gameObject);
        }

        static void RunInvokes()
        {
            foreach (var invoke in invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).ToArray())
            {
                invokes.Remove(invoke);
                if (!invoke.mb.destroyed)
                    Call(invoke.mb, invoke.method);
            }
        }

        internal static void RunCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            coroutines.Add((mb, routine, Time.time, -1));
            Resume(coroutines.Count - 1);
        }

        static void Resume(int index)
        {
            var (mb, routine, _, _) = coroutines[index];
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Debug.LogError(e);
                more = false;
            }
            if (!more)
                coroutines.RemoveAt(index);
            else if (routine.Current is WaitForSeconds wait)
                coroutines[index] = (mb, routine, Time.time + wait.seconds, frameCount);
            else
                coroutines[index] = (mb, routine, Time.time, frameCount);
        }

        static void RunCoroutines()
        {
            for (int i = coroutines.Count - 1; i >= 0; i--)
            {
                var c = coroutines[i];
                if (c.mb.destroyed || !c.mb.gameObject.activeInHierarchy)
                    coroutines.RemoveAt(i);
                else if (c.frame < frameCount && c.due <= Time.time + 1e-5f)
                    Resume(i);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is object)
                destroys.Add((obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.Where(d => d.due <= Time.time + 1e-5f).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            // Destroying a Transform is silently ignored here, whereas Unity logs an error for it.
            if (obj.destroyed || obj is Transform)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                    DestroyNow(child.gameObject);
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.awoken && !mb.destroyed)
                        Call(mb, "OnDestroy");
                foreach (Component c in go.components)
                    c.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                    Call(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        internal static void LoadLevel(int index)
        {
            pendingLevel = index;
        }

        static void LoadNow()
        {
            int level = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                DestroyNow(go);
            Application.loadedLevel = level;
            building = true;
            LevelBuilder?.Invoke(level);
            EndBuild();
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            AwakeTree(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0])
            {
                tag = source.tag,
                layer = source.layer,
                activeField = source.activeField
            };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type type, bool serializedOnly)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                // Only public fields of game scripts are copied by Instantiate and defaulted here.
                // Unity also serializes private fields marked [SerializeField], so copies keep
                // those in Unity but not in this stub.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (engine && !serializedOnly || f.IsPublic))
                        yield return f;
            }
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType(), false))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array array:
                    var result = (Array)array.Clone();
                    for (int i = 0; i < result.Length; i++)
                        result.SetValue(Remap(result.GetValue(i), map), i);
                    return result;
                case null:
                    return null;
            }
            Type type = value.GetType();
            if (type.IsClass && type.IsSerializable && !(value is string) && !(value is Delegate))
            {
                object clone = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(clone, Remap(f.GetValue(value), map));
                return clone;
            }
            return value;
        }

        /// <summary>
        /// As Unity's serializer leaves a new script: null public arrays become empty, strings "", and
        /// [Serializable] classes a new instance.
        /// </summary>
        internal static void SerializerDefaults(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType(), true))
            {
                if (f.DeclaringType.Namespace != null && f.DeclaringType.Namespace.StartsWith("UnityEngine") || f.GetValue(c) != null)
                    continue;
                Type t = f.FieldType;
                if (t.IsArray)
                    f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t == typeof(string))
                    f.SetValue(c, "");
                else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t))
                    f.SetValue(c, Activator.CreateInstance(t, true));
            }
        }
    }
}
