/// <summary>
/// One row of the catch motion info table, keyed by ParameterValue; fields follow column order 0 to
/// 14.
/// </summary>
public class DHitCatchMotionInfo
{
	public int		ParameterValue;
	public string	MotionName;
	public float	MotionTime;
	public float	DelayTime;
	public float	CommonEndMotionTime;
	public int		HasEndMotion;
	public int		MoveType;
	public int		RunMotion;
	public int		RotateType;
	public float	ActStartPosAdjustX;
	public float	ActStartPosAdjustZ;
	public float	CatchPosAdjustX;
	public float	CatchPosAdjustZ;
	public float	ActStartAdjustDist;
	public int		DelayRotateType;
}
