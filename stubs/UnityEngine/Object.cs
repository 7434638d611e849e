// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and coroutines): only the members the game's scripts call. The frames, scenes and
// messages that drive them are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>A destroyed object tests false and equals null.</summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name; Unity's Object.ToString adds the type in brackets after it.
        /// </summary>
        public override string ToString() { return name; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// Only GameObjects can be cloned here, since the cast throws for a component, while Unity
        /// clones any Object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is dropped; Unity applies it to the clone.
            return Engine.Instantiate((GameObject)original, position);
        }

        /// <summary>Keeps the whole object, from its root, when another scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, awoken, kept, prefab;

        /// <summary>
        /// A plain field that takes any string; Unity throws when a tag that is not defined in the
        /// project is set.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !transform.root.gameObject.prefab && !destroyed; } }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T) return (T)c;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (awoken && activeInHierarchy) Engine.AwakeBehaviour(c as MonoBehaviour);
            return c;
        }

        /// <summary>Turns the object on or off; objects that become active are awakened or enabled,
        /// those that stop being active are disabled and their coroutines end.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> tree = transform.Tree();
            List<bool> before = tree.ConvertAll(o => o.activeInHierarchy);
            active = value;
            if (!inScene || Engine.building) return;
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now && !before[i]) Engine.Activated(tree[i]);
                else if (!now && before[i]) Engine.Deactivated(tree[i]);
            }
        }

        /// <summary>Calls the named method on every script of this object; none need have it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Unity's default SendMessage logs an error when no script has the method; this stub
            // lets that case pass.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, methodName, value);
        }

        /// <summary>
        /// A name with slashes is compared whole here; Unity reads it as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.FindActive(o => o.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.FindActive(o => o.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        /// <summary>This object first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            if (found) return found;
            foreach (Transform child in transform)
                if (child.gameObject.activeInHierarchy && (found = child.GetComponentInChildren<T>())) return found;
            return null;
        }

        public bool CompareTag(string tag) { return gameObject.tag == tag; }
    }

    public enum Space { World, Self }

    /// <summary>Translation-only hierarchy: a child's world position is its parent's plus its own
    /// local position; angles add up the same way.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Vector3 localAngles;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position, angles = eulerAngles;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
                eulerAngles = angles;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Each angle between 0 and 360.</summary>
        public Vector3 localEulerAngles { get { return localAngles; } set { localAngles = Wrap(value); } }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localAngles : Wrap(parentTransform.eulerAngles + localAngles); }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        static Vector3 Wrap(Vector3 v) { return new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z)); }
        static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name.</summary>
        public Transform Find(string name) { return children.Find(c => c.gameObject.name == name); }

        /// <summary>
        /// Adds axis * angle to the Euler angles; Unity turns by a quaternion about the axis in
        /// local space, which agrees with this only in simple cases such as turns about z alone.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { localEulerAngles = localAngles + axis * angle; }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
            {
                // Only the z angle turns a Self translation; Unity uses the transform's full
                // rotation.
                float r = eulerAngles.z * Mathf.Deg2Rad;
                translation = new Vector3(translation.x * Mathf.Cos(r) - translation.y * Mathf.Sin(r),
                                          translation.x * Mathf.Sin(r) + translation.y * Mathf.Cos(r), translation.z);
            }
            position = position + translation;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>This object and all below it, parents first.</summary>
        internal List<GameObject> Tree()
        {
            List<GameObject> list = new List<GameObject> { gameObject };
            foreach (Transform child in children) list.AddRange(child.Tree());
            return list;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>Scripts get OnEnable and OnDisable when this changes on an active object.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour script = this as MonoBehaviour;
                if (script && gameObject.awoken && gameObject.activeInHierarchy && gameObject.inScene)
                    Engine.Call(script, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine at once up to its first yield, then once a frame as it asks.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null);
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitingFor;
        internal float resumeAt;
        internal int startFrame;
        internal bool done;
    }

    /// <summary>Waits in scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
