// Stand-in for the Unity engine's core: scene objects (Object, GameObject, Component, Transform), scripts
// (MonoBehaviour: Invoke, coroutines, messages), Camera, Time, Input, Screen, Application, Debug, PlayerPrefs,
// Resources. The frame loop and the lifecycle machinery behind them are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Scripting { }

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b) => a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object x ? this == x : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";
        internal Object Duplicate() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original, null, false, default, default);
        public static void Destroy(Object obj, float t = 0f) { if (obj) EngineHost.destroys.Add((obj, Time.now + t)); }
        public static void DontDestroyOnLoad(Object obj) { var g = obj as GameObject ?? (obj as Component)?.go; if (!(g is null)) g.keep = true; }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => EngineHost.Active().FirstOrDefault(type.IsInstanceOfType);
        public static T[] FindObjectsOfType<T>() where T : Object => EngineHost.Active().OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool self = true, keep;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object") : this(name, true) { }
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform) { tr = new Transform { go = this }; comps.Add(tr); }
            EngineHost.objects.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (tr.p is null || tr.p.go.activeInHierarchy);
        public void SetActive(bool value) { if (self == value) return; self = value; EngineHost.Sync(this); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (c is Transform t)
            {
                // A Transform subtype (RectTransform) takes the old one's place, values and hierarchy.
                var o = tr;
                t.lp = o.lp; t.lr = o.lr; t.ls = o.ls; t.p = o.p; t.kids = o.kids;
                foreach (var k in t.kids) k.p = t;
                if (!(o.p is null)) o.p.kids[o.p.kids.IndexOf(o)] = t;
                comps[comps.IndexOf(o)] = t; tr = t; o.destroyed = true;
            }
            else comps.Add(c);
            c.OnAttached();
            if (c is Behaviour b) EngineHost.SyncOne(b);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, includeInactive, l); return l.ToArray(); }
        static void Collect<T>(GameObject g, bool all, List<T> l)
        {
            if (!all && !g.activeInHierarchy) return;
            l.AddRange(g.comps.OfType<T>());
            foreach (var k in g.tr.kids) Collect(k.go, all, l);
        }
        public T GetComponentInParent<T>()
        {
            // This stub walks every ancestor whether it is active or not, while Unity's
            // GetComponentInParent without includeInactive returns only components on active
            // GameObjects.
            for (var t = tr; !(t is null); t = t.p) foreach (var c in t.go.comps) if (c is T r) return r;
            return default;
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Message(methodName, true, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => Message(methodName, false, null, options);
        void Message(string m, bool hasArg, object arg, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool got = false;
            foreach (var c in comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) got |= EngineHost.Send(c, m, hasArg, arg);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver!");
        }

        /// <summary>
        /// Matches only an object's exact name, taking the first active one in creation order;
        /// Unity's GameObject.Find also accepts a slash-separated hierarchy path, which this stub
        /// compares as a plain name.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public Renderer renderer => go.GetComponent<Renderer>();
        public GUITexture guiTexture => go.GetComponent<GUITexture>();
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        // Hooks for the other stand-ins: after Instantiate copied and remapped the fields; after attaching.
        protected internal virtual void OnCloned() { }
        protected internal virtual void OnAttached() { }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started, running;
        public bool enabled { get => on; set { if (on == value) return; on = value; EngineHost.SyncOne(this); } }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() { foreach (var i in EngineHost.invokes) if (ReferenceEquals(i.owner, this)) i.dead = true; }

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = EngineHost.Pick(GetType(), methodName, value != null, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return EngineHost.StartRoutine(this, EngineHost.Call(this, m, value) as IEnumerator, methodName);
        }
        public void StopCoroutine(string methodName) => Stop(c => c.name == methodName);
        void Stop(Predicate<Coroutine> p) { foreach (var c in EngineHost.routines) if (ReferenceEquals(c.owner, this) && p(c)) c.done = true; }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 position { get => p is null ? lp : p.TransformPoint(lp); set => lp = p is null ? value : p.InverseTransformPoint(value); }
        public Quaternion rotation { get => p is null ? lr : p.rotation * lr; set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => p is null ? ls : Vector3.Scale(p.lossyScale, ls);

        public Vector3 TransformPoint(Vector3 v) { var w = lp + lr * Vector3.Scale(ls, v); return p is null ? w : p.TransformPoint(w); }
        public Vector3 InverseTransformPoint(Vector3 v) => Div(Quaternion.Inverse(lr) * ((p is null ? v : p.InverseTransformPoint(v)) - lp), ls);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public void Translate(Vector3 translation) => position += rotation * translation;

        public Transform parent { get => p; set => SetParent(value); }
        public Transform root => p is null ? this : p.root;
        public Transform GetChild(int index) => kids[index];
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            for (var t = parent; !(t is null); t = t.p) if (t == this) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            p?.kids.Remove(this);
            p = parent;
            p?.kids.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; ls = p is null ? ws : Div(ws, p.lossyScale); }
            EngineHost.Sync(go);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// Read-only here and always the screen's width over height; Unity's Camera.aspect can also
        /// be set by scripts.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public static Camera main
        {
            get
            {
                foreach (var g in EngineHost.objects)
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        // Orthographic, looking along its own +z: screen z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float h = orthographicSize * 2f;
            return transform.position + transform.rotation * new Vector3((s.x / pixelWidth - 0.5f) * h * aspect, (s.y / pixelHeight - 0.5f) * h, s.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            float h = orthographicSize * 2f;
            var l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3((l.x / (h * aspect) + 0.5f) * pixelWidth, (l.y / h + 0.5f) * pixelHeight, l.z);
        }
    }

    public static class Screen
    {
        public static int width => EngineHost.ScreenWidth;
        public static int height => EngineHost.ScreenHeight;
    }

    public static class Time
    {
        internal const float step = 1f / 60f;
        internal static double now, real;
        internal static int frame;
        public static float timeScale { get; set; } = 1f;
        public static float time => (float)now;
        /// <summary>
        /// Every Step lasts a fixed 1/60 s in this stub, so deltaTime is exactly 1/60 times
        /// timeScale; Unity measures how long each real frame took.
        /// </summary>
        public static float deltaTime => step * timeScale;
        public static float unscaledDeltaTime => step;
        /// <summary>
        /// Advances by the same fixed 1/60 s on each Step rather than by wall-clock time as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)real;
    }

    public static class Input
    {
        // Host pointer events (1 down, 0 move, 2 up) and key presses, one of each taken per frame.
        internal static readonly Queue<(int kind, Vector3 at)> pointer = new Queue<(int, Vector3)>();
        internal static readonly Queue<KeyCode> keys = new Queue<KeyCode>();
        internal static Vector3 pos, queuedPos;
        internal static bool held, down, up;
        internal static KeyCode key;

        public static Vector3 mousePosition => pos;
        /// <summary>
        /// Only button 0 is ever reported; Unity also reports the right (1) and middle (2) mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// At most one key counts as pressed in a frame, taken from the host's queue; Unity can
        /// report several keys going down in the same frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;

        internal static void NextFrame()
        {
            down = up = false;
            key = keys.Count > 0 ? keys.Dequeue() : KeyCode.None;
            if (pointer.Count == 0) return;
            var (kind, at) = pointer.Dequeue();
            pos = at;
            if (kind == 1 && !held) held = down = true;
            else if (kind == 2 && held) { held = false; up = true; }
        }
        internal static void Reset() { pointer.Clear(); keys.Clear(); pos = queuedPos = default; held = down = up = false; key = KeyCode.None; }
    }

    public static class Application
    {
        public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.DataPath); return EngineHost.DataPath; } }
        /// <summary>
        /// Fixed to Android in this stub; Unity returns the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// Always false here; Unity returns true when running inside the editor.
        /// </summary>
        public static bool isEditor => false;
        public static int loadedLevel => EngineHost.level;
        public static string loadedLevelName => EngineHost.levelName;
        public static void LoadLevel(int index) => EngineHost.RequestLoad(index);
        /// <summary>
        /// Only prints the address through EngineHost.Print; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.Print("OpenURL " + url);
        public static void Quit() { PlayerPrefs.Save(); EngineHost.QuitRequested = true; EngineHost.Print("Application.Quit"); }
        public static NetworkReachability internetReachability
        {
            get
            {
                try
                {
                    foreach (var n in NetworkInterface.GetAllNetworkInterfaces())
                        if (n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                            && n.GetIPProperties().UnicastAddresses.Count > 0) return NetworkReachability.ReachableViaLocalAreaNetwork;
                }
                catch (Exception) { }
                return NetworkReachability.NotReachable;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => EngineHost.Print("Warning: " + message);
        public static void LogError(object message) => EngineHost.Print("Error: " + message);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        /// <summary>
        /// Values live in a tab-separated text file under persistentDataPath; Unity keeps
        /// PlayerPrefs in platform storage such as the registry on Windows, not in that folder.
        /// </summary>
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, object> V => values ?? Load();

        // One line per key: type letter, key and value, tab separated, with \ \t \n \r escaped.
        static Dictionary<string, object> Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return values;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var f = line.Split('\t');
                if (f.Length != 3) continue;
                string k = Regex.Unescape(f[1]), v = Regex.Unescape(f[2]);
                values[k] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)float.Parse(v, CultureInfo.InvariantCulture);
            }
            return values;
        }
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        internal static void Reset() => values = null;

        public static void SetInt(string key, int value) => V[key] = value;
        public static void SetFloat(string key, float value) => V[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => V.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => V.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in V)
            {
                string t = kv.Value is int ? "i" : "f";
                sb.Append(t).Append('\t').Append(Esc(kv.Key)).Append('\t')
                  .Append(Esc(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes);
        public TextAsset(byte[] data) { bytes = data; }
    }

    public static class Resources
    {
        // Data files sit in Resources/ beside the game assembly; a path without extension finds .json, .txt, .bytes.
        public static Object Load(string path)
        {
            foreach (var ext in new[] { ".json", ".txt", ".bytes", "" })
            {
                var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) };
            }
            return null;
        }
        /// <summary>
        /// Only a TextAsset can come back, so asking for any other type gives null; Unity's
        /// Resources.Load also loads prefabs, textures and other assets.
        /// </summary>
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum RuntimePlatform { Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum KeyCode { None = 0, Escape = 27 }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order = 0) { } }
}
