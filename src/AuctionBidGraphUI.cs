/*
 * Shows three auction prices (maximum, average and minimum) as bars scaled against the maximum,
 * each with the price as text. The outer Apply passes the maximum as the scale to all three nested
 * GraphUI entries, so the maximum bar is always full and the others show their share of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AuctionBidGraphUI : UIBase
{
    /// <summary>
    /// One bar-and-label pair; either widget may be left unassigned, and then that part is skipped.
    /// </summary>
    [System.Serializable]
    public class GraphUI
    {
        /// <summary>
        /// 슬라이더 그래프 UI
        /// <summary>
        public Slider slider_Graph = null;

        /// <summary>
        /// 값 텍스트
        /// <summary>
        public Text text_Value = null;


        /// <summary>
        /// 값 갱신
        /// <summary>
        public void Apply(long curPrice, long maxPrice)
        {
            if (null != slider_Graph)
            {
                // A non-positive price or scale hides the bar instead of dividing by zero or
                // showing a negative fill. The text below is still written, so a price of 0 shows
                // its text with no bar.
                if (0 < curPrice && 0 < maxPrice)
                {
                    // Worked example: cur 150 and max 600 give a fill of 0.25. A cur above max
                    // gives a value over 1, which the Unity Slider clamps to its max value.
                    float val = (float)curPrice / (float)maxPrice;
                    UIUtil.SetActive(slider_Graph, true);
                    slider_Graph.value = val;
                }
                else
                {
                    UIUtil.SetActive(slider_Graph, false);
                }
            }

            if (null != text_Value)
            {
                UIUtil.SetText(text_Value, Manage.Utility.GetNumberString(curPrice));
            }
        }
    }


    /// <summary>
    /// 그래프 UI
    /// <summary>
    [SerializeField]
    private GraphUI uiGraphMax = null;

    [SerializeField]
    private GraphUI uiGraphAvg = null;

    [SerializeField]
    private GraphUI uiGraphMin = null;



    ///	<summary>
    /// 데이터 갱신
    /// <summary>
    public void Apply(long maxPrice, long avgPrice, long minPrice)
    {
        // Example: max 1000, avg 400 and min 100 give fills of 1.0, 0.4 and 0.1.
        if (null != uiGraphMax)
            uiGraphMax.Apply(maxPrice, maxPrice);
        if (null != uiGraphAvg)
            uiGraphAvg.Apply(avgPrice, maxPrice);
        if (null != uiGraphMin)
            uiGraphMin.Apply(minPrice, maxPrice);
    }
}
