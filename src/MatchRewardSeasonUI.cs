/*
 * Shows a single-game season result popup: both teams' marks and scores, a result label colored by
 * outcome, and the name and count of one reward item. Callers fill a SetInfo and pass it to Apply,
 * which draws the result and then the reward. Shuts and OnClickClose both hide the popup, and
 * Shuts also plays the cancel sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Unit;
using Items;

public class MatchRewardSeasonUI : UIBase
{
    #region Class

    [System.Serializable]
    public class TeamScore
    {
        public UnitTeamUI unit_team;
        public ColorSetter colorSetter;
        public Text text_Score;
        /// <summary>
        /// WIN colors the row Custom0, while DRAW and LOSE share Custom1. Each part is skipped when
        /// unassigned.
        /// </summary>
        public void Apply(int teamTID, int teamScore, Result res) {
            if (null != this.unit_team)
            {
                this.unit_team.SetTeamMarkByTeamTID(teamTID);
            }

            if (null != this.text_Score)
            {
                UIUtil.SetText(this.text_Score, teamScore.ToString());
            }

            if (null != this.colorSetter)
            {
                this.colorSetter.SetColor((int) res == (int)Result.WIN ? ColorSetter.State.Custom0 : ColorSetter.State.Custom1);
            }
        }
    }

    public enum Result
    {
        WIN,    // 승리
        DRAW,   // 비김
        LOSE,   // 패배
    }

    public class SetInfo
    {
        public int awayTeamTID;    
        public int awayScore;      

        public int homeTeamTID;    
        public int homeScore;      


        public bool isUserAway;    //away 팀이 유저팀인지 1군 팀인지..
        public List<ItemUnit> rewardItems = new List<ItemUnit>();   // 보상 아이템 지급결과 군단전 말고는 보상이 다 아이템 형태이다.

        /// <summary>
        /// Zeroes both teams and recreates the reward list if missing before clearing it, so
        /// afterwards the list is non-null and empty.
        /// </summary>
        public void Reset()
        {
            this.awayTeamTID = 0;
            this.awayScore = 0;

            this.homeTeamTID = 0;
            this.homeScore = 0;

            this.isUserAway = false;

            if (null == this.rewardItems)
            {
                this.rewardItems = new List<ItemUnit>();
            }
            if (null != this.rewardItems)
            {
                this.rewardItems.Clear();
            }
        }

        /// <summary>
        /// Judged from the first argument's side: (3, 1) is WIN, (1, 3) is LOSE and equal scores
        /// are DRAW.
        /// </summary>
        public Result GetResult(int userScore,int otherScore)
        {
            if (userScore > otherScore)
            {
                return Result.WIN;
            }
            else if (userScore < otherScore)
            {
                return Result.LOSE;
            }
            else
            {
                return Result.DRAW;
            }
        }
    }

    #endregion

    [SerializeField]
    UnitStringUI unit_Strings;

    [SerializeField]
    TeamScore awayScoreUI;
    [SerializeField]
    TeamScore homeScoreUI;

    [SerializeField]
    Text text_Result;
    [SerializeField]
    ColorSetter cs_Result;


    [SerializeField]
    Text text_Reward;

    SetInfo mSetInfo;  // 모드 정보

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Plays the cancel sound, hides the popup and always reports the request as handled.
    /// </summary>
    public override bool Shuts()
    {
        OnCancelSound();
        ClosePopup();
        return true;
    }

    private void InitString()
    {
        UnitStringUI.Set(this.unit_Strings, 0, 0);
    }

    /// <summary>
    /// A null SetInfo is stored, but nothing is redrawn.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        this.mSetInfo = setInfo;
        if (null == setInfo)
        {
            return;
        }

        ApplyResult();
        ApplyReward();
    }

    void ApplyResult()
    {
        // userRes is the away side's outcome and otherRes the home side's; winRes takes the one
        // that belongs to the user, per isUserAway. Example: away 2, home 5, user at home gives
        // userRes LOSE, otherRes WIN, winRes WIN.
        Result userRes = this.mSetInfo.GetResult(this.mSetInfo.awayScore, this.mSetInfo.homeScore);
        Result otherRes = this.mSetInfo.GetResult(this.mSetInfo.homeScore, this.mSetInfo.awayScore);
        Result winRes = this.mSetInfo.isUserAway ? userRes : otherRes;

        if (null != this.awayScoreUI)
        {
            this.awayScoreUI.Apply(this.mSetInfo.awayTeamTID, this.mSetInfo.awayScore, userRes);
        }
        if (null != this.homeScoreUI)
        {
            this.homeScoreUI.Apply(this.mSetInfo.homeTeamTID, this.mSetInfo.homeScore, otherRes);
        }

        if (null != this.text_Result)
        {
            // The label is the enum name itself, such as WIN.
            UIUtil.SetText(this.text_Result, winRes.ToString());
        }
        if (null != this.cs_Result)
        {
            switch (winRes)
            {
                case Result.WIN:
                    this.cs_Result.SetColor(ColorSetter.State.Custom0);
                    break;
                case Result.DRAW:
                    this.cs_Result.SetColor(ColorSetter.State.Custom1);
                    break;
                case Result.LOSE:
                    this.cs_Result.SetColor(ColorSetter.State.Custom2);
                    break;
            }
        }
    }

    void ApplyReward()
    {
        if (null == this.text_Reward)
        {
            return;
        }

        // Only the first reward item is shown, so rewardItems needs at least one entry whenever
        // text_Reward is assigned.
        ItemUnit item = this.mSetInfo.rewardItems[0];

        UIUtil.SetText(this.text_Reward,Items.Utility.GetItemNameWithCount(item.itemTID,item.itemCount));
    }

    void ClosePopup()
    {
        this.SetActive(false);
    }

    public void OnClickClose()
    {
        ClosePopup();
    }

    public void OnOkSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

    }
}
