/*
 * Shows one stat row whose toggle stands for either a summary stat or a detail stat, depending on
 * which Apply overload ran last. Reset sets both stored stats to Max, and the click handlers
 * report Max when the toggle turns off, so Max means no stat. Each click handler reports only its
 * own kind of stat.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class PlayerDetailTrainingStatUI : UIBase
{
	[SerializeField] 
	private Toggle toggle			= null;
	[SerializeField]
	private Text text_Name			= null;
	[SerializeField]
	private Text text_Value			= null;
	[SerializeField]
	private Text text_Desc			= null;

	private PlayerStat summaryStat;
	private PlayerDetailStat detailStat;

	public System.Action<PlayerStat> onClickSummaryStat;
	public System.Action<PlayerDetailStat> onClickDetailStat;

	public void Reset()
	{
		if(toggle != null)
			toggle.isOn					= false;

		summaryStat						= PlayerStat.Max;
		detailStat						= PlayerDetailStat.Max;
		UIUtil.SetText(text_Name, string.Empty);
		UIUtil.SetText(text_Value, string.Empty);
		UIUtil.SetText(text_Desc, string.Empty);
	}

	public void Apply(PlayerStat stat, int value)
    {
		summaryStat						= stat;
		UIUtil.SetText(text_Name, Manage.Utility.GetStatName(stat));
		UIUtil.SetText(text_Value, value.ToString());
	}

	/// <summary>
	/// Only the detail overload fills the description; the summary overload leaves whatever Reset
	/// or an earlier call set there.
	/// </summary>
	public void Apply(PlayerDetailStat stat, int value)
    {
		detailStat						= stat;
		UIUtil.SetText(text_Name, Manage.Utility.GetStatName(detailStat));
		UIUtil.SetText(text_Value, value.ToString());
		UIUtil.SetText(text_Desc, MyClubTrainingStatTBL.GetString(detailStat));
	}

	public void SetEnabledToggle(bool isEnable)
    {
		UIUtil.SetToggleEnabled(toggle, isEnable);
	}

	public void SetOn(bool isOn)
    {
		if(toggle != null)
			toggle.isOn					= isOn;
    }

	public void OnClickSummaryStat(bool isOn)
    {
        if (onClickSummaryStat != null)
        {
			// For example, a row applied with a summary stat reports that stat when switched on
			// and PlayerStat.Max when switched off.
			onClickSummaryStat(isOn ? summaryStat : PlayerStat.Max);
		}
    }

	public void OnClickDetailStat(bool isOn)
	{
		if (null != onClickDetailStat)
		{
			onClickDetailStat(isOn ? detailStat : PlayerDetailStat.Max);
		}
	}
}
