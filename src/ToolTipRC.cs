using UnityEngine;
using UnityEngine.UI;

/// <summary>설명 글을 보이는 툴팁 상자. pivot은 상자가 붙는 모서리.</summary>
public class ToolTipRC : MonoBehaviour
{
    public enum Pivot { LeftTop, RightTop, RightBottom }

    [SerializeField] Text text_Desc = null;

    public Pivot pivot = Pivot.LeftTop;

    /// <summary>글을 비우고 닫힌 상태로 시작한다.</summary>
    public void Init()
    {
        SetDesc(string.Empty);
        UIUtil.SetActive(gameObject, false);
    }

    public void SetDesc(string desc)
    {
        UIUtil.SetText(text_Desc, desc);
    }
}
