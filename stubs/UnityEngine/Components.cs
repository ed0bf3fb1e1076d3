// Stand-in for the Unity engine's components: 2D physics (circle and box triggers), animator (host-mapped
// triggers), audio (prints what plays), renderers, sprites and textures (nothing is drawn; PNGs are real),
// GUI labels, WWW (local files), the Android Java bridge (prints calls) and Social with its platforms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
        }
        internal float Scale(bool y) { var s = transform.lossyScale; return Mathf.Abs(y ? s.y : s.x); }
        internal virtual Vector2 Half() => default;
        internal virtual float Radius() => -1;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half() => new Vector2(size.x * Scale(false) / 2, size.y * Scale(true) / 2);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius() => radius * Mathf.Max(Scale(false), Scale(true));
        internal override Vector2 Half() { var r = Radius(); return new Vector2(r, r); }
    }

    public static class Physics2D
    {
        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y) =>
                ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2) ||
                ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);
            public int GetHashCode((Collider2D, Collider2D) p) => RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
        }

        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = layer1 < layer2 ? (layer1, layer2) : (layer2, layer1);
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        static bool Live(Collider2D c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        // Colliders of one hierarchy line act as one body and never meet each other.
        static bool SameBody(Transform a, Transform b)
        {
            for (var t = a; t != null; t = t.parent) if (t == b) return true;
            for (var t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        struct Shape { public Collider2D c; public Vector2 at, half; public float r; public int layer; }

        static Shape Measure(Collider2D c) =>
            new Shape { c = c, at = c.Center(), half = c.Half(), r = c.Radius(), layer = c.gameObject.layer };

        /// <summary>
        /// Boxes stay axis-aligned because rotation is ignored here, both in the overlap test and
        /// in how the offset is placed. Unity turns a BoxCollider2D and its offset with the
        /// transform.
        /// </summary>
        static bool Overlap(Shape a, Shape b)
        {
            Vector2 d = a.at - b.at;
            if (Mathf.Abs(d.x) >= a.half.x + b.half.x || Mathf.Abs(d.y) >= a.half.y + b.half.y) return false;
            if (a.r >= 0 && b.r >= 0) return d.sqrMagnitude < (a.r + b.r) * (a.r + b.r);
            if (a.r < 0 && b.r < 0) return true;
            Shape circle = a.r >= 0 ? a : b, box = a.r >= 0 ? b : a;
            var near = new Vector2(Mathf.Clamp(circle.at.x, box.at.x - box.half.x, box.at.x + box.half.x),
                Mathf.Clamp(circle.at.y, box.at.y - box.half.y, box.at.y + box.half.y));
            return (circle.at - near).sqrMagnitude < circle.r * circle.r;
        }

        static void Send(Collider2D to, Collider2D other, string message)
        {
            if (Live(to)) to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Every overlapping pair of live colliders gets OnTriggerEnter2D and OnTriggerExit2D here,
        /// whatever isTrigger says and with no Rigidbody2D needed. Unity needs a Rigidbody2D on one
        /// side of the pair, sends collision messages rather than trigger messages for non-trigger
        /// pairs, and also sends OnTriggerStay2D each frame, which this stub never sends.
        /// </summary>
        internal static void Simulate()
        {
            var live = EngineHost.All<Collider2D>().Where(Live).Select(Measure).ToArray();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Shape a = live[i], b = live[j];
                    if (!Overlap(a, b) || SameBody(a.c.transform, b.c.transform)) continue;
                    if (!ignored.Contains(a.layer < b.layer ? (a.layer, b.layer) : (b.layer, a.layer))) now.Add((a.c, b.c));
                }
            var cmp = new PairComparer();
            var nowSet = new HashSet<(Collider2D, Collider2D)>(now, cmp);
            var before = new HashSet<(Collider2D, Collider2D)>(touching, cmp);
            foreach (var (a, b) in touching)
                if (Live(a) && Live(b) && !nowSet.Contains((a, b)))
                {
                    Send(a, b, "OnTriggerExit2D");
                    Send(b, a, "OnTriggerExit2D");
                }
            foreach (var (a, b) in now)
                if (!before.Contains((a, b)) && Live(a) && Live(b))
                {
                    Send(a, b, "OnTriggerEnter2D");
                    Send(b, a, "OnTriggerEnter2D");
                }
            touching = now.Where(p => Live(p.Item1) && Live(p.Item2)).ToList();
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state != null && (name == state || name == "Base Layer." + state);
    }

    // No controller asset here: the host maps triggers to states (MapTrigger) and may set the State.
    public class Animator : Behaviour
    {
        Dictionary<string, string> map = new Dictionary<string, string>(), events = new Dictionary<string, string>();
        List<string> pending = new List<string>();
        string state;
        public float speed = 1;

        public string State { get { Apply(); return state; } set => state = value; }
        public void MapTrigger(string trigger, string toState) => map[trigger] = toState;
        // A clip's animation event: entering the state sends the message to the object's scripts.
        public void MapEvent(string state, string message) => events[state] = message;

        // A trigger set while the component is off waits until it is on again; an inactive object drops it.
        public void SetTrigger(string name)
        {
            if (!map.ContainsKey(name) || !gameObject.activeInHierarchy) return;
            pending.Add(name);
            Apply();
        }

        void Apply()
        {
            if (!isActiveAndEnabled) return;
            var due = pending.ToArray();
            pending.Clear();
            foreach (var t in due)
            {
                state = map[t];
                if (events.TryGetValue(state, out var message)) gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// State becomes null, so IsName is false for every name until a trigger fires again. Unity
        /// instead returns the animator to its default state.
        /// </summary>
        public void Rebind() { pending.Clear(); state = null; }
        /// <summary>
        /// This only applies waiting triggers, so deltaTime and speed move nothing. Unity's
        /// Animator.Update advances the animation by deltaTime.
        /// </summary>
        public void Update(float deltaTime) => Apply();
        /// <summary>
        /// layerIndex is ignored, because this animator has one state in all.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(State);

        protected internal override void OnCloned()
        {
            map = new Dictionary<string, string>(map);
            events = new Dictionary<string, string>(events);
            pending = new List<string>(pending);
        }
    }

    public class Animation : Behaviour { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioSettings
    {
        public static int outputSampleRate { get; set; } = 44100;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool mute;

        public void Play()
        {
            // A muted source, or one at volume 0, prints nothing here, while Unity still plays it,
            // only unheard. Stop does nothing.
            if (isActiveAndEnabled && !mute && volume > 0) Sound(clip);
        }
        public void Stop() { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            if (volume > 0) Sound(clip);
        }

        static void Sound(AudioClip clip)
        {
            if (clip != null) EngineHost.Print("sound: " + clip.name);
        }
    }

    public class Sprite : Object
    {
        float width, height;
        Sprite() { }
        public static Sprite Create(string name, float width, float height) => new Sprite { name = name, width = width, height = height };
        /// <summary>
        /// These bounds are centred on the origin, as for a sprite with a centre pivot. A Unity
        /// sprite's bounds follow its pivot.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(width, height, 0));
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        internal Material() { }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get => mat ??= new Material { name = name }; set => mat = value; }
        internal virtual Vector3 Size => default;

        public Bounds bounds
        {
            get
            {
                Vector3 s = Size, l = transform.lossyScale;
                // Rotation is ignored, so these bounds are the sprite's size times the absolute
                // scale. Unity's world bounds grow to enclose a rotated renderer.
                return new Bounds(transform.position, new Vector3(s.x * Mathf.Abs(l.x), s.y * Mathf.Abs(l.y), 0));
            }
        }

        protected internal override void OnCloned()
        {
            if (mat != null) mat = new Material { name = mat.name, mainTextureOffset = mat.mainTextureOffset };
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        internal override Vector3 Size => sprite != null ? sprite.bounds.size : default;
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly byte[] pixels;
        readonly int bpp;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            bpp = format == TextureFormat.RGB24 ? 3 : 4;
            pixels = new byte[width * height * bpp];
        }

        // Nothing is drawn, so the screen reads back as opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (bpp != 4) return;
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
                for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
                    pixels[(y * width + x) * 4 + 3] = 255;
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * bpp];
                for (int y = height - 1; y >= 0; y--)
                {
                    Buffer.BlockCopy(pixels, y * width * bpp, row, 1, width * bpp);
                    z.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = (byte)(bpp == 3 ? 2 : 6);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static uint[] crcTable;

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            foreach (var b in head.Skip(4).Concat(data)) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            var tail = new byte[4];
            BigEndian(tail, 0, crc ^ 0xFFFFFFFFu);
            s.Write(head);
            s.Write(data);
            s.Write(tail);
        }
    }

    public class GUITexture : Behaviour { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    // Labels of the frame last run: cleared by the frame loop before OnGUI, read by the host after the frame.
    public static class GUI
    {
        static readonly List<string> labels = new List<string>();
        public static IReadOnlyList<string> LastLabels => labels;
        internal static void BeginFrame() => labels.Clear();
        /// <summary>
        /// Position and style are ignored, and only the text is kept, whereas Unity draws the
        /// label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    // Reads local files (a file:// address) at once; a plain path is no address, and other addresses fail, as
    // nothing is reached.
    public class WWW
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : null;
            if (path == null) error = url.Contains("://") ? "Cannot connect to destination host" : "unsupported URL";
            else if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "Couldn't open file " + path;
        }

        public bool isDone => true;
        public byte[] bytes { get; } = Array.Empty<byte>();
        public string error { get; }
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    // Android bridge: every call prints as "android: <target>.<method>(<args>)"; results stand in by name.
    public class AndroidJavaObject
    {
        readonly string label;
        public AndroidJavaObject(string className, params object[] args) { label = className; }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Result<T>(Invoke(methodName, args));
        public T CallStatic<T>(string methodName, params object[] args) => Result<T>(Invoke(methodName, args));
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(string) ? (T)(object)fieldName : Result<T>(label + "." + fieldName);

        string Invoke(string method, object[] args)
        {
            string call = label + "." + method + "(" + string.Join(", ", args.Select(Arg)) + ")";
            EngineHost.Print("android: " + call);
            return call;
        }

        static string Arg(object a) =>
            a is string s ? "\"" + s + "\"" : a is AndroidJavaObject o ? o.label : Convert.ToString(a, CultureInfo.InvariantCulture);

        /// <summary>
        /// Any result type other than AndroidJavaObject comes back as its default (0, false or
        /// null). Unity returns the value the Java side gives.
        /// </summary>
        static T Result<T>(string label) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(label) : default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // Forwards to the active platform (the Play Games stand-in once activated); before that, no one signs in.
    public static class Social
    {
        sealed class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
        }

        static ISocialPlatform active;
        public static ISocialPlatform Active { get => active ??= new NoPlatform(); set => active = value; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
            Active.ReportProgress(achievementID, progress, callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        /// <summary>
        /// This does nothing here. On iOS, Unity turns the Game Center achievement banner on or
        /// off.
        /// </summary>
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
    }
}
