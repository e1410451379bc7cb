/*
 * Shows one of two sliders for a player: a fatigue bar when fatigue is above zero, otherwise a
 * remaining-stamina bar. A null player hides the whole item.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LineupManageStaminaItemUI : UIBase
{
	[SerializeField]
	Slider slider_Stamina;
	[SerializeField]
	Slider slider_Fatigue;

	public void Apply(PlayerBase pBase)
	{

		if (pBase == null) {
			SetActive(false);
			return;
		}

		if (0 < pBase.fatigue) {
			UIUtil.SetActive(slider_Stamina, false);
			UIUtil.SetActive(slider_Fatigue, true);

			slider_Fatigue.minValue = 0f;
			slider_Fatigue.maxValue = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingFatigueLimit);
			slider_Fatigue.value = pBase.fatigue;
		} else {
			UIUtil.SetActive(slider_Stamina, true);
			UIUtil.SetActive(slider_Fatigue, false);
			
			slider_Stamina.minValue = 0f;
			slider_Stamina.maxValue = pBase.GetStat(PlayerDetailStat.P_PitchLimit);
			// Remaining stamina is the pitch limit minus what was used; a limit of 100 with
			// useStamina 30 gives 70.
			slider_Stamina.value = slider_Stamina.maxValue - pBase.useStamina;
		}
	}
}
