/*
 * Represents one tab button on the player-rank screen. Apply stores the tab's index and label,
 * SetValue switches its highlight color, and a click reports the stored index through onSelectTab
 * to whatever handler was assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LeagueSeasonPlayerRankTabUI : UIBase {

    public Action<int> onSelectTab { get; set; }

    [SerializeField]
    private ColorSetter cs_Select;
    [SerializeField]
    private Text text_Name;

    public int index { get; private set; } = 0;

    public void Apply(int index, int nameID) {
        this.index = index;

        UIUtil.SetText(text_Name, nameID);
    }

    public void Apply(int index, string name) {
        this.index = index;

        UIUtil.SetText(text_Name, name);
    }

    public void SetValue(bool bOn) {
        if (null == cs_Select)
            return;

        cs_Select.SetColor(bOn ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
    }

    public void OnClickItem() {
        onSelectTab?.Invoke(index);
    }
}
