/*
 * Holds the state of a single throw: timing values, the thrower and target, direction, angle,
 * speed and flags that pick the kind of throw and catch. Its fields are public and set directly by
 * callers, and the constructor calls Init so a new object starts in the same state as a reset one.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class DThrowInfo
    {
        public float       Time;
        public float       BallStartTime;         //ボールの飛行開始時間
        public float       RealReachTime;         //モーションに合わせた捕球時間
        public float       WaitTime;             //送球に対する待ち時間
        public float       DelayEndTime;         //送球に対する遅延終了時間
        public DPlayer     Player;                //投げる選手．なし（まだ遅延中）はnull
        public DPlayer     TargetPlayer;         //投げる先の選手．なければnull
        public MBaseType   TargetBase;           //投げる先のベース．選手なければNone
        public Vector3 TargetPos;                //投げる対象の位置 送球した選手の位置も，移動開始までは更新されない
        public Vector3 vDir;                     //送球方向
        public DEFENSE_DIRECTION Dir;            //DEFENSE_DIRECTION UP : 正面投げ DOWN : 真下目
        public float       LHAngle;               //左右角度
        public float       Speed;                 //速度
        public bool        throwWide;             //ワイドスロー
        public bool        throwBound;            //バウンドスロー
        public bool        OnBaseCatch;            //ベースで捕球
        public bool        Toss;                  //トス
        public bool        CancelDelay;           //送球遅延キャンセル
        public bool        RunCatch;              //走りながら捕球
        public bool        Hold;                  //タッチの時に球を保持する
        public bool        CatcherStealThrow;     //キャッチャー盗塁刺殺送球
        public bool        isRounding;

        public DThrowMotionInfo MotionInfo;

        public DThrowInfo()
        {
            Init();
        }

        /// <summary>
        /// Resets only some fields; RealReachTime, TargetPlayer, TargetBase, TargetPos, Dir and
        /// MotionInfo keep their previous values when an object is reused.
        /// </summary>
        public void Init()
        {
            // -1 marks these two times as not yet set, while WaitTime and DelayEndTime start from
            // zero.
            Time = -1.0f;     //送球交代により
            BallStartTime = -1.0f;
            WaitTime = 0.0f;    //送球ごとに待ち時間を積む
            DelayEndTime = 0.0f;

            Player = null;      //送球交代する送球操作, puresetで
            // A zero direction vector stays until a throw direction is assigned.
            vDir = Vector3.zero;
            LHAngle = 0.0f;        //puresetで
            Speed = 0.0f;            //puresetで

            throwWide = false;      //ワイドスロー設定
            throwBound = false;
            OnBaseCatch = false;
            Toss = false;
            RunCatch = false;

            CancelDelay = false;
            Hold = false;
            CatcherStealThrow = false;
            isRounding = false;
        }
    };
}
