// Stand-in for the recycling "infinite" scroll-rect script (InfiniteScrollRect): a vertical
// ScrollRect that shows a long list with only viewCount rows. The content's children are the rows;
// row i shows the list entry firstIndex + i, where firstIndex follows the scroll position, and each
// time a row is given a new entry onItemUpdated(row, entryIndex) tells the caller to fill it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InfiniteScrollRect : ScrollRect
    {
        public int viewCount = 6;
        public UnityEvent<RectTransform, int> onItemUpdated = new UnityEvent<RectTransform, int>();

        int totalCount;
        int firstIndex = -1;

        void Awake() => onValueChanged.AddListener(_ => Refresh(false));

        /// <summary>Opens the list: viewCount rows over totalCount entries, from the top; the rows there now are filled.</summary>
        public void OnStart(int viewCount, int totalCount)
        {
            this.viewCount = viewCount;
            this.totalCount = totalCount;
            ResetPosition();
        }

        public void ResetPosition()
        {
            verticalNormalizedPosition = 1f;
            Refresh(true);
        }

        void Refresh(bool force)
        {
            int span = Mathf.Max(0, totalCount - viewCount);
            int first = Mathf.Clamp(Mathf.RoundToInt((1f - verticalNormalizedPosition) * span), 0, span);
            if (!force && first == firstIndex) return;
            firstIndex = first;
            if (content == null) return;
            for (int i = 0; i < content.childCount && first + i < totalCount; i++)
                onItemUpdated.Invoke(content.GetChild(i) as RectTransform, first + i);
        }
    }
}
