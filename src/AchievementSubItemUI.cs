/*
 * Fills one achievement row with a title formatted from the step and title, the description, a
 * state label shown only when complete, and reward cells. One reward shows the one-reward layout,
 * two or more show the other, and the cells under the shown layout receive the rewards in list
 * order.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementSubItemUI : UIBase
{
	[SerializeField]
	private Text text_Title;

	[SerializeField]
	private Text text_Desc;

	[SerializeField]
	private Text text_State;

	[SerializeField]
	private GameObject go_rewardOneType;

	[SerializeField]
	private GameObject go_rewardTwoType;

	private Unit.UnitItemUI[] unitItemUIs;
    
	public void Apply(Achievement.Item item, bool isComplete)
	{
		if (item == null)
		{
			return;
		}
		UIUtil.SetText(this.text_Title, Manage.Utility.GetStringFormat(990960, new object[]
		{
			item.step,
			item.title
		}));
		UIUtil.SetText(this.text_Desc, item.description);
		UIUtil.SetActive(this.text_State, isComplete);
		if (isComplete)
		{
			UIUtil.SetText(this.text_State, Manage.Utility.GetString(990959));
		}
		if (item.lstReward != null)
		{
		
			UIUtil.SetActive(this.go_rewardTwoType, item.lstReward.Count >= 2 && 0 < item.lstReward.Count);
			UIUtil.SetActive(this.go_rewardOneType, item.lstReward.Count < 2 && 0 < item.lstReward.Count);

			var parentType = item.lstReward.Count < 2 ? go_rewardOneType : go_rewardTwoType;
			// Passing true also finds cells on inactive children, so cells hidden earlier are
			// still filled; the layout needs at least as many cells as rewards.
			this.unitItemUIs = parentType.GetComponentsInChildren<Unit.UnitItemUI>(true);

			for (int i = 0; i < item.lstReward.Count; i++)
			{
				if (null != this.unitItemUIs[i])
				{
					// A reward with itemTID zero or less hides both layouts and stops, so cells
					// filled before it are hidden as well.
					if (item.lstReward[i].itemTID <= 0)
					{
						UIUtil.SetActive(this.go_rewardTwoType, false);
						UIUtil.SetActive(this.go_rewardOneType, false);

						break;
					}

					this.unitItemUIs[i].Apply(item.lstReward[i].itemTID, item.lstReward[i].itemCount, Unit.UnitItemUI.NameType.COUNT);
				}
			}
		}
	}
}
