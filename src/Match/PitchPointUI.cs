/*
 * Draws one marker image, img_Picker, over the ball's pitch location on screen across the pitch
 * states. OnEnter first settles visibility through SetActive, then sets the marker's sprite,
 * position and visibility for the entered state, and OnUpdate moves the marker every tick during
 * Throw. World points become screen points through GameUtil.GameWorldToScreen, and the in-flight
 * point comes from GameUtil.GetBallPickingPosition using defaultShowRatio, which Init loads from
 * DefaultCommonTBL. The branch taken depends on whether the local player's team is defending or
 * attacking.
 */
using Unit;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.U2D;                                                  // SpriteAtlas

namespace Match
{
    public class PitchPointUI : UIBase, IGameStateUI
    {
        private enum BallState
        {
            Start,      // 투구 출발.
            Move,       // 보라색 -> 본공.

            Invisible,

            End,        // 최종 위치.
        }

        #region variable
        [SerializeField]
        private Image img_Picker;
        [SerializeField]
        private SpriteAtlas atlas;

        /// <summary>
        /// When false, the defending side gets no follow marker during Throw.
        /// </summary>
        public bool pitchFollow = true;
        /// <summary>
        /// Starting ratio passed to GetBallPickingPosition; Init overwrites it from
        /// DefaultCommonTBL, so the Inspector value only holds until Init runs.
        /// </summary>
        public float defaultShowRatio = 0.2f;
        #endregion //variable

        #region property
        public DataManager dataMgr { get { return Instance.dataMgr; } }
        public Vector3 pickerPos { get { return img_Picker.transform.position; } }
        #endregion //property

        #region function
        public override void Init()
        {
            base.Init();

            this.defaultShowRatio = DefaultCommonTBL.GetData(DefaultCommonData.DefaultShowRatio);
        }
        public override void Clear()
        {
            base.Clear();
        }
        /// <summary>
        /// Converts a world point to screen space and zeroes z so the image stays on the canvas
        /// plane; a missing img_Picker makes this do nothing.
        /// </summary>
        private void SetPosition(Vector3 position)
        {
            Vector3 pos = GameUtil.GameWorldToScreen(position);
            pos.z = 0f;
            if (img_Picker != null) img_Picker.transform.position = pos;
        }
        private void SetPickerImage(string sprName)
        {
            if (img_Picker != null) img_Picker.sprite = atlas.GetSprite(sprName);
        }
        #endregion //function

        #region i-ui-state
        public void OnEnter(GameStateType state)
        {
            SetActive(state);
            if (isActive == false) return;

            Vector3 zeroPosition = Instance.Ball.zeroPosition;
            bool isStrike = GameUtil.IsStrike(zeroPosition);

            // A swing without a hit counts as a strike even when the ball finished outside the
            // zone, so ThrowEnd shows the strike icon.
            if (isStrike == false && Instance.gameInfo.isHit == false && Instance.gameInfo.isSwing == true) {
                isStrike = true;
            }

            switch (state)
            {
                case GameStateType.Ready2Hit:
                    UIUtil.SetActive(img_Picker, false);
                    break;
                case GameStateType.ThrowStart:
                    if (img_Picker != null) {
                        UIUtil.SetActive(img_Picker, false);
                        // At ThrowStart the marker is hidden and given its sprite; only when my
                        // team is batting is it placed at the final ball position, and then shown
                        // only if MatchInfo.isPredictionHit is set.
                        img_Picker.sprite = atlas.GetSprite("ID_IMG_014");

                        if(Instance.attackTeam.isMyTeam)
                        {
                            SetPosition(Instance.Ball.zeroPosition);
                            UIUtil.SetActive(img_Picker, Instance.MatchInfo.isPredictionHit);
                        }
                    }
                    break;
                case GameStateType.Throw:
                    break;
                case GameStateType.ThrowEnd:
                    // When carelessPitch equals CarelessPitchType.Max the icon comes from
                    // isStrike; any other value shows ID_ICON_ERROR.
                    if (Instance.gameInfo.carelessPitch == CarelessPitchType.Max) {
                        SetPickerImage(isStrike == false ? "ID_ICON_BALL" : "ID_ICON_STRIKE");
                    }
                    else {
                        SetPickerImage("ID_ICON_ERROR");
                    }
                    SetPosition(Instance.Ball.zeroPosition);
                    UIUtil.SetActive(img_Picker, true);
                    break;
                case GameStateType.TurnEnd: {
                    UIUtil.SetActive(img_Picker, false);
                    } break;
            }
        }
        public void OnUpdate(GameStateType state)
        {
            switch (state)
            {
                case GameStateType.Throw:
                    // Defending side: the marker follows the point GetBallPickingPosition returns
                    // between pitchIndicatorStartPos and the ball's final position, and appears
                    // only once that call succeeds.
                    if (Instance.defenseTeam.isMyTeam && this.pitchFollow == true)
                    {
                        Vector3 position;
                        if (this.pitchFollow == true && GameUtil.GetBallPickingPosition(Instance.gameInfo.pitchIndicatorStartPos, Instance.Ball.zeroPosition, false, this.defaultShowRatio, out position))
                        {
                            // The activeSelf check avoids re-activating the marker every frame
                            // once it is showing.
                            if (img_Picker.gameObject.activeSelf == false)
                                UIUtil.SetActive(img_Picker, true);

                            SetPosition(position);
                        }
                    }
                    else if(Instance.attackTeam.isMyTeam)
                    {
                        // Attacking side: with a prediction hit or a careless pitch the marker
                        // sits fixed on the final ball position; otherwise it follows the picking
                        // point starting from gameInfo.pitchIndicatorStartPos, as on the defending
                        // side.
                        if (Instance.MatchInfo.isPredictionHit == true)
                        {
                            if(img_Picker.gameObject.activeSelf == false)
                                UIUtil.SetActive(img_Picker, true);
                            SetPosition(Instance.Ball.zeroPosition);
                        }
                        else if (Instance.gameInfo.carelessPitch != CarelessPitchType.Max)
                        {
                            if (img_Picker.gameObject.activeSelf == false)
                                UIUtil.SetActive(img_Picker, true);
                            SetPosition(Instance.Ball.zeroPosition);
                        }
                        else
                        {
                            Vector3 curvePoint = Instance.MatchInfo.pitchIndicatorPos;
                            curvePoint = Instance.gameInfo.pitchIndicatorStartPos;
                            Vector3 position;
                            if (GameUtil.GetBallPickingPosition(curvePoint, Instance.Ball.zeroPosition, false, this.defaultShowRatio, out position))
                            {
                                if (img_Picker.gameObject.activeSelf == false)
                                    UIUtil.SetActive(img_Picker, true);
                                SetPosition(position);
                            }
                        }
                    }
                    break;
            }
        }
        public void OnExit(GameStateType state)
        {
        }
        public void SetActive(GameStateType state)
        {
            bool active = false;
            switch (state)
            {
                case GameStateType.ThrowStart:
                case GameStateType.Throw:
                    // ThrowStart and Throw show the panel unless the result is already
                    // HitResult.Balls; ThrowEnd shows it only for a plain Ball or Strike.
                    active = (Instance.MatchInfo.hitResult != HitResult.Balls);
                    break;
                case GameStateType.ThrowEnd:
                    active = (Instance.MatchInfo.hitResult == HitResult.Ball || Instance.MatchInfo.hitResult == HitResult.Strike);
                    break;
                case GameStateType.TurnEnd:
                    {
                        // TurnEnd keeps the current visibility so OnEnter can hide just the image;
                        // states not listed hide the whole panel and OnEnter returns early.
                        active = isActive;
                    }
                    break;
            }

            base.SetActive(active);
        }
        #endregion //i-ui-state
    }
}
