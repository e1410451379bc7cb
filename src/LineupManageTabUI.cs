/*
 * Drives the graph, storage and inventory sub-tab toggles of the lineup screen. Apply shows only
 * the tabs that SetInfo enables, turns on the current one and recolors all three. When a toggle
 * turns on, OnTabChanged recolors the tabs and reports the tab through onTabChange. Init clears
 * onTabChange, so any listener must be assigned after Init.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LineupManageTabUI : UIBase
{
	[Serializable]
	class TabUnit
	{
		/// <summary>
		/// Pairs a tab's toggle with the setter that colors it as on or off.
		/// </summary>
		public Toggle togTab;
		public ColorSetter colorSetter;
	}

	public Action<Lineup.SubTab> onTabChange;

	[SerializeField]
	TabUnit tabGraph;

	[SerializeField]
	TabUnit tabStorage;

	[SerializeField]
	TabUnit tabInven;

	public override void Init()
	{
		base.Init();
		onTabChange = null;

		if (tabGraph != null && tabGraph.togTab != null) {
			tabGraph.togTab.onValueChanged.RemoveAllListeners();
			tabGraph.togTab.onValueChanged.AddListener(OnGraphTab);
		}

		if (tabStorage != null && tabStorage.togTab != null) {
			tabStorage.togTab.onValueChanged.RemoveAllListeners();
			tabStorage.togTab.onValueChanged.AddListener(OnStorageTab);
		}

		if (tabInven != null && tabInven.togTab != null) {
			tabInven.togTab.onValueChanged.RemoveAllListeners();
			tabInven.togTab.onValueChanged.AddListener(OnInventoryTab);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(LineupManageUI.SetInfo setInfo)
	{
		// 1 - visible setting

		if (tabGraph != null && tabGraph.togTab != null) {
			bool bV = setInfo.isGraphTab;
			UIUtil.SetActive(tabGraph.togTab, bV);
			if (bV) {
				// Setting isOn through the property raises onValueChanged when the value changes,
				// so Apply can itself reach OnTabChanged and onTabChange.
				tabGraph.togTab.isOn = (setInfo.subTab == Lineup.SubTab.Graph) ? true : false;
			}
		}

		if (tabStorage != null && tabStorage.togTab != null) {
			bool bV = setInfo.isStorageTab;
			UIUtil.SetActive(tabStorage.togTab, bV);
			if (bV) {
				tabStorage.togTab.isOn = (setInfo.subTab == Lineup.SubTab.Storage) ? true : false;
			}
		}

		if (tabInven != null && tabInven.togTab != null) {
			bool bV = setInfo.isInventoryTab;
			UIUtil.SetActive(tabInven.togTab, bV);
			if (bV) {
				tabInven.togTab.isOn = (setInfo.subTab == Lineup.SubTab.Inventory) ? true : false;
			}
		}

		// Colors are applied directly as well, because a toggle whose value did not change raises
		// no event.
		ApplyTab(setInfo.subTab);
	}

	private void ApplyTab(Lineup.SubTab tab)
	{
		if (tabGraph != null && tabGraph.colorSetter != null) {
			tabGraph.colorSetter.SetColor((tab == Lineup.SubTab.Graph) ? ColorSetter.State.TabOn : ColorSetter.State.TabOff);
		}

		if (tabStorage != null && tabStorage.colorSetter != null) {
			tabStorage.colorSetter.SetColor((tab == Lineup.SubTab.Storage) ? ColorSetter.State.TabOn : ColorSetter.State.TabOff);
		}

		if (tabInven != null && tabInven.colorSetter != null) {
			tabInven.colorSetter.SetColor((tab == Lineup.SubTab.Inventory) ? ColorSetter.State.TabOn : ColorSetter.State.TabOff);
		}
	}

	void OnTabChanged(Lineup.SubTab currTab, bool bValue)
	{
		// The toggle being switched off also raises an event. Only the one turned on is handled,
		// so each change is reported once.
		if (!bValue) {
			return;
		}

		ApplyTab(currTab);
		if(onTabChange != null) {
			onTabChange(currTab);
		}
	}

	// 그래프 탭
	void OnGraphTab(bool bValue)
	{
		OnTabChanged(Lineup.SubTab.Graph, bValue);
	}

	// 창고 탭
	void OnStorageTab(bool bValue)
	{
		OnTabChanged(Lineup.SubTab.Storage, bValue);
	}

	// 인벤토리 탭
	void OnInventoryTab(bool bValue)
	{
		OnTabChanged(Lineup.SubTab.Inventory, bValue);
	}
}
