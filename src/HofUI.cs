/*
 * Hosts the hall-of-fame list as a mission panel: Init forwards to the list, and Apply builds a
 * SetInfo and hands it over. Refresh and ApplyString do nothing.
 */
using System.Collections.Generic;
using Unit;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class HofUI : MissionUI
{
    [SerializeField]
    private HofListUI hofListUI = null;

    public override void Init()
    {
        if (null != hofListUI)
        {
            hofListUI.Init();
        }
    }

    public override void Apply()
    {
        HofListUI.SetInfo setInfo = new HofListUI.SetInfo();
        // Both lists hold only null entries, 10 and 3 of them, so itemUIMax reads 10.
        setInfo.lstWeekHofItem = new List<HofListUI.HofListItem>(new HofListUI.HofListItem[10]);
        setInfo.lstTotalHofItem = new List<HofListUI.HofListItem>(new HofListUI.HofListItem[3]);
        setInfo.changed = true;

        if (null != hofListUI)
        {
            hofListUI.Apply(setInfo);
        }
    }

    public override void Refresh()
    {

    }

    protected override void ApplyString()
    {

    }
}
