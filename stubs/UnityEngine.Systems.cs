// Stand-in for the Unity engine's services and built-in components: Time, Input, Screen, Application, Debug,
// PlayerPrefs (kept in a file), Resources (files beside the game's assembly), assets, audio (recorded, no device),
// plain box physics, and the rendering types (no renderer), and UnityEngine.SceneManagement.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine {
    public static class Time {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1;
        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; }
        internal static void Advance(float dt) {
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode {
        None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKey { get { return keys.Count > 0 || mouseDown; } }
        /// <summary>
        /// A held mouse button counts as one touch, unlike Unity, whose touchCount counts only real
        /// touches.
        /// </summary>
        public static int touchCount { get { return mouseDown ? 1 : 0; } }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        internal static void Clear() { keys.Clear(); mouseDown = false; }
    }

    public static class Screen {
        /// <summary>
        /// The size is fixed at 1080 by 1920, whatever the display, unlike Unity, which reports the
        /// actual window or screen size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application {
        /// <summary>
        /// The platform is always Android and the network is always reachable over a local network,
        /// unlike Unity, which reports the device it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// The bundle version of the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static void Quit() { Engine.Quit = true; }
    }

    public static class Debug {
        public static void Log(object message) { Engine.Log.WriteLine(message); }
        public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static PlayerPrefs() { Load(); }
        internal static void Load() {
            values.Clear();
            if(System.IO.File.Exists(File)) {
                foreach(string line in System.IO.File.ReadAllLines(File)) {
                    int tab = line.IndexOf('\t');
                    values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
        }
        public static void Save() {
            System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value));
        }
        public static int GetInt(string key, int defaultValue = 0) {
            string v;
            return values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue;
        }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "") {
            string v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) {
            values[key] = value;
            // Every Set call rewrites the whole file at once, whereas Unity keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }
    }

    public class TextAsset : Object {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    public class Texture : Object {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture {
        /// <summary>
        /// Reads the size from a PNG's header.
        /// </summary>
        internal Texture2D(string name, byte[] png) {
            this.name = name;
            width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
            height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
        }
    }

    public class Sprite : Object {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
            // The pivot argument is dropped, unlike Unity, where the sprite keeps its pivot.
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class AudioClip : Object { }

    public static class Resources {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        static Object FromFile(string file, Type type) {
            string name = Path.GetFileNameWithoutExtension(file);
            switch(Path.GetExtension(file)) {
                case ".png":
                    var tex = new Texture2D(name, File.ReadAllBytes(file));
                    return type == typeof(Texture2D) ? tex : Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(.5f, .5f));
                case ".wav":
                    return new AudioClip { name = name };
                default:
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
            }
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance) {
            Object asset = Engine.Resource(path);
            if(asset) {
                return asset;
            }
            string dir = Path.Combine(Root, Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : FromFile(file, systemTypeInstance);
        }
        public static T[] LoadAll<T>(string path) where T : Object {
            string dir = Path.Combine(Root, path);
            return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f).Select(f => FromFile(f, typeof(T)) as T).Where(o => o != null).ToArray()
                : new T[0];
        }
    }

    public class WWW : IDisposable {
        byte[] bytes;
        /// <summary>
        /// Reads file paths and file:// URLs; there is no network.
        /// </summary>
        public WWW(string url) { bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url); }
        public bool isDone { get { return true; } }
        public Texture2D texture { get { return new Texture2D("", bytes); } }
        /// <summary>Releases the downloaded bytes.</summary>
        public void Dispose() { bytes = null; }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public void Play() { Engine.Sounds.Add(clip.name); }
        public void PlayOneShot(AudioClip clip) { Engine.Sounds.Add(clip.name); }
    }

    public class Rigidbody : Component {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public class Collider : Behaviour {
        public bool isTrigger { get; set; }
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.one; } }
        /// <summary>
        /// Axis-aligned boxes around their objects' positions; boxes that only touch do not overlap.
        /// </summary>
        internal bool Overlaps(Collider other) {
            // Rotation and scale are ignored, so a box stays axis-aligned at its set size, unlike
            // Unity, whose box colliders follow the transform's rotation and scale; a plain
            // Collider is a unit box at its object's position.
            Vector3 d = transform.position + Center - other.transform.position - other.Center;
            Vector3 s = (Size + other.Size) * .5f;
            return Math.Abs(d.x) < s.x - 1e-3f && Math.Abs(d.y) < s.y - 1e-3f && Math.Abs(d.z) < s.z - 1e-3f;
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }

    public class Collision {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Mesh : Object { }
    public class Shader : Object {
        /// <summary>
        /// Any name yields a new Shader, unlike Unity, which returns null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object {
        readonly Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();
        public Material(Shader shader) { name = shader.name; }
        public void SetMatrix(string name, Matrix4x4 value) { matrices[name] = value; }
        public Matrix4x4 GetMatrix(string name) { return matrices[name]; }
    }
    public class MeshFilter : Component {
        public Mesh mesh { get; set; }
    }
    public class MeshRenderer : Component {
        public Material material { get; set; }
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public float speed { get; set; } = 1;
        internal string state;
        public void Play(string stateName, int layer) { state = stateName; }
        public void SetInteger(string name, int value) { ints[name] = value; }
    }

    public enum RenderTextureFormat { ARGB32 = 0 }
    public class RenderTexture : Texture {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) {
            this.width = width;
            this.height = height;
        }
        public bool isPowerOfTwo { get; set; }
    }

    public class Camera : Behaviour {
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = .3f;
        public float farClipPlane { get; set; } = 1000;
        public float orthographicSize { get; set; } = 5;
        public RenderTexture targetTexture { get; set; }
        public static Camera main {
            get {
                // The camera on the first object tagged MainCamera is returned, whether or not
                // that camera is enabled, whereas Unity's Camera.main looks only at enabled
                // cameras with that tag.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
        /// <summary>
        /// The perspective projection of the field of view, the screen's aspect and the clip planes.
        /// </summary>
        public Matrix4x4 projectionMatrix {
            get {
                float f = 1 / (float)Math.Tan(fieldOfView * Math.PI / 360), n = nearClipPlane, r = farClipPlane;
                return new Matrix4x4 {
                    m00 = f * Screen.height / Screen.width, m11 = f, m22 = -(r + n) / (r - n), m23 = -2 * r * n / (r - n), m32 = -1 };
            }
        }
        /// <summary>
        /// World to camera space, where the camera looks down -z.
        /// </summary>
        public Matrix4x4 worldToCameraMatrix {
            get {
                Matrix4x4 m = Matrix4x4.Rigid(transform.position, transform.rotation, true);
                m.m20 = -m.m20; m.m21 = -m.m21; m.m22 = -m.m22; m.m23 = -m.m23;
                return m;
            }
        }
    }

    public class Projector : Behaviour {
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public float fieldOfView { get; set; }
        public Material material { get; set; }
    }

    public static class GL {
        /// <summary>
        /// The matrix is returned unchanged, unlike Unity, which adjusts it to the graphics API,
        /// for example its depth range and vertical flip.
        /// </summary>
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) { return proj; }
    }

    public static class ScreenCapture {
        /// <summary>
        /// Writes a blank grey PNG of the screen's size.
        /// </summary>
        public static void CaptureScreenshot(string filename) {
            var rows = new MemoryStream();
            using(var z = new ZLibStream(rows, CompressionLevel.Fastest, true)) {
                // Each row is a PNG filter byte followed by one 8-bit sample per pixel, all zero,
                // whereas Unity saves the frame that was actually rendered.
                var row = new byte[Screen.width + 1];
                for(int i = 0; i < Screen.height; i++) {
                    z.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", Be(Screen.width).Concat(Be(Screen.height)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", rows.ToArray());
            Chunk(png, "IEND", new byte[0]);
            File.WriteAllBytes(filename, png.ToArray());
        }
        static byte[] Be(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        static void Chunk(Stream s, string type, byte[] data) {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach(byte b in body) {
                crc ^= b;
                for(int k = 0; k < 8; k++) {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            s.Write(Be(data.Length), 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(Be((int)~crc), 0, 4);
        }
    }

    public class GUIStyle {
        public int fontSize { get; set; }
    }
    public static class GUILayout {
        public static void Label(string text, GUIStyle style) { Engine.GuiLabels.Add(text); }
    }
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single }
    public struct Scene {
        public int buildIndex { get; internal set; }
    }
    public static class SceneManager {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Engine.LoadScene(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : Behaviour { }
}
