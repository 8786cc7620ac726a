// Stand-in for the Unity player loop: what the engine does between the game's scripts. The host drives it: it
// builds scenes, runs frames of 1/60 s (fixed steps, physics, Start, Update, coroutines, Invoke, OnGUI, destroys,
// scene loads) and feeds input for one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        /// <summary>
        /// Every frame advances game time by exactly 1/60 s, unlike the Unity player, where the
        /// frame time follows the real clock.
        /// </summary>
        public const float FrameTime = 1f / 60;
        const float FixedStep = 0.02f;

        /// <summary>
        /// Builds the scene of the given build index; set by the host, as the engine's scene files would be.
        /// </summary>
        public static Action<int> SceneBuilder;
        public static TextWriter Log = Console.Out;
        public static bool Quit { get; internal set; }
        public static List<string> GuiLabels { get; } = new List<string>();
        /// <summary>
        /// The clips played, in order; there is no sound device.
        /// </summary>
        public static List<string> Sounds { get; } = new List<string>();
        public static IEnumerable<GameObject> Roots { get { return roots.Where(g => g.live).ToList(); } }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly object NoArg = new object();
        internal static bool buildingPrefab;
        internal static int activeScene;
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> doomed = new List<KeyValuePair<float, Object>>();
        static readonly HashSet<Component> awoken = new HashSet<Component>(), enabled = new HashSet<Component>(),
            started = new HashSet<Component>();
        static readonly HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static List<Component> pending;
        static int? sceneToLoad;
        static float fixedTime;
        internal static int frameCount;

        internal class Invocation {
            internal MonoBehaviour owner;
            internal string method;
            internal float due, repeat;
        }

        /// <summary>
        /// Starts the player afresh: every object, time, input and registered resource is dropped, PlayerPrefs is
        /// read again from its file, then scene 0 is built.
        /// </summary>
        public static void Boot() {
            foreach(GameObject go in roots.ToList()) {
                Kill(go);
            }
            roots.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); contacts.Clear(); resources.Clear();
            awoken.Clear(); enabled.Clear(); started.Clear(); GuiLabels.Clear(); Sounds.Clear();
            sceneToLoad = null; fixedTime = 0; frameCount = 0; Quit = false;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Load();
            LoadSceneNow(0);
        }

        public static GameObject MakePrefab(Func<GameObject> build) {
            buildingPrefab = true;
            try {
                return build();
            } finally {
                buildingPrefab = false;
            }
        }

        public static void AddResource(string path, Object asset) { resources[path] = asset; }
        internal static Object Resource(string path) {
            Object o;
            return resources.TryGetValue(path, out o) ? o : null;
        }

        public static void Tap(float x, float y) {
            Input.mouseDown = true;
            Input.mousePosition = new Vector3(x, y, 0);
        }
        public static void KeyDown(KeyCode key) { Input.keys.Add(key); }

        public static void ApplicationPause(bool paused) {
            foreach(Component c in Live().ToList()) {
                Call(c, "OnApplicationPause", paused);
            }
        }

        public static void Run(float seconds) {
            for(float t = 0; t < seconds - 1e-4f && !Quit; t += FrameTime) {
                Frame();
            }
        }

        public static void Frame() {
            frameCount++;
            Time.Advance(FrameTime);
            foreach(Component c in Behaving()) {
                if(started.Add(c)) {
                    Call(c, "Start");
                }
            }
            while(fixedTime + FixedStep <= Time.time + 1e-6f) {
                fixedTime += FixedStep;
                CallAll("FixedUpdate");
                Physics(FixedStep);
            }
            CallAll("Update");
            StepCoroutines(false);
            foreach(Invocation inv in invokes.ToList()) {
                if(invokes.Contains(inv) && inv.due <= Time.time + 1e-6f) {
                    if(inv.repeat < 0) {
                        invokes.Remove(inv);
                    } else {
                        inv.due += inv.repeat;
                    }
                    if(inv.owner) {
                        Call(inv.owner, inv.method);
                    }
                }
            }
            GuiLabels.Clear();
            CallAll("OnGUI");
            StepCoroutines(true);
            foreach(var d in doomed.ToList()) {
                if(d.Key <= Time.time + 1e-6f) {
                    doomed.Remove(d);
                    Kill(d.Value);
                }
            }
            if(sceneToLoad.HasValue) {
                int index = sceneToLoad.Value;
                sceneToLoad = null;
                foreach(GameObject go in roots.Where(g => !g.kept).ToList()) {
                    Kill(go);
                }
                LoadSceneNow(index);
                foreach(Component c in Live().ToList()) {
                    Call(c, "OnLevelWasLoaded", index);
                }
            }
            Input.Clear();
        }

        internal static void LoadScene(int index) { sceneToLoad = index; }

        static void LoadSceneNow(int index) {
            activeScene = index;
            pending = new List<Component>();
            try {
                SceneBuilder(index);
            } finally {
                List<Component> built = pending;
                pending = null;
                foreach(Component c in built) {
                    Born(c);
                }
            }
        }

        // ---- objects and their messages ----

        static IEnumerable<GameObject> Walk(GameObject go) {
            yield return go;
            foreach(Transform child in go.transform.children.ToList()) {
                foreach(GameObject g in Walk(child.gameObject)) {
                    yield return g;
                }
            }
        }
        internal static IEnumerable<GameObject> Active() {
            return roots.ToList().SelectMany(Walk).Where(g => g.activeInHierarchy);
        }
        static IEnumerable<Component> Live() {
            return Active().SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);
        }
        static List<Component> Behaving() {
            return Live().Where(c => c is MonoBehaviour && ((Behaviour)c).enabled).ToList();
        }
        static void CallAll(string message) {
            foreach(Component c in Behaving()) {
                if(!c.destroyed && ((Behaviour)c).isActiveAndEnabled && started.Contains(c)) {
                    Call(c, message);
                }
            }
        }

        static MethodInfo Method(Type type, string name) {
            var key = Tuple.Create(type, name);
            MethodInfo m;
            if(!methods.TryGetValue(key, out m)) {
                for(Type t = type; t != null && m == null; t = t.BaseType) {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[key] = m;
            }
            return m;
        }

        /// <summary>
        /// Calls a message by name, whatever its access; an argument is passed when the method takes one.
        /// </summary>
        internal static bool Call(Component c, string message, object arg = null) {
            MethodInfo m = Method(c.GetType(), message);
            if(m == null) {
                return false;
            }
            try {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            } catch(TargetInvocationException e) {
                // As in the player, a script's exception is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static void Send(GameObject go, string message, object arg, bool requireReceiver) {
            bool any = false;
            foreach(Component c in go.components.ToList()) {
                if(!c.destroyed) {
                    any |= Call(c, message, arg == NoArg ? null : arg);
                }
            }
            if(!any && requireReceiver) {
                Debug.LogError("SendMessage " + message + " has no receiver!");
            }
        }

        /// <summary>
        /// A component that comes alive on an active object gets Awake then OnEnable; while a scene is being built
        /// that waits until the builder is done.
        /// </summary>
        internal static void Born(Component c) {
            if(pending != null) {
                pending.Add(c);
            } else if(c.gameObject.activeInHierarchy && !c.destroyed) {
                Wake(c);
            }
        }
        static void Wake(Component c) {
            if(awoken.Add(c)) {
                Call(c, "Awake");
            }
            var b = c as Behaviour;
            if(!c.destroyed && (b == null || b.enabled) && c.gameObject.activeInHierarchy && enabled.Add(c)) {
                Call(c, "OnEnable");
            }
        }
        static void Sleep(Component c) {
            if(enabled.Remove(c)) {
                Call(c, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive) {
            if(pending != null || go.prefab) {
                return;
            }
            foreach(GameObject g in Walk(go).ToList()) {
                foreach(Component c in g.components.ToList()) {
                    if(nowActive) {
                        if(g.activeInHierarchy) {
                            Wake(c);
                        }
                    } else {
                        Sleep(c);
                        coroutines.RemoveAll(r => r.owner == c);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b) {
            if(pending != null || !awoken.Contains(b)) {
                return;
            }
            if(b.enabled) {
                Wake(b);
            } else {
                Sleep(b);
            }
        }

        internal static void DestroyLater(Object obj, float delay) {
            if(obj) {
                doomed.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
            }
        }

        static void Kill(Object obj) {
            if(!obj) {
                return;
            }
            var go = obj as GameObject;
            if(go == null) {
                var c = (Component)obj;
                Sleep(c);
                if(awoken.Remove(c)) {
                    Call(c, "OnDestroy");
                }
                Forget(c);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach(GameObject g in Walk(go).ToList()) {
                foreach(Component c in g.components.ToList()) {
                    Sleep(c);
                }
            }
            foreach(GameObject g in Walk(go).ToList()) {
                foreach(Component c in g.components.ToList()) {
                    if(awoken.Remove(c)) {
                        Call(c, "OnDestroy");
                    }
                    Forget(c);
                }
                g.destroyed = true;
            }
            if(go.transform.parent != null) {
                go.transform.parent.children.Remove(go.transform);
            }
            roots.Remove(go);
        }
        static void Forget(Component c) {
            c.destroyed = true;
            started.Remove(c);
            coroutines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        // ---- Instantiate ----

        /// <summary>
        /// Copies an object with its children: new component instances, fields copied as Unity serialises them
        /// (engine components whole, the game's public and [SerializeField] fields; no multi-dimensional arrays),
        /// references into the copied tree pointed at the copies. The copy is live in the current scene.
        /// </summary>
        internal static Object Copy(Object original) {
            var map = new Dictionary<Object, Object>();
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            GameObject root = Clone(src, null, map);
            root.name = src.name + "(Clone)";
            foreach(var pair in map.ToList()) {
                if(pair.Key is Component && !(pair.Key is Transform)) {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            foreach(GameObject g in Walk(root).ToList()) {
                foreach(Component c in g.components.ToList()) {
                    Born(c);
                }
            }
            return map[original];
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map) {
            bool wasBuilding = buildingPrefab;
            buildingPrefab = false;
            var go = new GameObject(src.name) { tag = src.tag };
            buildingPrefab = wasBuilding;
            if(!src.activeSelf) {
                go.SetActive(false);
            }
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.eulerAngles = src.transform.eulerAngles;
            go.transform.localScale = src.transform.localScale;
            foreach(Component c in src.components.Where(c => !(c is Transform) && !c.destroyed)) {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach(Transform child in src.transform.children.ToList()) {
                Clone(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
            for(Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if((engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !(f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1)) {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            Object o = value as Object, mapped;
            if(!ReferenceEquals(o, null)) {
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            var array = value as Array;
            if(array != null) {
                var copy = (Array)array.Clone();
                for(int i = 0; i < copy.Length; i++) {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            var list = value as IList;
            if(list != null && value.GetType().IsGenericType) {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach(object item in list) {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            var events = value as Events.UnityEvent;
            return events != null ? events.Copy() : value;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            var co = new Coroutine { owner = owner };
            if(!owner.gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co) {
            while(co.stack.Count > 0) {
                IEnumerator top = co.stack.Peek();
                if(!top.MoveNext()) {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if(y is IEnumerator) {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.waitFor = y;
                co.until = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds
                    : y is WaitForSecondsRealtime ? Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).seconds
                    : frameCount + (y is WaitForEndOfFrame ? 0 : 1);
                return;
            }
            coroutines.Remove(co);
        }

        static void StepCoroutines(bool endOfFrame) {
            foreach(Coroutine co in coroutines.ToList()) {
                if(!coroutines.Contains(co) || (co.waitFor is WaitForEndOfFrame) != endOfFrame) {
                    continue;
                }
                bool due = co.waitFor is WaitForSeconds ? co.until <= Time.time + 1e-6f
                    : co.waitFor is WaitForSecondsRealtime ? co.until <= Time.realtimeSinceStartup + 1e-6f
                    : co.until <= frameCount;
                if(due) {
                    Resume(co);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat) {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        }

        // ---- physics ----

        /// <summary>
        /// Moves every body that is not kinematic by its velocity, then reports boxes that began or stopped
        /// overlapping where at least one side has a Rigidbody.
        /// </summary>
        static void Physics(float dt) {
            List<Component> live = Live().ToList();
            // Bodies move only by their velocity: no gravity is applied and overlapping bodies are
            // not pushed apart, unlike Unity, where a non-kinematic Rigidbody with useGravity
            // falls and colliding bodies are separated.
            foreach(Rigidbody body in live.OfType<Rigidbody>().Where(b => !b.isKinematic)) {
                body.transform.position = body.transform.position + body.velocity * dt;
            }
            List<Collider> colliders = live.OfType<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<Tuple<Collider, Collider>>();
            foreach(Collider a in colliders.Where(c => c.GetComponent<Rigidbody>() != null)) {
                foreach(Collider b in colliders) {
                    if(a.gameObject == b.gameObject || (b.GetComponent<Rigidbody>() != null && b.GetInstanceID() < a.GetInstanceID())) {
                        continue;
                    }
                    if(a.Overlaps(b)) {
                        now.Add(Tuple.Create(a, b));
                    }
                }
            }
            // Only Enter messages are sent for pairs that begin overlapping; no OnTriggerStay or
            // OnCollisionStay is ever sent, unlike Unity, which sends them every fixed step while
            // the contact lasts.
            foreach(var pair in now.Where(p => !contacts.Contains(p)).ToList()) {
                contacts.Add(pair);
                Collider a = pair.Item1, b = pair.Item2;
                if(a.isTrigger || b.isTrigger) {
                    Send(a.gameObject, "OnTriggerEnter", b, false);
                    if(b) {
                        Send(b.gameObject, "OnTriggerEnter", a, false);
                    }
                } else {
                    Send(a.gameObject, "OnCollisionEnter", new Collision(b), false);
                    Send(b.gameObject, "OnCollisionEnter", new Collision(a), false);
                }
            }
            // A pair that stops overlapping sends only OnTriggerExit; a solid pair that separates
            // sends no OnCollisionExit, unlike Unity, which sends it.
            foreach(var pair in contacts.Where(p => !now.Contains(p)).ToList()) {
                contacts.Remove(pair);
                Collider a = pair.Item1, b = pair.Item2;
                if(a && b && (a.isTrigger || b.isTrigger)) {
                    Send(a.gameObject, "OnTriggerExit", b, false);
                    Send(b.gameObject, "OnTriggerExit", a, false);
                }
            }
        }
    }
}
