/*
 * Shows pitcher and batter versus records, each with a season view and a total view that the user
 * can swap per group. PitcherUI and BatterUI each wrap one pair of views together with a
 * description text and a toggle button. Apply feeds both views of a group from the same
 * VersusInfo, then shows the one chosen by isPitcherSeason or isBatterSeason. Init and Reset set
 * both flags to season, and the OnClick handlers flip a flag and redraw only that group.
 */
using Manage;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusRecordPlayerUI : UIBase
{
	[Serializable]
	public class PitcherUI
	{
		public MyClubVersusRecordPitcherUI uiSeason;

		public MyClubVersusRecordPitcherUI uiTotal;

		public Text text_Desc;

		public Button button_OtherRec;

		public GameObject go_This;

		public void Init()
		{
			if (null != this.uiSeason)
			{
				this.uiSeason.Init();
			}
			if (null != this.uiTotal)
			{
				this.uiTotal.Init();
			}
		}

		/// <summary>
		/// vsInfo and its record must be non-null; the season view and the total view each read a
		/// different record from it.
		/// </summary>
		public void Apply(MyClub.VersusInfo vsInfo)
		{
			if (null != this.uiSeason)
			{
				this.uiSeason.Apply(vsInfo.record.playerSeasonRecord);
			}
			if (null != this.uiTotal)
			{
				this.uiTotal.Apply(vsInfo.record.playerTotalRecord);
			}
		}

		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(this.go_This, isActive);
		}

		/// <summary>
		/// Keeps exactly one of the two views active; the button label and the description switch
		/// between two string ids to match the view shown.
		/// </summary>
		public void SetActiveSeason(bool isSeason)
		{
			UIUtil.SetActive(this.uiSeason, isSeason);
			UIUtil.SetActive(this.uiTotal, !isSeason);
			UIUtil.SetButtonName(this.button_OtherRec, (!isSeason) ? 930524 : 930525);
			UIUtil.SetText(this.text_Desc, (!isSeason) ? 931178 : 931177);
		}
	}

	[Serializable]
	public class BatterUI
	{
		public MyClubVersusRecordBatterUI uiSeason;

		public MyClubVersusRecordBatterUI uiTotal;

		public Text text_Desc;

		public Button button_OtherRec;

		public GameObject go_This;

		public void Init()
		{
			if (null != this.uiSeason)
			{
				this.uiSeason.Init();
			}
			if (null != this.uiTotal)
			{
				this.uiTotal.Init();
			}
		}

		public void Apply(MyClub.VersusInfo vsInfo)
		{
			if (null != this.uiSeason)
			{
				this.uiSeason.Apply(vsInfo.record.playerSeasonRecord);
			}
			if (null != this.uiTotal)
			{
				this.uiTotal.Apply(vsInfo.record.playerTotalRecord);
			}
		}

		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(this.go_This, isActive);
		}

		public void SetActiveSeason(bool isSeason)
		{
			UIUtil.SetActive(this.uiSeason, isSeason);
			UIUtil.SetActive(this.uiTotal, !isSeason);
			UIUtil.SetButtonName(this.button_OtherRec, (!isSeason) ? 930524 : 930525);
			UIUtil.SetText(this.text_Desc, (!isSeason) ? 931178 : 931177);
		}
	}

	[SerializeField]
	private MyClubVersusRecordPlayerUI.PitcherUI uiPitcher;

	[SerializeField]
	private MyClubVersusRecordPlayerUI.BatterUI uiBatter;

	private bool isPitcherSeason;

	private bool isBatterSeason;

	/// <summary>
	/// A flag is set to season only when its group exists; otherwise it keeps the default false.
	/// </summary>
	public override void Init()
	{
		base.Init();
		if (null != this.uiPitcher)
		{
			this.uiPitcher.Init();
			this.isPitcherSeason = true;
		}
		if (null != this.uiBatter)
		{
			this.uiBatter.Init();
			this.isBatterSeason = true;
		}
	}

	/// <summary>
	/// Only resets the flags; nothing is redrawn until the next Apply.
	/// </summary>
	public void Reset()
	{
		this.isPitcherSeason = true;
		this.isBatterSeason = true;
	}

	/// <summary>
	/// Shows both groups again, even after SetActivePitcher or SetActiveBatter hid them, and
	/// restores each group's last season or total choice.
	/// </summary>
	public void Apply(MyClub.VersusInfo vsInfo)
	{
		if (this.uiPitcher != null)
		{
			this.uiPitcher.SetActive(true);
			this.uiPitcher.Apply(vsInfo);
			this.uiPitcher.SetActiveSeason(this.isPitcherSeason);
		}
		if (this.uiBatter != null)
		{
			this.uiBatter.SetActive(true);
			this.uiBatter.Apply(vsInfo);
			this.uiBatter.SetActiveSeason(this.isBatterSeason);
		}
	}

	public void SetActivePitcher(bool isActive)
	{
		if (this.uiPitcher != null)
		{
			this.uiPitcher.SetActive(isActive);
		}
	}

	public void SetActiveBatter(bool isActive)
	{
		if (this.uiBatter != null)
		{
			this.uiBatter.SetActive(isActive);
		}
	}

	/// <summary>
	/// The flag flips even when uiPitcher is absent, so the next Apply uses the flipped choice.
	/// </summary>
	public void OnClickPitcherOtherRec()
	{
		this.isPitcherSeason = !this.isPitcherSeason;
		if (this.uiPitcher != null)
		{
			this.uiPitcher.SetActiveSeason(this.isPitcherSeason);
		}
	}

	public void OnClickBatterOtherRec()
	{
		this.isBatterSeason = !this.isBatterSeason;
		if (this.uiBatter != null)
		{
			this.uiBatter.SetActiveSeason(this.isBatterSeason);
		}
	}
}
