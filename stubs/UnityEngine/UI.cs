// Stand-in for UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.UI and UnityEngine.Video:
// events and controls with their real behaviour (values, listeners, change events); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() => listeners.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction l in listeners.ToArray()) l(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.RemoveAll(l => l.Equals(call));
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector3 worldPosition;
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
        public GameObject pointerEnter, pointerPress;
        public RaycastResult pointerCurrentRaycast, pointerPressRaycast;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    /// <summary>The pointer is over UI when the host points at an object with a RectTransform.</summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem fallback;
        public static EventSystem current
        {
            // When no active EventSystem is found, this stub gives a fallback instance made
            // outside any scene, or one set earlier, whereas Unity gives null.
            get => FindObjectOfType<EventSystem>() ?? fallback ?? (fallback = (EventSystem)Activator.CreateInstance(typeof(EventSystem), true));
            set => fallback = value;
        }
        /// <summary>
        /// This is never set in this stub, so it stays null, whereas Unity tracks the selected
        /// object.
        /// </summary>
        public GameObject currentSelectedGameObject { get; private set; }
        public bool IsPointerOverGameObject() => Engine.Pointed && Engine.Pointed.transform is RectTransform;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic { }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value, m_MinValue, m_MaxValue = 1;
        public SliderEvent onValueChanged = new SliderEvent();
        public bool wholeNumbers;
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, false); } }
        public float value { get => m_Value; set => Set(value, true); }
        void Set(float v, bool notify)
        {
            v = Mathf.Clamp(v, m_MinValue, m_MaxValue);
            if (wholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public bool isFocused { get; private set; }
        public string text
        {
            get => m_Text;
            set { value = value ?? ""; if (m_Text == value) return; m_Text = value; onValueChanged.Invoke(value); }
        }
        /// <summary>
        /// Focus is set at once and never cleared, and this stub never raises onEndEdit, whereas
        /// Unity activates the field on its next update.
        /// </summary>
        public void ActivateInputField() => isFocused = true;
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public override string ToString() => text;
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [SerializeField] int m_Value;
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public Text captionText;
        public List<OptionData> options { get => m_Options; set { m_Options = value; RefreshShownValue(); } }
        public int value
        {
            get => m_Value;
            set
            {
                value = Mathf.Clamp(value, 0, Math.Max(0, m_Options.Count - 1));
                if (m_Value == value) return;
                m_Value = value;
                RefreshShownValue();
                onValueChanged.Invoke(value);
            }
        }
        public void AddOptions(List<string> items) { m_Options.AddRange(items.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText) captionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : ""; }
    }

    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Elastic, Clamped }
        public MovementType movementType = MovementType.Elastic;
        public float verticalNormalizedPosition = 1;
    }
}

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip }

    public class VideoClip : Object
    {
        public double length = 10;
        public double frameRate = 25;
        public ulong frameCount => (ulong)(length * frameRate);
    }

    /// <summary>Keeps its clip, time and playing state; time runs while a clip plays, up to its length;
    /// nothing is decoded or shown.</summary>
    public class VideoPlayer : Behaviour
    {
        readonly Dictionary<ushort, bool> audioTracks = new Dictionary<ushort, bool>();
        [SerializeField] VideoClip m_Clip;
        public VideoSource source;
        public string url;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public VideoClip clip { get => m_Clip; set { m_Clip = value; time = 0; } }
        public double time;
        public float frameRate => m_Clip != null ? (float)m_Clip.frameRate : 0;
        public ulong frameCount => m_Clip != null ? m_Clip.frameCount : 0;
        public void Play() { isPlaying = true; Engine.Play(this); }
        public void Pause() => isPlaying = false;
        internal override bool Advance(float deltaTime)
        {
            if (!isPlaying || m_Clip == null) return false;
            time = Math.Min(time + deltaTime, m_Clip.length);
            isPlaying = time < m_Clip.length;
            return isPlaying;
        }
        bool wasEnabled;
        /// <summary>Engine: the player's object or enabled state changed; Unity plays on enable when playOnAwake is set.</summary>
        internal void Sync()
        {
            bool on = isActiveAndEnabled && gameObject.InScene;
            if (on && !wasEnabled && playOnAwake) Play();
            wasEnabled = on;
        }
        public bool IsAudioTrackEnabled(ushort track) => !audioTracks.TryGetValue(track, out var on) || on;
        public void EnableAudioTrack(ushort track, bool on) => audioTracks[track] = on;
        /// <summary>
        /// The empty body ignores both arguments, whereas Unity routes the track's audio to the
        /// given source.
        /// </summary>
        public void SetTargetAudioSource(ushort track, AudioSource source) { }
    }
}
