// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and the attributes the scripts carry): objects, components, hierarchy, Find, Instantiate and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public enum HideFlags { DontSave = 52 }

    public class Object {
        internal bool destroyed;
        static int nextId;
        readonly int id = ++nextId;
        public virtual string name { get; set; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return id; }
        public override string ToString() { return name; }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) {
            return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return id; }

        public static void Destroy(Object obj) { Engine.DestroyLater(obj, 0); }
        public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            // The root of the target's hierarchy is marked kept even when the target is a child,
            // whereas Unity applies DontDestroyOnLoad only to root objects and warns when given a
            // child.
            go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Copy(original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            T copy = Instantiate(original);
            Transform t = copy is GameObject ? (copy as GameObject).transform : (copy as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept;
        bool active = true;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }

        /// <summary>
        /// Every object carries a RectTransform, so that a UI graphic anywhere has one.
        /// </summary>
        public GameObject(string name = "GameObject") {
            this.name = name;
            prefab = Engine.buildingPrefab;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if(!prefab) {
                Engine.roots.Add(this);
            }
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool live { get { return !prefab && !destroyed; } }

        public void SetActive(bool value) {
            if(active == value) {
                return;
            }
            bool before = activeInHierarchy;
            active = value;
            if(before != activeInHierarchy) {
                Engine.ActiveChanged(this, activeInHierarchy);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            foreach(RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if(GetComponent(req.m_Type0) == null) {
                    AddComponent(req.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Born(c);
            return c;
        }

        internal Component GetComponent(Type type) {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }
        public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public void SendMessage(string methodName) { Engine.Send(this, methodName, Engine.NoArg, true); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }

        public static GameObject Find(string name) {
            // The name is matched whole, so a path split by '/' is not walked, unlike Unity's
            // GameObject.Find, which treats '/' as a path through the hierarchy.
            return Engine.Active().FirstOrDefault(g => g.name == name);
        }
        public static GameObject FindGameObjectWithTag(string tag) {
            // Any tag string is accepted here, so an unknown tag gives null or an empty array,
            // unlike Unity, which throws for a tag not defined in the tag manager.
            return Engine.Active().FirstOrDefault(g => g.tag == tag);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Engine.Active().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object {
        GameObject owner;
        public GameObject gameObject {
            get { return owner; }
            internal set { owner = value; }
        }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_parent;
        Vector3 local;
        public Vector3 eulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 position {
            // The world position is the sum of the local positions up the chain, ignoring each
            // parent's rotation and scale, which Unity applies.
            get { return m_parent == null ? local : m_parent.position + local; }
            set { local = m_parent == null ? value : value - m_parent.position; }
        }
        public Quaternion rotation {
            // The rotation is this transform's own Euler angles, and parents add nothing to it,
            // unlike Unity, where rotation composes the parents' rotations.
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.euler; }
        }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays) {
            Vector3 world = position;
            bool before = gameObject.activeInHierarchy;
            if(m_parent != null) {
                m_parent.children.Remove(this);
            } else {
                Engine.roots.Remove(gameObject);
            }
            m_parent = p;
            if(p != null) {
                p.children.Add(this);
            } else if(!gameObject.prefab) {
                Engine.roots.Add(gameObject);
            }
            if(worldPositionStays) {
                position = world;
            }
            if(before != gameObject.activeInHierarchy) {
                Engine.ActiveChanged(gameObject, gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Finds a child by name, or by a path of names split by '/', inactive children too.
        /// </summary>
        public Transform Find(string path) {
            Transform t = this;
            foreach(string part in path.Split('/')) {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
                if(t == null) {
                    return null;
                }
            }
            return t;
        }

        /// <summary>
        /// The move is always in world axes, unlike Unity's Translate(Vector3), which by default
        /// moves along the object's own rotated axes (Space.Self).
        /// </summary>
        public void Translate(Vector3 translation) { position = position + translation; }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component {
        bool m_enabled = true;
        public bool enabled {
            get { return m_enabled; }
            set {
                if(m_enabled != value) {
                    m_enabled = value;
                    Engine.EnabledChanged(this);
                }
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.method == methodName); }
    }

    public class Coroutine {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float until;
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForSecondsRealtime : YieldInstruction {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
}
