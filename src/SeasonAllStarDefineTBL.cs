using UnityEngine;

/// <summary>
/// 올스타 팀 정의 테이블
/// </summary>
public class SeasonAllStarDefineTBL : Singleton<SeasonAllStarDefineTBL>, ITable
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public SeasonAllStarDefineTBL()
    {
    }
    /// <summary>
    /// 테이블 객체를 출력하기 위한.
    /// </summary>
    /// <returns>스트링</returns>
    public new string ToString()
    {
        return string.Format("SeasonAllStarDefineTBL");
    }
    /// <summary>
    /// 테이블 초기화.
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "SeasonAllStarDefine");
    }
    /// <summary>
    /// 테이블 파괴.
    /// </summary>
    public void Destroy()
    {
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

        // Only the first row is read; any later rows are ignored.
        if (reader.ReadLine(out each))
        {
            for (int index = 0; index < each.Length; ++index)
            {
                // Column 0 sets aTeamTID and column 1 sets bTeamTID; extra columns are skipped. An
                // empty file still returns true and leaves both unchanged.
                switch (index)
                {
                    case 0: SeasonAllStarDefine.aTeamTID = int.Parse(each[index]); break;
                    case 1: SeasonAllStarDefine.bTeamTID = int.Parse(each[index]); break;
                }
            }
        }
        reader.Close();

        // Destroy does not reset the static team TIDs, so they keep their values after teardown.
        return true;
    }
}
