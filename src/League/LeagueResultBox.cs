/*
 * Shows a result popup that picks one of two sub-panels from the league schedule's current series
 * type and sends each panel's next click into one callback. Open activates the popup through
 * MainUI and calls Apply, which stores the ResultBoxInfo and shows the pennant panel for
 * PennantResult or the post-season panel for SeriesResult. Init points both panels' onNext at
 * OnResultNext, which calls the stored info's onResultNext. The static GetSetInfo and Close
 * methods find the popup through MainUI, so callers need no reference to it.
 */
using Manage;
using UnityEngine;

public class LeagueResultBoxUI : UIBase
{
  [SerializeField]
  private LeagueResultBoxPennantUI pennantUI;
  [SerializeField]
  private LeagueResultBoxPostUI postSeasonUI;
  private League.ResultBoxInfo setInfo;

  /// <summary>
  /// Never returns null: with no popup, or a popup with no stored info, it returns a fresh
  /// ResultBoxInfo whose callback is null.
  /// </summary>
  public static League.ResultBoxInfo GetSetInfo()
  {
    LeagueResultBoxUI ui = MainUI.GetUI<LeagueResultBoxUI>(UI.LeagueResultBoxUI);
    if ((Object) null != (Object) ui)
    {
      League.ResultBoxInfo setInfo = ui.setInfo;
      if (setInfo != null)
        return setInfo;
    }
    return new League.ResultBoxInfo();
  }

  /// <summary>
  /// A null info opens nothing and returns null. The result is also null when MainUI cannot
  /// activate the popup, and Apply is then skipped.
  /// </summary>
  public static LeagueResultBoxUI Open(League.ResultBoxInfo setInfo)
  {
    if (setInfo == null)
      return (LeagueResultBoxUI) null;
    LeagueResultBoxUI resultBoxUi = MainUI.ActiveUI<LeagueResultBoxUI>(UI.LeagueResultBoxUI, new UIResc("League", "LeagueResult", "LeagueResultBoxUI"), 920, true, false);
    if ((Object) null != (Object) resultBoxUi)
      resultBoxUi.Apply(setInfo);
    return resultBoxUi;
  }

  public static void Close()
  {
    LeagueResultBoxUI ui = MainUI.GetUI<LeagueResultBoxUI>(UI.LeagueResultBoxUI);
    if (!((Object) null != (Object) ui))
      return;
    ui.ClosePopup();
  }

  public override void Init()
  {
    base.Init();
    if ((Object) null != (Object) this.pennantUI)
    {
      this.pennantUI.Init();
      this.pennantUI.onNext = new System.Action(this.OnResultNext);
    }
    if (!((Object) null != (Object) this.postSeasonUI))
      return;
    this.postSeasonUI.Init();
    this.postSeasonUI.onNext = new System.Action(this.OnResultNext);
  }

  public override void Clear()
  {
    if ((Object) null != (Object) this.pennantUI)
      this.pennantUI.Clear();
    base.Clear();
  }

  /// <summary>
  /// Closing by this path always hides the popup and reports true.
  /// </summary>
  public override bool Shuts()
  {
    this.ClosePopup();
    return true;
  }

  public void Apply(League.ResultBoxInfo setInfo)
  {
    this.setInfo = setInfo;
    // For any other series type, setInfo is still stored but neither panel's visibility changes.
    switch (Singleton<LeagueManager>.Inst.scheduleMgr.seriesType)
    {
      case LeagueSeason.SeriesType.PennantResult:
        if ((Object) null != (Object) this.pennantUI)
        {
          this.pennantUI.Apply();
          this.pennantUI.SetActive(true);
        }
        if (!((Object) null != (Object) this.postSeasonUI))
          break;
        this.postSeasonUI.SetActive(false);
        break;
      case LeagueSeason.SeriesType.SeriesResult:
        if ((Object) null != (Object) this.pennantUI)
          this.pennantUI.SetActive(false);
        if (!((Object) null != (Object) this.postSeasonUI))
          break;
        this.postSeasonUI.Apply();
        this.postSeasonUI.SetActive(true);
        break;
    }
  }

  /// <summary>
  /// Only deactivates the object; setInfo and the panels keep their state.
  /// </summary>
  private void ClosePopup()
  {
    this.SetActive(false);
  }

  /// <summary>
  /// Both panels route their next click here, so a missing info or a null callback makes the click
  /// do nothing.
  /// </summary>
  private void OnResultNext()
  {
    if (this.setInfo == null || this.setInfo.onResultNext == null)
      return;
    this.setInfo.onResultNext();
  }
}

public class LeagueResultBoxPennantUI : UIBase
{
  public System.Action onNext { get; set; }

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

  /// <summary>
  /// onNext is assigned by LeagueResultBoxUI.Init; while it is unset the click does nothing.
  /// </summary>
  public void OnClickNext()
  {
    if (this.onNext == null)
      return;
    this.onNext();
  }
}

public class LeagueResultBoxPostUI : UIBase
{
  public System.Action onNext { get; set; }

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

  public void OnClickNext()
  {
    if (this.onNext == null)
      return;
    this.onNext();
  }
}

namespace League
{
  /// <summary>
  /// Carries the caller's next-step callback; if onResultNext is left null, next clicks on the
  /// popup do nothing.
  /// </summary>
  public class ResultBoxInfo
  {
    public System.Action onResultNext;
  }
}
