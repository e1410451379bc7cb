/*
 * Hosts the regular-season and post-season result panels. It shows one or the other based on
 * whether the pennant race is running, and relays their detail requests and the next-series click
 * to the owning scene. Init wires both panels, and Apply activates and fills the right one.
 */
using System;
using UnityEngine;

//---------------------------------------------------------------------
//  Class : MyClubSeasonSeriesResultSceneUI
//---------------------------------------------------------------------
public class MyClubSeasonSeriesResultSceneUI : UIBase
{
	[SerializeField]
	private MyClubSeasonSeriesResultPennantUI	pennantUI;
	[SerializeField]
	private MyClubSeasonSeriesResultPostUI		postUI;

	public Action<SeasonSeriesResultBoxUI.PageUI>	onViewResult;
	public Action									onNextSeries;

	//-----------------------------------------------------------------
	//  Properties
	//-----------------------------------------------------------------
	private MyClub.Season		seasonMgr	{ get { return Singleton<MyClubManager>.Inst.season; } }


	public override void Init()
	{
		base.Init();

		if (null != pennantUI)
		{
			pennantUI.Init();
			pennantUI.onViewResult = OnViewResult;
		}
		if (null != postUI)
		{
			postUI.Init();
			postUI.onViewResult = OnViewResult;
		}
	}

	public void Apply()
	{
		// The top bar is shown with its back button hidden, so leaving goes through the
		// next-series button.
		MainTopUI.Active(932070, null, null);
		MainTopUI.HideBackButton();

		// Only one panel is active at a time, and only the active one is filled.
		if (seasonMgr.scheduleMgr.isPennantRace)
		{
			UIUtil.SetActive(pennantUI, true);
			UIUtil.SetActive(postUI, false);

			if(null != pennantUI)
			{
				pennantUI.Apply();
			}
		}
		else
		{
			UIUtil.SetActive(pennantUI, false);
			UIUtil.SetActive(postUI, true);

			if (null != postUI)
			{
				postUI.Apply();
			}
		}
	}

	private void OnViewResult(SeasonSeriesResultBoxUI.PageUI page)
	{
		if (null != onViewResult)
		{
			onViewResult(page);
		}
	}

	public void OnClickNextSeries()
	{
		if(null != onNextSeries)
		{
			onNextSeries();
		}
	}

	public void OnSoundOK()
	{
		// The sound hooks play fixed UI sounds with constant arguments.
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
	}

	public void OnSoundCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
	}

	public void OnSoundSelect()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
	}
}
