/*
 * Scores a batter's record for awards by summing points from five banded lists: batting average,
 * hits, home runs, runs batted in and stolen bases. LoadData fills all five lists from the same
 * lines, so entry n of each list comes from line n of the file. GetPoint asks each list for the
 * points its stat earns and adds them up. Initialize must load the table before GetPoint is
 * called.
 */
using UnityEngine;
using System;

/// <summary>
/// 레코드 -> 포인트 관련 테이블
/// </summary>
public class LeagueAwardPointFielderTBL : Singleton<LeagueAwardPointFielderTBL>, ITable
{
    /// <summary>
    /// AVG
    /// </summary>
    FloatRecordPointList lstAVGPoint = new FloatRecordPointList();
    /// <summary>
    /// HIT
    /// </summary>
    Int32RecordPointList lstHitPoint = new Int32RecordPointList();
    /// <summary>
    /// HR
    /// </summary>
    Int32RecordPointList lstHRPoint = new Int32RecordPointList();
    /// <summary>
    /// RBI
    /// </summary>
    Int32RecordPointList lstRBIPoint = new Int32RecordPointList();
    /// <summary>
    /// SB
    /// </summary>
    Int32RecordPointList lstSBPoint = new Int32RecordPointList();

    /// <summary>
    /// 생성자.
    /// </summary>
    public LeagueAwardPointFielderTBL()
    {
    }
    /// <summary>
    /// 테이블 객체를 출력하기 위한.
    /// </summary>
    /// <returns>스트링</returns>
    public new string ToString()
    {
        return string.Format("LeagueAwardPointFielderTBL({0},{1},{2},{3},{4})", lstAVGPoint.Count, lstHitPoint.Count, lstHRPoint.Count, lstRBIPoint.Count, lstSBPoint.Count);
    }
    /// <summary>
    /// 테이블 초기화.
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "LeagueAwardPointFielder");
    }
    /// <summary>
    /// 테이블 파괴.
    /// </summary>
    public void Destroy()
    {
        // All five lists are cleared together, so a later Initialize rebuilds them with matching
        // counts.
        lstAVGPoint.Clear();
        lstHitPoint.Clear();
        lstHRPoint.Clear();
        lstRBIPoint.Clear();
        lstSBPoint.Clear();
    }

    /// <summary>
    /// 테이블 데이터를 로드합니다.
    /// </summary>
    /// <param name="path">테이블 파일위치.</param>
    /// <param name="file">테이블 파일명.</param>
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file, false) == false)
        {
            return false;
        }

        string[] each;
        // Each line supplies one band for every stat, as 15 columns of min, max and point repeated
        // five times. A short line throws partway, after some lists may already have taken their
        // band for that line, so the counts can differ after a failed load.
        while (reader.ReadLine(out each))
        {
            // 각 열을 파싱합니다.
            int index = 0;

            FloatRecordPoint avgPoint = new FloatRecordPoint();
            // The average bounds are decimals parsed with the invariant culture, so a value such
            // as 0.300 reads the same on devices whose locale writes decimals with a comma.
            avgPoint.minValue = float.Parse(each[index++], System.Globalization.CultureInfo.InvariantCulture); 
            avgPoint.maxValue = float.Parse(each[index++], System.Globalization.CultureInfo.InvariantCulture);
            avgPoint.point = int.Parse(each[index++]);
            lstAVGPoint.Add(avgPoint);

            Int32RecordPoint hitPoint = new Int32RecordPoint();
            hitPoint.minValue = int.Parse(each[index++]);
            hitPoint.maxValue = int.Parse(each[index++]);
            hitPoint.point = int.Parse(each[index++]);
            lstHitPoint.Add(hitPoint);

            Int32RecordPoint hrPoint = new Int32RecordPoint();
            hrPoint.minValue = int.Parse(each[index++]);
            hrPoint.maxValue = int.Parse(each[index++]);
            hrPoint.point = int.Parse(each[index++]);
            lstHRPoint.Add(hrPoint);

            Int32RecordPoint rbiPoint = new Int32RecordPoint();
            rbiPoint.minValue = int.Parse(each[index++]);
            rbiPoint.maxValue = int.Parse(each[index++]);
            rbiPoint.point = int.Parse(each[index++]);
            lstRBIPoint.Add(rbiPoint);

            Int32RecordPoint sbPoint = new Int32RecordPoint();
            sbPoint.minValue = int.Parse(each[index++]);
            sbPoint.maxValue = int.Parse(each[index++]);
            sbPoint.point = int.Parse(each[index++]);
            lstSBPoint.Add(sbPoint);
        }
        reader.Close();

        return true;
    }

    // =================================================================================
    // static function
    // =================================================================================
    public static int GetPoint(IRecord rec)
    {
        int point = 0;

        // Any record that is not a BatterRecord, including null, scores 0, because the as cast
        // does not throw.
        BatterRecord rc = rec as BatterRecord;
        if (rc != null)
        {
            LeagueAwardPointFielderTBL table = Singleton<LeagueAwardPointFielderTBL>.Inst;

            // For example, if the lists give 3 for the average, 2 for hits, 0 for home runs, 1 for
            // RBI and 0 for steals, the total is 6.
            point += table.lstAVGPoint.GetPoint(rc.AVG);
            point += table.lstHitPoint.GetPoint(rc.HIT);
            // Home runs, RBI and steals come through GetRecord by type, while average and hits are
            // read as members.
            point += table.lstHRPoint.GetPoint(rc.GetRecord(BatterRecord.Type.Homerun));
            point += table.lstRBIPoint.GetPoint(rc.GetRecord(BatterRecord.Type.RBI));
            point += table.lstSBPoint.GetPoint(rc.GetRecord(BatterRecord.Type.StealSuccess));
        }
        return point;
    }
}
