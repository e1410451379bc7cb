/*
 * Drives the batter and pitcher main-tab toggles and their highlight effects, and reports the
 * chosen tab through onTabChange.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LineupManageTopUI : UIBase
{
	public Action<Lineup.MainTab> onTabChange;

	[SerializeField]
	Toggle togBatter;
	[SerializeField]
	GameObject go_EffBatter;

	[SerializeField]
	Toggle togPitcher;
	[SerializeField]
	GameObject go_EffPitcher;

	public override void Init()
	{
		base.Init();

		if (togBatter != null) {
			togBatter.onValueChanged.RemoveAllListeners();
			togBatter.onValueChanged.AddListener(OnClickBatterTab);
		}
		if (togPitcher != null) {
			togPitcher.onValueChanged.RemoveAllListeners();
			togPitcher.onValueChanged.AddListener(OnClickPitcherTab);
		}
	}

	public void Apply(LineupManageUI.SetInfo setInfo)
	{
		bool bV = setInfo.isBatter;
		if (togBatter != null) {
			// Changing isOn raises onValueChanged, which runs OnTabChanged and switches the
			// effects. If a toggle already had this value, no event fires and the effects stay as
			// they were.
			togBatter.isOn = bV ? true : false;
		}

		if (togPitcher != null) {
			togPitcher.isOn = bV ? false : true;
		}
	}

	// 타자탭
	public void OnClickBatterTab(bool bValue)
	{
		OnTabChanged(Lineup.MainTab.Batter, bValue);
	}

	// 투수탭
	public void OnClickPitcherTab(bool bValue)
	{
		OnTabChanged(Lineup.MainTab.Pitcher, bValue);
	}

	public void OnPlaySoundSelect()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	void OnTabChanged(Lineup.MainTab currTab, bool bValue)
	{
		// Ignores the toggle being switched off, so each switch is handled once, by the tab turned
		// on.
		if (false == bValue) {
			return;
		}
		this.SetActiveEffect(currTab == Lineup.MainTab.Pitcher ? true : false);

		if (onTabChange != null) {
			onTabChange(currTab);
		}
	}

	/// <summary>
	/// Shows exactly one of the two effects: pitcher when isPitcher is true, batter otherwise.
	/// </summary>
	void SetActiveEffect(bool isPitcher)
	{
		UIUtil.SetActive(go_EffPitcher, isPitcher);
		UIUtil.SetActive(go_EffBatter, !isPitcher);
	}
}
