/*
 * Scheduling hooks: the two all-star team IDs, plus bool-returning methods that apply PR and PS
 * schedules through a ScheduleManager and refresh PS schedules with a draw count.
 */
namespace LeagueSeason
{
	public interface IScheduler
	{
		int aAllstarTeamTID { get; }
		int bAllstarTeamTID { get; }

		/// <summary>
		/// bHomerunDerby is passed by ref, so an implementation can set it for the caller.
		/// </summary>
		bool ApplyPRSchedule(ScheduleManager sMgr, MatchSchedule schedule, ref bool bHomerunDerby);
		bool ApplyPSSeries(ScheduleManager sMgr, System.Collections.Generic.List<PostSeasonSchedule> schedules);
		bool ApplyPSSchedules(ScheduleManager sMgr, PostSeasonSchedule psSchedule, MatchSchedule schedule);
		bool RefreshPSSchedules(PostSeasonSchedule psSchedule, MatchSchedule matchSchedule, int drawCount);
	}
}
