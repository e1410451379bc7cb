/*
 * One throw condition row: index, result, double-step ID and Count type/parameter pairs in
 * parallel lists.
 */
using System;
using System.Collections.Generic;

public class DThrowCondition
{
	public int	Index;
	public int	Result;
	public int	DoubleStepID;
    public int  Count;
    public List<Gong.Mechanism.THROW_CONDITION_TYPE>   ConditionType = new List<Gong.Mechanism.THROW_CONDITION_TYPE>();
	public List<int> ConditionParam = new List<int>();
}
