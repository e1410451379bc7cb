/// <summary>
/// Result screen view. A start-new-league click invokes onStartNewLeague if one is set and
/// otherwise does nothing; its league and schedule properties read from the LeagueManager
/// singleton.
/// </summary>
public class LeagueResultSceneUI : UIBase
{
  public System.Action onStartNewLeague { get; set; }

  private LeagueManager leagueMgr
  {
    get
    {
      return Singleton<LeagueManager>.Inst;
    }
  }

  private LeagueSeason.ScheduleManager scheduleMgr
  {
    get
    {
      return this.leagueMgr.scheduleMgr;
    }
  }

  public override void Init()
  {
    base.Init();
  }

  public override void Clear()
  {
    base.Clear();
  }

  public void Apply()
  {
  }

  public void OnClickStartNewLeague()
  {
    if (this.onStartNewLeague == null)
      return;
    this.onStartNewLeague();
  }

  public void OnClickNext()
  {
  }
}
