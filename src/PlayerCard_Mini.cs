/*
 * Fills a small player card view from the inherited player data: overall and handedness text, team
 * and player units, and card-kind, background and effect art picked by small or large size. It
 * also shows club flags and the training count, plus condition, skill and tendency icons. Most art
 * lookups go through the card resource table keyed by the card kind TID, and they return early
 * when no row exists. Most Set methods read playerBase or playerData from the base class, so those
 * must be assigned first. SetMyClubInfo shows the lock and training toggles before it fills the
 * values.
 */
using Gong.UI;
using Manage;
using System;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using Unit;

public class PlayerCard_Mini : PlayerCard_Base
{
    [SerializeField] protected UnitTeamUI unit_Team;
    [SerializeField] protected UnitPlayerUI unit_Player;

    [SerializeField] protected Image image_Main;    //메인 이미지
    [SerializeField] protected Image image_BG;
    [SerializeField] protected Image image_nameBG; 

    [SerializeField] protected Text text_Overall;   //overall 텍스트
    [SerializeField] protected Text text_Hand;      //손잡이 텍스트

    [SerializeField] protected GameObject go_TrainingGroup;    //트레이닝 컨테이너
    [SerializeField] protected Text text_Training;             //트레이닝 포인트
    [SerializeField] protected Toggle toggle_Lock;             //잠김 체크
    [SerializeField] protected Toggle toggle_Training;         //트레이닝 체크
    [SerializeField] protected Toggle toggle_Damaage;          //부상 체크(? 휴식?)

    [SerializeField] protected Image image_CardKind;           //카드 종류
    [SerializeField] protected Image image_Condition;
    [SerializeField] protected Image image_Skill;          
    [SerializeField] protected Image image_Tendency;

    [SerializeField] protected GameObject go_EffectFront;
    [SerializeField] protected GameObject go_EffectBack;

    #region SetMyClubInfo
    /// <summary>
    /// 선수의 오버롤을 화면에 표시합니다
    /// </summary>
    protected void SetOverall(bool bLarge)
    {
        // The overall text carries a UILabel whose text option comes from the small or large
        // overall effect ID of the card kind; when the label or the table row is missing, only the
        // number is written.
        UILabel overall_Label = text_Overall.GetComponent<UILabel>();
        if (null != overall_Label)
        {
            PlayerCardResouceData cardResourceData = PlayerCardResouceTBL.GetData(playerBase.cardKindTID);
            if (null != cardResourceData)
            {
                overall_Label.SetTextOption(!bLarge ? cardResourceData.card_Small_ovrEffTID : cardResourceData.card_Large_ovrEffTID);
            }
        }
        
        UIUtil.SetText(text_Overall, playerBase.overall.ToString());
    }
    /// <summary>
    /// 선수의 좌우타 정보를 화면에 표시합니다
    /// </summary>
    protected void SetHand()
    {
        // Pitchers show their throwing side and everyone else their batting side; a hand value
        // outside the listed cases leaves the previous text unchanged.
        if(playerBase.IsPitcher() == true)
        {
            switch(playerBase.pitcherHand)
            {
                case PlayerPitcherHand.R_Over:
                case PlayerPitcherHand.R_Side:
                case PlayerPitcherHand.R_Under:
                    UIUtil.SetText(text_Hand, 900095);  // 우투
                    break;
                case PlayerPitcherHand.L_Over:
                case PlayerPitcherHand.L_Side:
                case PlayerPitcherHand.L_Under:
                    UIUtil.SetText(text_Hand, 900094);  // 좌투
                    break;
            }
        }
        else
        {
            switch(playerBase.batterHand)
            {
                // Batters fall into three texts, and the right and left cases reuse the same text
                // IDs as the pitcher branch.
                case PlayerHand.RTRH:
                case PlayerHand.LTRH:
                    UIUtil.SetText(text_Hand, 900095);  // 우타
                    break;
                case PlayerHand.RTLH:
                case PlayerHand.LTLH:
                    UIUtil.SetText(text_Hand, 900094);  // 좌타
                    break;
                case PlayerHand.RTBH:
                case PlayerHand.LTBH:
                    UIUtil.SetText(text_Hand, 900096);  // 양타
                    break;
            }
        }
    }
    /// <summary>
    /// 선수 유닛에 선수 정보를 적용합니다
    /// </summary>
    protected void SetPlayerUnit()
    {
        if (null == unit_Player)
        {
            return;
        }
        unit_Player.Apply(playerBase);
    }
    /// <summary>
    /// 팀 유닛에 팀 정보를 적용합니다
    /// </summary>
    protected void SetTeamUnit()
    {
        if (null == unit_Team)
        {
            return;
        }
        // The team unit is built from the player data's team group TID, not from playerBase.
        unit_Team.Apply(TeamUnit.BuildByGroupTID(playerData.teamGroupTID));
    }

    /// <summary>
    /// 카드의 등급 별로 카드 종류를 표시해줍니다
    /// </summary>
    protected void SetCardKind()
    {
        PlayerCardResouceData cardResourceData = PlayerCardResouceTBL.GetData(playerBase.cardKindTID);
        if (null == cardResourceData)
        {
            return;
        }
        // Card kind icons come from the PlayerCardIcon atlas, which the condition and skill icons
        // also use.
        SpriteAtlas atlas = AssetManager.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", "", "PlayerCardIcon");
        string cardKindIcon = cardResourceData.cardKindIcon;
        if(null != image_CardKind)
        {
            UIUtil.SetImageWithAtlas(image_CardKind, atlas, cardKindIcon);
        }
    }
    /// <summary>
    /// 카드에 보여줄 배경 이미지를 세팅합니다
    /// </summary>
    protected void SetCardBG(bool bLarge)
    {
        PlayerCardResouceData cardResourceData = PlayerCardResouceTBL.GetData(playerBase.cardKindTID);
        if (null == cardResourceData)
        {
            return;
        }

        SpriteAtlas atlas = AssetManager.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", "", "PlayerCardBG");
        // bLarge picks the large or small sprite names for both the background and the name plate,
        // all from the PlayerCardBG atlas.
        string cardBG_Name = bLarge ? cardResourceData.cardBG_Large : cardResourceData.cardBG_Small;
        if (null != image_BG)
        {
            UIUtil.SetImageWithAtlas(image_BG, atlas, cardBG_Name);
        }
        cardBG_Name = bLarge ? cardResourceData.cardnameBG_Large : cardResourceData.cardnameBG_Small;
        if(null != image_nameBG)
        {
            UIUtil.SetImageWithAtlas(image_nameBG, atlas, cardBG_Name);
        }
        // Effects are only switched when the resource row exists, because the early return above
        // skips these calls.
        SetCardEffect(bLarge, go_EffectFront, true);
        SetCardEffect(bLarge, go_EffectBack, false);
    }
    public void SetCardEffect(bool bLarge, GameObject effect, bool isFront)
    {
        if(null == effect)
        {
            return;
        }
        PlayerCardResouceData cardResourceData = PlayerCardResouceTBL.GetData(playerBase.cardKindTID);
        if (null == cardResourceData)
        {
            return;
        }

        string effName = string.Empty;
        if(true == bLarge)
        {
            effName = isFront ? cardResourceData.cardEff_L_Front : cardResourceData.cardEff_L_Back;
        }
        else
        {
            effName = isFront ? cardResourceData.cardEff_S_Front : cardResourceData.cardEff_S_Back;
        }

        // Only the child whose name equals effName stays active and every other child is turned
        // off; if no child name matches, all children end up hidden.
        for(int i = 0; i < effect.transform.childCount; ++i)
        {
            Transform eff = effect.transform.GetChild(i);
            if(null != eff)
            {
                eff.gameObject.SetActive(eff.name.Equals(effName));
            }
        }
    }

    /// <summary>
    /// 마이클럽 정보를 표시합니다
    /// </summary>
    public void SetMyClubInfo(PlayerBase pb)
    {
        // Without club info the toggles and icons keep whatever state the caller left them in.
        if (null == pb ||
            null == pb.myClubInfo)
        {
            return;
        }

        SetLockFlag(pb.isLock);
        SetTrainingFlag(pb.myClubInfo.training.isAbleTraining);
        SetDamageFlag(pb.myClubInfo.training.isBreak);

        // 순서 중요 체크박스까지 활성화 해준 다음 위 함수들 다 호출해주고 수치 담으러
        SetTraining(pb.myClubInfo.training.count, pb.myClubInfo.training.isTrainingMax);
        SetCondition(pb.conditionState);
        SetSkill(pb.myClubInfo.attribute.useCount);
        SetTendency(pb.playerData.IsHaveTendency());
    }

    /// <summary>
    /// 카드 잠금여부를 표시합니다
    /// </summary>
    public void SetLockFlag(bool bLock)
    {
        if (null == toggle_Lock)
        {
            return;
        }
        // The toggle is made visible on each call, so a card whose toggle was hidden earlier shows
        // its lock state again.
        UIUtil.SetActive(toggle_Lock, true);
        toggle_Lock.isOn = bLock;
    }
    /// <summary>
    /// 현재 트레이닝 가능여부를 표시합니다
    /// </summary>
    public void SetTrainingFlag(bool bTraining)
    {
        if (null == toggle_Training)
        {
            return;
        }
        UIUtil.SetActive(toggle_Training, true);
        toggle_Training.isOn = bTraining;
    }
    /// <summary>
    /// 부상 체크를 비활성화합니다
    /// </summary>
    public void SetDamageFlag(bool bDamage)
    {
        if (null == toggle_Damaage)
        {
            return;
        }
        // The damage toggle is only hidden here; its on state is not changed.
        UIUtil.SetActive(toggle_Damaage, false);
    }
    /// <summary>
    /// 트레이닝 수치를 표시합니다
    /// </summary>
    /// <param name="trainingValue">트레이닝 수치</param>
    public void SetTraining(int trainingValue, bool isMax = false)
    {
        // The group shows only for a positive count, so a count of 0 shows nothing even when isMax
        // is true; for example 5 shows "5", and 5 with isMax shows the text of ID 930327.
        UIUtil.SetActive(go_TrainingGroup,(trainingValue > 0));

        string training =  string.Empty;
        if (true == isMax)
        {
            training = Manage.Utility.GetString(930327);
        }
        else
        {
            training = string.Format("{0}", trainingValue);
        }

        UIUtil.SetText(text_Training, training);
    }

    /// <summary>
    /// 카드의 상황을 세팅합니다
    /// </summary>
    public void SetCondition(ConditionState state)
    {
        // A card UID below 1 hides the condition icon and skips the table lookup, so UID 0 shows
        // no icon whatever the state.
        if(1 > playerBase.cardUID)
        {
            UIUtil.SetActive(image_Condition, false);
            return;
        }

        // The icon is shown before the lookup, so a state with no table row keeps the sprite the
        // image already had.
        UIUtil.SetActive(image_Condition, true);
        PlayerCardConditionResourceData cardConditionData = PlayerCardConditionResourceTBL.GetData((int)state);
        if(null == cardConditionData)
        {
            return;
        }

        SpriteAtlas atlas = AssetManager.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", "", "PlayerCardIcon");
        string rescID = cardConditionData.rescID;
        if(null != image_Condition)
        {
            UIUtil.SetImageWithAtlas(image_Condition, atlas, rescID);
        }
    }

    /// <summary>
    /// 스킬의 세부 옵션을 세팅합니다
    /// </summary>
    public void SetSkill(int count)
    {
        SpriteAtlas atlas = AssetManager.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", "", "PlayerCardIcon");
        string rescID = string.Empty;
        // Only counts 1 to 3 pick an icon; with count 0 the image is hidden by the last line.
        switch (count)
        {
            case 1:
                rescID = "C_L_ICON_SKILL_001";
                break;
            case 2:
                rescID = "C_L_ICON_SKILL_002";
                break;
            case 3:
                rescID = "C_L_ICON_SKILL_003";
                break;
        }

        if(null != image_Skill)
        {
            UIUtil.SetImageWithAtlas(image_Skill, atlas, rescID);
        }

        UIUtil.SetActive(image_Skill, count > 0);
    }

    /// <summary>
    /// 성향에 대한 세팅
    /// </summary>
    public void SetTendency(bool isValid)
    {
        UIUtil.SetActive(image_Tendency, isValid);
    }

    public void SetRaycastTarget(bool bActive)
    {
        if(null != image_Main)
        {
            image_Main.raycastTarget = bActive;
        }
        // Input on the main image and the inherited play tween are switched together.
        SetPlayTween(bActive);
    }
    #endregion
}
