// The engine stand-in: a plain replacement of the Unity engine for running the scripts off-device.
// UI: events (UnityEngine.Events), pointer interfaces (UnityEngine.EventSystems), controls (UnityEngine.UI), CanvasGroup.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData
    {
        public bool used { get; private set; }
        public void Use() => used = true;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public InputButton button { get; set; }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            var s = (CanvasGroup)source;
            alpha = s.alpha; interactable = s.interactable; blocksRaycasts = s.blocksRaycasts;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            var s = (Graphic)source;
            color = s.color; raycastTarget = s.raycastTarget;
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
        public int fontSize { get; set; } = 14;

        // A measure without a font: ASCII characters half the font size wide, others the full size; lines of
        // the font size, wrapped at the rect's width.
        public float preferredWidth
        {
            get
            {
                float max = 0;
                foreach (var line in value.Split('\n')) max = Math.Max(max, LineWidth(line));
                return max;
            }
        }
        public float preferredHeight
        {
            get
            {
                float width = rectTransform.sizeDelta.x;
                int lines = 0;
                foreach (var line in value.Split('\n'))
                    lines += width > 0 ? Math.Max(1, (int)Math.Ceiling(LineWidth(line) / width)) : 1;
                return lines * fontSize;
            }
        }
        float LineWidth(string line)
        {
            float w = 0;
            foreach (char c in line) w += c < 128 ? fontSize * 0.5f : fontSize;
            return w;
        }

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            base.CopyFrom(source, map);
            var s = (Text)source;
            value = s.value; fontSize = s.fontSize;
        }
    }

    public class Image : MaskableGraphic
    {
        Sprite overrideValue;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => overrideValue != null ? overrideValue : sprite; set => overrideValue = value; }

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            base.CopyFrom(source, map);
            var s = (Image)source;
            sprite = s.sprite; overrideValue = s.overrideValue;
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>
        /// Only this component's own flag counts here; Unity's Selectable also answers false while
        /// a parent CanvasGroup has interactable switched off, so a CanvasGroup blocks no clicks in
        /// this stub.
        /// </summary>
        public virtual bool IsInteractable() => interactable;

        internal override void CopyFrom(Component source, Func<Transform, Transform> map) => interactable = ((Selectable)source).interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// Reacts to any mouse button here, while Unity's Button ignores every click that is not
        /// made with the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool on;
        ToggleGroup toggleGroup;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        // In an active group one toggle stays on (no switching off): turning one on turns the others off.
        public ToggleGroup group
        {
            get => toggleGroup;
            set { toggleGroup?.toggles.Remove(this); toggleGroup = value; toggleGroup?.toggles.Add(this); }
        }
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (toggleGroup != null && toggleGroup.IsActive() && IsActive() && (on || !toggleGroup.AnyTogglesOn()))
                {
                    on = true;
                    toggleGroup.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(on);
            }
        }
        /// <summary>
        /// Sets the field alone, with no group step; Unity's version still turns the group's other
        /// toggles off, only without sending their callbacks.
        /// </summary>
        public void SetIsOnWithoutNotify(bool value) => on = value;

        /// <summary>
        /// As with Button, the pressed button is not checked here, while Unity's Toggle only flips
        /// on a left click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            base.CopyFrom(source, map);
            on = ((Toggle)source).on;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool AnyTogglesOn() => toggles.Exists(t => t.isOn);
        /// <summary>
        /// Takes any toggle, whereas Unity's ToggleGroup throws when the toggle passed is not in
        /// the group.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle) { foreach (var t in toggles.ToArray()) if (t != toggle) t.isOn = false; }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        // The content types the layouts use: IntegerNumber keeps digits and a leading minus of what is typed.
        public enum ContentType { Standard = 0, IntegerNumber = 2 }

        string value = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public string text
        {
            get => value;
            set
            {
                string v = value ?? "";
                if (contentType == ContentType.IntegerNumber)
                {
                    var digits = new StringBuilder();
                    foreach (char ch in v) if ((ch >= '0' && ch <= '9') || (ch == '-' && digits.Length == 0)) digits.Append(ch);
                    v = digits.ToString();
                }
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (this.value == v) return;
                this.value = v;
                onValueChanged.Invoke(v);
            }
        }

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            base.CopyFrom(source, map);
            var s = (InputField)source;
            value = s.value; characterLimit = s.characterLimit; contentType = s.contentType;
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }

        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }

        int index;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public int value
        {
            get => index;
            set
            {
                if (value == index || options.Count == 0) return;
                index = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(index);
            }
        }

        public void AddOptions(List<string> options) { foreach (var s in options) this.options.Add(new OptionData(s)); }
        public void AddOptions(List<OptionData> options) => this.options.AddRange(options);
        public void ClearOptions() { options.Clear(); index = 0; }
        /// <summary>
        /// An empty body, whereas Unity's version copies the chosen option's text and image into
        /// the dropdown's caption.
        /// </summary>
        public void RefreshShownValue() { }

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            base.CopyFrom(source, map);
            var s = (Dropdown)source;
            options = new List<OptionData>();
            foreach (var o in s.options) options.Add(new OptionData(o.text, o.image));
            index = s.index;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float current;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        /// <summary>
        /// Setting a bound leaves the current value untouched here, while Unity's Slider clamps and
        /// rounds its value again as soon as minValue or maxValue changes.
        /// </summary>
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = (float)Math.Round(v);
                if (current == v) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
        public float normalizedValue => maxValue == minValue ? 0 : (current - minValue) / (maxValue - minValue);

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            base.CopyFrom(source, map);
            var s = (Slider)source;
            minValue = s.minValue; maxValue = s.maxValue; wholeNumbers = s.wholeNumbers; current = s.current;
        }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        RectTransform contentRect;
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;
        /// <summary>
        /// A stored pair here: setting it does not move the content, whereas in Unity writing the
        /// normalized position moves the content and reading it is measured from where the content
        /// sits.
        /// </summary>
        public Vector2 normalizedPosition { get; set; } = new Vector2(0, 1);
        public float horizontalNormalizedPosition { get => normalizedPosition.x; set => normalizedPosition = new Vector2(value, normalizedPosition.y); }
        public float verticalNormalizedPosition { get => normalizedPosition.y; set => normalizedPosition = new Vector2(normalizedPosition.x, value); }

        // Layouts cannot hold references: unless set, the content is the descendant named "Content".
        public RectTransform content
        {
            get
            {
                if (contentRect == null && go != null) contentRect = FindNamed(transform, "Content") as RectTransform;
                return contentRect;
            }
            set => contentRect = value;
        }
        static Transform FindNamed(Transform t, string n)
        {
            foreach (var c in t.children)
            {
                if (c.name == n) return c;
                var f = FindNamed(c, n);
                if (f != null) return f;
            }
            return null;
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }

        // Moves the content with the pointer and reports the new normalized position.
        public virtual void OnDrag(PointerEventData eventData)
        {
            var c = content;
            if (!IsActive() || c == null) return;
            var d = eventData.delta;
            c.anchoredPosition += new Vector2(horizontal ? d.x : 0, vertical ? d.y : 0);
            var view = ((RectTransform)transform).sizeDelta;
            float ny = c.sizeDelta.y > view.y ? Mathf.Clamp01(1f - c.anchoredPosition.y / (c.sizeDelta.y - view.y)) : normalizedPosition.y;
            float nx = c.sizeDelta.x > view.x ? Mathf.Clamp01(-c.anchoredPosition.x / (c.sizeDelta.x - view.x)) : normalizedPosition.x;
            normalizedPosition = new Vector2(nx, ny);
            onValueChanged.Invoke(normalizedPosition);
        }

        internal override void CopyFrom(Component source, Func<Transform, Transform> map)
        {
            var s = (ScrollRect)source;
            horizontal = s.horizontal; vertical = s.vertical; inertia = s.inertia; normalizedPosition = s.normalizedPosition;
            if (s.contentRect != null) contentRect = map(s.contentRect) as RectTransform;
        }
    }
}
