/*
 * Shows the two-page result of a weekly tie-break match. The first page is a match-result panel
 * built from GameData.matchDataMgr. The second is a reward page listing the outcome, per-stat
 * records with points, the total, the reward item, the weekly rank and an achievement. Init builds
 * the MatchResultUI once under go_RootResult and resets the step. Apply fills both pages and opens
 * the Result page. OnClickOk moves from Result to Reward and, on the Reward page, raises onClickOk
 * for the owning scene; RewardUI.Apply pushes the weekly data and the MatchReward down into
 * RewardRecordUI and its RewardSlotUI entries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Gong.UI;
using Manage;
using Unit;
using Gong;

public class ChallengeTieBreakWeeklyMatchResultSceneUI : UIBase
{
    /// <summary>
    /// Tracks which page is showing. None is the state after Init or Clear, before Apply has run.
    /// </summary>
    public enum Step {
        None,
        Result,
        Reward
    }

    [Serializable]
    public class RewardRecordUI {
        /// <summary>
        /// Apply reads this by fixed index 0 to 6, so the inspector array needs at least seven
        /// slots. Slot 0 holds the win, lose or draw result.
        /// </summary>
        public RewardSlotUI[] uiSlots;
        
        public void Apply(Challenge.TieBreak.MatchReward reward) {
            // When no record is Win, Lose or Draw, result is null and slot 0 is passed
            // Record.None, which hides it.
            Challenge.TieBreak.MatchRecord result = GetMatchResult(reward.records);
            uiSlots[0].Apply(null == result ? Challenge.Record.None : result.record, result);
            
            // Each stat slot gets its fixed record type even when the records lack it. A null
            // lookup makes the slot show that type with value 0 and 0 points.
            uiSlots[1].Apply(Challenge.Record.Homerun,      GetValue(reward.records, Challenge.Record.Homerun));
            uiSlots[2].Apply(Challenge.Record.RBI,          GetValue(reward.records, Challenge.Record.RBI));
            uiSlots[3].Apply(Challenge.Record.Run,          GetValue(reward.records, Challenge.Record.Run));
            uiSlots[4].Apply(Challenge.Record.Hit,          GetValue(reward.records, Challenge.Record.Hit));
            uiSlots[5].Apply(Challenge.Record.Steal,        GetValue(reward.records, Challenge.Record.Steal));
            uiSlots[6].Apply(Challenge.Record.PStrikeOut,   GetValue(reward.records, Challenge.Record.PStrikeOut));
        }
        
        /// <summary>
        /// A linear scan that returns the first record whose type matches. Later duplicates are
        /// ignored, and null means the type is absent.
        /// </summary>
        private Challenge.TieBreak.MatchRecord GetValue(Challenge.TieBreak.MatchRecord[] records, Challenge.Record type) {
            for(int i = 0; i < records.Length; ++i) {
                if(type == records[i].record) {
                    return records[i];
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// Returns whichever of Win, Lose or Draw comes first in array order.
        /// </summary>
        private Challenge.TieBreak.MatchRecord GetMatchResult(Challenge.TieBreak.MatchRecord[] records) {
            for(int i = 0; i < records.Length; ++i) {
                if(Challenge.Record.Win == records[i].record || Challenge.Record.Lose == records[i].record || Challenge.Record.Draw == records[i].record) {
                    return records[i];
                }
            }
            
            return null;
        }
    }
    
    [Serializable]
    public class RewardSlotUI {
        public UILabel label_Record;
        public UILabel label_Result;
        public GameObject go_This;
        
        public void Apply(Challenge.Record type, Challenge.TieBreak.MatchRecord record) {
            // Reactivating first lets a slot hidden by an earlier None call show again when it is
            // reused.
            SetActive(true);
            
            if(Challenge.Record.None == type) {
                SetActive(false);
                return;
            }
            
            // Example: with no Steal record, the Steal label is built from value 0 and the money
            // text shows 0.
            if(null == record) {
                UIUtil.SetText(label_Record, 	Challenge.Utility.GetTieBreakMatchRecordString(type, 0));
                UIUtil.SetText(label_Result, 	Manage.Utility.GetMoneyText(0));
                
            } else {
                UIUtil.SetText(label_Record,    Challenge.Utility.GetTieBreakMatchRecordString(record.record, record.value));
                UIUtil.SetText(label_Result,    Manage.Utility.GetMoneyText(record.point));
            }
        }

        public void SetActive(bool isActive) {
            UIUtil.SetActive(go_This, isActive);
        }
    }
    
    [Serializable]
    public class RewardUI {
        public Unit.UnitStringUI    stringUIs;
        public UnitItemUI           uiReward;
        
        public UILabel              label_ItemName;
        public UILabel              label_Total;
        public UILabel              label_Rank;
        public UILabel              label_AchieveType;
        public UILabel              label_AchieveValue;
        public RewardRecordUI       uiRecord;

        public GameObject go_This;
        public GameObject go_EmptyReward;

        public void Apply(Challenge.TieBreak.Weekly weeklyMgr, Challenge.TieBreak.MatchReward reward) {
            SetStrings(weeklyMgr);
            SetRecord(reward);
            SetItem(reward);
            SetRank();
            SetAchieve(reward.achieveType, reward.achieveValue);
        }
        
        private void SetStrings(Challenge.TieBreak.Weekly weeklyMgr) {
            // Indices 0 and 1 wrap the weekly content's name in two format strings; the remaining
            // indices take plain string IDs.
            Unit.UnitStringUI.Set(stringUIs, 0, Manage.Utility.GetStringFormat(960540, Manage.Utility.GetString(weeklyMgr.weeklyData.nameID)));
            Unit.UnitStringUI.Set(stringUIs, 1, Manage.Utility.GetStringFormat(960541, Manage.Utility.GetString(weeklyMgr.weeklyData.nameID)));
            Unit.UnitStringUI.Set(stringUIs, 2, 960542);
            Unit.UnitStringUI.Set(stringUIs, 3, 960543);
            Unit.UnitStringUI.Set(stringUIs, 4, 960544);
            Unit.UnitStringUI.Set(stringUIs, 5, 960548);
            Unit.UnitStringUI.Set(stringUIs, 6, 960549);
            Unit.UnitStringUI.Set(stringUIs, 7, 960535);
            Unit.UnitStringUI.Set(stringUIs, 8, 960534);
        }

        private void SetRecord(Challenge.TieBreak.MatchReward reward) {
            if(null != uiRecord) {
                uiRecord.Apply(reward);
            }
            
            // totalPoint is shown whether or not uiRecord exists.
            UIUtil.SetText(label_Total, Manage.Utility.GetMoneyText(reward.totalPoint));
        }
        
        private void SetItem(Challenge.TieBreak.MatchReward reward) {
            if(null == uiReward) {
                return;
            }

            // An invalid reward item swaps the item view for go_EmptyReward and blanks the item
            // name.
            if(null == reward || false == reward.reward.isValid) {
                UIUtil.SetText(label_ItemName, string.Empty);
                UIUtil.SetActive(uiReward,  false);
                UIUtil.SetActive(go_EmptyReward,    true);
                
            } else {
                UIUtil.SetActive(uiReward,  true);
                UIUtil.SetActive(go_EmptyReward,    false);
    			UIUtil.SetText(label_ItemName, reward.reward.itemData.nameStringTID);
                uiReward.Apply(reward.reward, UnitItemUI.NameType.xCOUNT);
            }
        }
        
        private void SetRank() {
            // The rank is read from the ChallengeManager user info at apply time rather than
            // passed in, and is formatted with money grouping.
            UIUtil.SetText(label_Rank, Manage.Utility.GetStringFormat(960547, Manage.Utility.GetMoneyText(Singleton<ChallengeManager>.Inst.userInfo.weeklyRank)));
        }
        
        private void SetAchieve(Challenge.Record type, int value) {
            UIUtil.SetText(label_AchieveType,   Challenge.Utility.GetAchievementName((int)type));
            UIUtil.SetText(label_AchieveValue,  Manage.Utility.GetMoneyText(value));
        }

        public void SetActive(bool isActive) {
            UIUtil.SetActive(go_This, isActive);
        }
    }
    
    //===========================================================
	//  < Field >
	//===========================================================
    [SerializeField]
    private GameObject              go_RootResult;
    
    [SerializeField]
    private GameObject              go_Result;
    
    [SerializeField]
    private RewardUI                uiReward;

    /// <summary>
    /// Created at runtime by Init rather than serialized; isVaild reports whether it exists.
    /// </summary>
    private MatchResultUI           uiMatchResult;

    private Step                    step;

    //===========================================================
	//  < Action >
	//===========================================================
    public System.Action    onClickOk;
    
    
    //===========================================================
	//  < Property >
	//===========================================================
    private ChallengeManager        challengeMgr { get { return Singleton<ChallengeManager>.Inst; } }

    private Challenge.TieBreak.Weekly weekly { get { return challengeMgr.exInningMgr.weekly; } }
    
    private bool    isVaild             { get { return (null != uiMatchResult) ? true : false; } }

    //===========================================================
	//  < Method >
	//===========================================================
    //---------------------------------------------------------------------------------------
	//  UIBase
	//---------------------------------------------------------------------------------------
    public override void Init() {
        base.Init();
      
        if(null != go_RootResult) {
            if(false == isVaild) {
                // Built only when absent, so repeated Init calls reuse one instance. Clear drops
                // it, so the next Init builds a fresh one.
                uiMatchResult   = MakeUI<MatchResultUI>(go_RootResult, new UIResc(9004), true, false);
            }
        }

        if(null != uiMatchResult) {
            uiMatchResult.Init();
        }

        step = Step.None;
    }
    
    public override void Clear() {
        if(null != uiMatchResult) {
            uiMatchResult.Clear();
            uiMatchResult = null;
        }

        // Resetting step lets the next Apply's SetStep(Result) get past its same-step check and
        // show the page again.
        step = Step.None;

        base.Clear();
    }

    /// <summary>
    /// 경기 결과 표시
    /// </summary>
    public void Apply() {
        if(null != uiMatchResult) {
            uiMatchResult.SetResult(GameData.matchDataMgr);
        }
        
        if(null != uiReward) {
            // The reward page is filled now, while hidden, so switching to it later only toggles
            // visibility.
            uiReward.Apply(weekly, weekly.matchReward);
        }

        SetStep(Step.Result);
    }
    
    private void SetStep(Step step) {
        // An unchanged step is skipped. Otherwise both pages are hidden and only the chosen one is
        // shown, so None leaves both hidden.
        if(this.step == step) {
            return;
        }
        
        this.step = step;

        UIUtil.SetActive(go_Result,   false);
        if(null != uiReward) {
            uiReward.SetActive(false);
        }

        switch(step) {
        case Step.Result:
            UIUtil.SetActive(go_Result,   true);
            break;

        case Step.Reward:
            if(null != uiReward) {
                uiReward.SetActive(true);
            }
            break;
        }
    }
    
    public void OnClickOk() {
        // Example: after Apply the step is Result, the first OK switches to Reward, and the second
        // OK raises onClickOk. From None, the first OK also goes to Reward.
        if(Step.Reward == step) {
            if(null != onClickOk) {
                onClickOk();
            }
        } else {
            SetStep(Step.Reward);
        }
    }

}
