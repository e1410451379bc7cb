using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One team's player records for a game (or, through LeagueSeason.TeamRecordInfo, a season): a
/// batter and a pitcher record per player, and streak records only for the user's team.
/// </summary>
public class TeamRecord
{
	public TeamRecord(int userID, int teamTID, bool isUser)
	{
		this.userID = userID;
		this.teamTID = teamTID;
		this.isUser = isUser;

		batterRecords = new List<BatterRecord>();
		pitcherRecords = new List<PitcherRecord>();
		streakRecords = isUser ? new List<StreakRecord>() : null;
	}

	public int userID { get; private set; }
	public int teamTID { get; private set; }
	public bool isUser { get; private set; }

	public List<BatterRecord> batterRecords { get; private set; }
	public List<PitcherRecord> pitcherRecords { get; private set; }
	public List<StreakRecord> streakRecords { get; private set; }

	/// <summary>Drops every player's records; the team stays.</summary>
	public void Reset()
	{
		batterRecords.Clear();
		pitcherRecords.Clear();
		if (streakRecords != null)
			streakRecords.Clear();
	}

	public BatterRecord MakeBatterRecord(int uID, int cardTID, int teamTID)
	{
		var record = new BatterRecord(uID, cardTID, teamTID);
		batterRecords.Add(record);
		return record;
	}

	public PitcherRecord MakePitcherRecord(int uID, int cardTID, int teamTID)
	{
		var record = new PitcherRecord(uID, cardTID, teamTID);
		pitcherRecords.Add(record);
		return record;
	}

	public StreakRecord MakeStreakRecord(int uID, int cardTID, int teamTID)
	{
		if (streakRecords == null)
			return null;

		var record = new StreakRecord(uID, cardTID, teamTID);
		streakRecords.Add(record);
		return record;
	}

	/// <summary>
	/// With isReplace a record already held for the same player is dropped first, so a record read
	/// again takes the old one's place.
	/// </summary>
	public void InsertBatterRecord(BatterRecord record, bool isReplace)
	{
		if (isReplace)
			batterRecords.Remove(FindBatterRecord(record.uniqueID, record.cardTID));
		batterRecords.Add(record);
	}

	public void InsertPitcherRecord(PitcherRecord record, bool isReplace)
	{
		if (isReplace)
			pitcherRecords.Remove(FindPitcherRecord(record.uniqueID, record.cardTID));
		pitcherRecords.Add(record);
	}

	public void InsertStreakRecord(StreakRecord record, bool isReplace)
	{
		if (streakRecords == null)
			return;
		if (isReplace)
			streakRecords.Remove(FindStreakRecord(record.uniqueID, record.cardTID));
		streakRecords.Add(record);
	}

	/// <summary>
	/// A key of 0 or less is not compared, so (0, cardTID) finds by card and (uID, 0) by unique ID.
	/// </summary>
	public BatterRecord FindBatterRecord(int uID, int cardTID = 0)
	{
		return batterRecords.Find(r => IsMatch(r, uID, cardTID));
	}

	public PitcherRecord FindPitcherRecord(int uID, int cardTID = 0)
	{
		return pitcherRecords.Find(r => IsMatch(r, uID, cardTID));
	}

	public StreakRecord FindStreakRecord(int uID, int cardTID = 0)
	{
		return (streakRecords == null) ? null : streakRecords.Find(r => (uID <= 0 || r.uniqueID == uID) && (cardTID <= 0 || r.cardTID == cardTID));
	}

	private static bool IsMatch(IRecord record, int uID, int cardTID)
	{
		return (uID <= 0 || record.uniqueID == uID) && (cardTID <= 0 || record.cardTID == cardTID);
	}

	/// <summary>
	/// The team's batting totals: every batter record summed into a new record, its games the team's
	/// (the most any of its players played: a game's record counts its game once, not once a player).
	/// </summary>
	public BatterRecord GetTeamBatterRecord()
	{
		var total = new BatterRecord(0, 0, teamTID);
		foreach (var record in batterRecords)
			total.Add(record);
		total.SetRecord(BatterRecord.Type.Game, batterRecords.Select(r => r.GetRecord(BatterRecord.Type.Game)).DefaultIfEmpty().Max());
		return total;
	}

	public PitcherRecord GetTeamPitcherRecord()
	{
		var total = new PitcherRecord(0, 0, teamTID);
		foreach (var record in pitcherRecords)
			total.Add(record);
		total.SetRecord(PitcherRecord.Type.Game, pitcherRecords.Select(r => r.GetRecord(PitcherRecord.Type.Game)).DefaultIfEmpty().Max());
		return total;
	}

	/// <summary>
	/// Adds the card TID of every pitcher credited with a hold.
	/// </summary>
	public void GatherHoldPitcherIDs(ref List<int> pitcherIDs)
	{
		foreach (var record in pitcherRecords)
			if (0 < record.GetRecord(PitcherRecord.Type.Hold))
				pitcherIDs.Add(record.cardTID);
	}
}
