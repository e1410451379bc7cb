/*
 * Draws the recruit screen's slot list, scouter text and tooltip, and relays slot clicks to the
 * owning scene through public Action fields. Apply re-arms two once-only flags from the current
 * staff and FA data. Update then refreshes the scouter countdown every frame and handles each
 * expiry once: for the scouter it clears the coach and redraws, and for the FA timer it calls
 * onExpirePlayer. SetSlots gives the slot UIs their click handlers, which forward to the matching
 * public actions.
 */
using Manage;
using System;
using UnityEngine;
using UnityEngine.UI;


// 영입
public class MyClubRecruitFAPlayerSceneUI : UIBase
{
    public Action onExpireStaff;
    public Action onExpirePlayer;
    public Action onClickStaff;
    public Action<MyClub.RecruitFASlot> onClickRecruit;
    public Action<MyClub.RecruitFASlot> onClickOpen;
    public Action<MyClubSubScene.Type> onClickTab;

    [SerializeField]
    private Unit.UnitStringUI stringUIs;

    [SerializeField]
    MyClubRecruitFAPlayerSlotUI[]       uiSlots;            // 드로빈 슬롯들
    [SerializeField]
    ToolTipUI                           uiToolTip;          // 툴팁창

    [SerializeField]
    Text                                text_Staff;         // 스카우트 팀원

    /// <summary>
    /// Starts true, so the scouter countdown is not checked until Apply sees a valid scouter.
    /// </summary>
    bool                                isExpireStaff = true;           // 작업실 팀원 만료 여부
    bool                                isExpirePlayer;         // 드로빈 시간 초과여부


    private MyClubManager               myClubMgr       { get { return Singleton<MyClubManager>.Inst; } }
    private MyClub.RecruitFAData        faMgr           { get { return myClubMgr.faData; } }
    private MyClub.TeamStaffInfo        staffInfo       { get { return myClubMgr.teamStaff.scouter; } }

    public override void Init()
    {
        base.Init();

        // Every slot is initialised up front, including ones that SetSlots later hides.
        for (int i = 0; i < uiSlots.Length; ++i)
        {
            uiSlots[i].Init();
        }

        if (null != uiToolTip)
        {
            uiToolTip.Init();    
        }

        SetStaticUIs();
    }

    private void SetStaticUIs()
    {
        Unit.UnitStringUI.Set(stringUIs, 0, 930711);
        Unit.UnitStringUI.Set(stringUIs, 1, 930038);
    }
    void Update()
    {
        // 팀원 만료
        if (isExpireStaff == false && staffInfo != null && staffInfo.isVaild == true)
        {
            if (isExpireStaff == false)
            {
                SetStaff();

                // 팀원 만료
                if (staffInfo.remainTimer.isExpire)
                {
                    // Set before clearing so the expiry is handled once; Apply re-arms it only if
                    // the scouter is still valid.
                    isExpireStaff = true;
                    myClubMgr.ClearTrainingCoach();
                    Apply(staffInfo, faMgr);
                }

            }
        }

        // 드로빈 완료
        if( isExpirePlayer == false && faMgr.expireTimer.isExpire == true)
        {
            // The flag is set only after the callback has run, so with no listener this check
            // repeats every frame.
            if(onExpirePlayer != null)
            {
                onExpirePlayer();
                isExpirePlayer = true;
            }
        }

        if (staffInfo != null && staffInfo.isVaild == true)
        {
            SetStaff();
        }
    }

    public void Apply(  MyClub.TeamStaffInfo staff, MyClub.RecruitFAData faMgr)
    {
        // 팀원
        if( staffInfo != null && staffInfo.isVaild == true)
        {
            isExpireStaff = false;
        }
        
        // 드로빈 
        isExpirePlayer = faMgr.expireTimer.isExpire;
       
        SetSlots( faMgr);
        SetStaff();
        SetToolTip();

        if (null != text_Staff)
        {
            // Gray text when there is no valid scouter, yellow otherwise.
            text_Staff.SetColorSetter_Graphics(staffInfo == null || staffInfo.isVaild == false ? ColorSetter.State.LightGray : ColorSetter.State.LightYellow);
        }
    }

    public void Refresh( MyClub.RecruitFAData faMgr)
    {
        SetSlots( faMgr);
    }
    public void Adjust()
    {

    }

    void SetStaff()
    {
        if( staffInfo != null && staffInfo.isVaild == true)
        {
            // The rate is shown as a percent, so 0.15 is passed as 15, next to the grade name and
            // the remaining time.
            string str = Manage.Utility.GetStringFormat(930713, MyClub.Utility.GetStaffGradeName(staffInfo.grade), staffInfo.rate * 100, Manage.Utility.ToExpireTimerString(staffInfo.remainTimer));
            text_Staff.SetUIText(str);
        }
        else
        {            
            text_Staff.SetUIText(930712);
        }
    }

    void SetSlots(MyClub.RecruitFAData farm)
    {       

        for (int i = 0; i < uiSlots.Length; ++i)
        {
            // UI slots past the data's slot count are hidden; with four UI slots and three data
            // slots, index 3 is hidden.
            if( farm.slots.Length <= i )
            {
                uiSlots[i].SetActive(false);
                continue;
            }

            uiSlots[i].Apply(farm.slots[i]);
            // Handlers are reassigned on every call, and each assignment replaces the previous
            // one.
            uiSlots[i].onClickOpen = OnClickOpen;
            uiSlots[i].onClickRecruit = OnClickRecruit;
            uiSlots[i].onClickSlot = OnClickSlot;
        }
    }
    
    void SetRate()
    {

    }


    void SetToolTip()
    {
        if( null != uiToolTip)
        {
            uiToolTip.SetString(931148);
        }
    }

    void OnClickRecruit(MyClub.RecruitFASlot data)
    {
        if (onClickRecruit != null)
        {
            onClickRecruit(data);
        }
    }

    void OnClickOpen(MyClub.RecruitFASlot data)
    {
        if( onClickOpen != null)
        {
            onClickOpen(data);
        }
    }

    void OnClickSlot(MyClub.RecruitFASlot data)
    {
        // 슬롯 클릭시
    }

    public void OnClickStaff()
    {
        if (onClickStaff != null)
        {
            onClickStaff();
        }
    }
}
