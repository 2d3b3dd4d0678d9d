// Stand-in for UnityEngine.UI: the controls as plain state with their events; nothing is drawn, no layout on screen.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public void Clear() { }
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : UIBehaviour
    {
        Image targetImage;
        public bool interactable = true;

        // The Image the control is drawn with: an authored control's target graphic, on the control's GameObject (added if missing).
        public Image image
        {
            get => targetImage ? targetImage : targetImage = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
            set => targetImage = value;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;

        // Setting a new value raises onValueChanged.
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        float current;
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int selected;

        // Clamped to the options; a new value raises onValueChanged; ignored while there are no options.
        public int value
        {
            get => selected;
            set
            {
                if (value == selected || options.Count == 0) return;
                selected = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(selected);
            }
        }

        public void AddOptions(List<OptionData> list) => options.AddRange(list);
        public void AddOptions(List<string> list) { foreach (var s in list) options.Add(new OptionData(s)); }
        // Keeps the value, as the Unity UI of the game's time does; the next set value is clamped to the new options.
        public void ClearOptions() { options.Clear(); }
        // The caption shows options[value]; the stand-in draws no caption.
        public void RefreshShownValue() { }
    }

    public class InputField : Selectable
    {
        string current = "";
        public string text { get => current; set => current = value ?? ""; }
    }

    public class ScrollRect : UIBehaviour
    {
        public float verticalNormalizedPosition;
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public RectTransform rectTransform => transform as RectTransform;

        public virtual void CalculateLayoutInputHorizontal() { }

        // Unity rebuilds layouts before drawing; the stand-in does it once a frame.
        protected virtual void LateUpdate() => CalculateLayoutInputHorizontal();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }
}
