/// <summary> - 데이터베이스 쿼리 키 </summary>
public enum DATABASE_KEY
{
    /// <summary>
    /// Keys start after 10000 so they stay apart from small integer ids; CREATE_GAMERECORD is
    /// 10001.
    /// </summary>
    DBKEY_BEGIN = 10000,

    CREATE_GAMERECORD,
    UPDATE_GAMERECORD,
    SELECT_MYCLUB_SEASON_RECORD,

    /// <summary>
    /// Valid keys lie strictly between DBKEY_BEGIN and DBKEY_END.
    /// </summary>
    DBKEY_END,
}
