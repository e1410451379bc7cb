/*
 * Shows the position panel of a player detail screen, switching between a pitcher layout and a
 * batter layout according to PlayerBase.isPitcher. Init must run first so each layout writes its
 * fixed label strings; Apply then hides both layouts and fills only the matching one. In the
 * pitcher layout, each PitchUI slot shows one pitch, and a slot's toggle callback flows up to
 * PitcherUI. PitcherUI then updates the shared velocity and movement text and asks every slot
 * whether to keep its selection effect. The batter layout shows a speed slider and marks the
 * entries that match the player's main position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Match;

public class PlayerDetailStat_PositionUI : UIBase
{
    [Serializable]
    public class MyPositionUI
    {
        public PlayerPosition posType;
        public Text text_MainPos;
        public Animation ani_Effect;
        public GameObject go_This;

        public void Apply(PlayerPosition pos)
        {
            bool isEquipped = pos == posType;

            UIUtil.SetText(text_MainPos, 930645);
            UIUtil.SetActive(go_This, isEquipped);

            if (null == ani_Effect)
                return;

            // Every marker is rewound, shown or not, and only the equipped one is then enabled and
            // played, so its effect starts from the beginning on each Apply.
            ani_Effect.Rewind();
            if (isEquipped)
            {
                ani_Effect.enabled = true;
                ani_Effect.Play();
            }
        }
    }

    [Serializable]
    public class PosUnitUI
    {
        public Unit.UnitPosStatUI uiPosStat;
        public MyPositionUI[] uiMyPosition;
        public GameObject go_This;

        /// <summary>
        /// A null player hides the whole unit; otherwise the unit is made visible before its stat
        /// block and markers are filled.
        /// </summary>
        public void Apply(PlayerBase pBase)
        {
            if (pBase == null)
            {
                SetActive(false);
                return;
            }
            SetActive(true);

            SetPosStat(pBase);
            SetMyPosition(pBase);
        }

        private void SetPosStat(PlayerBase pBase)
        {
            if (null != uiPosStat)
            {
                uiPosStat.Apply(pBase);
            }
        }

        /// <summary>
        /// Assumes uiMyPosition is assigned; every marker gets the same mainPosition and shows
        /// itself only when its posType equals it.
        /// </summary>
        private void SetMyPosition(PlayerBase pBase)
        {
            for (int i = 0; i < uiMyPosition.Length; i++)
            {
                uiMyPosition[i].Apply(pBase.mainPosition);
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    /// <summary>
    /// One pitch slot; it keeps the last non-null stat it was given so Adjust and the toggle
    /// callback can refer to it.
    /// </summary>
    [Serializable]
    public class PitchUI
    {
        public Toggle toggle;
        public Image image_Grade;
        public Text text_Name;
        public Text text_Grade;
        public GameObject go_Effect;
        public GameObject go_This;

        public Action<PlayerPitchStat> onClickToggle;
        private PlayerPitchStat stat;

        public void Apply(PlayerPitchStat stat)
        {
            if (stat == null)
            {
                SetActive(false);
                return;
            }
            this.stat = stat;

            SetActive(true);

            SetToggle(stat);
        }

        /// <summary>
        /// Called on every slot after a pitch is chosen, and the slot keeps its effect only when
        /// its stored pitchTID equals the chosen one. Example: slots holding TIDs 10, 20 and 30
        /// with 20 chosen keep the effect on the second slot and hide it on the other two. A slot
        /// that never stored a stat always hides it.
        /// </summary>
        public void Adjust(PlayerPitchStat stat)
        {
            if (this.stat == null)
            {
                UIUtil.SetActive(go_Effect, false);
                return;
            }
            if (this.stat.pitchTID == stat.pitchTID)
                return;

            UIUtil.SetActive(go_Effect, false);
        }

        /// <summary>
        /// A missing toggle or grade image hides the slot. Otherwise the toggle is reset to off and
        /// is interactable only for valid stats. Its listeners are replaced rather than added to,
        /// so repeated Apply calls never stack handlers.
        /// </summary>
        private void SetToggle(PlayerPitchStat stat)
        {
            if (null == toggle || null == image_Grade)
            {
                SetActive(false);
                return;
            }

            toggle.isOn = false;
            toggle.interactable = stat.isValid;

            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener(OnClickToggle);

            // With no atlas on the grade image, the grade text stays empty and the sprite null,
            // and both are still written to the UI.
            string gradeStr = string.Empty;
            Sprite gradeSp = null;
            if (null != UIUtil.GetAtlas(image_Grade))
            {
                Match.MatchUtility.GetPitchGrade(UIUtil.GetAtlas(image_Grade), stat.average, out gradeStr, out gradeSp);
            }

            UIUtil.SetImage(image_Grade, gradeSp, true);
            UIUtil.SetText(text_Grade, gradeStr);

            // 피치명
            UIUtil.SetText(text_Name, Manage.Utility.GetPitchTypeEngString(stat.pitchTID));
        }

        /// <summary>
        /// Turning off only hides the effect. Turning on also forces toggle.isOn to true, which
        /// raises onValueChanged when the value actually changes and so re-enters this method. It
        /// then hands the stored stat to the owner's callback.
        /// </summary>
        public void OnClickToggle(bool isOn)
        {
            UIUtil.SetActive(go_Effect, isOn);
            if (isOn)
            {
                if (null != toggle)
                {
                    toggle.isOn = isOn;
                }

                if (null != onClickToggle)
                {
                    onClickToggle(stat);
                }
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    /// <summary>
    /// Pitcher layout; Init writes four fixed labels into stringUIs slots 0 to 3 before Apply is
    /// used.
    /// </summary>
    [Serializable]
    public class PitcherUI
    {
        public Unit.UnitStringUI stringUIs;
        public Unit.UnitPosStatUI uiPosStat;
        public PitchUI[] uiPitches;

        public Text text_Velocity;
        public Text text_Movement;

        public GameObject go_This;

        public void Init()
        {
            SetStaticUIs();
        }

        private void SetStaticUIs()
        {
            Unit.UnitStringUI.Set(stringUIs, 0, 930646);
            Unit.UnitStringUI.Set(stringUIs, 1, 930647);
            Unit.UnitStringUI.Set(stringUIs, 2, 930648);
            Unit.UnitStringUI.Set(stringUIs, 3, 930649);
        }

        public void Apply(PlayerBase pBase)
        {
            if (pBase == null)
                return;

            SetPosStat(pBase);
            SetPitches(pBase);
        }

        /// <summary>
        /// Slot i shows pitchStats[i]. Slots past the end of pitchStats, or holding a null stat,
        /// are hidden. A stat whose pitchTID is zero or negative is passed as null, so that slot
        /// hides itself. Slot 0 is then switched on, and once its callback is set this fills
        /// velocity and movement from the first pitch through OnClickPitch.
        /// </summary>
        private void SetPitches(PlayerBase pBase)
        {
            for (int i = 0; i < uiPitches.Length; i++)
            {
                if (pBase.baseStatus.pitchStats.Length <= i)
                {
                    uiPitches[i].SetActive(false);
                    continue;
                }

                PlayerPitchStat pitchStat = pBase.baseStatus.pitchStats[i];
                if (pitchStat != null)
                {
                    uiPitches[i].SetActive(true);
                    uiPitches[i].onClickToggle = OnClickPitch;

                    uiPitches[i].Apply((pitchStat.pitchTID <= 0 ? null : pitchStat));
                }
                else
                {
                    uiPitches[i].SetActive(false);
                }
                if (i == 0)
                {
                    uiPitches[i].OnClickToggle(true);
                }
            }
        }

        private void SetPosStat(PlayerBase pBase)
        {
            if (null != uiPosStat)
            {
                uiPosStat.Apply(pBase);
            }
        }

        private void SetPitchValue(PlayerPitchStat stat)
        {
            UIUtil.SetText(text_Movement, stat.movement);
            UIUtil.SetText(text_Velocity, stat.velocity);
        }

        /// <summary>
        /// Handles any slot's selection: writes the chosen stat's movement and velocity into the
        /// shared text, then lets every slot decide through Adjust whether to keep its effect.
        /// </summary>
        private void OnClickPitch(PlayerPitchStat stat)
        {
            SetPitchValue(stat);
            for (int i = 0; i < uiPitches.Length; i++)
            {
                uiPitches[i].Adjust(stat);
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }
    
    /// <summary>
    /// Batter layout with two fixed labels set by Init; Apply passes the player, even a null one,
    /// to the position unit, which hides itself for null.
    /// </summary>
    [Serializable]
    public class BatterUI
    {
        public Unit.UnitStringUI stringUIs;
        public Unit.UnitStatSliderUI uiSlider;
        public PosUnitUI uiPosUnit;

        public GameObject go_This;

        public void Init()
        {
            SetStaicUIs();
        }

        private void SetStaicUIs()
        {
            Unit.UnitStringUI.Set(stringUIs, 0, 930643);
            Unit.UnitStringUI.Set(stringUIs, 1, 930644);
        }

        public void Apply(PlayerBase pBase)
        {
            SetPosStat(pBase);
            SetSlider(pBase);
        }

        private void SetPosStat(PlayerBase pBase)
        {
            if (uiPosUnit != null)
            {
                uiPosUnit.Apply(pBase);
            }
        }

        private void SetSlider(PlayerBase pBase)
        {
            if (null != uiSlider)
            {
                uiSlider.Apply(pBase, PlayerDetailStat.R_Speed);
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    [SerializeField] private PitcherUI uiPitcher;
    [SerializeField] private BatterUI uiBatter;

    public PlayerDetailStat_PositionUI() { }

    public override void Init()
    {
        base.Init();
        if (uiPitcher != null)
        {
            uiPitcher.Init();
        }

        if (uiBatter != null)
        {
            uiBatter.Init();
        }
    }

    /// <summary>
    /// Both layouts are hidden first, so a later call for the other role never leaves the previous
    /// layout visible. pBase must not be null here, since isPitcher is read directly.
    /// </summary>
    public void Apply(PlayerBase pBase)
    {
        if (uiPitcher != null)
        {
            uiPitcher.SetActive(false);
        }

        if (uiBatter != null)
        {
            uiBatter.SetActive(false);
        }

        if (pBase.isPitcher)
        {
            SetPitcher(pBase);
            return;
        }
        SetBatter(pBase);
    }

    private void SetPitcher(PlayerBase pBase)
    {
        if (uiPitcher != null)
        {
            uiPitcher.SetActive(true);
            uiPitcher.Apply(pBase);
        }
    }

    private void SetBatter(PlayerBase pBase)
    {
        if (uiBatter != null)
        {
            uiBatter.SetActive(true);
            uiBatter.Apply(pBase);
        }
    }
}
