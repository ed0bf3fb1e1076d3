// Stand-in for the Unity engine's core, host side: scene registry and loading, the frame loop, the script
// lifecycle (Awake, OnEnable, Start, OnDisable, OnDestroy), messages found by reflection, Invoke, coroutines,
// Instantiate's copy, destroys, and the calls a host uses to feed input, run frames and reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static Action<string> Output = Console.WriteLine;
        public static string DataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static bool QuitRequested;
        public static int ScreenWidth = 720, ScreenHeight = 1280;

        internal sealed class Invocation { public MonoBehaviour owner; public string name; public double due; public float rate; public bool dead; }
        internal sealed class Msg { public MethodInfo method; public Type arg; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), Msg[]> msgs = new Dictionary<(Type, string), Msg[]>();
        static readonly Dictionary<Type, FieldInfo[]> refFields = new Dictionary<Type, FieldInfo[]>();
        internal static int level, pendingLoad = -1;
        internal static string levelName = "";
        static bool building, loaded;

        public static void Print(string line) => Output?.Invoke(line);
        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);
        internal static void RequestLoad(int index)
        {
            if (scenes.ContainsKey(index)) pendingLoad = index;
            else Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
        }

        // Unloads all but DontDestroyOnLoad objects, builds the scene, then wakes its objects. The first load
        // (the scene the app starts in) gets no OnLevelWasLoaded, as in Unity.
        public static void LoadScene(int index)
        {
            if (!scenes.TryGetValue(index, out var scene)) throw new ArgumentException("No scene registered as " + index);
            foreach (var g in objects.ToArray()) if (g.tr.p is null && !g.keep && !g.destroyed) Kill(g);
            bool first = !loaded;
            loaded = true; level = index; levelName = scene.name;
            building = true;
            try { scene.build(); } finally { building = false; }
            foreach (var g in objects.ToArray()) if (g.tr.p is null) Sync(g);
            if (!first) foreach (var c in Active()) if (c is MonoBehaviour) Send(c, "OnLevelWasLoaded", true, index);
        }

        public static void Step()
        {
            Time.frame++; Time.now += Time.deltaTime; Time.real += Time.step;
            Input.NextFrame();
            foreach (var b in Running()) Begin(b);
            // FixedUpdate runs exactly once per Step here, and not at all while timeScale is 0;
            // Unity runs it zero or more times per frame to keep its own fixed timestep.
            if (Time.timeScale > 0) { Each("FixedUpdate"); Physics2D.Simulate(); }
            Each("Update");
            RunInvokes();
            RunRoutines(false);
            Each("LateUpdate");
            GUI.BeginFrame();
            Each("OnGUI");
            RunRoutines(true);
            if (pendingLoad >= 0) { int i = pendingLoad; pendingLoad = -1; LoadScene(i); }
            var due = destroys.FindAll(d => d.due <= Time.now);
            destroys.RemoveAll(d => d.due <= Time.now);
            foreach (var d in due) DestroyNow(d.obj);
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / Time.step); i < n && !QuitRequested; i++) Step();
        }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            objects.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear();
            pendingLoad = -1; level = 0; levelName = "";
            loaded = building = QuitRequested = false;
            Time.now = Time.real = 0; Time.frame = 0; Time.timeScale = 1f;
            Input.Reset();
            PlayerPrefs.Reset();
        }

        public static void Touch(float x, float y) { Input.queuedPos = new Vector3(x, y, 0); Input.pointer.Enqueue((1, Input.queuedPos)); }
        public static void Drag(float x, float y) { Input.queuedPos = new Vector3(x, y, 0); Input.pointer.Enqueue((0, Input.queuedPos)); }
        public static void Release() => Input.pointer.Enqueue((2, Input.queuedPos));
        public static void PressKey(KeyCode key) => Input.keys.Enqueue(key);
        public static void SendToAll(string message, object arg) { foreach (var c in Active()) if (c is MonoBehaviour) Send(c, message, true, arg); }

        internal static IEnumerable<T> All<T>() where T : Component
        {
            foreach (var g in objects.ToArray()) foreach (var c in g.comps.ToArray()) if (c is T t && !c.destroyed) yield return t;
        }
        internal static List<Component> Active()
        {
            var l = new List<Component>();
            foreach (var g in objects) if (g.activeInHierarchy) l.AddRange(g.comps);
            return l;
        }
        static List<Behaviour> Running()
        {
            var l = new List<Behaviour>();
            foreach (var g in objects) foreach (var c in g.comps) if (c is Behaviour b && b.running) l.Add(b);
            return l;
        }
        static void Begin(Behaviour b) { if (b.started || !b.running) return; b.started = true; Send(b, "Start"); }
        static void Each(string message)
        {
            foreach (var b in Running())
            {
                var m = b.running ? Pick(b.GetType(), message, false, null) : null;
                if (m == null) continue;
                if (message != "OnGUI") Begin(b);
                if (b.running) Call(b, m, null);
            }
        }

        // Lifecycle: brings a GameObject's scripts (and its children's) in line with its active state.
        internal static void Sync(GameObject g)
        {
            if (building || g.destroyed) return;
            foreach (var c in g.comps.ToArray()) if (c is Behaviour b) SyncOne(b);
            foreach (var k in g.tr.kids.ToArray()) Sync(k.go);
        }
        internal static void SyncOne(Behaviour b)
        {
            if (building || b.destroyed) return;
            if (b.go.activeInHierarchy)
            {
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.destroyed || !b.go.activeInHierarchy) return;
                if (b.enabled && !b.running) { b.running = true; Send(b, "OnEnable"); }
                else if (!b.enabled && b.running) { b.running = false; Send(b, "OnDisable"); }
            }
            else
            {
                if (b.running) { b.running = false; Send(b, "OnDisable"); }
                if (b is MonoBehaviour m) StopRoutines(m);
            }
        }
        static void StopRoutines(MonoBehaviour m) { foreach (var c in routines) if (ReferenceEquals(c.owner, m)) c.done = true; }

        internal static void DestroyNow(Object o)
        {
            // Destroying a Transform is silently ignored here; Unity logs an error because
            // destroying a transform component is not permitted.
            if (o is null || o.destroyed || o is Transform) return;
            if (o is GameObject g) Kill(g);
            else if (o is Component c) { KillOne(c); c.go.comps.Remove(c); }
            else o.destroyed = true;
        }
        static void Kill(GameObject g)
        {
            foreach (var k in g.tr.kids.ToArray()) Kill(k.go);
            foreach (var c in g.comps.ToArray()) KillOne(c);
            g.destroyed = true;
            objects.Remove(g);
            g.tr.p?.kids.Remove(g.tr);
        }
        static void KillOne(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.running) { b.running = false; Send(b, "OnDisable"); }
                if (b is MonoBehaviour m) StopRoutines(m);
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        // Messages: methods of any visibility, declared on the type or a base class, with no parameter or one.
        static Msg[] Msgs(Type t, string name)
        {
            if (msgs.TryGetValue((t, name), out var r)) return r;
            var l = new List<Msg>();
            for (var x = t; x != null && x != typeof(Component); x = x.BaseType)
                foreach (var m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        l.Add(new Msg { method = m, arg = m.GetParameters().FirstOrDefault()?.ParameterType });
            return msgs[(t, name)] = l.ToArray();
        }
        internal static Msg Pick(Type t, string name, bool hasArg, object arg)
        {
            var ms = Msgs(t, name);
            if (hasArg) foreach (var m in ms) if (m.arg != null && (arg == null ? !m.arg.IsValueType : m.arg.IsInstanceOfType(arg))) return m;
            foreach (var m in ms) if (m.arg == null) return m;
            return null;
        }
        internal static object Call(Component c, Msg m, object arg)
        {
            try { return m.method.Invoke(c, m.arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }
        internal static bool Send(Component c, string name, bool hasArg = false, object arg = null)
        {
            var m = Pick(c.GetType(), name, hasArg, arg);
            if (m == null) return false;
            if (Call(c, m, arg) is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e, null);
            return true;
        }
        static void Report(Exception e)
        {
            Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        // Invoke: scaled time; a 0 s Invoke queued before the Invoke step runs in the same frame.
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            if (Pick(mb.GetType(), name, false, null) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new Invocation { owner = mb, name = name, due = Time.now + time, rate = rate });
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.dead || i.due > Time.now) continue;
                if (i.owner.destroyed) { i.dead = true; continue; }
                if (i.rate > 0) i.due += i.rate; else i.dead = true;
                Send(i.owner, i.name);
            }
            invokes.RemoveAll(i => i.dead || i.owner.destroyed);
        }

        // Coroutines: a stack of nested enumerators; the top one's last yield says what it waits for.
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!mb.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = mb, name = name };
            c.stack.Push(e);
            routines.Add(c);
            Advance(c);
            return c;
        }
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); } catch (Exception e) { c.done = true; Report(e); return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current; c.frame = Time.frame;
                if (c.wait is WaitForSeconds w) c.until = Time.now + w.seconds;
                return;
            }
        }
        static void RunRoutines(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                if (endOfFrame ? c.wait is WaitForEndOfFrame : Ready(c)) Advance(c);
            }
            routines.RemoveAll(c => c.done);
        }
        static bool Ready(Coroutine c)
        {
            var w = c.wait;
            if (w is WaitForEndOfFrame || c.frame >= Time.frame) return false;
            if (w is WaitForSeconds) return Time.now >= c.until;
            if (w is Coroutine k) return k.done;
            if (w == null) return true;
            var t = w.GetType();
            if (t.GetProperty("isDone")?.GetValue(w) is bool done) return done;
            return true;
        }

        // Instantiate: copies the hierarchy (shallow copy of every component), points references into the
        // original at the copies, then wakes the copy if it is active.
        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            // Anything that is neither a GameObject nor a Component fails this cast with an
            // InvalidCastException in this stub; Unity's Instantiate also copies other objects
            // such as ScriptableObjects.
            var src = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            bool was = building;
            building = true;
            GameObject copy;
            try
            {
                copy = Copy(src, map, made);
                copy.name = src.name + "(Clone)";
                Transform t = copy.tr, st = src.tr;
                if (!(parent is null)) t.SetParent(parent, false);
                else if (!(st.p is null)) { t.lp = st.position; t.lr = st.rotation; t.ls = st.lossyScale; }
                if (place) { t.position = position; t.rotation = rotation; }
                foreach (var c in made) Remap(c, map);
                foreach (var c in made) c.OnCloned();
                foreach (var c in made) c.OnAttached();
            }
            finally { building = was; }
            Sync(copy);
            return map[original];
        }
        static GameObject Copy(GameObject s, Dictionary<Object, Object> map, List<Component> made)
        {
            var g = new GameObject(s.name, false) { tag = s.tag, layer = s.layer, self = s.self };
            map[s] = g;
            foreach (var c in s.comps)
            {
                // MemberwiseClone carries over every field of the component, private and
                // non-serialized ones included; Unity's Instantiate copies only serialized fields
                // and leaves the others as a freshly created instance has them.
                var k = (Component)c.Duplicate();
                k.go = g; k.destroyed = false;
                if (k is Behaviour b) b.awoken = b.started = b.running = false;
                if (k is Transform t) { t.p = null; t.kids = new List<Transform>(); g.tr = t; }
                g.comps.Add(k); map[c] = k; made.Add(k);
            }
            foreach (var kid in s.tr.kids)
            {
                var kg = Copy(kid.go, map, made);
                kg.tr.p = g.tr; g.tr.kids.Add(kg.tr);
            }
            return g;
        }
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            if (!refFields.TryGetValue(c.GetType(), out var fields))
            {
                var l = new List<FieldInfo>();
                for (var x = c.GetType(); x != typeof(Object); x = x.BaseType)
                    l.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.FieldType.IsValueType && f.FieldType != typeof(string)));
                refFields[c.GetType()] = fields = l.ToArray();
            }
            foreach (var f in fields)
            {
                var v = f.GetValue(c);
                var vt = v?.GetType();
                // Only fields holding an Object, an array of Objects or a List of an Object type
                // are redirected to the copies; Unity also remaps references inside nested
                // serializable classes.
                if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
                else if (v is Array a && typeof(Object).IsAssignableFrom(vt.GetElementType()))
                {
                    var b = (Array)a.Clone();
                    for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e && map.TryGetValue(e, out var n)) b.SetValue(n, i);
                    f.SetValue(c, b);
                }
                else if (v is IList list && vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(vt.GetGenericArguments()[0]))
                {
                    var nl = (IList)Activator.CreateInstance(vt);
                    foreach (var e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                    f.SetValue(c, nl);
                }
            }
        }
    }
}
