/*
 * One row in a looping scroll list of search options. It shows a DetailItem's name, keeps its ID
 * for selection lookups and uses a ColorSetter to switch between the active and inactive look.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;
using Auction.Search;

public class AuctionSearchDetailItemUI : UnitLoopScrollItem
{
    //  인덱스
    public int index { get; private set; }

    [SerializeField]
    private Text text_Name = null;

    //  비활성화 표시를 위한 색상
    [SerializeField]
    private ColorSetter colorSetter = null;

    /// <summary>
    /// Copied from the DetailItem passed to the last Apply call.
    /// </summary>
    public long ID { get; private set; }


	///	<summary>
    /// 적용
	/// <summary>
    public void Apply(DetailItem detailItem)
    {
        ID = detailItem.ID;
        UIUtil.SetText(text_Name, detailItem.name);
        // Each Apply starts the row in the inactive color. A caller has to call ApplyColor(true)
        // to mark it active.
        ApplyColor(false);
    }

    ///	<summary>
    /// 색상 조절
	/// <summary>
    public void ApplyColor(bool enabled)
    {
        if (null != colorSetter)
        {
            // Does nothing when no ColorSetter is assigned, so the row keeps its color.
            colorSetter.SetColor(enabled ? ColorSetter.State.ACTIVE : ColorSetter.State.INACTIVE);
        }
    }
}
