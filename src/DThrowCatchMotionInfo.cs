/// <summary>
/// One throw-catch motion row: key, motion name, timings, four on/off flags, X/Y/Z adjustments and
/// an adjustment calculation type.
/// </summary>
public class DThrowCatchMotionInfo
{
	public int		ParameterValue;
	public string	MotionName;
	public float	MotionTime;
	public float	DelayTime;
	public bool		OriginalDelayMotion;
	public bool		OriginalEndMotion;
	public bool		AttachToHand;
	public bool		CatchPosAdjust;
	public float	XAdjust;
	public float	YAdjust;
	public float	ZAdjust;
	public int		AdjustCalcType;
}
