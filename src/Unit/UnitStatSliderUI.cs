/*
 * Shows one stat as a name, a number and a slider fill scaled against the global status limits.
 */
using UnityEngine;

namespace Unit
{
	public class UnitStatSliderUI : UIBase
	{
		[SerializeField] protected UnitS.StatSlider slider = null;

		float maxStat	{ get { return Singleton<GameGlobal>.Inst.maxStatusLimit; } }
		float minStat	{ get { return Singleton<GameGlobal>.Inst.minStatusLimit; } }

		public void Apply(PlayerBase pBase, PlayerStat stat)
		{
			// The stat is read through the status object's own statusFlag.
			int value	= pBase.playerStatus.GetStat(stat, pBase.playerStatus.statusFlag);

			SetUIs(Manage.Utility.GetStatName(stat), value, GetRate(value), true);
		}
		
		public void Apply(PlayerBase pBase, PlayerDetailStat stat)
		{
			int value	= pBase.playerStatus.GetStat(stat, pBase.playerStatus.statusFlag);

			SetUIs(Manage.Utility.GetStatName(stat), value, GetRate(value), false);
		}
		
		public void SetColor(ColorSetter.State state)
		{
			if (null != slider && null != slider.colorSetter)
				slider.colorSetter.SetColor(state);
		}

		private float GetRate(int statValue)
		{
			// Example: with maxStatusLimit 100, a stat of 80 fills 0.8. Zero or negative stats use
			// minStatusLimit as the fill itself.
			return 0 >= statValue ? minStat : statValue / maxStat;
		}

		/// <summary>
		/// isSummary is passed in by both Apply overloads, but the body does not read it.
		/// </summary>
		private void SetUIs(string name, int value, float rate, bool isSummary)
		{
			UIUtil.SetText(slider.text_Name, name);
			UIUtil.SetText(slider.text_Value, value.ToString());
			UIUtil.SetSlider(slider.slider, rate);
		}
	}
}
