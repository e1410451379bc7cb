/*
 * Fills one statistics row: the title comes from the statistics table entry, the value and team
 * from QuickMatchManager, and a fallback text is shown when the statistic has no value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuickMatchStatisticsItemUI : UIBase
{
    [SerializeField]
    Text            text_Title;
    [SerializeField]
    Text            text_Value;
    [SerializeField]
    Unit.UnitTeamUI unit_Team;
    [SerializeField]
    Image           image_logo;

    List<QuickMatch.QuickMatchStatistic> list;

    /// <summary>
    /// dataType is the statistics table index; isTotal is passed through to the manager to choose
    /// total or personal figures.
    /// </summary>
    public void Apply(bool isTotal, int order, int dataType)
    {
        QuickMatchStatisticsData data = QuickMatchStatisticsTBL.GetData(dataType);

        if (data == null)
        {
            // With no table row the item is left untouched, keeping its font size and texts as
            // they were.
            return;
        }

        UIUtil.SetText(text_Title, StringTBL.GetString(data.title));
        // Rows with a value use size 30; the no-value path below drops it to 20.
        text_Value.fontSize = 30;

        //  실수형 스탯 처리 (타율 등)
        if (Singleton<QuickMatchManager>.Inst.IsFloat(dataType))
        {
            float value;
            int teamTID;
            Singleton<QuickMatchManager>.Inst.GetStatisticsTypeFloat(isTotal, dataType, out value, out teamTID);

            string valueText = value.ToString("F3");
            // A float counts as a value only when positive, and ERA must also be below 999. It is
            // formatted with three decimals by default, e.g. 0.3456 gives "0.346", and with two
            // for ERA and win rate.
            bool isValue = value > 0;
            if (dataType == (int)QuickMatch.QuickMatchStatisticType.Least_ERA)
            {
                isValue = (0 < value && value < 999);
                valueText = value.ToString("F2");
            }
            else if (dataType == (int)QuickMatch.QuickMatchStatisticType.Most_Win_Rate)
            {
                valueText = value.ToString("F2");
            }

            if (isValue)
            {
                UIUtil.SetText(text_Value, string.Format("{0} {1}", valueText, StringTBL.GetString(data.valueUnit)));

                unit_Team.Apply(teamTID);

                image_logo.gameObject.SetActive(true);

                return;
            }
        }
        else
        {
            int value;
            int teamTID;
            Singleton<QuickMatchManager>.Inst.GetStatisticsTypeInt(isTotal, dataType, out value, out teamTID);

            string valueText = Manage.Utility.GetNumberString(value);
            // An integer counts as a value when its formatted text is not "0".
            if (valueText.Equals("0") == false)
            {
                UIUtil.SetText(text_Value, string.Format("{0} {1}", valueText, StringTBL.GetString(data.valueUnit)));

                unit_Team.Apply(teamTID);

                image_logo.gameObject.SetActive(true);
                return;
            }
        }

        // Reached when either branch found no value: the logo is hidden and a fixed string
        // replaces the number.
        image_logo.gameObject.SetActive(false);
        text_Value.fontSize = 20;
        UIUtil.SetText(text_Value, 934019);        
    }
}
