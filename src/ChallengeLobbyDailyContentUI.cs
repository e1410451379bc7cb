/*
 * Lobby entry for one daily challenge. Apply fills the title and reward state from a DailyBase and
 * stores its content tID, and OnClickContent passes that tID to the onClickContent callback.
 */
using System;
using Unit;
using UnityEngine;
using UnityEngine.UI;
using Gong.UI;

public class ChallengeLobbyDailyContentUI : UIBase
{
    [SerializeField] private UnitStringUI    stringUI = null;
    [SerializeField] private Text            text_Title = null;
    [SerializeField] private UILabel         label_RewardState = null;

    public int contentTID = 0;
    public Action<int> onClickContent = null;

    public void Apply(Challenge.DailyBase dailyBase)
    {
        if (null != stringUI)
        {
            stringUI.Apply();
        }

        // Reads dailyBase.info, which DailyContentList.Set must fill first. Otherwise contentTID
        // is 0 and the reward shows as not received.
        this.contentTID = dailyBase.info.contentTID;

        UIUtil.SetText(text_Title, Challenge.Utility.GetContentName(Challenge.Mode.Daily, dailyBase.info.contentTID));
        // Both the text and its color depend on isReciveReward: a received reward uses the Press
        // color state, an unreceived one uses Normal.
        UIUtil.SetText(label_RewardState, (dailyBase.info.isReciveReward) ? 960017 : 960016); //획득/미 획득
        ColorUnitUtility.SetColorUnit(label_RewardState, (dailyBase.info.isReciveReward) ? ColorUnit.State.Press : ColorUnit.State.Normal);
    }

    public void OnClickContent()
    {
        // Does nothing when no callback is assigned.
        if (null != onClickContent)
        {
            onClickContent(contentTID);
        }
    }
}
