/*
 * Shows a large player card beside a position line and an attribute panel. Apply builds the card
 * once under goCardRoot and feeds it the player. It then sets the position text from the roster
 * type and hands the player to the position and attribute widgets. The nested attribute classes
 * form a tree: AttributeUI owns slots, and each slot owns a summary view and a detail view.
 * OnActiveAttributeDetail switches every slot between those two views, and Init sets the panel's
 * fixed labels and empty-slot texts.
 */
using System;
using Card;
using UnityEngine;
using UnityEngine.UI;

public class LineupChangeCardUI : UIBase
{
    [SerializeField] private GameObject goCardRoot;
    [SerializeField] private Text txtPosition;
    [SerializeField] private PlayerDetailStat_PositionUI uiPosition;
    [SerializeField] private AttributeUI uiAttribute;

    private PlayerCard_Large playerCard = null;

    public override void Init()
    {
        base.Init();

        if (null != uiPosition)
        {
            uiPosition.Init();
        }

        if (null != uiAttribute)
        {
            uiAttribute.Init();
        }
    }

    public void Apply(PlayerBase playerBase)
    {
        // A null player only hides the card; the position text and attribute panel keep their
        // previous content.
        if (playerBase == null)
        {
            UIUtil.SetActive(playerCard, false);
            return;
        }

        // The card is built once and reused, so later calls just point the same card at a new
        // player.
        if (playerCard == null)
        {
            playerCard = Card.Utility.CreatePlayerCard_Detail(playerBase);
            playerCard.transform.SetParent(goCardRoot.transform);
            playerCard.transform.localScale = Vector3.one;
            playerCard.rectTransform.anchoredPosition = Vector3.zero;
        }

        if (null != playerCard)
        {
            UIUtil.SetActive(playerCard, true);
            playerCard.SetPlayer(playerBase);
        }

        SetPlayerInfo(playerBase);

        SetPosition(playerBase);

        SetAttribute(playerBase);
    }

    private void SetPlayerInfo(PlayerBase playerBase)
    {
        // Roster types other than these three leave txtPosition unchanged.
        var rosterType = (RosterType)playerBase.rosterNO;
        switch (rosterType)
        {
            case RosterType.Inven:
            case RosterType.Storage:
                // 포지션 정보.
                UIUtil.SetText(txtPosition, Manage.Utility.GetPositionName(playerBase.mainPosition));
                break;
            case RosterType.Lineup:
            // The batting order is shown one-based: slotIndex 0 is passed to the format as 1.
            // Pitchers take their slot name from slotIndex rather than from a position value.
            if (playerBase.isPitcher)
            {
                // 타순 + 투수 포지션 정보.
                UIUtil.SetText(txtPosition, string.Format("{0} {1}", Manage.Utility.GetStringFormat(990115, (playerBase.slotIndex + 1)), Manage.Utility.GetLineupPositionPitcherName(playerBase.slotIndex)));
            }
            else
            {
                // 타순 + 포지션 정보.
                UIUtil.SetText(txtPosition, string.Format("{0} {1}", Manage.Utility.GetStringFormat(990115, (playerBase.slotIndex + 1)), Manage.Utility.GetPositionName(playerBase.position)));
            }
                break;
        }
    }

    private void SetPosition(PlayerBase playerBase)
    {
        if (null != uiPosition)
        {
            uiPosition.Apply(playerBase);
        }
    }

    private void SetAttribute(PlayerBase playerBase)
    {
        if (uiAttribute != null)
        {
            uiAttribute.Apply(playerBase);
        }
    }

    public void OnActiveAttributeDetail(bool isDetail)
    {
        if (uiAttribute != null)
        {
            uiAttribute.OnActiveDetail(isDetail);
        }
    }

    #region Attribute
    [Serializable]
    public class AttributeSummaryUI
    {
        public Image image_Icon;
        public Text text_Name;
        public GameObject go_This;

        public void Apply(MyClub.Attribute attribute)
        {
            // The label combines the attribute level and its localised name through one format
            // string, the same one the detail view uses.
            UIUtil.SetText(text_Name, Manage.Utility.GetStringFormat(931130, attribute.level.ToString(), Manage.Utility.GetString(attribute.data.nameTID)));
            UIUtil.SetImage(image_Icon, MyClub.Utility.GetMyClubAtlas(), attribute.data.icon);
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    [Serializable]
    public class AttributeDetailUI
    {
        public Image image_Icon;
        public Text text_Name;
        public Text[] text_Effects;
        public RectTransform go_Effect;
        public GameObject go_This;

        public void Apply(MyClub.Attribute attribute)
        {
            UIUtil.SetText(text_Name, Manage.Utility.GetStringFormat(931130, attribute.level.ToString(), Manage.Utility.GetString(attribute.data.nameTID)));
            UIUtil.SetImage(image_Icon, MyClub.Utility.GetMyClubAtlas(), attribute.data.icon);

            SetEffect(attribute);
        }

        private void SetEffect(MyClub.Attribute attribute)
        {
            // Each effect line maps to addStat at the same index. Lines past the end of addStat,
            // or for invalid entries, are hidden; for example, four lines and an addStat of length
            // two show at most two.
            for (int i = 0; i < text_Effects.Length; ++i)
            {
                if (attribute.data.addStat.Length <= i)
                {
                    UIUtil.SetActive(text_Effects[i], false);
                    continue;
                }

                if (!attribute.data.addStat[i].isVaild)
                {
                    UIUtil.SetActive(text_Effects[i], false);
                    continue;
                }
                else
                {
                    UIUtil.SetActive(text_Effects[i], true);
                }

                UIUtil.SetText(text_Effects[i], GetAddStatEffect(attribute.data.addStat[i]));
            }

            // Forces the layout under go_Effect to recompute now, so its size reflects the lines
            // just shown or hidden in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(go_Effect);
        }

        private string GetAddStatEffect(MyClubPlayerSkillListData.AddStat addStat)
        {
            // Invalid entries yield an empty string; SetEffect already hides them before calling
            // here.
            if (!addStat.isVaild)
                return string.Empty;

            // Produces the stat name followed by "+value"; for example, a stat value of 5 reads as
            // "+5" after the name.
            return string.Format("{0} +{1}", Manage.Utility.GetString(addStat.nameTID), addStat.addStatData.statValue);
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    [Serializable]
    public class AttributeSlotUI
    {
        public AttributeSummaryUI uiSummary;
        public AttributeDetailUI uiDetail;
        public Text text_Empty;
        public GameObject go_Attribute;
        public GameObject go_This;

        public void Init()
        {
            UIUtil.SetText(text_Empty, 931126);
        }

        public void Apply(MyClub.Attribute attribute, bool isDetail)
        {
            // A null attribute hides the whole slot, while an invalid or empty one keeps the slot
            // visible with only its empty text.
            if (attribute == null)
            {
                SetActive(false);
                return;
            }

            SetActive(true);

            if (!attribute.isVaild || attribute.isEmpty)
            {
                UIUtil.SetActive(text_Empty, true);
                UIUtil.SetActive(go_Attribute, false);
                return;
            }

            UIUtil.SetActive(text_Empty, false);
            UIUtil.SetActive(go_Attribute, true);

            // Both views are filled every time, so switching to detail later needs no new data.
            SetSummary(attribute);
            SetDetail(attribute);
            OnActiveDetail(isDetail);
        }

        public void OnActiveDetail(bool isDetail)
        {
            if (uiSummary != null)
            {
                uiSummary.SetActive(!isDetail);
            }

            if (uiDetail != null)
            {
                uiDetail.SetActive(isDetail);
            }
        }

        private void SetSummary(MyClub.Attribute attribute)
        {
            if (uiSummary != null)
            {
                uiSummary.Apply(attribute);
            }
        }

        private void SetDetail(MyClub.Attribute attribute)
        {
            if (uiDetail != null)
            {
                uiDetail.Apply(attribute);
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    [Serializable]
    public class AttributeUI
    {
        public Unit.UnitStringUI stringUIs;
        public AttributeSlotUI[] uiSlots;
        public GameObject go_Attribute;
        public GameObject go_Empty;
        public GameObject go_This;

        public void Init()
        {
            // Label indices 0 and 1 of the string group get fixed texts, and each slot's empty
            // text is set once here.
            Unit.UnitStringUI.Set(stringUIs, 0, 931125);
            Unit.UnitStringUI.Set(stringUIs, 1, 920193);
            for (int i = 0; i < uiSlots.Length; ++i)
            {
                uiSlots[i].Init();
            }
        }

        public void Apply(PlayerBase playerBase)
        {
            // Any of the three missing-data cases shows the empty group instead of the slot list.
            if (playerBase == null)
            {
                SetActiveEmpty(true);
                return;
            }

            if (playerBase.myClubInfo == null)
            {
                SetActiveEmpty(true);
                return;
            }

            if (playerBase.myClubInfo.attribute.isAttribute == false)
            {
                SetActiveEmpty(true);
                return;
            }

            SetActiveEmpty(false);
            SetAttribute(playerBase);
        }

        public void OnActiveDetail(bool isDetail)
        {
            // Toggles every slot, including those showing their empty text.
            for (int i = 0; i < uiSlots.Length; ++i)
            {
                uiSlots[i].OnActiveDetail(isDetail);
            }
        }

        private void SetAttribute(PlayerBase playerBase)
        {
            // Slot i shows attribute i, and each slot starts in summary view.
            for (int i = 0; i < uiSlots.Length; ++i)
            {
                uiSlots[i].Apply(playerBase.myClubInfo.attribute[i], false);
            }
        }

        private void SetActiveEmpty(bool isEmpty)
        {
            UIUtil.SetActive(go_Empty, isEmpty);
            UIUtil.SetActive(go_Attribute, !isEmpty);
        }
    }
    #endregion
}
