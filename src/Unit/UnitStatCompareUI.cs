/*
 * Fills rows that compare one stat between a left and a right player, each side with a number, a
 * slider and a color. Each Apply overload reads both values for every row through GetStat, writes
 * them with ApplyStatCompare and sets the row's stat name at the requested length. GetStat first
 * checks for the position stat. It then tries ConvertToStat for a summary stat and then
 * ConvertToDetailStat for a detail stat. It returns 0 when nothing matches or the player is null.
 * Each side's color is one of the three serialized states: higher, lower or equal against the
 * other side.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Unit
{
	public class UnitStatCompareUI : UIBase
	{
		[SerializeField] [HideInInspector] private ColorSetter.State	mHigh;
		[SerializeField] [HideInInspector] private ColorSetter.State	mLow;
		[SerializeField] [HideInInspector] private ColorSetter.State	mEqual;

		[SerializeField] [HideInInspector] private int mCreateCount;
		[SerializeField] [HideInInspector] private List<UnitS.StatCompare>	mStats	= new List<UnitS.StatCompare>();

		public List<UnitS.StatCompare> stats { get { return mStats; } }
		public ColorSetter.State highState { get { return mHigh; } }
		public ColorSetter.State lowState { get { return mLow; } }
		public ColorSetter.State equalState { get { return mEqual; } }

		public void Apply(PlayerBase lpb, PlayerBase rpb, UnitEnum.Length length = UnitEnum.Length.Full)
		{
			if (null == lpb)
				return;

			foreach (var stat in mStats)
			{
				// Both sides are read at the left player's position, so a D_Position row compares
				// the two players on the same position.
				int lStat	= GetStat(lpb, stat.statType, lpb.position);
				int rStat	= GetStat(rpb, stat.statType, lpb.position);

				ApplyStatCompare(stat, lStat, rStat);
				UIUtil.SetText(stat.txtName, Manage.Utility.GetStatName(stat.statType, length));
			}
		}

		public void Apply(Match.Player lmp, Match.Player rmp, UnitEnum.Length length = UnitEnum.Length.Full)
		{
			if (null == lmp)
				return;

			foreach (var stat in mStats)
			{
				int lStat	= GetStat(lmp, stat.statType, lmp.position);
				int rStat	= GetStat(rmp, stat.statType, lmp.position);

				ApplyStatCompare(stat, lStat, rStat);
				UIUtil.SetText(stat.txtName, Manage.Utility.GetStatName(stat.statType, length));
			}
		}
		
		public void Apply(Match.PlayerChangeData lcd, Match.PlayerChangeData rcd, UnitEnum.Length length = UnitEnum.Length.Full)
		{
			PlayerPosition lPos	= PlayerPosition.Max;
			// Each side is measured at the other side's position when that side is valid and has a
			// position. Example: left at SS and right valid at 2B gives lPos 2B and rPos SS. If
			// the other side is missing, invalid or at Max, a side uses its own position.
			if (null != lcd) lPos	= null == rcd || false == rcd.isValid || PlayerPosition.Max == rcd.position ? lcd.position : rcd.position;

			PlayerPosition rPos	= PlayerPosition.Max;
			if (null != rcd) rPos	= null == lcd || false == lcd.isValid || PlayerPosition.Max == lcd.position ? rcd.position : lcd.position;

			foreach (var stat in mStats)
			{
				// A null or invalid side shows 0.
				int lStat	= null == lcd || false == lcd.isValid ? 0 : GetStat(lcd.player, stat.statType, lPos);
				int rStat	= null == rcd || false == rcd.isValid ? 0 : GetStat(rcd.player, stat.statType, rPos);

				ApplyStatCompare(stat, lStat, rStat);
				UIUtil.SetText(stat.txtName, Manage.Utility.GetStatName(stat.statType, length));
			}
		}

		private void ApplyStatCompare(UnitS.StatCompare stat, int lValue, int rValue)
		{
			if (null != stat.txtLStat)
				UIUtil.SetText(stat.txtLStat, lValue.ToString());

			if (null != stat.sldLStat)
				stat.sldLStat.value = 0 >= lValue ? 0.2f : lValue * 0.01f;

			if (null != stat.csLStat)
				stat.csLStat.SetColor(GetState(lValue, rValue));

			if (null != stat.txtRStat)
				UIUtil.SetText(stat.txtRStat, rValue.ToString());

			if (null != stat.sldRStat)
				stat.sldRStat.value = 0 >= rValue ? 0.2f : rValue * 0.01f;

			if (null != stat.csRStat)
				stat.csRStat.SetColor(GetState(rValue, lValue));
		}
		
		private int GetStat(PlayerBase pb, UnitEnum.PlayerStat stat, PlayerPosition pos)
		{
			// Negative position stats are clamped to 0.
			if (UnitEnum.PlayerStat.D_Position == stat)	return Mathf.Max(0, null == pb ? 0 : pb.GetPositionStat(pos));

			var _stat	= ConvertToStat(stat);
			if (PlayerStat.Max != _stat)				return null == pb ? 0 : pb.GetStat(_stat);

			var _detail	= ConvertToDetailStat(stat);
			if (PlayerDetailStat.Max != _detail)		return null == pb ? 0 : pb.GetStat(_detail);

			return 0;
		}

		private int GetStat(Match.Player mp, UnitEnum.PlayerStat stat, PlayerPosition pos)
		{
			if (UnitEnum.PlayerStat.D_Position == stat)	return Mathf.Max(0, null == mp ? 0 : mp.playerBase.GetPositionStat(pos));

			var _stat = ConvertToStat(stat);
			// Match players' values are rounded through Manage.Utility.RoundToInt before display.
			if (PlayerStat.Max != _stat) return null == mp ? 0 : Manage.Utility.RoundToInt(mp.playerBase.GetStat(_stat));

			var _detail = ConvertToDetailStat(stat);
			if (PlayerDetailStat.Max != _detail) return null == mp ? 0 : Manage.Utility.RoundToInt(mp.playerBase.GetStat(_detail));

			return 0;
		}
		
		private ColorSetter.State GetState(int value1, int value2)
		{
			// A negative value on either side makes both sides use mEqual. Example: (5, -1) gives
			// equal, not high.
			if (0 > value1 || 0 > value2)	return mEqual;
			if (value1 > value2)			return mHigh;
			if (value1 < value2)			return mLow;

			return mEqual;
		}
		
		private PlayerStat ConvertToStat(UnitEnum.PlayerStat stat)
		{
			switch (stat)
			{
				case UnitEnum.PlayerStat.D_Defense:		return PlayerStat.D_Defense;
				case UnitEnum.PlayerStat.D_Throw:		return PlayerStat.D_Throw;
				case UnitEnum.PlayerStat.P_BallPower:	return PlayerStat.P_BallPower;
				case UnitEnum.PlayerStat.P_Mental:		return PlayerStat.P_Mental;
				case UnitEnum.PlayerStat.P_Control:		return PlayerStat.P_Control;
				case UnitEnum.PlayerStat.P_Stamina:		return PlayerStat.P_Stamina;
				case UnitEnum.PlayerStat.B_Contact:		return PlayerStat.B_Contact;
				case UnitEnum.PlayerStat.B_Power:		return PlayerStat.B_Power;
				case UnitEnum.PlayerStat.B_BattingEye:	return PlayerStat.B_BattingEye;
				// The one mapping whose names differ: B_RunningSpeed reads the running stat
				// R_Sense.
				case UnitEnum.PlayerStat.B_RunningSpeed:return PlayerStat.R_Sense;
			}

			// Max marks no summary mapping, which sends GetStat on to the detail lookup.
			return PlayerStat.Max;
		}
		
		private PlayerDetailStat ConvertToDetailStat(UnitEnum.PlayerStat stat)
		{
			switch (stat)
			{
				case UnitEnum.PlayerStat.D_DF_Stability:		return PlayerDetailStat.D_STABILITY;
				case UnitEnum.PlayerStat.D_DF_Agility:			return PlayerDetailStat.D_AGILITY;
				case UnitEnum.PlayerStat.D_TH_ThrowPower:		return PlayerDetailStat.D_THROW_POWER;
				case UnitEnum.PlayerStat.D_TH_ThrowBalance:		return PlayerDetailStat.D_THROW_BALANCE;
				case UnitEnum.PlayerStat.P_BP_FastBall:			return PlayerDetailStat.P_BallPower_FastBall;
				case UnitEnum.PlayerStat.P_BP_Others:			return PlayerDetailStat.P_BallPower_Others;
				case UnitEnum.PlayerStat.P_MT_Balance:			return PlayerDetailStat.P_Balance;
				case UnitEnum.PlayerStat.P_MT_PitchControl:		return PlayerDetailStat.P_PitchControl;
				case UnitEnum.PlayerStat.P_CT_Normal:			return PlayerDetailStat.P_Command_Normal;
				case UnitEnum.PlayerStat.P_CT_Crisis:			return PlayerDetailStat.P_Command_Crisis;
				case UnitEnum.PlayerStat.P_ST_PitchLimit:		return PlayerDetailStat.P_PitchLimit;
				case UnitEnum.PlayerStat.P_ST_Recovery:			return PlayerDetailStat.P_Recovery;
				case UnitEnum.PlayerStat.B_CT_ContactHit:		return PlayerDetailStat.B_ContactHit;
				case UnitEnum.PlayerStat.B_CT_BatControl:		return PlayerDetailStat.B_BatControl;
				case UnitEnum.PlayerStat.B_PW_Impact:			return PlayerDetailStat.B_Impact;
				case UnitEnum.PlayerStat.B_PW_FollowSwing:		return PlayerDetailStat.B_FollowSwing;
				case UnitEnum.PlayerStat.B_BE_GuessHit:			return PlayerDetailStat.B_GuessHit;
				case UnitEnum.PlayerStat.B_BE_Acuity:			return PlayerDetailStat.B_Acuity;
				case UnitEnum.PlayerStat.B_RS_RunningSense:		return PlayerDetailStat.R_RunningSense;
				case UnitEnum.PlayerStat.B_RS_StealSense:		return PlayerDetailStat.R_StealSense;
			}

			// Max here means the type is neither a summary nor a detail stat, so GetStat returns
			// 0.
			return PlayerDetailStat.Max;
		}
	}
}
