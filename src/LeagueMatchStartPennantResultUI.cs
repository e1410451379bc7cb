/// <summary>
/// Pennant result view; OnNext calls the onNext callback only if set.
/// </summary>
public class LeagueMatchStartPennantResultUI : UIBase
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
