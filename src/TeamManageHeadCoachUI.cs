/*
 * Shows the current head coach, or an empty slot with the recruit cost, and counts down the
 * coach's remaining time. Apply picks the layout from info.isVaild. In the empty case it clears
 * isAbleCoach and shows the cost for row 1; in the valid case it stores the timer and fills the
 * name, grade, team, stat pages and card. While isAbleCoach is set, Update rewrites the remaining
 * time every frame and raises onExpireCoach once the timer expires. The owning scene supplies
 * onClickPick and onExpireCoach.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class TeamManageHeadCoachUI : UIBase
{
    [System.Serializable]
    public class CoachInfoUI
    {
        public Text text_Grade;
        public Text text_Name;
        public Unit.UnitTeamUI uiTeam;

        /// <summary>
        /// A null coachInfo only dashes the grade and name; the team display keeps whatever it
        /// showed last.
        /// </summary>
        public void Apply(MyClub.TeamHeadCoach info)
        {
            if( info.coachInfo != null )
            {
                UIUtil.SetText(text_Grade, MyClubHeadCoachGradeTBL.GetGradeNameID(info.coachInfo.grade));
                UIUtil.SetText(text_Name, info.coachInfo.name);

                if (null != uiTeam)
                    uiTeam.Apply(info.coachInfo.teamTID);
            }
            else
                SetDefault();
        }

        private void SetDefault()
        {
            UIUtil.SetText(text_Grade, "-");
            UIUtil.SetText(text_Name, "-");
        }
    }

    [System.Serializable]
    public class CoachMoneyUI
    {
        public Text text_Money;
        public Image image_Icon;

        /// <summary>
        /// Uses cost row 1 when isEmpty is true and row 2 otherwise; for example, isEmpty true
        /// reads row 1 and formats its cost with string 930128. A missing row shows "-" and hides
        /// the icon.
        /// </summary>
        public void Apply(bool isEmpty)
        {
            MyClubHeadCoachCostData coachCost = MyClubHeadCoachCostTBL.GetData(isEmpty ? 1 : 2);

            if(coachCost != null)
            {
                SetMoneyValue(isEmpty, coachCost);
                SetMoneyIcon(coachCost);
            }
            else
            {
                UIUtil.SetText(text_Money, "-");
                UIUtil.SetActive(image_Icon, false);
            }
        }

        private void SetMoneyValue(bool isEmpty, MyClubHeadCoachCostData data)
        {
            UIUtil.SetText(text_Money,
                Utility.GetStringFormat(!isEmpty ? 930129 : 930128, Utility.GetMoneyText(data.costValue)));
        }

        private void SetMoneyIcon(MyClubHeadCoachCostData data)
        {
            UIUtil.SetActive(image_Icon, true);
            Utility.SetMoneyIcon(image_Icon, data.costType, true);
        }
    }

    [SerializeField] private Unit.UnitStringUI stringUIs = null;

    [SerializeField] private CoachInfoUI uiCoachInfo = null;
    [SerializeField] private TeamManageHeadCoachAdjustUI uiStatAdjust = null;

    [SerializeField] private GameObject go_coachBase = null;
    [SerializeField] private GameObject go_coachPlayer = null;
    [SerializeField] private GameObject go_coachStat = null;
    [SerializeField] private GameObject go_RemainTimer = null;
    [SerializeField] private GameObject go_Empty = null;
    [SerializeField] private CoachMoneyUI uiCoachMoney = null;

    [SerializeField] private Text[] text_Timer = null;
    [SerializeField] private Text text_RemainTime = null;

    [SerializeField] private GameObject go_CardRoot = null;

    [SerializeField] private CanvasGroup cg_Stat = null;
    [SerializeField] private GameObject go_TopBar = null;
    [SerializeField] private GameObject go_MiddleBar = null;
    [SerializeField] private GameObject go_BottomBar = null;
    [SerializeField] private GameObject go_cardLight = null;
    [SerializeField] private GameObject go_cardDummy = null;
    [SerializeField] private GameObject go_topBarGroupText = null;
    [SerializeField] private GameObject go_middleBarGroupText = null;

    // events
    public System.Action onClickPick = null;
    public System.Action onExpireCoach = null;

    // current
    private ExpireTimer remainTimer = null;
    private bool isAbleCoach = false;

    private CoachCard uiCard = null;

    public override void Init()
    {
        base.Init();
        SetStaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Writes fixed string IDs into string slots 0 to 7 once, at Init; slots 6 and 7 share the same
    /// ID.
    /// </summary>
    private void SetStaticUIs()
    {
        Unit.UnitStringUI.Set(stringUIs, 0, 930544);
        Unit.UnitStringUI.Set(stringUIs, 1, 930545);
        Unit.UnitStringUI.Set(stringUIs, 2, 930546);
        Unit.UnitStringUI.Set(stringUIs, 3, 930547);

        Unit.UnitStringUI.Set(stringUIs, 4, 930342);
        Unit.UnitStringUI.Set(stringUIs, 5, 930107);

        Unit.UnitStringUI.Set(stringUIs, 6, 930101);
        Unit.UnitStringUI.Set(stringUIs, 7, 930101);
    }

    /// <summary>
    /// isAbleCoach is cleared before the callback runs, so the event fires once per valid Apply
    /// even though the timer stays expired on later frames.
    /// </summary>
    private void Update()
    {
        if (isAbleCoach)
        {
            SetRemainTimer();
            if( remainTimer.isExpire )
            {
                isAbleCoach = false;
                if (onExpireCoach != null)
                    onExpireCoach();
            }
        }
    }

    /// <summary>
    /// The valid branch reads info.coachInfo.TID for the card, so a valid info must carry a
    /// coachInfo.
    /// </summary>
    public void Apply( MyClub.TeamHeadCoach info )
    {
        if(info.isVaild == false)
        {
            // isAbleCoach is cleared here, so Update stops polling any timer left from an
            // earlier valid Apply.
            isAbleCoach = false;
            NullSetting(true);
            SetMoneyDesc(true);
        }
        else
        {
            isAbleCoach = true;
            remainTimer = info.remainTime;

            NullSetting(false);
            SetMoneyDesc(false);

            if (uiCoachInfo != null)
                uiCoachInfo.Apply(info);

            if (null != uiStatAdjust)
                uiStatAdjust.Apply(info);


            SetCoachCard(info.coachInfo.TID);
        }
    }

    private void SetMoneyDesc(bool isEmpty)
    {
        if (uiCoachMoney != null)
            uiCoachMoney.Apply(isEmpty);
    }

    /// <summary>
    /// Turns the coach objects on and the empty placeholder off, or the reverse. Both branches
    /// blank the stat values. The stat group is drawn at 0.298 alpha when empty and fully opaque
    /// otherwise. The Unity object check on uiStatAdjust also rejects destroyed components, and
    /// cg_Stat is only touched when that check passes.
    /// </summary>
    private void NullSetting(bool isEmpty)
    {
        UIUtil.SetActive(go_coachPlayer, !isEmpty);
        UIUtil.SetActive(go_coachBase, !isEmpty);
        UIUtil.SetActive(go_RemainTimer, !isEmpty);
        UIUtil.SetActive(go_Empty, isEmpty);
        UIUtil.SetActive(go_CardRoot, !isEmpty);

        UIUtil.SetActive(go_cardLight, !isEmpty);
        UIUtil.SetActive(go_cardDummy, !isEmpty);
        UIUtil.SetActive(go_topBarGroupText, !isEmpty);
        UIUtil.SetActive(go_middleBarGroupText, !isEmpty);

        if (isEmpty)
        {
            if (uiStatAdjust)
            {
                uiStatAdjust.EmptyStatValues();
                cg_Stat.alpha = 0.298f;
            }
        }
        else
        {
            if (uiStatAdjust)
            {
                uiStatAdjust.EmptyStatValues();
                cg_Stat.alpha = 1f;
            }
        }
    }

    private void SetRemainTimer()
    {
        UIUtil.SetText(text_RemainTime, Utility.ToExpireTimerString(remainTimer));
    }

    /// <summary>
    /// Expects text_Timer to hold at least three texts, for hours, minutes and seconds.
    /// </summary>
    private void SetRemainTime()
    {
        UIUtil.SetText(text_Timer[0], remainTimer.hours);
        UIUtil.SetText(text_Timer[1], remainTimer.minutes);
        UIUtil.SetText(text_Timer[2], remainTimer.seconds);
    }

    /// <summary>
    /// The card is created under go_CardRoot on first use and reused afterwards, only switching the
    /// coach it shows.
    /// </summary>
    private void SetCoachCard(int coachTID)
    {        
        if (uiCard == null)
            uiCard = MyClub.Utility.CreateCoachCard(coachTID, go_CardRoot);
        else if (uiCard != null)
            uiCard.SetCoach(coachTID);     
    }

    public void OnClickPick()
    {
        if (onClickPick != null)
            onClickPick();
    }
}
