using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 적은 수의 행(content의 자식)을 돌려 쓰며 많은 수의 항목을 보여 주는 ScrollRect.
/// 스크롤 위치가 바뀌어 맨 위 항목 번호가 달라지면 각 행마다 onItemUpdated(행, 실제 번호)를 부른다.
/// </summary>
public class InfiniteScrollRect : ScrollRect
{
    [Serializable] public class ItemUpdatedEvent : UnityEvent<RectTransform, int> { }

    /// <summary>한 번에 만드는 행 수</summary>
    public int viewCount = 6;
    public ItemUpdatedEvent onItemUpdated = new ItemUpdatedEvent();

    public int totalCount { get; private set; }
    public int firstIndex { get; private set; }

    public void OnStart(int viewCount, int totalCount)
    {
        this.viewCount = viewCount;
        this.totalCount = totalCount;
        onValueChanged.RemoveListener(OnScrollMoved);
        onValueChanged.AddListener(OnScrollMoved);
        ResetPosition();
    }

    public void ResetPosition()
    {
        firstIndex = 0;
        normalizedPosition = new Vector2(0f, 1f);
    }

    void OnScrollMoved(Vector2 pos)
    {
        if (null == content) return;
        int rows = content.childCount;
        int range = totalCount - rows;
        if (range <= 0) return;

        float t = vertical ? 1f - pos.y : pos.x;
        int first = Mathf.Clamp(Mathf.RoundToInt(t * range), 0, range);
        if (first == firstIndex) return;

        firstIndex = first;
        for (int i = 0; i < rows; i++)
            onItemUpdated.Invoke(content.GetChild(i) as RectTransform, first + i);
    }
}
