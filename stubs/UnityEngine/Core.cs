// The engine stand-in: a plain replacement of the Unity engine for running the scripts off-device.
// Objects, game objects, components, transforms and the MonoBehaviour life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity objects in memory. Every GameObject owns a RectTransform as its first component
    /// and its transform. Parent and child links live in parentT and children. Parentless scene
    /// objects sit in Host.roots, while objects made as assets stay out of it. SetActive and
    /// SetParent pass the changed object to Host.RefreshTree. Refresh raises Awake once and then
    /// OnEnable or OnDisable as the object's active state changes, and deactivation also stops that
    /// behaviour's coroutines. Coroutines, invokes, cloning and deferred destruction are handed to
    /// Host.
    /// </summary>
    public class Object
    {
        static int lastId;
        readonly int id = Interlocked.Increment(ref lastId);
        string objName = "";
        internal bool destroyed;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objName;
        internal virtual void SetName(string value) => objName = value ?? "";

        public int GetInstanceID() => id;

        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Host.Clone(original, parent);
        public static Object Instantiate(Object original) => Host.Clone(original, null);
        public static Object Instantiate(Object original, Transform parent) => Host.Clone(original, parent);

        // Destruction happens after the current frame, as in Unity.
        public static void Destroy(Object obj) => Host.QueueDestroy(obj);
        /// <summary>
        /// Does nothing in this stub; Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Unlike Unity, where only UI objects have a RectTransform, every object here gets one, so
        /// casting transform to RectTransform never gives null.
        /// </summary>
        internal readonly RectTransform rectTransform;
        internal bool active = true;
        internal bool isAsset;
        internal long activatedAt;

        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, and FindWithTag gives null for a tag that nobody
        /// carries; Unity throws for a tag not defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false)
        {
            Host.roots.Add(this);
            activatedAt = Host.NextActivation();
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            rectTransform = new RectTransform();
            rectTransform.go = this;
            components.Add(rectTransform);
        }

        public Transform transform => rectTransform;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset || !active) return false;
                var p = rectTransform.parentT;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || active == value) return;
            active = value;
            if (value) activatedAt = Host.NextActivation();
            Host.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            var c = AddRaw(componentType);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Refresh(true);
            return c;
        }
        internal Component AddRaw(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: " + type + " is not a component type that can be added");
            if (typeof(Transform).IsAssignableFrom(type)) return rectTransform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !isAsset) Host.behaviours.Add(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }
        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset) return;
            foreach (var c in go.components) if (!c.destroyed && c is T t) list.Add(t);
            foreach (var ch in go.rectTransform.children) CollectInChildren(ch.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = rectTransform; t != null; t = t.parentT)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        // Active objects only; a path with '/' is followed from a root object.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains('/'))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var r in Host.roots.ToArray())
                {
                    if (r.name != parts[0] || !r.activeInHierarchy) continue;
                    Transform t = r.transform;
                    for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (var r in Host.roots.ToArray())
            {
                var found = Host.FindActive(r, o => o.name == name);
                if (found != null) return found;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (var r in Host.roots.ToArray())
            {
                var found = Host.FindActive(r, o => o.tag == tag);
                if (found != null) return found;
            }
            return null;
        }

        public void SendMessage(string methodName) => Host.SendMessage(this, methodName, false, null);
        public void SendMessage(string methodName, object value) => Host.SendMessage(this, methodName, true, value);
    }

    public class Component : Object
    {
        internal GameObject go;
        // Values the layout gives this component (Type.member=value), applied to every copy.
        internal List<(string member, string value)> settings;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }

        internal override string GetName() => go != null ? go.name : base.GetName();
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        // Instantiate copies the simple state of a component; map finds the copy of a transform.
        internal virtual void CopyFrom(Component source, Func<Transform, Transform> map) { }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        // World values follow the parent chain (translation and rotation; scale is not applied).
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT == null ? value : Inverse(parentT.rotation) * (value - parentT.position);
        }
        public Quaternion rotation => parentT == null ? localRotation : parentT.rotation * localRotation;
        public Vector3 up => rotation * Vector3.up;
        static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public void Translate(Vector3 translation) => position += rotation * translation;

        public Transform parent { get => parentT; set => SetParent(value); }
        public void SetParent(Transform parent) => SetParent(parent, true);
        // Local values are kept as they are whatever worldPositionStays says.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var g = gameObject;
            if (g == null || g.destroyed || parent == parentT) return;
            for (var t = parent; t != null; t = t.parentT)
                if (t == this) { Debug.LogError("SetParent: " + name + " cannot be its own ancestor"); return; }
            if (parentT != null) parentT.children.Remove(this); else Host.roots.Remove(g);
            parentT = parent;
            if (parent != null) parent.children.Add(this); else if (!g.isAsset) Host.roots.Add(g);
            Host.RefreshTree(g);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return children[index];
        }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        /// <summary>
        /// Root objects report index 0 and ignore SetSiblingIndex in this stub, whereas Unity
        /// orders root objects within the scene.
        /// </summary>
        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Clamp(index, 0, parentT.children.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            var s = (Transform)source;
            localPosition = s.localPosition;
            localScale = s.localScale;
            localRotation = s.localRotation;
        }
    }

    // Anchors are taken as coinciding, so anchoredPosition is the local position's x and y.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                Vector2 change = value - offsetMin;
                sizeDelta -= change;
                anchoredPosition += Vector2.Scale(change, Vector2.one - pivot);
            }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += Vector2.Scale(change, pivot);
            }
        }

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            base.CopyFrom(source, map);
            var s = (RectTransform)source;
            sizeDelta = s.sizeDelta; pivot = s.pivot; anchorMin = s.anchorMin; anchorMax = s.anchorMax;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && go != null) mb.Refresh(go.activeInHierarchy);
            }
        }
        public bool isActiveAndEnabled => isEnabled && !destroyed && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledState;

        // Brings the Awake/OnEnable/OnDisable state in line with whether the object is active.
        internal void Refresh(bool objectActive)
        {
            if (destroyed) return;
            if (objectActive)
            {
                if (!awoken)
                {
                    awoken = true;
                    Host.CallMessage(this, "Awake");
                    if (destroyed || !go.activeInHierarchy) return;
                }
                if (enabled && !enabledState) { enabledState = true; Host.CallMessage(this, "OnEnable"); }
                else if (!enabled && enabledState) { enabledState = false; Host.CallMessage(this, "OnDisable"); }
            }
            else
            {
                if (enabledState) { enabledState = false; Host.CallMessage(this, "OnDisable"); }
                if (awoken) Host.StopCoroutines(this, null);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutines(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this, null);

        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time);
        public void CancelInvoke() => Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method.Name == methodName);
        public bool IsInvoking() => Host.invokes.Exists(i => ReferenceEquals(i.owner, this));
        public bool IsInvoking(string methodName) => Host.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.method.Name == methodName);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal long steppedFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always finished at once in this stub; Unity reports the real progress of the operation
        /// until it completes.
        /// </summary>
        public bool isDone => true;
        public float progress => 1f;
    }

    public sealed class HideInInspector : Attribute { }

    public sealed class Camera : Behaviour
    {
        static Camera mainCamera;
        internal static void Reset() => mainCamera = null;

        // No camera is in the scene: a stand-in camera that maps world x/y onto the screen around its centre.
        public static Camera main
        {
            get
            {
                // Unity gives null when no camera tagged MainCamera exists; this stub instead
                // creates one on first use, made as an asset so it stays out of the scene roots.
                if (mainCamera == null) mainCamera = (Camera)new GameObject("Main Camera", true).AddRaw(typeof(Camera));
                return mainCamera;
            }
        }
        public Vector3 WorldToScreenPoint(Vector3 position) =>
            new Vector3(position.x + Screen.width / 2f, position.y + Screen.height / 2f, position.z);
    }

    // No speaker: Play prints "sound: CLIP"; a placeholder clip has no length, so only a looping source
    // stays playing (until Stop).
    public sealed class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying => playing && loop;
        public void Play() { playing = true; Console.WriteLine("sound: " + clip?.name); }
        public void Stop() => playing = false;
    }
}
