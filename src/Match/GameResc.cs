/*
 * Pairs a resource type with a load callback, and Load returns false when no callback was given.
 */
namespace Match
{
	using System;

	public class GameResc : IGameResc
	{
		public GameResc(RescType rcType, Func<bool> rcLoad)
		{
			type = rcType;
			load = rcLoad;
		}

		public RescType type	{ get; private set; }
		private Func<bool> load	{ get; set; }

		public bool Load()
		{
			return (load != null) ? load() : false;
		}
	}
}
