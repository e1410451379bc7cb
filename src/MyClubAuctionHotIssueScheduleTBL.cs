/*
 * Loads the weekly hot-issue schedule from TBL/MyClubAuctionHotIssueSchedule into a dictionary
 * keyed by each row's start date, and returns a row for an exact start date. LoadData reads five
 * date fields and then four type IDs per row. GetData reads the shared Inst dictionary that
 * Initialize fills.
 */
using System.Collections.Generic;

public class MyClubHotIssueScheduleData
{
    public int startDate;
    public int endDate;

    public int year;
    public int month;
    public int week;

    public int[] hotIssueTypeTIDs;
}

public class MyClubAuctionHotIssueScheduleTBL : Singleton<MyClubAuctionHotIssueScheduleTBL>, ITable
{
    public MyClubAuctionHotIssueScheduleTBL() { this.dicData = new Dictionary<int, MyClubHotIssueScheduleData>(); }

    public Dictionary<int, MyClubHotIssueScheduleData> dicData { get; private set; }

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubAuctionHotIssueSchedule");
    }

    public void Destroy()
    {
        this.dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();

        if (false == tr.Open(path, file, false))
        {
            return false;
        }

        string[] vals;

        while (tr.ReadLine(out vals))
        {
            int s = 0;

            MyClubHotIssueScheduleData data = new MyClubHotIssueScheduleData();

            data.startDate = int.Parse(vals[s++]);
            data.endDate = int.Parse(vals[s++]);

            data.year = int.Parse(vals[s++]);
            data.month = int.Parse(vals[s++]);
            data.week = int.Parse(vals[s++]);

            // Each row needs at least nine columns, five date fields followed by four type IDs; a
            // shorter row makes the index run past the end of vals.
            data.hotIssueTypeTIDs = new int[4];
            for (int i = 0; i < 4; i++)
            {
                data.hotIssueTypeTIDs[i] = int.Parse(vals[s++]);
            }

            // Add throws on a repeated start date, so each start date may appear only once in the
            // table.
            this.dicData.Add(data.startDate, data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    public static MyClubHotIssueScheduleData GetData(int startDate)
    {
        MyClubHotIssueScheduleData data;
        // Only an exact key matches, so a date that falls inside a week but is not its start date
        // gives null after the error log.
        if (MyClubAuctionHotIssueScheduleTBL.Inst.dicData.TryGetValue(startDate, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", MyClubCreateTeamLineupTBL.Inst.ToString(), startDate);
        }
        return data;
    }
    #endregion // Search
}
