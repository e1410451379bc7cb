/// <summary>
/// The game's data: registers every table group with TableManager and loads them, and makes the
/// local database's game record table.
/// </summary>
public static class AppData
{
    public static bool isValid { get; private set; }

    /// <summary> Loads every table from empty: the tables loaded before (a load that failed) are destroyed first. </summary>
    public static void Initialize()
    {
        Destroy();
        TableRegister.OnCommonTBLs();
        TableRegister.OnAccountTBLs();
        TableRegister.OnQuickMatchTBLs();
        TableRegister.OnMyClubTBLs();
        TableRegister.OnGameModeCommonTBLs();
        TableRegister.OnContentsMatchTBLs();
        TableRegister.OnLeagueTBLs();
        TableRegister.OnMissionTBLs();
        TableRegister.OnEventModeTBLs();
        TableRegister.OnChallengeTBLs();
        TableRegister.OnMatchTBLs();
        isValid = TableManager.Inst.Initialize();
        GlobalDataBase.Inst.OnExec_CREATE_GAMERECORD();
    }

    public static void Destroy()
    {
        TableManager.Inst.Destroy();
        isValid = false;
    }
}
