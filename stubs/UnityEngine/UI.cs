// Stand-in for Unity's engine (UnityEngine.UI): the canvas components the app reads and writes.
// Nothing is drawn; a click is the host calling Button.onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour, IRect
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent { }
    }

    public class Image : MonoBehaviour, IRect
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;

        /// <summary>Sizes the rect to the sprite; there are no sizes here, so it changes nothing.</summary>
        public void SetNativeSize() { }
    }

    public class RawImage : MonoBehaviour, IRect
    {
        public Texture texture;
    }

    public class Text : MonoBehaviour, IRect
    {
        public string text = "";
    }

    public class CanvasScaler : MonoBehaviour, IRect
    {
        public float matchWidthOrHeight;
    }
}
