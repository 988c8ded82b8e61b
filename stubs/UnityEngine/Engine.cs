// Stand-in for the Unity player (UnityEngine): it keeps every object, sends the scripts their
// messages found by reflection (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable,
// OnTriggerEnter, OnTriggerExit), runs frames, coroutines, destroys and scene loads, and holds the
// input state that the host sets between frames. Not part of Unity's API: only the host and the
// tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> Objects;
        internal static List<MonoBehaviour> Behaviours;
        internal static bool IsLoading;
        internal static float ScaledClock;
        internal static Scene ActiveScene;
        internal static AsyncOperation PendingLoad;

        static List<Coroutine> coroutines;
        static List<KeyValuePair<Object, float>> destroyQueue;
        static Dictionary<string, MethodInfo> messages;
        static HashSet<string> held;
        static HashSet<string> wasHeld;
        static Dictionary<long, Collider[]> overlaps;
        static float fixedTimeLeft;
        static int sceneToLoad;

        /// <summary>
        /// Exceptions that scripts threw and the engine caught and logged, as Unity does.
        /// </summary>
        public static int ExceptionCount;
        public static bool QuitRequested;

        /// <summary>
        /// The scenes of the build settings, by build index.
        /// </summary>
        public static string[] BuildScenes;

        /// <summary>
        /// How long LoadSceneAsync takes, in unscaled seconds.
        /// </summary>
        public static float SceneLoadTime;

        static Engine()
        {
            Reset();
        }

        /// <summary>
        /// A clean engine: every object is destroyed and every static field of the game and the
        /// stand-ins goes back to its default, as Unity's domain reload does before play; then the
        /// engine's own state, time, random seed and PlayerPrefs start afresh.
        /// </summary>
        public static void Reset()
        {
            if (Objects != null)
            {
                foreach (GameObject go in Objects.ToArray())
                {
                    MarkDestroyed(go);
                }
            }
            foreach (Type t in typeof(Engine).Assembly.GetTypes())
            {
                if (t.IsGenericTypeDefinition)
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly)
                    {
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
                }
            }
            Objects = new List<GameObject>();
            Behaviours = new List<MonoBehaviour>();
            coroutines = new List<Coroutine>();
            destroyQueue = new List<KeyValuePair<Object, float>>();
            messages = new Dictionary<string, MethodInfo>();
            held = new HashSet<string>();
            wasHeld = new HashSet<string>();
            overlaps = new Dictionary<long, Collider[]>();
            sceneToLoad = -1;
            BuildScenes = new string[0];
            SceneLoadTime = 0.5f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            // The seed is fixed at 1, so every reset gives the same random numbers, where Unity
            // seeds differently on each run.
            Random.InitState(1);
            PlayerPrefs.UseFile(null);
        }

        /// <summary>
        /// Sets a key (a KeyCode name), a mouse button ("Mouse0") or a virtual button ("Fire1") held
        /// or released; GetKeyDown and GetKeyUp see the change in the next frame.
        /// </summary>
        public static void SetInput(string name, bool isHeld)
        {
            if (isHeld)
            {
                held.Add(name);
            }
            else
            {
                held.Remove(name);
            }
        }

        internal static bool IsHeld(string name) { return held.Contains(name); }
        internal static bool WasHeld(string name) { return wasHeld.Contains(name); }

        /// <summary>
        /// One frame of the given unscaled length: Start for new scripts, the fixed steps that the
        /// scaled time allows (FixedUpdate, then physics), Update, animation events, coroutines,
        /// then the destroys that are due and a scene load that was asked for.
        /// </summary>
        public static void Frame(float unscaledDelta)
        {
            Time.UnscaledFrameDelta = unscaledDelta;
            Time.FrameDelta = unscaledDelta * Time.timeScale;
            ScaledClock += Time.FrameDelta;

            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (!mb.IsStarted && mb.IsAwake && mb.isActiveAndEnabled && !mb.IsDestroyed)
                {
                    mb.IsStarted = true;
                    Send(mb, "Start");
                }
            }

            fixedTimeLeft += Time.FrameDelta;
            // At most 50 fixed steps run in one frame, and the time left over stays in
            // fixedTimeLeft for later frames; Unity instead limits a frame's time by
            // Time.maximumDeltaTime.
            for (int step = 0; step < 50 && fixedTimeLeft >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f; step++)
            {
                Time.InFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.InFixedStep = false;
                UpdateTriggers();
                fixedTimeLeft -= Time.fixedDeltaTime;
            }

            Broadcast("Update");

            foreach (Animator animator in FindAll(typeof(Animator)))
            {
                animator.RunEvents(Time.FrameDelta);
            }

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Owner.IsDestroyed || !c.Owner.gameObject.activeInHierarchy || !Step(c))
                {
                    coroutines.Remove(c);
                }
            }

            // An async load always takes SceneLoadTime unscaled seconds, whatever the scene holds.
            if (PendingLoad != null && PendingLoad.Advance(unscaledDelta / SceneLoadTime))
            {
                sceneToLoad = PendingLoad.BuildIndex;
            }

            ProcessDestroys();
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                LoadNow(index);
            }

            wasHeld = new HashSet<string>(held);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.IsStarted && mb.isActiveAndEnabled && !mb.IsDestroyed)
                {
                    Send(mb, message);
                }
            }
        }

        static bool Step(Coroutine c)
        {
            try
            {
                // The yielded value is never looked at, so a routine resumes in the next frame
                // whatever it yielded; Unity waits out a WaitForSeconds or a nested routine first.
                return c.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { Owner = owner, Routine = routine };
            if (Step(c))
            {
                coroutines.Add(c);
            }
            return c;
        }

        /// <summary>
        /// Calls a message on a script: the method of that name declared on its own type, or the
        /// nearest base type, public or private. A thrown exception is logged and counted.
        /// </summary>
        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = FindMessage(mb.GetType(), message, arg == null ? null : arg.GetType());
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMessage(Type type, string message, Type argType)
        {
            string key = type.FullName + "." + message + (argType == null ? "" : "/1");
            MethodInfo found;
            if (messages.TryGetValue(key, out found))
            {
                return found;
            }
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name == message && (argType == null ? p.Length == 0 : p.Length == 1 && p[0].ParameterType.IsAssignableFrom(argType)))
                    {
                        found = m;
                    }
                }
            }
            messages[key] = found;
            return found;
        }

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Behaviours.Add(mb);
                Sync(mb);
            }
        }

        /// <summary>
        /// Brings a script in line with its object: Awake the first time the object is active, then
        /// OnEnable or OnDisable when active-and-enabled changes. Held back while a scene loads.
        /// </summary>
        internal static void Sync(MonoBehaviour mb)
        {
            if (IsLoading || mb.IsDestroyed)
            {
                return;
            }
            if (!mb.IsAwake && mb.gameObject.activeInHierarchy)
            {
                mb.IsAwake = true;
                Send(mb, "Awake");
            }
            bool isOn = mb.IsAwake && mb.isActiveAndEnabled && !mb.IsDestroyed;
            if (isOn != mb.IsEnabledState)
            {
                mb.IsEnabledState = isOn;
                Send(mb, isOn ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (IsLoading || go.IsDestroyed)
            {
                return;
            }
            foreach (Component c in go.Components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Sync((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        /// <summary>
        /// Active objects, newest first.
        /// </summary>
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            for (int i = Objects.Count - 1; i >= 0; i--)
            {
                if (i < Objects.Count && Objects[i].activeInHierarchy)
                {
                    yield return Objects[i];
                }
            }
        }

        /// <summary>
        /// Components of a type on active objects, newest first; disabled components included.
        /// </summary>
        internal static IEnumerable<Object> FindAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.Components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found;
        }

        internal static int RootIndex(GameObject go)
        {
            int index = 0;
            foreach (GameObject o in Objects)
            {
                if (o == go)
                {
                    return index;
                }
                if (o.transform.Parent == null)
                {
                    index++;
                }
            }
            return -1;
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, ScaledClock + delay));
        }

        static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
            {
                if (entry.Value <= ScaledClock)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.IsDestroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                // Only OnDisable is sent, here and for a destroyed object below; no OnDestroy
                // message is called, which Unity sends to each destroyed script.
                Disable(c);
                c.IsDestroyed = true;
                c.gameObject.Components.Remove(c);
                Behaviours.Remove(c as MonoBehaviour);
                return;
            }
            foreach (Component c in go.GetComponentsInChildren<Component>(true))
            {
                Disable(c);
            }
            if (go.transform.Parent != null)
            {
                go.transform.Parent.Children.Remove(go.transform);
            }
            MarkDestroyed(go);
        }

        static void Disable(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.IsEnabledState)
            {
                mb.IsEnabledState = false;
                Send(mb, "OnDisable");
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.IsDestroyed = true;
            Objects.Remove(go);
            foreach (Component c in go.Components)
            {
                c.IsDestroyed = true;
                Behaviours.Remove(c as MonoBehaviour);
            }
            foreach (Transform child in go.transform.Children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static void RequestLoad(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= BuildScenes.Length)
            {
                throw new ArgumentException("Scene with build index " + buildIndex + " is not in the build settings.");
            }
            sceneToLoad = buildIndex;
        }

        internal static int BuildIndexOf(string sceneName)
        {
            int index = Array.IndexOf(BuildScenes, sceneName);
            if (index < 0)
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            }
            return index;
        }

        /// <summary>
        /// Loads a scene at once: every object not kept by DontDestroyOnLoad goes, sceneLoaded lets
        /// the host make the new scene's objects, then they get Awake and OnEnable in hierarchy order.
        /// </summary>
        public static void LoadNow(int buildIndex)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.Parent == null && !go.IsPersistent)
                {
                    DestroyNow(go);
                }
            }
            ActiveScene = new Scene(BuildScenes[buildIndex], buildIndex);
            IsLoading = true;
            try
            {
                // sceneLoaded is raised before the new objects get Awake and OnEnable, since the
                // host makes them in it; in Unity it comes after their Awake and OnEnable.
                SceneManager.RaiseSceneLoaded(ActiveScene);
            }
            finally
            {
                IsLoading = false;
            }
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.Parent == null)
                {
                    Refresh(go);
                }
            }
            if (PendingLoad != null)
            {
                PendingLoad.Finish();
                PendingLoad = null;
            }
            // Objects that destroyed themselves in Awake go before they start.
            ProcessDestroys();
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = IsLoading;
            IsLoading = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, null, map);
                copy.name = source.name + "(Clone)";
                copy.transform.position = position ?? source.transform.position;
                copy.transform.rotation = rotation ?? source.transform.rotation;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            }
            finally
            {
                IsLoading = wasLoading;
            }
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.ActiveSelf = source.ActiveSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.Parent = parent;
                parent.Children.Add(copy.transform);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.Components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in source.transform.Children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes (public or [SerializeField] fields); references into the
        /// copied hierarchy are pointed at the copies.
        /// </summary>
        static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                    {
                        f.SetValue(copy, Remap(f.GetValue(source), map));
                    }
                }
            }
            if (source is Behaviour)
            {
                ((Behaviour)copy).IsEnabled = ((Behaviour)source).IsEnabled;
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if (!ReferenceEquals(o, null))
            {
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other reference, such as an instance of a serializable class, comes back as it
            // is, so the copy shares it with the original; Unity gives the copy its own.
            return value;
        }

        /// <summary>
        /// After each fixed step, a trigger that starts or stops overlapping another collider sends
        /// OnTriggerEnter / OnTriggerExit to both objects.
        /// </summary>
        static void UpdateTriggers()
        {
            List<Collider> colliders = Physics.ActiveColliders();
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    // Overlap is tested on bounding boxes and needs no Rigidbody on either object;
                    // Unity tests the collider shapes and sends trigger messages only when one of
                    // the pair has a Rigidbody. No OnTriggerStay is sent.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds))
                    {
                        long key = ((long)Math.Min(a.InstanceId, b.InstanceId) << 32) | (uint)Math.Max(a.InstanceId, b.InstanceId);
                        now[key] = new[] { a, b };
                        if (!overlaps.ContainsKey(key))
                        {
                            SendTrigger("OnTriggerEnter", a, b);
                        }
                    }
                }
            }
            foreach (KeyValuePair<long, Collider[]> pair in overlaps)
            {
                if (!now.ContainsKey(pair.Key) && colliders.Contains(pair.Value[0]) && colliders.Contains(pair.Value[1]))
                {
                    SendTrigger("OnTriggerExit", pair.Value[0], pair.Value[1]);
                }
            }
            overlaps = now;
        }

        static void SendTrigger(string message, Collider a, Collider b)
        {
            foreach (Component c in a.gameObject.Components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Send((MonoBehaviour)c, message, b);
                }
            }
            foreach (Component c in b.gameObject.Components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Send((MonoBehaviour)c, message, a);
                }
            }
        }
    }
}
