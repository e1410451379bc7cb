/*
 * Shows up to three pitch markers: img_BallEndPoint at the ball's final position during flight,
 * img_Ball following the ball along its picking path, and img_finalPoint with a ball, strike or
 * error icon once the pitch ends. At ThrowStart, OnEnter turns the release grade in
 * gameInfo.pitchRelease into two flags, isFinalPosActive and isBallFollowActive. Entering Throw
 * and each OnUpdate during Throw read those flags to choose which marker shows. SetActive gates
 * the whole panel by state and hit result before any of this runs, and Init loads defaultShowRatio
 * from DefaultCommonTBL.
 */
using Unit;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.U2D;                                                  // SpriteAtlas

namespace Match
{
    public class PitchPointUI_v2 : UIBase, IGameStateUI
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
        private Image img_finalPoint;
        [SerializeField]
        private Image img_Ball;
        [SerializeField]
        private Image img_BallEndPoint;
        [SerializeField]
        private SpriteAtlas atlas;

        /// <summary>
        /// Set at ThrowStart and read during Throw: when true, OnUpdate moves img_Ball along the
        /// picking path.
        /// </summary>
        public bool isBallFollowActive = false;
        /// <summary>
        /// Set at ThrowStart and read on entering Throw: when true, img_BallEndPoint is shown at
        /// the final ball position.
        /// </summary>
        public bool isFinalPosActive = false;
        public float defaultShowRatio = 0.2f;
        #endregion //variable

        #region property
        public DataManager dataMgr { get { return Instance.dataMgr; } }
        /// <summary>
        /// Reads img_BallEndPoint's screen position, which is placed on entering Throw.
        /// </summary>
        public Vector3 pickerPos { get { return img_BallEndPoint.transform.position; } }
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
        /// Converts a world point to a flat canvas position with z zeroed and moves the given image
        /// there; a null target is skipped.
        /// </summary>
        private void SetPosition(Image target, Vector3 position)
        {
            Vector3 pos = GameUtil.GameWorldToScreen(position);
            pos.z = 0f;
            if (target != null) target.transform.position = pos;
        }
        private void SetFinalPointImage(string sprName)
        {
            if (img_finalPoint != null) img_finalPoint.sprite = atlas.GetSprite(sprName);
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
                    {
                        UIUtil.SetActive(img_finalPoint, false);
                        UIUtil.SetActive(img_Ball, false);
                        UIUtil.SetActive(img_BallEndPoint, false);
                    }
                    break;
                case GameStateType.ThrowStart:
                    {
                        // Both flags are reset before the grade is read, so a grade outside the
                        // four handled cases leaves both markers off.
                        this.isFinalPosActive = false;
                        this.isBallFollowActive = false;
                        UIUtil.SetActive(img_finalPoint, false);
                        UIUtil.SetActive(img_Ball, false);
                        UIUtil.SetActive(img_BallEndPoint, false);

                        // Perfect shows neither marker, Good shows only the following ball, and
                        // Fail or Normal show only the end-point marker.
                        switch (Instance.gameInfo.pitchRelease)     // 예비 투구 > 타이밍 체크
                        {
                            // 방어팀 - 마크가 띄워지지 않으며, 예측 강조선이 보이지 않는다.
                            // 공격팀 - 최종 위치에 마크가 투명+ 예상 강조선이 보이지 않는다.
                            case PitchRelease.Perfect:  // Perfect (>>> !@#)
                                this.isFinalPosActive = false;
                                this.isBallFollowActive = false;
                                break;

                            // 방어팀 - 마크가 최종 위치에 표시 + 예측 강조선이 층 빠짐.
                            //          공격팀은 마찬가지로 최종 위치에 마크 표시 + 예측 강조선이 보이지 않는다.
                            case PitchRelease.Good:     // Good (>!@#<)
                                this.isFinalPosActive = false;
                                this.isBallFollowActive = true;
                                break;

                            // 방어팀 - 마크가 최종 위치에 표시 + 예측 강조선이 표시됨.
                            // 공격팀 - 마크가 투명 + 예측 강조선에 투구 any,
                            case PitchRelease.Fail:     // Fail   (>@# <) || 오조준
                            case PitchRelease.Normal:   // Normal (>!#<)
                                this.isFinalPosActive = true;
                                this.isBallFollowActive = false;
                                break;
                        }

                        // "적이 던질때 = 예측" 출력...
                        if (Instance.attackTeam.isMyTeam == true) {
                            // When my team is batting with a prediction hit, the end-point marker
                            // is forced on and the follow marker off, overriding the release
                            // grade.
                            if (Instance.MatchInfo.isPredictionHit == true) {
                                this.isFinalPosActive = true;
                                this.isBallFollowActive = false;
                            }
                        }
                    }
                    break;
                case GameStateType.Throw:
                    // The end-point marker is positioned even when isFinalPosActive is false, so
                    // pickerPos still reports the final ball position.
                    SetPosition(img_BallEndPoint, Instance.Ball.zeroPosition);
                    if(this.isFinalPosActive == true) UIUtil.SetActive(img_BallEndPoint, true);
                    break;
                case GameStateType.ThrowEnd:
                    {
                        // The flight markers are hidden before the result icon is drawn, leaving
                        // only img_finalPoint visible.
                        UIUtil.SetActive(img_Ball, false);
                        UIUtil.SetActive(img_BallEndPoint, false);

                        // When carelessPitch equals CarelessPitchType.Max the icon comes from
                        // isStrike; any other value shows ID_ICON_ERROR.
                        if (Instance.gameInfo.carelessPitch == CarelessPitchType.Max) {
                            SetFinalPointImage(isStrike == false ? "ID_ICON_BALL" : "ID_ICON_STRIKE");
                        }
                        else {
                            SetFinalPointImage("ID_ICON_ERROR");
                        }
                        
                        SetPosition(img_finalPoint, Instance.Ball.zeroPosition);
                        UIUtil.SetActive(img_finalPoint, true);
                    }
                    break;
                case GameStateType.TurnEnd: {
                    UIUtil.SetActive(img_finalPoint, false);
                    UIUtil.SetActive(img_Ball, false);
                    UIUtil.SetActive(img_BallEndPoint, false);
                    } break;
            }
        }
        public void OnUpdate(GameStateType state)
        {
            switch (state)
            {
                case GameStateType.Throw:
                    {
                        Vector3 position;
                        // isBallFollowActive short-circuits the call, so GetBallPickingPosition
                        // runs only for grades that follow the ball; img_Ball appears on the first
                        // frame the call succeeds and then tracks the returned point.
                        if (this.isBallFollowActive == true && GameUtil.GetBallPickingPosition(Instance.gameInfo.pitchIndicatorStartPos, Instance.Ball.zeroPosition, false, this.defaultShowRatio, out position))
                        {
                            if (img_Ball.gameObject.activeSelf == false)
                                UIUtil.SetActive(img_Ball, true);

                            SetPosition(img_Ball, position);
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
                        // TurnEnd keeps the current visibility so OnEnter can hide the three
                        // images; states not listed hide the whole panel.
                        active = isActive;
                    }
                    break;
            }

            base.SetActive(active);
        }
        #endregion //i-ui-state
    }
}
