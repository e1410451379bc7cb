/*
 * Indexes seven ball physics tuning values, from speed loss through bounce power and angle
 * correction to throw speed decrease. Max equals the count, 7.
 */
using System;
using UnityEngine;

[Serializable]
public enum BallPhysicsConstantsType
{

    BallSpeedDecreasePer10ThousandSec = 0,
    BallBounce_Min_Power,             //地面にバウンドしたときに跳ね返るパワー　最小
    BallBounce_Max_Power,             //地面にバウンドしたときに跳ね返るパワー 　最大
    BallFirstBounce_XAngle_Correction,
    BallAfterFirstBounce_XAngle_Correction,
    Bound_Curve_Steepness,             //ボールのカーブの急さ
    ThrowBallSpeedDecrease,            //投球Y方向スピード減少補正

    Max,

}
