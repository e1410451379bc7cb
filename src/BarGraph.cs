using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 값을 min~max 사이의 비율(0~1)로 막대(fill 이미지)에 그리고 숫자를 글자로 보인다.
/// 색은 같은 오브젝트의 ColorSetter로 바꾼다.
/// </summary>
public class BarGraph : MonoBehaviour
{
    [SerializeField] protected Image image_Fill = null;
    [SerializeField] protected Text text_Value = null;

    /// <summary>막대의 채움 비율. max를 넘는 값도 1.</summary>
    public float value { get; private set; }

    public void SetValue(float min, float max, int val)
    {
        value = max > min ? Mathf.Clamp01((val - min) / (max - min)) : 0f;
        if (null != image_Fill) image_Fill.fillAmount = value;
        if (null != text_Value) text_Value.text = val.ToString();
    }

    public void SetColor(ColorSetter.State state)
    {
        ColorSetter.SetColor(gameObject, state);
    }
}

/// <summary>색을 Gong.UI.ColorUnit으로 바꾸는 BarGraph</summary>
public class BarGraphEx : BarGraph
{
    public void SetColor(Gong.UI.ColorUnit.State state)
    {
        Gong.UI.ColorUnit.SetColor(this, state);
    }
}
