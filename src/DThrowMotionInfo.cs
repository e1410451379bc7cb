/// <summary>
/// Throw motion row: its animator state and parameter, how long it lasts, the delays before and
/// after the release, and how the thrower turns (a THROW_ROTATE_TYPE value).
/// </summary>
public class DThrowMotionInfo
{
	public int		Index;
	public string	MotionName;
	public int		ParameterValue;
	public int		RotateType;
	public float	MotionTime;
	public float	DelayTime;
	public float	BeforeDelay;
}
