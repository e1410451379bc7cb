using System;
using System.Collections.Generic;


/// <summary>
/// Throw catch condition row; adds Priority before Count, shifting pairs to column 4.
/// </summary>
public class DThrowCatchMotionCondition
{
    public int	Index;
    public int	Result;
    public int	Priority;
    public int Count;
    public List<THROW_CATCH_CONDITION_TYPE> ConditionType = new List<THROW_CATCH_CONDITION_TYPE>();
    public List<int> ConditionParam = new List<int>();
}
