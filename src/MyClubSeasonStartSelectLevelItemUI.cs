/*
 * One selectable row in the difficulty list. Apply stores the level data and, when it is not null,
 * sets the emblem from the season level atlas, the name and game count text, and the lock state
 * from the season level manager. Clicking forwards the row's level to onSelectItem, which the list
 * uses to move the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using MyClub;
using System;

public class MyClubSeasonStartSelectLevelItemUI : UIBase
{
	[SerializeField]
	private Button						button_Object				= null;
	[SerializeField]
	private Image						image_Emblem				= null;
	[SerializeField]
	private Text						text_Name					= null;
	[SerializeField]
	private Text						text_Desc					= null;
	[SerializeField]
	private GameObject					go_SelectGroup				= null;
	[SerializeField]
	private GameObject					go_LockGroup				= null;
	[SerializeField]
	private Text						text_Lock					= null;

	public SeasonSettingDifficult		levelData					{ get; private set; }
	/// <summary>
	/// Reads 0 when no data has been applied, so clicking such a row reports level 0.
	/// </summary>
	public int							level						{ get { return null == levelData ? 0 : levelData.level; } }
	
	public Action<int> onSelectItem { get; set; }

	public void Apply(SeasonSettingDifficult levelData)
	{
		this.levelData = levelData;
		// With null data the previous visuals stay; only the reported level drops to 0.
		if(null == levelData)
			return;
		
		// 엠블럼 이미지 적용
		ApplyIcon();

		// 리그 명칭 적용
		ApplyLevel();

		// 잠금 여부 적용
		ApplyLock();
	}

	private void ApplyLevel()
	{
		UIUtil.SetText(text_Name, levelData.levelName);
		UIUtil.SetText(text_Desc, levelData.gameCountString);
	}

	private void ApplyLock()
	{
		bool bOpen = Singleton<MyClubManager>.Inst.season.levelMgr.IsOpen(levelData.level);
		UIUtil.SetActive(go_LockGroup, !bOpen);

		if(!bOpen)
		{
			// A missing row for openTerms returns here and also skips the button update below, so
			// the button keeps its earlier enabled state.
			SeasonSettingDifficult openTermsData = SeasonSettingDifficultTBL.GetData(levelData.openTerms);
			if(null == openTermsData)
				return;
			
			// openTermsType 1 picks string 932046 and any other value picks 932007; both are
			// formatted with the required level's name.
			if(1 == levelData.openTermsType)
				UIUtil.SetText(text_Lock, Manage.Utility.GetStringFormat(932046, openTermsData.levelName));
			else
				UIUtil.SetText(text_Lock, Manage.Utility.GetStringFormat(932007, openTermsData.levelName));
		}

		// Locked rows show the lock group and have their button disabled; open rows hide it and
		// enable the button.
		UIUtil.SetButtonEnabled(button_Object, bOpen);
	}

	private void ApplyIcon()
	{
		if(null == image_Emblem)
			return;

		SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "SeasonLevelIcon");
		UIUtil.SetImageWithAtlas(image_Emblem, atlas, levelData.iconRescName);
	}

	public void SetSelect(bool bSelect)
	{
		UIUtil.SetActive(go_SelectGroup, bSelect);
	}

	public void OnClickItem()
	{
		if(null != onSelectItem)
			onSelectItem(level);
	}
}
