// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour. A destroyed object compares equal to null, as in Unity. The messages (Awake,
// OnEnable, Start, Update, ...) are sent by Engine, which plays the Unity player's part.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Object, GameObject and Component hand creation, destruction, activation and script messages
    /// to Engine, which holds the object list and the timing; the component lookups walk each
    /// object's Components list and its Transform children directly.
    /// </summary>
    public class Object
    {
        static int lastInstanceId;

        internal int InstanceId = ++lastInstanceId;
        internal bool IsDestroyed;
        string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.IsDestroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return (other == null && IsNull(this)) || (other is Object && this == (Object)other);
        }

        public override int GetHashCode()
        {
            return InstanceId;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// The object goes at the end of the frame in which the delay (scaled time) has passed.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Engine.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Unity keeps only root objects and warns for a child; here a child, or a component on
            // it, marks its whole root hierarchy persistent instead, and an Object that is neither
            // a GameObject nor a Component fails the cast.
            go.transform.root.gameObject.IsPersistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindAll(type))
            {
                return o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in Engine.FindAll(typeof(T)))
            {
                found.Add((T)o);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Unity gives the name followed by the type in parentheses; this stub gives the name
        /// alone.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;
        internal bool IsPersistent;
        Transform mTransform;

        /// <summary>
        /// A plain field in this stub, so any string can be set, unlike Unity, which rejects a tag
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// Passing typeof(RectTransform) gives the object a RectTransform, as UI objects have.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            mTransform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            mTransform.Owner = this;
            Components.Add(mTransform);
            Engine.Objects.Add(this);
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return ActiveSelf && !IsDestroyed && (mTransform.Parent == null || mTransform.Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (ActiveSelf != value)
            {
                ActiveSelf = value;
                Engine.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Owner = this;
            Components.Add(c);
            Engine.OnComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in Components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in Components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// Depth first, this object included; objects that are not active in the hierarchy are left
        /// out unless includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in Components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in mTransform.Children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        /// <summary>
        /// Unity passes over inactive objects here by default; this stub checks every object up the
        /// chain, whatever its active state.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = mTransform; t != null; t = t.Parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        /// <summary>
        /// An undefined tag just gives false in this stub, unlike Unity, which reports an error.
        /// </summary>
        public bool CompareTag(string t)
        {
            return tag == t;
        }

        /// <summary>
        /// Calls the named method, with no arguments, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in Components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Engine.Send((MonoBehaviour)c, methodName);
                }
            }
        }

        /// <summary>
        /// Only a plain name match here, whereas Unity reads a name containing '/' as a path down
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if (go.tag == tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject Owner;

        public GameObject gameObject { get { return Owner; } }
        public Transform transform { get { return Owner.transform; } }

        public string tag
        {
            get { return Owner.tag; }
            set { Owner.tag = value; }
        }

        public override string name
        {
            get { return Owner.name; }
            set { Owner.name = value; }
        }

        public bool CompareTag(string t) { return Owner.CompareTag(t); }
        public T GetComponent<T>() { return Owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return Owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return Owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return Owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return Owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return Owner.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool IsEnabled = true;

        /// <summary>
        /// A script gets OnEnable / OnDisable when this changes while its object is active.
        /// </summary>
        public bool enabled
        {
            get { return IsEnabled; }
            set
            {
                if (IsEnabled != value)
                {
                    IsEnabled = value;
                    if (this is MonoBehaviour)
                    {
                        Engine.Sync((MonoBehaviour)this);
                    }
                }
            }
        }

        public bool isActiveAndEnabled { get { return IsEnabled && Owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool IsAwake;
        internal bool IsStarted;
        internal bool IsEnabledState;

        /// <summary>
        /// Runs to the first yield at once, then one step a frame after Update; `yield return null`
        /// waits a frame. It stops when this object is destroyed or deactivated.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
    }
}
