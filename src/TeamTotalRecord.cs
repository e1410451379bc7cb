/// <summary>
/// A team's summed batting and pitching for a season: every game's team record added up.
/// </summary>
public class TeamTotalRecord
{
	public TeamTotalRecord(int teamTID)
	{
		batterRecords = new BatterRecord(0, 0, teamTID);
		pitcherRecords = new PitcherRecord(0, 0, teamTID);
	}

	public BatterRecord batterRecords { get; private set; }
	public PitcherRecord pitcherRecords { get; private set; }

	public void Add(TeamRecord gameRecord)
	{
		batterRecords.Add(gameRecord.GetTeamBatterRecord());
		pitcherRecords.Add(gameRecord.GetTeamPitcherRecord());
	}
}
