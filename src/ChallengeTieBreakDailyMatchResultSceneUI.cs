/*
 * Result screen for a daily inning match, shown in two steps. Apply fills the match result view
 * and the reward panel and shows the result step; the first OK switches to the reward step, and
 * the second OK raises onClickOk. MatchResultUI is instantiated from a resource under
 * go_RootResult during Init and released on Clear. The reward panel lists the match outcome, six
 * fixed record types with their points and the total, plus either the earned item or an
 * empty-reward notice.
 */
using Utility = Manage.Utility;
using UnityEngine;
using UnityEngine.UI;
using Gong.UI;

/// <summary>
/// UI - 이닝 대결 매치 결과
/// </summary>
public class ChallengeTieBreakDailyMatchResultSceneUI : UIBase
{
    [SerializeField] GameObject   go_RootResult = null;
    [SerializeField] GameObject   go_Result     = null;
    [SerializeField] RewardUI     uiReward      = null;

    private MatchResultUI         uiMatchResult = null;
    private Step                  step          = Step.None;

    public System.Action          onClickOk     = null;

    private Challenge.TieBreak.Daily dailyMgr { get { return ChallengeManager.Inst.exInningMgr.daily; } }

    #region protected Method

    /// <summary>
    /// True once the MatchResultUI instance exists; Init uses it to avoid creating a second one.
    /// </summary>
    private bool isVaild	{ get { return null != uiMatchResult ? true : false; } }

    #endregion

    #region protected method

    public override void Init()
    {
        base.Init();

        if (null != go_RootResult && !isVaild)
        {
            // Created only when absent; Clear drops it, so the next Init builds a fresh one.
            uiMatchResult = MakeUI<MatchResultUI>(go_RootResult, new UIResc(9004), true, false);
        }

        if(null != uiMatchResult)
        {
            uiMatchResult.Init();
        }

        // Reset to None so the later SetStep(Step.Result) is not skipped by the same-step guard.
        step = Step.None;
    }

    public override void Clear()
    {
        if (null != uiMatchResult)
        {
            uiMatchResult.Clear();
            uiMatchResult = null;
        }

        step = Step.None;

        base.Clear();
    }

    #endregion

    #region public method

    public void Apply()
    {
        if(null != uiMatchResult)
        {
            // The match view reads GameData.matchDataMgr, while the reward panel reads the daily
            // manager.
            uiMatchResult.SetResult(GameData.matchDataMgr);
        }

        if(null != uiReward)
        {
            uiReward.Apply(dailyMgr);
        }

        SetStep(Step.Result);
    }

    private void SetStep(Step step)
    {
        // Repeating the current step does nothing; otherwise both sections are hidden first and
        // only the one for the new step is shown, so None shows neither.
        if (this.step == step) { return; }
        
        this.step = step;

        UIUtil.SetActive(go_Result, false);
        if(null != uiReward) { uiReward.SetActive(false); }

        switch(step)
        {
            case Step.Result: UIUtil.SetActive(go_Result, true);break;
            case Step.Reward: if (null != uiReward) { uiReward.SetActive(true); }break;
        }
    }

	#endregion

    #region EventHandler & Event method

    public void OnClickOk()
    {
        // The first OK advances to the reward step; only a press while already on it hands control
        // to onClickOk.
        if (Step.Reward == step)
        {
            if(null != onClickOk) { onClickOk(); }
        }
        else
        {
            SetStep(Step.Reward);
        }
    }

    #endregion

    [System.Serializable]
    public class RewardRecordUI
    {
        public RewardSlotUI[] uiSlots;

        public void Apply(Challenge.TieBreak.MatchReward reward)
        {
            // Slot 0 shows the first Win, Lose or Draw record and is hidden when there is none;
            // slots 1 to 6 show fixed record types, so uiSlots needs at least seven entries.
            var matchResult = GetMatchResult(reward.records);

            uiSlots[0].Apply(null != matchResult ? matchResult.record : Challenge.Record.None  , matchResult);
            uiSlots[1].Apply(Challenge.Record.Homerun   , GetValue(reward.records, Challenge.Record.Homerun));
            uiSlots[2].Apply(Challenge.Record.RBI       , GetValue(reward.records, Challenge.Record.RBI));
            uiSlots[3].Apply(Challenge.Record.Run       , GetValue(reward.records, Challenge.Record.Run));
            uiSlots[4].Apply(Challenge.Record.Hit       , GetValue(reward.records, Challenge.Record.Hit));
            uiSlots[5].Apply(Challenge.Record.Steal     , GetValue(reward.records, Challenge.Record.Steal));
            uiSlots[6].Apply(Challenge.Record.PStrikeOut     , GetValue(reward.records, Challenge.Record.PStrikeOut));
        }

        /// <summary>
        /// Returns the first record of the given type, or null when absent, which the slot shows as
        /// value 0 and 0 points.
        /// </summary>
        private Challenge.TieBreak.MatchRecord GetValue(Challenge.TieBreak.MatchRecord[] records, Challenge.Record type)
        {
            for(int i = 0; i < records.Length; i++)
            {
                if (type == records[i].record)
                {
                    return records[i];
                }
            }

            return null;
        }

        private Challenge.TieBreak.MatchRecord GetMatchResult(Challenge.TieBreak.MatchRecord[] records)
        {
            var getRecords = new Challenge.Record[3] { Challenge.Record.Win, Challenge.Record.Lose, Challenge.Record.Draw };

            for(int i = 0; i < records.Length; i++)
            {
                if (records[i].record == getRecords[0] || records[i].record == getRecords[1] || records[i].record == getRecords[2])
                {
                    return records[i];
                }
            }

            return null;
        }
    }

    [System.Serializable]
    public class RewardSlotUI
    {
        public UILabel label_Record;
        public UILabel label_Result;
        public GameObject go_This;

        public void Apply(Challenge.Record type, Challenge.TieBreak.MatchRecord record)
        {
            // Activated first so a slot hidden on an earlier Apply becomes visible again;
            // Record.None then hides it.
            SetActive(true);

            if(type == Challenge.Record.None)
            {
                SetActive(false);
            }
            else if(null == record)
            {
                UIUtil.SetText(label_Record, Challenge.Utility.GetTieBreakMatchRecordString(type, 0));
                UIUtil.SetText(label_Result, Utility.GetMoneyText(0));
            }
            else
            {
                UIUtil.SetText(label_Record, Challenge.Utility.GetTieBreakMatchRecordString(record.record, record.value));
                UIUtil.SetText(label_Result, Utility.GetMoneyText(record.point));
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    [System.Serializable]
    public class RewardUI
    {
        public Unit.UnitStringUI    stringUIs;

        public Unit.UnitItemUI  uiReward;
        public UILabel          label_ItemName;
        public UILabel          label_Total;
        public UILabel          label_EmptyReward   = null;
        public RewardRecordUI   uiRecord;
        public GameObject       go_RewardEmpty      = null;
        public GameObject       go_This;

        public void Apply(Challenge.TieBreak.Daily dailyMgr)
        {
            SetStrings(dailyMgr);
            SetRecord(dailyMgr.matchReward);
            SetItem(dailyMgr.matchReward);
        }

        private void SetStrings(Challenge.TieBreak.Daily dailyMgr)
        {
            Unit.UnitStringUI.Set(stringUIs, 0, Utility.GetStringFormat(960540, Utility.GetString(dailyMgr.dailyData.nameID))); //{0} 대결에서 한 번의 경기로 승리한 경우
            Unit.UnitStringUI.Set(stringUIs, 1, Utility.GetStringFormat(960541, Utility.GetString(dailyMgr.dailyData.nameID))); //함정으로 대결에서 한 번의 경기로 승리한 보상
            Unit.UnitStringUI.Set(stringUIs, 2, 960542); // 경기 성적에 따른 획득 재화
            Unit.UnitStringUI.Set(stringUIs, 3, 960543); // 경기 성적
            Unit.UnitStringUI.Set(stringUIs, 4, 960544); // 합계
            Unit.UnitStringUI.Set(stringUIs, 5, 960535); // 아이템을 이미 획득했습니다.
        }

        private void SetRecord(Challenge.TieBreak.MatchReward reward)
        {
            if(null != uiRecord)
            {
                uiRecord.Apply(reward);
            }

            // The total comes from reward.totalPoint rather than being summed from the slots.
            UIUtil.SetText(label_Total, Utility.GetMoneyText(reward.totalPoint));
        }

        private void SetItem(Challenge.TieBreak.MatchReward reward)
        {
            if (null == uiReward) { return; }

            // Without a valid item, the item view and its name are cleared and the empty panel is
            // shown; which notice appears depends on whether today's reward was already received.
            if (null == reward || !reward.reward.isValid)
            {
                UIUtil.SetText(label_ItemName, string.Empty);
                UIUtil.SetActive(uiReward, false);
                UIUtil.SetActive(go_RewardEmpty, true);

                UIUtil.SetText(label_EmptyReward, (!reward.isRecvReward) ? 960534 : 960533); // "승리가 필요 합니다." : "오늘 보상은 이미 수령하였습니다."
            }
            else
            {
                UIUtil.SetActive(uiReward, true);
                UIUtil.SetActive(go_RewardEmpty, false);

                UIUtil.SetText(label_ItemName, reward.reward.itemData.nameStringTID);
                uiReward.Apply(reward.reward, Unit.UnitItemUI.NameType.xCOUNT);
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    /// <summary>
    /// None is the reset state; SetStep shows no section for it.
    /// </summary>
    public enum Step
    {
        None,
        Result,
        Reward,
    }
}
