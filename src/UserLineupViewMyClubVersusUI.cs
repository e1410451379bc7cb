/*
 * Displays a club head coach and seven rows of paired action and highlight records in a versus
 * lineup view. Active opens the view through the UI manager with its resource path, and returns
 * null when no manager is given. Init fills twelve fixed string slots. Apply first sets up the
 * coach section, which shows the empty group for a non-positive TID and otherwise a coach card
 * that is created once under the card root and then reused. It then writes the records.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UserLineupViewMyClubVersusUI
/// </summary>
public class UserLineupViewMyClubVersusUI : UIBase
{
    [SerializeField]
    private Unit.UnitStringUI unitString;

    [SerializeField]
    private CoachUI coachUI;

    [SerializeField]
    private RecordUI[] recordsUI;

    /// <summary>
    /// Created on the first non-empty coach and kept, so later Apply calls only call SetCoach on
    /// the same card.
    /// </summary>
    private CoachCard uiCard;

    public static UserLineupViewMyClubVersusUI Active(UIManager uiMgr, int index)
    {
        if(null != uiMgr)
        {
            var uiLineup = uiMgr.Active<UserLineupViewMyClubVersusUI>(index, new UIResc("Lineup", "UserLineup", "UserLineupViewMyClubVersusUI"));
            return uiLineup;
        }

        return null;
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        Unit.UnitStringUI.Set(unitString, 0, 930070);
        Unit.UnitStringUI.Set(unitString, 1, 930123);
        Unit.UnitStringUI.Set(unitString, 2, 930071);
        Unit.UnitStringUI.Set(unitString, 3, 930072);
        Unit.UnitStringUI.Set(unitString, 4, 930073);
        Unit.UnitStringUI.Set(unitString, 5, 930074);
        Unit.UnitStringUI.Set(unitString, 6, 930075);
        Unit.UnitStringUI.Set(unitString, 7, 930076);
        Unit.UnitStringUI.Set(unitString, 8, 930077);
        Unit.UnitStringUI.Set(unitString, 9, 930078);
        Unit.UnitStringUI.Set(unitString, 10, 930079);
        Unit.UnitStringUI.Set(unitString, 11, 930080);
    }

    /// <summary>
    /// Both arrays are passed by ref but only read here, and each must hold at least seven entries.
    /// </summary>
    public void Apply(int headCoachTID, ref float[] actionRecs, ref float[] highlightRecs)
    {
        ApplyHeadCoach(headCoachTID);
        ApplyRecord(ref actionRecs, ref highlightRecs);
    }

    #region Private Method

    private void ApplyHeadCoach(int headCoachTID)
    {
        // A TID of zero or below means no coach. For example, -1 shows the empty group, hides the
        // equip group and leaves any existing card untouched.
        bool onEmpty = headCoachTID <= 0;
        UIUtil.SetActive(coachUI.goEquipGroup, !onEmpty);
        UIUtil.SetActive(coachUI.goEmptyGroup, onEmpty);

        if(!onEmpty)
        {
            // If creation returns null, the field stays null and the next non-empty call tries to
            // create the card again.
            if(uiCard == null)
                uiCard = MyClub.Utility.CreateCoachCard(headCoachTID, coachUI.goCardRoot);

            if(uiCard != null)
            {
                uiCard.SetCoach(headCoachTID);
            }
        }
    }

    private void ApplyRecord(ref float[] actionRecs, ref float[] highlightRecs)
    {
        // The row count is fixed at seven, so recordsUI needs at least seven elements. Null
        // entries are skipped.
        for(int i = 0; i < 7; ++i)
        {
            if(recordsUI[i] == null)
                continue;

            // numberForm is a .NET numeric format string. For example, "0.0" turns 3.456 into
            // "3.5".
            UIUtil.SetText(recordsUI[i].text_Action, actionRecs[i].ToString(recordsUI[i].numberForm));
            UIUtil.SetText(recordsUI[i].text_Highlight, highlightRecs[i].ToString(recordsUI[i].numberForm));
        }
    }

    #endregion

    /// <summary>
    /// Serializable so the inspector can assign these references on the component.
    /// </summary>
    [System.Serializable]
    public class CoachUI
    {
        public GameObject goEquipGroup;
        public GameObject goEmptyGroup;
        public GameObject goCardRoot;
    }

    [System.Serializable]
    public class RecordUI
    {
        public Text text_Action;
        public Text text_Highlight;
        public string numberForm;
    }
}
