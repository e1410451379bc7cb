/*
 * One tag-cast condition row: index, result and Count type/parameter pairs held in parallel lists.
 */
using System;
using System.Collections.Generic;


public class DTagCastMotionCondition
{
    public int	Index;
    public int	Result;
    public int Count;
    public List<TAG_CAST_CONDITION_TYPE> ConditionType = new List<TAG_CAST_CONDITION_TYPE>();
    public List<int> ConditionParam = new List<int>();
}
