// Stand-in for Unity's UI, events and pointer events, and for the media player asset.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        public void RemoveAllListeners() => calls = null;

        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;

        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public enum InputButton { Left, Right }

        public InputButton button;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }

    public class Text : Graphic
    {
        private string shown = "";

        /// <summary>
        /// Setting text also prints it with the object's name, which Unity's Text does not do.
        /// </summary>
        public string text { get => shown; set { shown = value; Engine.Print(this, value); } }
    }

    /// <summary>
    /// InputField is a Text here; in Unity it is a Selectable that shows its text through a
    /// separate Text component.
    /// </summary>
    public class InputField : Text { }

    public class Image : Graphic
    {
        public Sprite sprite { set => Engine.Print(this, "sprite " + value.name); }

        public Sprite overrideSprite { set => sprite = value; }
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        public Graphic targetGraphic;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool on;

        public bool isOn { get => on; set { if (on != value) { on = value; onValueChanged.Invoke(value); } } }
    }
}

public class UniversalMediaPlayer : MonoBehaviour
{
    public string Path;

    public void Play() => Engine.Print(this, "playing " + Path);
}
