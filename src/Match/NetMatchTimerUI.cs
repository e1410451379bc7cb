/*
 * Shows a countdown digit sprite while a manual network game waits at Ready2Hit, or at
 * ThrowRelease when the pitching control setting is Auto. OnEnter decides visibility through
 * SetActive and then draws once through Refresh, and OnUpdate redraws every tick. Refresh picks
 * the atlas sprite from gameInfo.pitchAndStealTime and hides the panel once gameInfo.isPitchStart
 * turns true.
 */
using Unit;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.U2D;                                                  // SpriteAtlas

namespace Match
{
    public class NetMatchTimerUI : UIBase, IGameStateUI
    {
        #region variable
        [SerializeField]
        private SpriteAtlas atlas;
        [SerializeField]
        private Image img_count;
        #endregion //variable

        #region property
        private GameManager gameMgr { get { return Instance.gameMgr; } }
        #endregion //property

        #region function
        public void Refresh()
        {
            GameStateType state = gameMgr.GetGameState();
            switch (state)
            {
                case GameStateType.Ready2Hit:
                    {
                        // 예비 투구 카운트.
                        int miniute = (int)Mathf.Max(0, gameMgr.gameInfo.pitchAndStealTime);
                        // The remaining time is clamped at 0, truncated to an int and shifted by
                        // one so sprite names start at 1: 2.7 gives IN_C_NO_3, and -0.4 gives
                        // IN_C_NO_1.
                        img_count.sprite = atlas.GetSprite(string.Format("IN_C_NO_{0}", miniute + 1));
                    }
                    break;
                case GameStateType.ThrowRelease:
                    {
                        // 자동 투구시, 슬라이드 1/1 카운트 출력.
                        int controlType = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
                        // In ThrowRelease the digit changes only under Auto control; in other
                        // modes the sprite keeps whatever was last set.
                        if (controlType == (int)PBControlType.Auto)
                        {
                            int miniute = (int)Mathf.Max(0, gameMgr.gameInfo.pitchAndStealTime);
                            img_count.sprite = atlas.GetSprite(string.Format("IN_C_NO_{0}", miniute + 1));
                        }
                    }
                    break;
            }

            // Only an already visible panel is re-evaluated, so it hides itself once the pitch has
            // started, and Refresh never turns a hidden panel back on.
            if (isActive)
            {
                SetActive(gameMgr.gameInfo.isPitchStart == false);
            }
        }
        #endregion //function

        #region i-game-state-ui
        public void OnEnter(GameStateType state)
        {
            SetActive(state);
            if (isActive == false)
                return;

            Refresh();
        }
        public void OnUpdate(GameStateType state)
        {
            Refresh();
        }
        public void OnExit(GameStateType state)
        {
        }
        public void SetActive(GameStateType state)
        {
            bool active = false;
            switch (state)
            {
                case GameStateType.Ready2Hit:   // 투구 선택.
                    // Visible only when the game is both networked and manual; any state not
                    // listed leaves active false.
                    active = (gameMgr.isNetworkGame == true && gameMgr.isManualGame == true) ? true : false;
                    break;
                case GameStateType.ThrowRelease:    // 예비 동작 중 릴리즈 시간에만 출력.
                    {
                        int controlType = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
                        // Non-Auto control leaves active false, so the panel stays hidden during
                        // the release.
                        if (controlType != (int)PBControlType.Auto)
                            break;

                        active = (gameMgr.isNetworkGame == true && gameMgr.isManualGame == true) ? true : false;
                    }
                    break;
            }

            base.SetActive(active);
        }
        #endregion //i-game-state-ui
    }
}
