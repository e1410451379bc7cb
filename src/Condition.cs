/*
 * Tracks a player's daily condition, taken from a weekly table row looked up by ID, plus a bonus
 * count that raises the state. Apply loads the table row and then calls Refresh. Refresh picks the
 * state for the given weekday, records that day, and adds the bonus on top, capping at Best. A
 * dayOfWeek of -1 means no day has been set, and with no table row every day reads as Normal.
 */
using System;
using UnityEngine;

public class Condition
{
    public PlayerConditionData conditionData;
    public int addCount;
    public Condition()
    {
        state = ConditionState.Normal;
        dayOfWeek = -1;
        addCount = 0;
    }
    public ConditionState state { get; set; }
    public int dayOfWeek { get; set; }
    public System.DayOfWeek today { get { return (System.DayOfWeek)dayOfWeek; } }
    public bool isVaild { get { return (null != conditionData); } }
    public bool isUseUp { get { return IsUseUp(); } }

    public bool isMax { get { return IsMax(); } }
    public bool isNeedUp { get { return IsNeedUp(); } }

    public void Reset()
    {
        state       = ConditionState.Normal;
        dayOfWeek   = -1;
        addCount    = 0;
        conditionData = null;
    }

    public void Apply(int tID, int addCount, int today)
    {
        if (0 < tID)
        {
            conditionData = PlayerConditionTBL.GetData(tID);
        }
        else
        {
            conditionData = null;
        }
        // Refresh reads conditionData, so the lookup above must come first.
        Refresh(addCount, today);
    }

    public void Refresh(int addCount, int today)
    {
        // The day's table entry gives the base state, and AddCount then raises it by the bonus;
        // for example, a state numbered 3 with addCount 1 becomes 4 unless 4 reaches Max.
        var dayCondition = GetDayCondition(today);
        state = (null == dayCondition) ? ConditionState.Normal : dayCondition.condition;
        dayOfWeek = today;

        this.addCount = addCount;
        AddCount(addCount);
    }

    public void SetState(ConditionState _state)
    {
        state = _state;
    }

    public void AddCount(int addCount)
    {
        this.addCount = addCount;
        var _state = (int)state + addCount;
        // The result is capped: any sum at or above Max becomes Best.
        SetState((ConditionState)((int)ConditionState.Max > _state ? _state : (int)ConditionState.Best));
    }

    public bool IsToday(int day)
    {
        return IsToday((System.DayOfWeek)day);
    }

    public bool IsToday(System.DayOfWeek day)
    {
        return day == today;
    }

    public PlayerConditionData.Weekly GetDayCondition(int day)
    {
        return GetDayCondition((System.DayOfWeek)day);
    }

    public PlayerConditionData.Weekly GetDayCondition(System.DayOfWeek day)
    {
        if (null == conditionData)
        {
            return null;
        }
        return conditionData.GetDay(day);
    }

    /// <summary>
    /// True when the current state equals the table's state for the stored day. It is false without
    /// table data, or when the table has no entry for that day.
    /// </summary>
    private bool IsUseUp()
    {
        if (null == conditionData)
        {
            return false;
        }

        for (int i = 0; conditionData.weekly.Length > i; ++i)
        {
            if (today == conditionData.weekly[i].day)
            {
                return (state == conditionData.weekly[i].condition);
            }
        }

        return false;
    }

    private bool IsMax()
    {
        int MaxCondition = (int)ConditionState.Best;
        return MaxCondition <= (int)state;
    }

    /// <summary>
    /// A state at or above Best never needs raising. Below that, it needs raising when it is at or
    /// under the NeedUp threshold from the common define table.
    /// </summary>
    private bool IsNeedUp()
    {
        int needUp = ConditionCommonDefineTBL.GetData(ConditionCommonDefineData.NeedUp);
        if (isMax)
        {
            return false;
        }

        return ((int)state <= needUp);
    }
}
