/*
 * Shows, for each serialized position slot, the player's grade at that position. Apply walks the
 * list, and ApplyStat uses the player's stat for the slot's position to look up a grade row. When
 * a row exists, the slot is shown with a colored position name, a grade label and an optional
 * effect. When no row exists, pitchers hide the slot and batters show the name with a "-"
 * placeholder. The name color depends on whether the slot is the main position and whether the
 * player is a pitcher.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Unit
{
	[System.Serializable]
	public class UnitPosStatUI : UIBase
	{
		[SerializeField] [HideInInspector]	private int mCreateCount;
		[SerializeField] [HideInInspector]	private List<UnitS.PosStat> mStats	= new List<UnitS.PosStat>();

		public List<UnitS.PosStat> stats { get { return mStats; } }

		public void Apply(PlayerBase pBase)
		{
			if (null == pBase)
				return;

			foreach (var stat in mStats)
				ApplyStat(stat, pBase);
		}

		private void ApplyStat(UnitS.PosStat stat, PlayerBase pBase)
		{
			if (null == pBase)
				return;

			int posStat = pBase.GetPositionStat(stat.posType);

			// The raw position stat value is the table key, so a null row means no grade is
			// defined for that value.
			PlayerDefinePositionGradeData data = PlayerDefinePositionGradeTBL.GetData(posStat);
			if (null == data)
			{
				NullSetting(stat, pBase.isPitcher);
				return;
			}

			UIUtil.SetActive(stat.go_This, true);
			SetPosName(stat, data, pBase);
			SetPosValue(stat, data, pBase);
			OnEffect(stat, data);
		}
		
		private void SetPosName(UnitS.PosStat stat, PlayerDefinePositionGradeData data, PlayerBase pBase)
		{
			if (null == stat.txtName)
				return;

			// 99 is only an initial value; both branches below overwrite it.
			int colorId = 99;
			if (pBase.mainPosition == stat.posType)
				colorId = pBase.isPitcher ? data.pitcherMainColorID : data.batterMainColorID;
			else
				colorId = pBase.isPitcher ? data.pitcherOtherColorID : data.batterOtherColorID;

			UIUtil.SetText(stat.txtName, string.Format("<colorid=#{0}>{1}</colorid>", colorId, Manage.Utility.GetPositionNameENG(stat.posType)));
		}

		private void SetPosValue(UnitS.PosStat stat, PlayerDefinePositionGradeData data, PlayerBase pBase)
		{
			if (null == stat.txtStat)
				return;
			
			// Only the main position gets the grade's own color; every other position uses the
			// fixed color id 4.
			int colorid = pBase.mainPosition == stat.posType ? data.gradeColorID : 4;

			UIUtil.SetText(stat.txtStat, string.Format("<colorid=#{0}>{1}</colorid>", colorid, data.gradeName));
		}

		private void NullSetting(UnitS.PosStat stat, bool isPitcher)
		{
			if (isPitcher)
			{
				UIUtil.SetActive(stat.go_This, false);
			}
			else
			{
				UIUtil.SetActive(stat.go_This, true);
				UIUtil.SetText(stat.txtName, string.Format("<colorid=#{0}>{1}</colorid>", 2,
																					Manage.Utility.GetPositionNameENG(stat.posType)));

				UIUtil.SetText(stat.txtStat, string.Format("<colorid=#{0}>{1}</colorid>", 4, "-"));
			}
		}		

		private void OnEffect(UnitS.PosStat stat, PlayerDefinePositionGradeData data)
		{
			// The effect turns on only for rows whose tID reaches the table's maxCount.
			bool isActive = PlayerDefinePositionGradeTBL.maxCount <= data.tID;
			UIUtil.SetActive(stat.go_Effect, isActive);
			if (null == stat.ani_Effect)
				return;

			if (isActive)
			{
				stat.ani_Effect.enabled = true;
				// Rewinding before Play restarts the animation from its beginning on every refresh
				// instead of resuming it.
				stat.ani_Effect.Rewind();
				stat.ani_Effect.Play();
			}
			else
				stat.ani_Effect.enabled = false;
		}
	}
}
