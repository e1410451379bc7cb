/// <summary>
/// One tag-cast motion row: key, motion name, motion time, delay time.
/// </summary>
public class DTagCastMotionInfo
{
	public int		ParameterValue;
	public string	MotionName;
	public float	MotionTime;
	public float	DelayTime;
}
