/// <summary>
/// Post-season result view; OnNext calls onNext only when it is assigned.
/// </summary>
public class LeagueMatchStartPostSeasonResultUI : UIBase
{
  public System.Action onNext { get; set; }

  public void Apply()
  {
  }

  public void OnNext()
  {
    if (this.onNext == null)
      return;
    this.onNext();
  }
}
