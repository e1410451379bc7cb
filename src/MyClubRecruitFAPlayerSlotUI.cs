/*
 * Shows one FA recruit slot in one of three states: locked with an open price, open and waiting
 * with no player, or open with a player card. The last state shows either a recruit price or the
 * bought-today look. Apply stores the slot data and picks the state, and the background colors and
 * the remaining-time text read that stored data. Button clicks pass the stored slot to the public
 * actions, which the list UI sets.
 */
using Manage;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MyClubRecruitFAPlayerSlotUI : UIBase
{
    [Serializable]
    public class ButtonUI
    {
        public  Button                  button_Obj;
        public  Text                    text_Name;
        public  Image                   image_Icon;        


        /// <summary>
        /// Enables the button and shows the grouped price together with the money type's icon.
        /// </summary>
        public void SetMoney(MoneyType moneyType, long price)
        {
            SetEnablings(true); 
            text_Name.SetUIText(Manage.Utility.GetNumberString(price));
            Manage.Utility.SetMoneyIcon(image_Icon, (int)moneyType, true);
        }

        /// <summary>
        /// Disables the button and hides its price and icon.
        /// </summary>
        public void SetBuy()
        {               
            SetEnablings(false);
        }

        public void SetEnablings(bool enabled)
        {
            button_Obj.SetEnable(enabled);
            text_Name.SetActiveGameObject(enabled);
            image_Icon.SetActiveGameObject(enabled);
        }
    }

    [SerializeField]
    private Unit.UnitStringUI stringUIs;

    [SerializeField]
    Text                            text_RemainTime;

    [SerializeField]
    Image                           image_Bg;
    [SerializeField]
    Image                           image_Light;

    [SerializeField]
    ButtonUI                        uiSlotOpen;         // 슬롯 열기
    [SerializeField]
    ButtonUI                        uiRecruit;          // 영입하기

    [SerializeField]
    GameObject                      goCardRoot;        // 카드 루트

    [SerializeField]
    GameObject                      goLockGroup;        // 오픈 대기 상테 그룹
    [SerializeField]
    GameObject                      goOpenGroup;        // 슬롯이 있는 상태 그룹
    [SerializeField]
    GameObject                      goCompleteGroup;    // 슬롯을 구매한 상태 그룹

    PlayerCard_Large                   uiCard;             // 카드

    MyClub.RecruitFASlot         data;               // 슬롯 정보

    public Action<MyClub.RecruitFASlot> onClickRecruit;
    public Action<MyClub.RecruitFASlot> onClickOpen;
    public Action<MyClub.RecruitFASlot> onClickSlot;

    private MyClubManager               myClubMgr       { get { return Singleton<MyClubManager>.Inst; } }
    private MyClub.RecruitFAData        faMgr           { get { return myClubMgr.faData; } }
    private MyClub.TeamStaffInfo        staffInfo       { get { return myClubMgr.teamStaff.scouter; } }

    public override void Init()
    {
        base.Init();

        if (null == uiCard)
        {
            // The card is created once under the card root, with scale one and zero local position
            // so it sits at the root's origin; a later Init keeps the existing card.
            uiCard = Instantiate(AppResc.playerCard_Large);
            uiCard.transform.SetParent(goCardRoot.transform);
            uiCard.transform.localScale = Vector3.one;
            uiCard.transform.localPosition = Vector3.zero;
        }

        SetStaicUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetStaicUIs()
    {
        Unit.UnitStringUI.Set(stringUIs, 0, 930714);
        Unit.UnitStringUI.Set(stringUIs, 1, 930715);
        Unit.UnitStringUI.Set(stringUIs, 2, 930716);
    }

    public void Update()
    {
        // 드로빈 남은 시간
        if (null != data && data.isOpen == true)
        {
            string str = Manage.Utility.GetStringFormat(930039, Manage.Utility.ToExpireTimerString(faMgr.expireTimer));
            text_RemainTime.SetUIText(str);
        }
    }

    public void Apply(MyClub.RecruitFASlot data)
    {
        this.data = data;

        // 슬롯을 열수 있는 상테
        if (data.isOpen)
        {
            // 영역
            SetBg(true);

            if (data.isVaildPlayer)
            {
                // SetActiveOpen turns on both the open and complete groups, and SetBuy then turns
                // one of them off, so this order must be kept.
                SetActiveOpen(true);
                uiCard.SetPlayer(data.slotPlayer);

                // 구매 여부
                SetBuy(data.isBuyToday);
            }
            // 드로빈 대기
            else
            {
                // A slot waiting for a player shows the lock group and disables the recruit
                // button.
                SetActiveOpen(false);
                if (null != uiRecruit)
                {
                    uiRecruit.SetEnablings(false);
                }
            }
        }
        // 슬롯 비활성화
        else
        {
            SetBg(false);
            SetActiveOpen(false);

            if (null != uiSlotOpen)
            {
                // A locked slot shows its open price and money icon on the open button.
                uiSlotOpen.SetMoney(data.openMoneyType, data.openMoney);
            }
        }

        // Runs after every state, so the light color follows the newly stored data.
        SetStaffBg();
    }

    void SetActiveOpen(bool isOpen)
    {
        goLockGroup.SetActive(!isOpen);
        goOpenGroup.SetActive(isOpen);
        goCompleteGroup.SetActive(isOpen);
    }

    void SetBuy(bool isBuy)
    {
        if( isBuy == true)
        {
            if( null != uiRecruit)
            {
                uiRecruit.SetBuy();    
            }
            
            goCompleteGroup.SetActive(true);
            goOpenGroup.SetActive(false);
        }
        else
        {
            if (null != uiRecruit)
            {
                uiRecruit.SetMoney(data.recruitMoneyType, data.recruitMoney);
            }
            goCompleteGroup.SetActive(false);
            goOpenGroup.SetActive(true);        
        }

    }

    void SetBg(bool isOpen)
    {
        if( null != image_Bg)
        {
            // Yellow for locked slots or slots bought today, gray for open slots still to buy.
            image_Bg.SetColorSetter_Graphics(isOpen == false || data == null || data.isBuyToday ? ColorSetter.State.LightYellow : ColorSetter.State.LightGray);
        }
    }
    void SetStaffBg()
    {
        if (null != image_Light)
        {
            // Yellow only when the scouter is valid and the slot is open and not bought today;
            // every other case is gray.
            image_Light.SetColorSetter_Graphics(staffInfo == null || staffInfo.isVaild == false || data == null || data.isOpen == false || data.isBuyToday ? ColorSetter.State.LightGray : ColorSetter.State.LightYellow);
        }
    }

    // 영입 신청
    public void OnClickRecruit()
    {
        if(onClickRecruit != null )
        {
            onClickRecruit(data);
        }
    }

    // 영입 대기 슬롯 오픈
    public void OnClickOpen()
    {
        if( onClickOpen != null)
        {
            onClickOpen(data);
        }
    }

    // 선수 슬롯 선택시
    public void OnClickSlot()
    {
        // Needs Apply to have stored data first; clicks on locked slots are ignored.
        if( data.isOpen == false)
        {
            return;
        }

        if( onClickSlot != null)
        {
            onClickSlot(data);
        }
    }
}
