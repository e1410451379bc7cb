/*
 * Holds one fielder's data for choosing a fielding action: the player, the target catch point, the
 * ball's arrival time and height, and the values derived from them. A caller resets it with Init,
 * fills the core values with Setup (optionally adjusting them with SetTime, CalcBallSpeed and
 * CheckFencePlay), and then calls SetupDetail. SetupDetail reads the ball's fence-impact time, the
 * runner count and the out count, and works out the direction, the required running speed and the
 * spare time. It then picks a motion through DHitCatchFunc.SelectMotion and marks the player as
 * being in the catching state.
 */
using UnityEngine;

//! @file  DHitCatchInfo.cs
//! @brief 守備動作判定用情報コンテナ
namespace Gong.Mechanism {
	public class DHitCatchInfo {
        //! プレイヤー(関連Enum構成上、クラス化)
        public DPlayer Player { get; private set; }
        //! 座標
        public Vector3 Position { get; private set; }
        //! 高さ
        public float Height { get; private set; }
        //! 到達時間
        public float Time { get; private set; }
        //! フライかどうか
        public bool IsFly { get; private set; }
        //! ボールの速さ[km/h]
        public float BallSpeed;

        //! 内野ライナー
        public bool IsLinedrive;
        //! フェンスプレー
        public bool IsFencePlay;
        //!	フェンスに当たった後のプレー
        public bool IsAfterFence;
        //! 捕球後に終了モーションへ移る守備(フライでランナーなし、または2アウト以上)
        public bool IsToEndMotion;
        //! プレイヤーがフェンスヒットになったかどうか
        public bool IsPlayerFenceHit;

        //! 移動方位
        public DEFENSE_DIRECTION Dir;
        //! Z0から対象コースを向いたときのボール到達角度[0-180]
        public float CatchAngle;
        //! 自分の目的位置までの平均秒速[m/s]
        public float AverageSpeedOfPlayer;
        //! 自分の最大速度想定からの補正込の到達時間[s]
        public float RemainTimeWithBestSpeed;

        //! 守備モーション設定情報
        public DHitCatchMotionInfo MotionInfo;
        //! 守備モーション区分
        public HitCatchMotionType MotionType;
        //! 守備移動区分
        public HIT_CATCH_MOVE_TYPE MoveType;
        //! 捕球移動速度区分
        public HIT_CATCH_SPEED_TYPE CatchSpeedType;
        //! 捕球開始座標
        public Vector3 StartPos;
        //! 守備モーション区分
        public DEFENSE_HIT_CATCH_TYPE Type;

        //! コンストラクタ
        public DHitCatchInfo() {
            // Calls Init so a new object starts with the same defaults as one that is reset for
            // reuse.
            this.Init();
        }

        //! 初期化
        public void Init() {
            this.Player              = null;
            this.Type                = DEFENSE_HIT_CATCH_TYPE.None;
            this.Position            = Vector3.zero;
            this.Height              = 0.0f;
            // Starts at float.MaxValue, so an entry that was never set up has the largest possible
            // arrival time.
            this.Time                = float.MaxValue;
            this.IsFly               = false;
            this.BallSpeed           = 0.0f;

            this.IsLinedrive         = false;
            this.IsToEndMotion       = false;
            this.IsPlayerFenceHit    = false;
            this.IsFencePlay         = false;
            this.IsAfterFence        = false;

            this.Dir                 = DEFENSE_DIRECTION.None;
            this.CatchAngle          = 0.0f;
            this.AverageSpeedOfPlayer = 0.0f;
            this.RemainTimeWithBestSpeed = 0.0f;
            // Clearing this matters because SetupDetail only selects a motion while MotionInfo is
            // null; a value assigned before SetupDetail is kept as it is.
            this.MotionInfo          = null;
            this.MoveType            = HIT_CATCH_MOVE_TYPE.None;
        }

        //! ボールの速さ計算
        public void CalcBallSpeed(Vector3 pos1, Vector3 pos2, float fTime) {
            // Zero or negative time gives a speed of 0 and avoids dividing by it.
            if( fTime <= 0.0f )	{
                this.BallSpeed = 0.0f;
            } else	{
                // The Vector3 parameters are local copies, so zeroing y leaves the caller's
                // vectors unchanged and gives a horizontal distance only.
                pos1.y = pos2.y = 0.0f;
                // Converts m/s to km/h, e.g. 20 m in 1 s is 20 m/s, which becomes 72 km/h.
                this.BallSpeed = ( Vector3.Distance( pos1, pos2 ) / fTime ) * 3600.0f / 1000.0f;
            }
        }

        //! セットアップ
        public void Setup(DPlayer player, bool isFly, Vector3 catchPos, float fTime, float height) {
            this.Player = player;
            this.IsFly = isFly;
            this.Position = catchPos;
            this.Time = fTime;
            this.Height = height;
        }

        //! 到達時間を再設定
        public void SetTime(float fTime) {
            this.Time = fTime;
        }

        //! フェンスプレーを確認
        public void CheckFencePlay(float fenceTime, float fTime) {
            // True only when the ball hits the fence before the arrival time, e.g. fenceTime 2.5
            // with fTime 3.0 gives true; a non-positive fenceTime always gives false.
            this.IsFencePlay = ( fenceTime > 0.0f && fTime > fenceTime );
        }

        //! フェンスプレーを確認
        private void CheckAfterFence(float fenceTime, float fTime) {
            this.IsAfterFence = ( fenceTime > 0.0f && fTime > fenceTime );
        }

        //! 開始座標を確認
        public void SetupDetail(BallPhysics ball) {
            // Uses the current Time, so Setup or SetTime must run before this method.
            this.CheckAfterFence(ball.GetFenceImpactTime(), this.Time);

            this.IsToEndMotion = false;
            // A fly ball goes to the end motion when there are no normal runners or when there are
            // two or more outs.
            if( this.IsFly ) {
                if( AIFunc.GetRunnerCount( RunnerCountType.normal ) <= 0 ) {
                    this.IsToEndMotion = true;
                }
                if( Instance.INFO_CONTAINER.outCount >= 2 ) {
                    this.IsToEndMotion = true;
                }
            }

            //座標がはるか上方にある場合がある…念のため
            this.Position = new Vector3( this.Position.x, 0.0f, this.Position.z );

            // Needs Player to be set by Setup, otherwise this dereferences null.
            this.StartPos = this.Player.FootStepPos;
            this.Type = ( this.IsFly == true ) ? DEFENSE_HIT_CATCH_TYPE.Fly_Easy : DEFENSE_HIT_CATCH_TYPE.Ground_Easy;

            //移動方位取得
            this.Dir = DPlayerFunc.CalcDirection_WideSide(( Vector3.zero - this.StartPos ).normalized, this.Player.isLeftHand, this.Position - this.StartPos, out this.CatchAngle );
            //平均速度算出
            if( this.Time <= 0.0f ) {
                this.AverageSpeedOfPlayer = 0.0f;
            } else {
                // With a 10 m distance, Time 2.0 and a 0.5 s buffer, the average speed is 10 / 1.5
                // ≈ 6.67 m/s.
                float timeBuffer = DDefine.CatchReactionTime;	//!< リアクションタイム（想定で固定）
                float distance = Vector3.Distance( this.StartPos, this.Position );
                if( this.Player.OnDelay ) {
                    timeBuffer += DDefine.Pitcher_Delay;		//!< 投球遅延補正
                }
                // When the buffer already uses up the arrival time, the player's distance-based
                // speed is used instead of the division.
                if( this.Time < timeBuffer ) {
                    //全力で走っても間に合わない
                    this.AverageSpeedOfPlayer = this.Player.Dynamic_Speed_By_Dist(distance);  //<最大速度
                } else {
                    this.AverageSpeedOfPlayer =  ( distance / ( this.Time - timeBuffer ) );
                }

                //最大対応速度で走った場合の数値
                this.RemainTimeWithBestSpeed = this.Time - this.Player.Catch_Reach_Time( this.Position, HIT_CATCH_SPEED_TYPE.SafeSpeed );
            }

            //モーション決定
            if( this.MotionInfo == null ) {
                // SelectMotion reads this object, so every field above must be set first; it also
                // fills MotionType and MoveType through its out parameters.
                this.MotionInfo = DHitCatchFunc.SelectMotion( this, out this.MotionType, out this.MoveType );
            }

            if( this.MotionInfo == null ) {
                //取れなかったら棒立ち
                this.MoveType    = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME;
                // Falls back to table entry 101 when SelectMotion returns nothing; MotionType is
                // not changed on this path.
                this.MotionInfo  = DHitCatchMotionInfoTBL.GetData( 101 );
            }
            this.Player.IsHitCatchState = true;
            return;
        }
    }
}
