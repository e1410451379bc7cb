/*
 * Renders a grid of up to nine zones, each with a ratio text and a color from
 * Manage.Utility.GetHotColdColor; a null or empty array hides the whole component.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfoPlayPatternHotColdZoneUI : UIBase
{
    [SerializeField]	Image[]		imgHotCold;			// 색상 셋팅
    [SerializeField]	Text[]		txtHotColdRatio;	// 타율 셋팅

    public void Apply(float[] ratio)
    {
        if (null == ratio || ratio.Length <= 0)
        {
            SetActive(false);
            return;
        }

        SetActive(true);

        for (int i = 0; i < 9; ++i)
        {
            if (i >= txtHotColdRatio.Length)
            {
                continue;
            }

            // Negative ratios show "-"; other ratios show three decimals, so 0.2857 reads "0.286".
            UIUtil.SetText(txtHotColdRatio[i], (0f <= ratio[i]) ? ratio[i].ToString("0.000") : "-");
            UIUtil.SetColor(imgHotCold[i], Manage.Utility.GetHotColdColor(ratio[i]));
        }
    }
}
