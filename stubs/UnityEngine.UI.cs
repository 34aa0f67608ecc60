// Stand-in for Unity's UI (UnityEngine.UI): the button, layout element and scroll view that the
// app's screens use; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class LayoutElement : MonoBehaviour
    {
        public float minHeight;
        public float preferredHeight;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public Vector2 velocity;
    }
}
