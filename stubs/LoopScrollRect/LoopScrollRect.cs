// Stand-in for the loop scroll-rect plug-in (UnityEngine.UI.LoopScrollRect): a ScrollRect whose
// content's children are shown round and round. The item in view is the child nearest the view's
// centre; ForceUpdateNextItem brings the first child round to the end so there is always a next
// one. Drawing and cell pooling are the engine's part and are not done here.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LoopScrollRect : ScrollRect
    {
        public UnityEvent onDragBegin = new UnityEvent();

        /// <summary>Scrolls back to the start of the content.</summary>
        public void Initialize() => normalizedPosition = new Vector2(0f, 1f);

        public bool IsLastItem()
        {
            if (content == null || content.childCount == 0) return false;
            int nearest = 0;
            float best = float.MaxValue;
            for (int i = 0; i < content.childCount; i++)
            {
                float d = ((Vector2)(content.GetChild(i).localPosition + content.localPosition)).sqrMagnitude;
                if (d < best) { best = d; nearest = i; }
            }
            return nearest == content.childCount - 1;
        }

        public void ForceUpdateNextItem()
        {
            if (content != null && content.childCount > 1) content.GetChild(0).SetAsLastSibling();
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            onDragBegin.Invoke();
        }
    }
}
