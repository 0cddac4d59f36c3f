// Stand-in for the Unity engine's UI and event modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): the widgets keep their state and raise their events when the player
// program sets them; there is no layout and no drawing. The pointer is over the UI object the player
// program names (a click on a widget), over none for a swipe on the board.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void Invoke() { foreach (var listener in _listeners.ToList()) listener(); }
        internal override UnityEventBase Copy() { var copy = (UnityEvent)MemberwiseClone(); copy._listeners = _listeners.ToList(); return copy; }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var listener in _listeners.ToList()) listener(arg0); }
        internal override UnityEventBase Copy() { var copy = (UnityEvent<T0>)MemberwiseClone(); copy._listeners = _listeners.ToList(); return copy; }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        /// <summary>The UI object under the pointer, set by the player program.</summary>
        public static GameObject PointerOver;

        public static EventSystem current
        {
            get { return _current != null ? _current : (_current = FindObjectOfType<EventSystem>()); }
        }

        /// <summary>
        /// Unity raycasts the UI at the pointer's position, but this stub only checks the object
        /// the player program put in PointerOver and whether it is active in the hierarchy.
        /// </summary>
        public bool IsPointerOverGameObject() { return PointerOver != null && PointerOver.activeInHierarchy; }

        /// <summary>
        /// The event's position is ignored here. Unity collects hits from every raycaster, sorted
        /// by depth; this list holds only the PointerOver object and each of its parents up to the
        /// root, or stays empty.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            for (var t = PointerOver != null && PointerOver.activeInHierarchy ? PointerOver.transform : null; t != null; t = t.parent)
                raycastResults.Add(new RaycastResult { gameObject = t.gameObject });
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class CanvasRenderer : Component
    {
        private float _alpha = 1f;
        public void SetAlpha(float alpha) { _alpha = alpha; }
        public float GetAlpha() { return _alpha; }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class LayoutElement : UIBehaviour { }

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        /// <summary>
        /// Unity's image property returns only targetGraphic as an Image. This stub falls back to
        /// an Image on the same object when targetGraphic is not one.
        /// </summary>
        public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        private bool _isOn;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                // There is no allowSwitchOff check, so turning off the only active toggle of a
                // group succeeds here; Unity's default group keeps it on.
                if (value && group != null)
                    foreach (var other in group.Toggles.Where(t => t != this && t.isOn)) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {

        internal IEnumerable<Toggle> Toggles
        {
            get { return FindObjectsOfType<Toggle>().Where(t => t.group == this); }
        }

        public IEnumerable<Toggle> ActiveToggles() { return Toggles.Where(t => t.isOn); }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        private float _value;

        public float value
        {
            get { return _value; }
            set
            {
                var clamped = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
                if (clamped == _value) return;
                _value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        private float _value;

        public float value
        {
            get { return _value; }
            set { var v = Mathf.Clamp01(value); if (v == _value) return; _value = v; onValueChanged.Invoke(v); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text;
        }

        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        private int _value;

        public int value
        {
            get { return _value; }
            set
            {
                var v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<string> texts) { options.AddRange(texts.Select(t => new OptionData(t))); }
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { var v = value ?? ""; if (v == _text) return; _text = v; onValueChanged.Invoke(v); }
        }
    }
}
