// The engine stand-in: a plain replacement of the Unity engine for running the scripts off-device.
// The device: Application, PlayerPrefs, the Android plug-in bridge, Input, Screen, Time, Debug, Resources.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Unity gives a per-device folder; here it is a fixed folder under the system temp path,
        /// which only the internal setter changes.
        /// </summary>
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");
        public static string dataPath => Host.ResourcesRoot;
        /// <summary>
        /// Fixed at Android whatever machine runs the code, and the reachability below is fixed at
        /// local network, where Unity reports the real platform and connection.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        // Sends OnApplicationQuit to the behaviours and ends the frame loop (Host.Quitting).
        public static void Quit()
        {
            if (Host.Quitting) return;
            Host.Quitting = true;
            Host.Broadcast("OnApplicationQuit");
        }

        /// <summary>
        /// Only prints the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    // Kept in PlayerPrefs.txt under persistentDataPath, one "key<TAB>type<TAB>value" a line, saved on every change.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, (char type, string value)> prefs = new Dictionary<string, (char, string)>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Load()
        {
            prefs.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var parts = line.Split('\t');
                if (parts.Length == 3 && parts[1].Length == 1) prefs[Unescape(parts[0])] = (parts[1][0], Unescape(parts[2]));
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var sb = new StringBuilder();
            foreach (var kv in prefs) sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.type).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }

        static void Set(string key, char type, string value) { prefs[key] = (type, value); Save(); }
        static string Get(string key, char type) => prefs.TryGetValue(key, out var v) && v.type == type ? v.value : null;

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { var v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (prefs.Remove(key)) Save(); }
        public static void DeleteAll() { prefs.Clear(); Save(); }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    // No device is here: every Java call is printed as "native: Method(arg, ...)" and does nothing else.
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) => Print(methodName, args);
        /// <summary>
        /// The generic forms return default(ReturnType), so 0, false or null, where a real Java
        /// call returns its result.
        /// </summary>
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { Print(methodName, args); return default(ReturnType); }
        public void CallStatic(string methodName, params object[] args) => Print(methodName, args);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Print(methodName, args); return default(ReturnType); }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // A static field read as AndroidJavaObject gives a new object named after the field;
            // any other field type gives default.
            if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(fieldName);
            return default(FieldType);
        }

        public void Dispose() { }
        public override string ToString() => className;

        static void Print(string methodName, object[] args)
        {
            var parts = (args ?? new object[0]).Select(a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture));
            Console.WriteLine("native: " + methodName + "(" + string.Join(", ", parts) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Set by the host for one frame.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
        internal static readonly bool[] mouseDown = new bool[3], pendingMouseDown = new bool[3];
        internal static readonly bool[] mouseUp = new bool[3], pendingMouseUp = new bool[3];
        internal static readonly List<Touch> touches = new List<Touch>(), pendingTouches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && mouseDown[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && mouseUp[button];
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        internal static void BeginFrame()
        {
            keysDown.Clear(); keysDown.UnionWith(pendingKeys); pendingKeys.Clear();
            for (int i = 0; i < 3; i++)
            {
                mouseDown[i] = pendingMouseDown[i]; pendingMouseDown[i] = false;
                mouseUp[i] = pendingMouseUp[i]; pendingMouseUp[i] = false;
            }
            touches.Clear(); touches.AddRange(pendingTouches); pendingTouches.Clear();
        }
        internal static void EndFrame()
        {
            keysDown.Clear();
            Array.Clear(mouseDown);
            Array.Clear(mouseUp);
            touches.Clear();
        }
        internal static void Reset()
        {
            EndFrame();
            pendingKeys.Clear(); Array.Clear(pendingMouseDown); Array.Clear(pendingMouseUp); pendingTouches.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen, where Unity reports the real resolution.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static long frame;
        /// <summary>
        /// Game time here follows the frame counter alone at 24 frames a second: frame 48 gives
        /// time 2.0, and deltaTime is always 1/24. In Unity both come from the real clock; only
        /// realtimeSinceStartup follows real time in this stub.
        /// </summary>
        internal static double Now => frame / 24.0;

        public static float deltaTime => 1f / 24f;
        public static float time => (float)Now;
        public static int frameCount => (int)frame;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
        public static void LogException(Exception exception) => Console.WriteLine(exception.ToString());
        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, List<Type>> componentTypes = new Dictionary<string, List<Type>>();
        static int indexedAssemblies = -1;

        internal static void Reset() => loaded.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        // A prefab from <path>.prefab, a TextAsset from <path>.txt or .bytes; other assets are art, which is
        // missing, so they are blank placeholders named after the path.
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            string key = type.FullName + "|" + Host.ResourcesRoot + "|" + path;
            if (loaded.TryGetValue(key, out var cached) && cached != null) return cached;
            Object result = null;
            string file = Path.Combine(Host.ResourcesRoot, path);
            string over = Host.ResourcesOverlay == null ? null : Path.Combine(Host.ResourcesOverlay, path);
            if (over != null && (File.Exists(over + ".txt") || File.Exists(over + ".bytes") || File.Exists(over + ".prefab"))) file = over;
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (File.Exists(file + ".prefab"))
                {
                    var prefab = LoadPrefab(file + ".prefab");
                    result = type == typeof(Object) || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
                }
            }
            if (result == null && (type == typeof(Object) || type == typeof(TextAsset)))
            {
                string text = File.Exists(file + ".txt") ? file + ".txt" : File.Exists(file + ".bytes") ? file + ".bytes" : null;
                if (text != null) result = new TextAsset(File.ReadAllBytes(text)) { name = Path.GetFileName(path) };
            }
            if (result == null && type != typeof(Object) && type != typeof(GameObject) && type != typeof(TextAsset)
                && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                result = (Object)Activator.CreateInstance(type, true);
                result.name = path;
            }
            if (result != null) loaded[key] = result;
            return result;
        }

        /// <summary>
        /// Unloads nothing and leaves the loaded cache as it is, where Unity frees assets that
        /// nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        // One object a line, two spaces of indent a level: [-]name Component Component ... Type.member=value ...
        // A leading '-' makes the object start inactive; a name with spaces is quoted; Type.member=value
        // sets a member of that component as the Inspector would (a reference names an object of the layout);
        // blank lines and '#' lines are skipped.
        internal static GameObject LoadPrefab(string file)
        {
            var lines = File.ReadAllLines(file);
            GameObject root = null;
            var stack = new List<GameObject>();
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd();
                string body = line.TrimStart(' ');
                if (body.Length == 0 || body.StartsWith("#")) continue;
                string where = file + ":" + (i + 1) + ": ";
                int indent = line.Length - body.Length;
                if (body.StartsWith("\t") || indent % 2 != 0) throw new InvalidDataException(where + "indent with two spaces a level");
                int depth = indent / 2;
                if (depth == 0 && root != null) throw new InvalidDataException(where + "a prefab has one root object");
                if (depth > stack.Count) throw new InvalidDataException(where + "indented more than one level below its parent");
                var tokens = Tokens(body);
                string name = tokens[0];
                bool active = !name.StartsWith("-");
                if (!active) name = name.Substring(1);
                if (name.Length == 0) throw new InvalidDataException(where + "missing object name");
                var go = new GameObject(name, true) { active = active };
                if (depth > 0)
                {
                    var parent = stack[depth - 1].rectTransform;
                    go.rectTransform.parentT = parent;
                    parent.children.Add(go.rectTransform);
                }
                else root = go;
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                for (int k = 1; k < tokens.Count; k++)
                {
                    int eq = tokens[k].IndexOf('='), dot = tokens[k].IndexOf('.');
                    if (eq > 0 && dot > 0 && dot < eq)
                    {
                        var target = go.components.FirstOrDefault(c => c.GetType().Name == tokens[k].Substring(0, dot));
                        if (target == null) throw new InvalidDataException(where + "no component for " + tokens[k]);
                        if (target.settings == null) target.settings = new List<(string, string)>();
                        target.settings.Add((tokens[k].Substring(dot + 1, eq - dot - 1), tokens[k].Substring(eq + 1)));
                        continue;
                    }
                    var type = ComponentType(tokens[k]);
                    if (type == null) throw new InvalidDataException(where + "unknown component " + tokens[k]);
                    go.AddRaw(type);
                }
            }
            if (root == null) throw new InvalidDataException(file + ": no object");
            return root;
        }

        // Words split by spaces; "a b" is one word.
        static List<string> Tokens(string line)
        {
            var tokens = new List<string>();
            var word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line + " ")
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (ch == ' ' && !quoted) { if (any) tokens.Add(word.ToString()); word.Clear(); any = false; }
                else { word.Append(ch); any = true; }
            }
            return tokens;
        }

        // Sets the layout's values on a component of a scene copy; references are found by name in root.
        internal static void ApplySettings(Component c, List<(string member, string value)> settings, GameObject root)
        {
            if (settings == null) return;
            c.settings = settings;
            foreach (var (member, value) in settings)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                PropertyInfo p = null; FieldInfo f = null;
                for (var t = c.GetType(); t != null && p == null && f == null; t = t.BaseType)
                {
                    p = t.GetProperty(member, all | BindingFlags.DeclaredOnly);
                    f = p == null ? t.GetField(member, all | BindingFlags.DeclaredOnly) : null;
                }
                var type = p != null ? p.PropertyType : f?.FieldType ?? throw new InvalidDataException(c.GetType().Name + " has no " + member);
                object v;
                if (typeof(Object).IsAssignableFrom(type))
                {
                    var found = FindByName(root.transform, value) ?? throw new InvalidDataException("no object " + value + " for " + member);
                    v = type == typeof(GameObject) ? found.gameObject : (object)found.GetComponent(type);
                }
                else v = type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                if (p != null) p.SetValue(c, v); else f.SetValue(c, v);
            }
        }

        static Transform FindByName(Transform t, string name)
        {
            if (t.name == name) return t;
            foreach (var ch in t.children)
            {
                var found = FindByName(ch, name);
                if (found != null) return found;
            }
            return null;
        }

        // A component class by simple name across the loaded assemblies (the scripts' own first).
        internal static Type ComponentType(string simpleName)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (!componentTypes.ContainsKey(simpleName) && assemblies.Length != indexedAssemblies)
            {
                try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
                assemblies = AppDomain.CurrentDomain.GetAssemblies();
                indexedAssemblies = assemblies.Length;
                componentTypes.Clear();
                foreach (var asm in assemblies)
                {
                    Type[] types;
                    try { types = asm.GetTypes(); }
                    catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in types)
                    {
                        if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.ContainsGenericParameters) continue;
                        if (!componentTypes.TryGetValue(t.Name, out var list)) componentTypes[t.Name] = list = new List<Type>();
                        list.Add(t);
                    }
                }
            }
            if (!componentTypes.TryGetValue(simpleName, out var found)) return null;
            return found.FirstOrDefault(t => t.Assembly.GetName().Name == "Assembly-CSharp")
                ?? found.FirstOrDefault(t => t.Assembly == typeof(Component).Assembly)
                ?? found[0];
        }
    }
}
