/*
 * Shows one reward row: an amount, a localized description from a string ID and an optional
 * percentage bonus.
 */
using UnityEngine;
using UnityEngine.UI;

using Manage;
using Match;

public class MatchRewardItemUI : UIBase
{
    [SerializeField]
    public Text txtCount;

    [SerializeField]
    public Text txtExtraCount;

    [SerializeField]
    public Text txtDesc;

    public System.Action onClickClose;

    public void SetRewardItem(string value, int descTID)
    {
        // The single-value form always hides the bonus text.
        UIUtil.SetActive(this.txtExtraCount, false);

        UIUtil.SetText(this.txtCount, value);

        UIUtil.SetText(this.txtDesc, Manage.Utility.GetString(descTID));
    }

    public void SetRewardItem(string value, int extraValue, int descTID)
    {
        // A bonus of zero or less hides the text; 15 shows "(+15%)".
        bool isShow = extraValue > 0;

        if (isShow)
        {
            UIUtil.SetText(this.txtExtraCount, "(+{0}%)", extraValue);
        }

        UIUtil.SetActive(this.txtExtraCount, isShow);

        UIUtil.SetText(this.txtCount, value);

        UIUtil.SetText(this.txtDesc, Manage.Utility.GetString(descTID));
    }
}
