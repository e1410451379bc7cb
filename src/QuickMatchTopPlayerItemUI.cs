/*
 * Fills one ranked player row: a rank label, the player name, and the record value formatted by
 * record type, then alternates the row colour by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickMatchTopPlayerItemUI : UIBase
{
    [SerializeField]
    Unit.UnitStringUI       stringUIs;
    [SerializeField]
    ColorSetter             colorSetter;

    public void SetData(int index, int cardTID, UnitEnum.PlayerRecord type, float value)
    {
        // index is zero-based, so the first row is labelled with 1.
        Unit.UnitStringUI.Set(stringUIs, 0, Manage.Utility.GetStringFormat(920075, index + 1)); //  index
        Unit.UnitStringUI.Set(stringUIs, 1, Manage.Utility.GetPlayerNameText(cardTID));  //  이름
        // Counting records such as hits, home runs, RBI, wins, saves and strikeouts go through
        // string formats with the value. Ratio records use fixed decimals: AVG and OPS three (0.3
        // gives "0.300"), ERA and WHIP two. Record types not listed leave slot 2 unchanged.
        switch (type)
        {
        case UnitEnum.PlayerRecord.B_SB:
        case UnitEnum.PlayerRecord.B_HIT:
            {
                Unit.UnitStringUI.Set(stringUIs, 2, Manage.Utility.GetStringFormat(920076, value));
            }
            break;
        case UnitEnum.PlayerRecord.B_AVG:
            {
                Unit.UnitStringUI.Set(stringUIs, 2, value.ToString("0.000"));
            }
            break;
        case UnitEnum.PlayerRecord.B_OPS:
            {
                Unit.UnitStringUI.Set(stringUIs, 2, value.ToString("0.000"));
            }
            break;
        case UnitEnum.PlayerRecord.B_Homerun:
            {
                Unit.UnitStringUI.Set(stringUIs, 2, Manage.Utility.GetStringFormat(920076, value));
            }
            break;
        case UnitEnum.PlayerRecord.B_RBI:
            {
                // RBI는 타점
                Unit.UnitStringUI.Set(stringUIs, 2, Manage.Utility.GetStringFormat(920073,value));
            }
            break;
        case UnitEnum.PlayerRecord.P_Win:
            {
                Unit.UnitStringUI.Set(stringUIs, 2, Manage.Utility.GetStringFormat(920077, value));
            }
            break;
        case UnitEnum.PlayerRecord.P_ERA:
            {
                Unit.UnitStringUI.Set(stringUIs, 2, value.ToString("0.00"));
            }
            break;
        case UnitEnum.PlayerRecord.P_Save:
            {
                Unit.UnitStringUI.Set(stringUIs, 2, Manage.Utility.GetStringFormat(920077, value));
            }
            break;
        case UnitEnum.PlayerRecord.P_WHIP:
            {
                Unit.UnitStringUI.Set(stringUIs, 2, value.ToString("0.00"));
            }
            break;
        case UnitEnum.PlayerRecord.P_PStrikeOut:
            {
                Unit.UnitStringUI.Set(stringUIs, 2, Manage.Utility.GetStringFormat(920076, value));
            }
            break;
        }        

        if (colorSetter != null)
        {
            // Even indexes get Custom0 and odd ones Custom1, so the first row (index 0) uses
            // Custom0 and neighbouring rows differ.
            if (index % 2 == 0)
            {
                colorSetter.SetColor(ColorSetter.State.Custom0);
            }
            else
            {
                colorSetter.SetColor(ColorSetter.State.Custom1);
            }
        }        
    }
}
