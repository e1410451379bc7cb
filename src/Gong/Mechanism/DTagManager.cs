/*
 * Tracks one tag attempt on a runner at a base. Setup picks the runner ahead of the base using a
 * base-defense timing entry, Setup_By_Network rebuilds the attempt from values passed in, and
 * Update confirms the same runner is still the one ahead. SetDetail measures the fielder's facing
 * against the base-to-runner line, SetTagType sorts that angle into front, fore-hand or back-hand,
 * and SelectMotion asks DTagFunc for a matching motion. Info holds all of this state.
 */
using UnityEngine;
using System;

namespace Gong.Mechanism
{
	public class DTagManager
	{
		private DefenseManager		dManager;
		public DTagInfo				Info = new DTagInfo();

		public DTagManager(DefenseManager cm)
		{
			dManager = cm;
			this.Reset();
		}

		public bool SetupDone
		{
			set;
			get;
		}

		public bool PlayDone
		{
			set;
			get;
		}

		public bool TagOut
		{
			set
			{
				Info.TagOut = value;
			}
			get
			{
				return Info.TagOut;
			}
		}

		public float Time
		{
			get
			{
				return Info.Time;
			}
		}

		public DPlayer Player
		{
			get
			{
				return Info.Player;
			}
		}

		public MBaseType Base
		{
			get
			{
				return Info.Base;
			}
		}

		public RunnerAI TargetRunner
		{
			get
			{
				return Info.TargetRunner;
			}
		}

		/// <summary>
		/// Only the flags and TagOut are cleared. Info's other fields keep the previous attempt's
		/// values until a setup overwrites them.
		/// </summary>
		public void Reset()
		{
			SetupDone		= false;
			PlayDone		= false;
			TagOut			= false;
		}

		public bool Setup(DBaseDefenseTimeInfo DefenseInfo, float CurTime)
		{
			Reset();

			if ( null == DefenseInfo || null == DefenseInfo.Player )
			{
				return false;
			}

			Vector3 BasePos = Utility.GetBasePos(DefenseInfo.Base);

			Info.Player = DefenseInfo.Player;
			Info.Start_Pos = Info.Player.FootStepPos;

			Info.StartTime = CurTime;
			Info.Base = DefenseInfo.Base;
			RunnerAI vTarget = AIFunc.GetBaseAheadRunner(Info.Base, false);

			// Time is stored before the runner checks, but a rejected setup still returns false
			// with SetupDone cleared.
			Info.Time = DefenseInfo.GetReachTime(CurTime);

			if ( vTarget == null )
			{
				this.Reset();
				return false;
			}
			else if ( vTarget.isForce )
			{
				// A runner flagged isForce is not handled as a tag, so setup fails.
				this.Reset();
				return false;
			}

			Info.TargetRunner	= vTarget;
			Info.End_Pos		= BasePos;

			SetupDone = true;
			return true;
		}

		public void Setup_By_Network(
			DPlayer			player,
			MBaseType		targetBase,
			E_PLAYER_POSITION	tagTargetPlayer,
			float			StartTime,
			float			endTime,
			int				motionParameter )
		{
			Reset();

			if(null == player)
			{
				return;
			}

			RunnerAI vTarget = Instance.GetRunner( tagTargetPlayer );
			if( vTarget == null )
			{
				return;
			}

			Vector3 BasePos = Utility.GetBasePos(targetBase);

			Info.Player = player;
			Info.Start_Pos = Info.Player.FootStepPos;

			Info.StartTime		= StartTime;
			Info.Time			= endTime;
			Info.Base			= targetBase;

			Info.TargetRunner	= vTarget;
			Info.End_Pos		= BasePos;
			// If the motion id is not in the table, SetDetail recomputes the angle and motion
			// locally. That relies on Player and TargetRunner having been set above.
			Info.motionInfo		= DTagCastMotionInfoTBL.GetData(motionParameter);

            if (null == Info.motionInfo)
            {
                SetDetail();
            }

			SetupDone = true;
		}

		public bool Update(float CurTime)
		{
			RunnerAI vTarget = AIFunc.GetBaseAheadRunner(Info.Base, true);

			if ( vTarget == null )
			{
				return false;
			}

			// The cast to object makes this a reference comparison that bypasses any == overload.
			// The attempt stays valid only while the query returns the same runner captured at
			// setup.
			if ( (object)vTarget != Info.TargetRunner )
			{
				return false;
			}

			return true;
		}
        
        public void SetDetail()
        {
            Vector3 forward = Info.Player.transform.forward;
            Vector3 vBase = Info.TargetRunner.model.GetFootStepPos() - Utility.GetBasePos(Info.Base);
            // vBase now points from the runner toward the base, and zero minus it flips back, so
            // the angle lies between the base-to-runner direction and the fielder's facing.
            vBase = -1.0f * vBase.normalized;
            forward.Normalize();

            Info.TagAngle = CalculateUtility.GetAngleXZ(Vector3.zero - vBase, forward);

            SetTagType(Info.TagAngle, out Info.NeedRotate);

            SelectMotion();
        }

		public void SetTagType( float fAngle, out bool needRotate )
		{
			bool isLeftHand = Info.Player.isLeftHand;

			TAG_TYPE type = TAG_TYPE.FrontTag;

			// 정면
			if( DDefine.Tag_Front_Catch_Angle > Mathf.Abs(fAngle) )
			{
                type = TAG_TYPE.FrontTag;
            }
            else if (0.0f > fAngle)
            {
				// For a right-hander, a negative angle is a back-hand tag and a positive one a
				// fore-hand tag; a left-hander gets the opposite.
				type = isLeftHand == false ? TAG_TYPE.BackHandTag : TAG_TYPE.ForeHandTag;
			}
            else
            {
				type = isLeftHand == false ? TAG_TYPE.ForeHandTag : TAG_TYPE.BackHandTag;
			}

            // Rotation is needed for a front tag or when the signed angle exceeds
            // DDefine.Tag_Player_Angle. The front test uses the absolute value, but this
            // comparison does not.
            needRotate = ( fAngle > DDefine.Tag_Player_Angle || type == TAG_TYPE.FrontTag );

            Info.Dir = type;
		}

		public void SelectMotion()
		{
			Info.motionInfo = DTagFunc.SelectMotion(Info);
		}
	}
}
