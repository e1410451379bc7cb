using UnityEngine;

/// <summary>색상 ID로 ContentsColorTBL의 색을 찾는다.</summary>
public static class ColorRegister
{
    public static Color GetColor(int colorID)
    {
        return ContentsColorTBL.GetColor(colorID);
    }
}
