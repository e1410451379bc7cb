/*
 * Fills the challenge lobby screen. Apply builds one item per daily content, reusing items made by
 * earlier calls, and sets the weekly label and button from the weekly list. Button clicks go to
 * the public callbacks, which the lobby sub-scene assigns after the screen is made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The challenge lobby's screen: an item per daily content (its name and whether its reward was
/// received), the week's content with its button, and the homerun race button.
/// </summary>
public class ChallengeLobbySceneUI : UIBase
{
    [SerializeField] GameObject go_DailyList = null;
    [SerializeField] Text text_Weekly = null;
    [SerializeField] Button button_Weekly = null;
    [SerializeField] Button button_HomerunRace = null;

    readonly List<ChallengeLobbyDailyContentUI> dailyItems = new List<ChallengeLobbyDailyContentUI>();

    public Action<int> onClickDaily;
    public Action onClickWeekly;
    public Action onClickHomerunRace;

    public override void Init()
    {
        base.Init();
        // Each wrapper reads its callback when clicked, so a callback set after Init is still
        // used, and an unset one makes the click do nothing.
        UIUtil.SetButtonAction(button_Weekly, () => { if (null != onClickWeekly) onClickWeekly(); });
        UIUtil.SetButtonAction(button_HomerunRace, () => { if (null != onClickHomerunRace) onClickHomerunRace(); });
    }

    public void Apply(Challenge.DailyContentList dailyList, Challenge.WeeklyContentList weeklyList)
    {
        int count = null == dailyList.lst ? 0 : dailyList.lst.Count;
        // The pool only grows. With 5 items and 3 contents no item is made, and the loop below
        // hides items 3 and 4. A null list counts as 0 and hides every item.
        while (dailyItems.Count < count)
        {
            ChallengeLobbyDailyContentUI item = MakeUI<ChallengeLobbyDailyContentUI>(go_DailyList, new UIResc("Challenge", "ChallengeLobbyDailyContentUI"));
            item.onClickContent = tid => { if (null != onClickDaily) onClickDaily(tid); };
            dailyItems.Add(item);
        }
        for (int i = 0; i < dailyItems.Count; i++)
        {
            UIUtil.SetActive(dailyItems[i], i < count);
            if (i < count)
                dailyItems[i].Apply(dailyList.lst[i]);
        }

        UIUtil.SetText(text_Weekly, weeklyList.isVaild ? Challenge.Utility.GetContentName(Challenge.Mode.Weekly, weeklyList.activeContentTID) : string.Empty);
        UIUtil.SetButtonEnabled(button_Weekly, weeklyList.isVaild);
    }
}
