// Stand-in for the Unity engine (UnityEngine.UI controls: Selectable, Button, Toggle, Slider,
// Scrollbar, ScrollRect, InputField, GridLayoutGroup, ContentSizeFitter): plain components that
// hold their values. Button.onClick.Invoke runs the listeners; setting Toggle.isOn to a new value
// calls onValueChanged, as in Unity.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// These UI controls only store their values, so the few setters that act are the ones that
    /// clamp to 0..1 or turn null into empty text, and the Toggle setter that fires its event on a
    /// change.
    /// </summary>
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>The Image on the same object, as Unity's default target graphic.</summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>From 0 to 1, Unity's default range.</summary>
    public class Slider : Selectable
    {
        [SerializeField] float m_Value;

        /// <summary>
        /// Setting the value fires no onValueChanged here, whereas Unity's Slider and Scrollbar
        /// invoke it on a change.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;

        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IEventSystemHandler
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] float m_VerticalNormalizedPosition = 1f;
        [SerializeField] float m_DecelerationRate = 0.135f;

        public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }

        /// <summary>1 at the top, 0 at the bottom.</summary>
        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            // The stub keeps the clamped number and moves no content, whereas Unity computes this
            // value from the content and viewport bounds and moves the content when it is set.
            set { m_VerticalNormalizedPosition = Mathf.Clamp01(value); }
        }

        /// <summary>Nothing moves by itself here.</summary>
        public void StopMovement() { }

        public virtual void OnBeginDrag(PointerEventData eventData) { }

        public virtual void OnDrag(PointerEventData eventData) { }

        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        [SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Spacing = Vector2.zero;

        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }

        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained = 0
        }

        [SerializeField] FitMode m_VerticalFit;

        public FitMode verticalFit { get { return m_VerticalFit; } set { m_VerticalFit = value; } }
    }
}
