// The engine stand-in: a plain replacement of the Unity engine for running the scripts off-device.
// Host: the scene, the frame loop, and what a user does on the screen (used by the player and by tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scripts without the engine. Static lists hold the scene roots, the live behaviours,
    /// the coroutines, the Invoke timers and a destroy queue, and Init empties them all. Frame
    /// drives one engine frame over these lists. Each user action (Click, Type, Set, Drag, Back,
    /// Pause, Resume, Send) looks up an active object and delivers events or messages to it through
    /// reflection-found methods. It then either runs a frame or flushes the destroy queue, so any
    /// destruction it requests has taken effect by the time it returns. Show writes the visible
    /// panels and controls back as text.
    /// </summary>
    public static class Host
    {
        internal sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double at;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static long activations;

        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        // A folder whose files are read before those of ResourcesRoot (e.g. another Config/ServerList.txt).
        public static string ResourcesOverlay { get; set; }
        public static bool Quitting { get; internal set; }

        // Sets the persistent data folder and starts an empty scene at time 0.
        public static void Init(string persistentDataPath)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); // Mono's I18N: the code pages scripts name (GB2312)
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            activations = 0;
            Time.frame = 0;
            Quitting = false;
            Input.Reset();
            Camera.Reset();
            Resources.Reset();
            PlayerPrefs.Load();
        }

        internal static long NextActivation() => ++activations;

        // One frame: input, Start, Update, coroutines, Invoke timers, LateUpdate, destruction, then time advances.
        public static void Frame()
        {
            // No FixedUpdate, OnGUI or rendering step runs in this frame, whereas Unity also calls
            // FixedUpdate on its fixed timestep.
            Input.BeginFrame();
            foreach (var mb in behaviours.ToArray())
            {
                if (Runs(mb) && !mb.started) { mb.started = true; CallMessage(mb, "Start"); }
            }
            foreach (var mb in behaviours.ToArray()) if (Runs(mb) && mb.started) CallMessage(mb, "Update");
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.steppedFrame != Time.frame && Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > Time.Now + 1e-6 || !invokes.Remove(inv) || inv.owner.destroyed) continue;
                Invoke(inv.owner, inv.method, new object[0]);
            }
            foreach (var mb in behaviours.ToArray()) if (Runs(mb) && mb.started) CallMessage(mb, "LateUpdate");
            FlushDestroy();
            Input.EndFrame();
            Time.frame++;
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;

        // ---- finding objects ----

        // An active object by name: first inside the children of "Canvas", the most recently activated first,
        // depth-first inside each; then the rest of the scene. "Panel/child" looks for child inside Panel.
        public static GameObject Find(string name)
        {
            var parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            GameObject found = null;
            foreach (var top in SearchOrder())
            {
                found = FindActive(top, o => o.name == parts[0]);
                if (found != null) break;
            }
            for (int i = 1; i < parts.Length && found != null; i++)
            {
                string part = parts[i];
                GameObject inner = null;
                foreach (var ch in found.rectTransform.children.ToArray())
                {
                    inner = FindActive(ch.gameObject, o => o.name == part);
                    if (inner != null) break;
                }
                found = inner;
            }
            return found;
        }

        static IEnumerable<GameObject> SearchOrder()
        {
            var canvas = Canvas();
            if (canvas != null)
                foreach (var panel in canvas.rectTransform.children.Select(t => t.gameObject).OrderByDescending(g => g.activatedAt).ToArray())
                    yield return panel;
            foreach (var r in roots.ToArray()) yield return r;
        }

        static GameObject Canvas() => GameObject.Find("Canvas");

        internal static GameObject FindActive(GameObject go, Func<GameObject, bool> match)
        {
            if (!go.activeInHierarchy) return null;
            if (match(go)) return go;
            foreach (var ch in go.rectTransform.children.ToArray())
            {
                var f = FindActive(ch.gameObject, match);
                if (f != null) return f;
            }
            return null;
        }

        static GameObject FindOrThrow(string name) => Find(name) ?? throw new InvalidOperationException("no active object " + name);

        // ---- what a user does ----

        // Pointer down, up and click to the object's handlers (or the nearest parent's, as Unity bubbles them);
        // the mouse button is up in the frame that follows, which runs at once.
        public static void Click(string name)
        {
            var go = FindOrThrow(name);
            var ev = new PointerEventData
            {
                position = new Vector2(Screen.width / 2f, Screen.height / 2f), pressPosition = new Vector2(Screen.width / 2f, Screen.height / 2f),
                pointerEnter = go, rawPointerPress = go, eligibleForClick = true, clickCount = 1, clickTime = Time.time,
            };
            ev.pointerPress = Handlers<IPointerClickHandler>(go).Item1 ?? go;
            Deliver<IPointerDownHandler>(go, h => h.OnPointerDown(ev));
            Deliver<IPointerUpHandler>(go, h => h.OnPointerUp(ev));
            Deliver<IPointerClickHandler>(go, h => h.OnPointerClick(ev));
            Input.pendingMouseUp[0] = true;
            Frame();
        }

        // Sets an input field's text (raising onValueChanged) and ends the edit (onEndEdit).
        public static void Type(string name, string text)
        {
            var go = FindOrThrow(name);
            var field = go.GetComponent<InputField>() ?? throw new InvalidOperationException(name + " has no InputField");
            Guard(() => { field.text = text; field.onEndEdit.Invoke(field.text); });
            FlushDestroy();
        }

        // Slider (float), Dropdown (option index), Toggle (true/false) or InputField (text).
        public static void Set(string name, string value)
        {
            var go = FindOrThrow(name);
            var slider = go.GetComponent<Slider>();
            var dropdown = go.GetComponent<Dropdown>();
            var toggle = go.GetComponent<Toggle>();
            var field = go.GetComponent<InputField>();
            if (slider != null) { float v = float.Parse(value, CultureInfo.InvariantCulture); Guard(() => slider.value = v); }
            else if (dropdown != null) { int v = int.Parse(value, CultureInfo.InvariantCulture); Guard(() => dropdown.value = v); }
            else if (toggle != null) { bool v = bool.Parse(value); Guard(() => toggle.isOn = v); }
            else if (field != null) { Type(name, value); return; }
            else throw new InvalidOperationException(name + " has no Slider, Dropdown, Toggle or InputField");
            FlushDestroy();
        }

        // A frame with the mouse button pressed, then begin drag, drag by dy, end drag: a ScrollRect that receives
        // the drag moves its content, otherwise the object's own anchoredPosition.y moves; then a frame with the
        // mouse button released and the finger lifted (a touch ending, as on the phone).
        public static void Drag(string name, float dy)
        {
            var go = FindOrThrow(name);
            Input.pendingMouseDown[0] = true;
            Frame();
            if (!go.activeInHierarchy) throw new InvalidOperationException("no active object " + name);
            var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            var ev = new PointerEventData
            {
                position = start + new Vector2(0, dy), pressPosition = start, delta = new Vector2(0, dy),
                pointerEnter = go, rawPointerPress = go, dragging = true,
            };
            var (dragTarget, dragHandlers) = Handlers<IDragHandler>(go);
            ev.pointerDrag = dragTarget ?? go;
            Deliver<IBeginDragHandler>(go, h => h.OnBeginDrag(ev));
            Deliver<IDragHandler>(go, h => h.OnDrag(ev));
            if (!dragHandlers.OfType<ScrollRect>().Any())
            {
                var rt = go.rectTransform;
                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y + dy);
            }
            ev.dragging = false;
            Deliver<IEndDragHandler>(go, h => h.OnEndDrag(ev));
            Input.pendingMouseUp[0] = true;
            Input.pendingTouches.Add(new Touch { position = ev.position, phase = TouchPhase.Ended });
            Frame();
        }

        // The back key is down in the frame that follows, which runs at once.
        public static void Back()
        {
            Input.pendingKeys.Add(KeyCode.Escape);
            Frame();
        }

        public static void Pause() { Broadcast("OnApplicationPause", true); FlushDestroy(); }
        public static void Resume() { Broadcast("OnApplicationPause", false); FlushDestroy(); }

        // What the native plug-in does: GameObject.Find(objectName).SendMessage(method[, arg]).
        public static void Send(string objectName, string method, string arg)
        {
            var go = GameObject.Find(objectName) ?? throw new InvalidOperationException("no active object " + objectName);
            if (arg == null) go.SendMessage(method); else go.SendMessage(method, arg);
            FlushDestroy();
        }

        // Each active child of Canvas (oldest activation first) and its active controls with their state
        // (an image alone, e.g. a red dot, as [image]).
        public static string Show()
        {
            var sb = new StringBuilder();
            var canvas = Canvas();
            var panels = canvas != null
                ? canvas.rectTransform.children.Select(t => t.gameObject).Where(g => g.activeInHierarchy).OrderBy(g => g.activatedAt)
                : roots.Where(g => g.activeInHierarchy);
            foreach (var panel in panels.ToArray())
            {
                string state = ControlState(panel);
                sb.Append(panel.name).Append(state.Length > 0 ? " " + state : "").Append('\n');
                foreach (var ch in panel.rectTransform.children) ShowControls(ch.gameObject, sb);
            }
            return sb.ToString();
        }

        static void ShowControls(GameObject go, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            string state = ControlState(go);
            if (state.Length > 0) sb.Append("  ").Append(go.name).Append(' ').Append(state).Append('\n');
            foreach (var ch in go.rectTransform.children) ShowControls(ch.gameObject, sb);
        }

        static string ControlState(GameObject go)
        {
            var parts = new List<string>();
            foreach (var c in go.components)
            {
                if (c.destroyed) continue;
                switch (c)
                {
                    case Text t: parts.Add(Quote(t.text)); break;
                    case InputField f: parts.Add(Quote(f.text)); break;
                    case Toggle t: parts.Add("isOn=" + t.isOn); break;
                    case Slider s: parts.Add("value=" + s.value.ToString(CultureInfo.InvariantCulture)); break;
                    case Dropdown d:
                        string option = d.value >= 0 && d.value < d.options.Count ? " " + Quote(d.options[d.value].text) : "";
                        parts.Add("value=" + d.value + option);
                        break;
                    case Button b: parts.Add(b.interactable ? "[button]" : "[button disabled]"); break;
                }
            }
            if (parts.Count == 0 && go.components.Any(c => !c.destroyed && c is IPointerClickHandler)) parts.Add("[click]");
            // A lone image: placeholder art, or a picture loaded from a file (a head, an album picture).
            var image = (Image)go.components.FirstOrDefault(c => !c.destroyed && c is Image);
            if (parts.Count == 0 && image != null) parts.Add(image.overrideSprite?.texture?.GetRawTextureData().Length > 0 ? "[picture]" : "[image]");
            return string.Join(" ", parts);
        }

        static string Quote(string s) => "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";

        // ---- event delivery ----

        // The first object from go upwards with enabled components implementing T, and those components.
        static (GameObject, List<T>) Handlers<T>(GameObject go) where T : class
        {
            for (Transform t = go.rectTransform; t != null; t = t.parentT)
            {
                var list = t.gameObject.components
                    .Where(c => !c.destroyed && c is T && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    .Cast<T>().ToList();
                if (list.Count > 0) return (t.gameObject, list);
            }
            return (null, new List<T>());
        }

        static void Deliver<T>(GameObject go, Action<T> send) where T : class
        {
            foreach (var h in Handlers<T>(go).Item2) Guard(() => send(h));
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        // ---- life cycle ----

        internal static void RefreshTree(GameObject go)
        {
            bool live = go.activeInHierarchy;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb) mb.Refresh(live);
            foreach (var ch in go.rectTransform.children.ToArray()) RefreshTree(ch.gameObject);
        }

        // A method declared by the script's class or its bases (any visibility) with the given parameter count.
        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters && !x.ContainsGenericParameters);
            }
            methodCache[key] = m;
            return m;
        }

        internal static void CallMessage(MonoBehaviour mb, string message, params object[] args)
        {
            var m = FindMethod(mb.GetType(), message, args.Length);
            if (m != null) Invoke(mb, m, args);
        }

        static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var result = m.Invoke(mb, args);
                if (result is IEnumerator routine && !mb.destroyed && mb.gameObject.activeInHierarchy) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
        }

        // To every live behaviour of active objects (OnApplicationPause, OnApplicationQuit).
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy) CallMessage(mb, message, args);
        }

        internal static void SendMessage(GameObject go, string method, bool withArg, object arg)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = null;
                object[] args = new object[0];
                if (withArg)
                {
                    m = FindMethod(mb.GetType(), method, 1);
                    if (m != null && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) args = new[] { arg };
                    else m = FindMethod(mb.GetType(), method, 0);
                }
                else
                {
                    m = FindMethod(mb.GetType(), method, 0);
                    if (m == null && (m = FindMethod(mb.GetType(), method, 1)) != null)
                    {
                        var p = m.GetParameters()[0].ParameterType;
                        args = new[] { p.IsValueType ? Activator.CreateInstance(p) : null };
                    }
                }
                if (m == null) continue;
                received = true;
                Invoke(mb, m, args);
            }
            if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines)
                if (ReferenceEquals(co.owner, owner) && (routine == null || co.routine == routine)) co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.Now >= co.until - 1e-6;
                case WWW w: return w.isDone;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested.
        static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frame;
            co.wait = null;
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
                if (!moved) { co.stack.Pop(); continue; }
                var current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (current is WaitForSeconds w) co.until = Time.Now + w.seconds;
                co.wait = current;
                return;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time)
        {
            var m = FindMethod(owner.GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called."); return; }
            invokes.Add(new InvokeEntry { owner = owner, method = m, at = Time.Now + time });
        }

        // ---- Instantiate and Destroy ----

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject g) return CloneGameObject(g, parent);
            if (original is Component c)
            {
                var copy = CloneGameObject(c.gameObject, parent);
                int index = c.gameObject.components.IndexOf(c);
                return copy.components[index];
            }
            var o = (Object)Activator.CreateInstance(original.GetType(), true);
            foreach (var f in original.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.DeclaringType != typeof(Object)) f.SetValue(o, f.GetValue(original));
            o.name = original.name + "(Clone)";
            return o;
        }

        // A scene copy: same names, active flags, component types and simple UI state; then Awake as for any new object.
        static GameObject CloneGameObject(GameObject original, Transform parent)
        {
            var map = new Dictionary<Transform, Transform>();
            var pairs = new List<(Component, Component)>();
            var copy = CopyTree(original, map, pairs);
            Func<Transform, Transform> lookup = t => t != null && map.TryGetValue(t, out var m) ? m : t;
            foreach (var (from, to) in pairs) to.CopyFrom(from, lookup);
            foreach (var (from, to) in pairs) Resources.ApplySettings(to, from.settings, copy); // references by the layout's names
            copy.name = original.name + "(Clone)";
            if (parent != null) { copy.rectTransform.parentT = parent; parent.children.Add(copy.rectTransform); }
            else roots.Add(copy);
            RefreshTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Transform, Transform> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false) { active = src.active, layer = src.layer, tag = src.tag };
            if (go.active) go.activatedAt = NextActivation();
            map[src.rectTransform] = go.rectTransform;
            pairs.Add((src.rectTransform, go.rectTransform));
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                pairs.Add((c, go.AddRaw(c.GetType())));
            }
            foreach (var ch in src.rectTransform.children)
            {
                var cc = CopyTree(ch.gameObject, map, pairs);
                cc.rectTransform.parentT = go.rectTransform;
                go.rectTransform.children.Add(cc.rectTransform);
            }
            return go;
        }

        internal static void QueueDestroy(Object obj)
        {
            if ((object)obj != null && !obj.destroyed && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj.destroyed) continue;
                // A queued Transform is passed over silently here, while Unity also keeps the
                // Transform but logs an error telling the caller to destroy the game object
                // instead.
                if (obj is GameObject go)
                {
                    var t = go.rectTransform;
                    if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(go);
                    t.parentT = null;
                    DestroyTree(go);
                }
                else if (obj is Component c && !(c is Transform)) DestroyComponent(c, true);
                else if (!(obj is Component)) obj.destroyed = true;
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) DestroyComponent(c, false);
            foreach (var ch in go.rectTransform.children.ToArray()) DestroyTree(ch.gameObject);
            go.destroyed = true;
        }

        static void DestroyComponent(Component c, bool detach)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.enabledState) { mb.enabledState = false; CallMessage(mb, "OnDisable"); }
                if (mb.awoken) CallMessage(mb, "OnDestroy");
                StopCoroutines(mb, null);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            }
            c.destroyed = true;
            if (detach) c.gameObject.components.Remove(c);
        }
    }
}
