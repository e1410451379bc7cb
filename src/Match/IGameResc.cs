/*
 * A resource tagged with a RescType that loads itself through Load, which returns a bool.
 */
namespace Match
{
	public interface IGameResc
	{
		RescType type { get; }
		bool Load();
	}
}
