/*
 * Auto = 0 or Manual control, with Max giving two.
 */
namespace Match
{
	public enum ControllerType
	{
		Auto = 0,
		Manual,
		Max
	}
}
