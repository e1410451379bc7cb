/*
 * Shows a popup listing the current match's in-game missions in two lists, attack and defense,
 * with each row showing the mission text, a clear mark and a reward item. Open activates the panel
 * through MainUI, then runs Init to set up the frame title and the fixed labels, then Apply, and
 * only after that stores the close callback. Apply first sends a reward request when there are
 * cleared missions, then fills both lists. Closed hides the panel and invokes onClose, and both
 * Shuts and the static Close go through it.
 */
using Match;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatchMissonGamePlayBoxUI : UIBase
{
    [SerializeField]
    private Unit.UnitStringUI stringUIs;
    [SerializeField]
    private PopupFrameUI uiFrame;

    [SerializeField]
    private ListUI uiAttack;
    [SerializeField]
    private ListUI uiDeffense;

    public System.Action onClose;

    /// <summary>
    /// Serializable so the slot array can be wired in the Unity inspector as a nested field of the
    /// popup.
    /// </summary>
    [System.Serializable]
    public class ListUI
    {
        public SlotUI[] uiSlots;

        /// <summary>
        /// A null list hides every slot; otherwise slot i shows mission i.
        /// </summary>
        public void Apply(List<Match.InGameMission> missions)
        {
            if (null == missions)
            {
                NullSetting();
                return;
            }

            SetList(missions);
        }

        private void NullSetting()
        {
            for (var i = 0; i < uiSlots.Length; i++)
            {
                uiSlots[i].SetActive(false);
            }
        }

        private void SetList(List<InGameMission> lst)
        {
            for (var i = 0; i < uiSlots.Length; i++)
            {
                // Slots past the end of the list are hidden. With 3 slots and 2 missions, slots 0
                // and 1 are shown and filled and slot 2 is hidden. Missions beyond the slot count
                // are not shown at all.
                if (lst.Count <= i)
                {
                    uiSlots[i].SetActive(false);
                    continue;
                }

                uiSlots[i].SetActive(true);
                uiSlots[i].Apply(lst[i]);
            }
        }
    }

    [System.Serializable]
    public class SlotUI
    {
        public Text text_Mission;
        public Image image_Clear;
        public Unit.UnitItemUI uiReward;

        public GameObject go_This;

        public void Apply(Match.InGameMission mission)
        {
            // A null or invalid mission only blanks the text. The slot's active state, the clear
            // image and the reward are left as they were, and the reward is not applied.
            if (null == mission
                || !mission.isVaild)
            {
                UIUtil.SetText(text_Mission, string.Empty);
                return;
            }

            // 미션
            SetMission(mission);
            // 보상
            SetReward(mission);
        }

        private void SetMission(Match.InGameMission mission)
        {
            // For counting missions the text is the description formatted with data.count,
            // followed by a suffix. The suffix is the cleared string when the state is eClear, and
            // a count/maxCount progress string from GetTerms otherwise.
            if (mission.IsCounting())
            {
                var suffix = string.Empty;
                if (Match.Mission.eState.eClear == mission.state)
                {
                    UIUtil.SetActive(image_Clear, true);
                    suffix = Manage.Utility.GetString(910247);
                }
                else
                {
                    UIUtil.SetActive(image_Clear, false);
                    var term = mission.GetTerms();
                    // A null term returns before the text or colour is touched, but after the
                    // clear image has already been hidden.
                    if (null == term)
                        return;
                    suffix = Manage.Utility.GetStringFormat(910246, term.count, term.maxCount);
                }

                UIUtil.SetText(text_Mission, string.Format("{0}{1}", Manage.Utility.GetStringFormat(mission.data.desc, mission.data.count), suffix));
                if (null != text_Mission)
                    ColorSetterUtil.SetColorSetter(text_Mission, Match.Mission.eState.eClear == mission.state ? ColorSetter.State.Highlight1 : ColorSetter.State.Title_Mission);
                return;
            }

            // Non-counting missions show the description alone, and append the cleared string only
            // when cleared. The clear image and the colour follow the same eClear test.
            UIUtil.SetActive(image_Clear, Match.Mission.eState.eClear == mission.state);
            UIUtil.SetText(text_Mission, Match.Mission.eState.eClear == mission.state ? string.Format("{0}{1}", Manage.Utility.GetStringFormat(mission.data.desc, mission.data.count), Manage.Utility.GetString(910247)) : Manage.Utility.GetStringFormat(mission.data.desc, mission.data.count));
            if (null != text_Mission)
                ColorSetterUtil.SetColorSetter(text_Mission, Match.Mission.eState.eClear == mission.state ? ColorSetter.State.Highlight1 : ColorSetter.State.Title_Mission);
        }

        private void SetReward(Match.InGameMission mission)
        {
            if (null == uiReward)
                return;

            if (!mission.isVaild)
                return;

            var rewardData = MissionRewardTBL.GetData(mission.data.rewardTID);
            // When the reward lookup finds nothing, the reward widget keeps whatever it showed
            // before.
            if (null != rewardData)
            {
                uiReward.Apply(rewardData.item, Unit.UnitItemUI.NameType.xCOUNT);
                uiReward.SetPrefabPosition(true);
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    public static MatchMissonGamePlayBoxUI Open(Match.GameMission gameMission, System.Action OnClose)
    {
        // Init must run before Apply, so that the frame and the static labels are set up before
        // the lists are filled.
        var ui = MainUI.ActiveUI<MatchMissonGamePlayBoxUI>(UI.MatchMissonGamePlayBoxUI, new UIResc("Match", "MatchMissonGamePlayBoxUI"), 920, true, false);
        if (null != ui)
        {
            ui.Init();
            ui.Apply(gameMission);

            ui.onClose = OnClose;
        }

        return ui;
    }

    public static void Close()
    {
        // Does nothing when no instance of this popup is registered.
        var ui = MainUI.GetUI<MatchMissonGamePlayBoxUI>(UI.MatchMissonGamePlayBoxUI);
        if (null != ui)
        {
            ui.Closed();
        }
    }

    public override void Init()
    {
        base.Init();

        if (null != uiFrame)
        {
            uiFrame.Init();
            uiFrame.SetTitle(910248);
        }

        SetStaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        // Always hides the panel through Closed and reports the close as handled.
        Closed();
        return true;
    }

    private void SetStaticUIs()
    {
        // Fills label slots 0 to 2 of stringUIs from string table IDs.
        Unit.UnitStringUI.Set(stringUIs, 0, 910235);
        Unit.UnitStringUI.Set(stringUIs, 1, 910236);
        Unit.UnitStringUI.Set(stringUIs, 2, 910249);
    }

    public void Apply(Match.GameMission gameMission)
    {
        // Null mission data closes the popup instead of showing empty lists.
        if (null == gameMission)
        {
            Closed();
            return;
        }

        //여기서 미션 리워드 체크한다. 
        OnNoticeReward(gameMission);

        // Missions from GetInGameMissions(false) feed the attack list, and missions from
        // GetInGameMissions(true) feed the defense list.
        SetList(uiAttack, gameMission.GetInGameMissions(false));
        SetList(uiDeffense, gameMission.GetInGameMissions(true));
    }

    private void OnNoticeReward(Match.GameMission gameMission)
    {
        var clearMissions = gameMission.GetClearMissions();
        // The request is sent on every Apply that finds at least one cleared mission. An empty
        // result sends nothing.
        if (0 < clearMissions.Count)
        {
            Net.GProtocol.OnSend_N_MISSION_OUTBREAK_REWARD(clearMissions);
        }
    }

    private void SetList(ListUI ui, List<Match.InGameMission> lst)
    {
        if (null != ui)
        {
            ui.Apply(lst);
        }
    }

    public void Closed()
    {
        // The panel is hidden before the optional callback runs.
        SetActive(false);
        if (null != onClose)
            onClose();
    }
}
