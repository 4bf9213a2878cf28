// Stands in for the Unity engine's UI: texts, the scroll rect that the sticks and the camera panel
// build on, and the pointer's event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position, pressPosition;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Text : MonoBehaviour
    {
        public string text;
    }

    // Dragging moves the content to the pointer's offset from the press point.
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public virtual void OnDrag(PointerEventData eventData) => SetContentAnchoredPosition(eventData.position - eventData.pressPosition);
        public virtual void OnEndDrag(PointerEventData eventData) { }
        protected virtual void SetContentAnchoredPosition(Vector2 position) => content.anchoredPosition = position;
    }
}
