/*
 * Shows a team's formation: a header with the team widget, a grade icon and a defence value, plus
 * a FormationListUI holding the lineup. Apply stores the SetInfo, then fills the header and the
 * board from it. Long-pressing a card opens the player detail popup. The popup copies the
 * ownership and tab flags from the stored SetInfo and gets SetFormation as its close callback, so
 * the board is rebuilt from the same roster when the popup closes. SelectCardUI is a separate
 * holder for one large card.
 */
using Card;
using UnityEngine;
using UnityEngine.UI;
using System;
using Unit;
using UnityEngine.SceneManagement;

public class FormationViewUI : UIBase
{
    /// <summary>
    /// Data a caller fills before Apply; teamRoster must be set, because both the defence value and
    /// the board read it.
    /// </summary>
    public class SetInfo
    {
        public int teamTID;
        public string userName;
        public Roster teamRoster;
        public bool isMyPlayer;
        public bool isDetailBoxTab;

        public void Reset()
        {
            teamTID = 0;
            userName = null;
            teamRoster = null;
            isMyPlayer = false;
            isDetailBoxTab = false;
        }
    }
    [Serializable]
    public class TeamInfoUI
    {
        public UnitTeamUI uiTeam;
        public UnitImage image_Grade;
        public Text text_Defence;

        public void Apply(SetInfo setInfo)
        {
            // Build works from the team TID, and a null result hides the team widget instead of
            // showing stale data.
            TeamUnit unit = TeamUnit.Build(setInfo.teamTID);
            if (unit != null)
            {
                UIUtil.SetActive(uiTeam, true);
                uiTeam.Apply(unit);
            }
            else
            {
                UIUtil.SetActive(uiTeam, false);
            }
            // Passing 0 always takes SetGrade's hide branch, so the grade icon stays hidden here.
            SetGrade(0);
            // Defence is computed from the Lineup players of teamRoster.
            SetDefence(Manage.Utility.GetFormationDefence(setInfo.teamRoster.GetPlayers(RosterType.Lineup)));
        }

        // 등급
        private void SetGrade(int cardKindTID)
        {
            if (image_Grade == null)
            {
                return;
            }
            // Zero or negative means no grade, so the icon is hidden and no sprite is loaded.
            if (cardKindTID <= 0)
            {
                image_Grade.gameObject.SetActive(false);
                return;
            }

            image_Grade.gameObject.SetActive(true);
            image_Grade.spriteAtlas = Utility.GetCardIconAltas();
            image_Grade.SetSprite(Utility.GetCardGradeIconName(cardKindTID));
        }

        // 수비력
        private void SetDefence(int defence)
        {
            UIUtil.SetText(text_Defence, defence.ToString());
        }
    }

    [Serializable]
    public class SelectCardUI
    {
        public Text text_Title;
        public GameObject go_Root;

        /// <summary>
        /// Created once by Init under go_Root and reused by every Apply.
        /// </summary>
        private PlayerCard_Large uiCard;

        public void Init()
        {
            if (null == uiCard)
            {
                uiCard = Instantiate(AppResc.playerCard_Large);
                uiCard.transform.SetParent(go_Root.transform);
                uiCard.transform.localScale = Vector3.one;
                uiCard.transform.localPosition = Vector3.zero;
            }
        }

        public void Apply(PlayerBase pBase)
        {
            // The title is set even when no player is given; a null player only hides the card.
            UIUtil.SetText(text_Title, 920137);

            if (pBase == null)
            {
                uiCard.SetActive(false);
                return;
            }

            if (null != uiCard)
            {
                uiCard.SetActive(true);
                uiCard.SetPlayer(pBase);
            }
        }
    }

    [SerializeField]
    private TeamInfoUI uiTeamInfo;
    [SerializeField]
    private FormationListUI uiFormationList;

    public SetInfo mSetInfo;

    public override void Init()
    {
        base.Init();

        if (null != uiFormationList)
        {
            uiFormationList.Init();
            uiFormationList.onPlayerPreview = OnPlayerPreview;
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(SetInfo setInfo)
    {
        // Stored before the null check, so Apply(null) also clears the stored info.
        this.mSetInfo = setInfo;

        if (mSetInfo == null)
        {
            return;
        }

        SetTeamInfo();
        SetFormation();
    }

    /// <summary>
    /// Public so that the detail popup's onClose can rebuild the board after a player changes.
    /// </summary>
    public void SetFormation()
    {
        if (null != uiFormationList)
        {
            uiFormationList.Apply(mSetInfo.teamRoster);
        }
    }

    private void SetTeamInfo()
    {
        uiTeamInfo?.Apply(mSetInfo);
    }

    private void OnPlayerPreview(PlayerBase pBase)
    {
        if (pBase == null)
        {
            return;
        }

        // Reuses the detail popup's shared SetInfo and overwrites only the fields this view
        // controls.
        var setInfo = PlayerDetailBoxUI.setInfo;
        setInfo.isMyPlayer = mSetInfo.isMyPlayer;
        setInfo.isUseTab = mSetInfo.isDetailBoxTab;
        setInfo.pBase = pBase;
        setInfo.currType = PlayerDetailBoxUI.UIType.Stat;
        setInfo.onClose = SetFormation;
        PlayerDetailBoxUI.Open(setInfo);
    }
}
