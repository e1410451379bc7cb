/*
 * Fills one row of a recent-match list from a record: result label and colour, both scores and
 * both team emblems, or an empty placeholder when the record is null.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class GamePrevInfoListItem : UIBase
{
  [SerializeField] private GameObject goInfoGroup;
  [SerializeField] private GameObject goEmptyGroup;   // 전적이 없을시 텍스트 활성화
  [SerializeField] private Text txtEmpty;

  [SerializeField] private Text txtResult;
  [SerializeField] private Text txtRegion;
  [SerializeField] private Unit.UnitTeamUI unitAwayTeam;
  [SerializeField] private Text txtAwayScore;
  [SerializeField] private Unit.UnitTeamUI unitHomeTeam;
  [SerializeField] private Text txtHomeScore;

  [SerializeField] private ColorSetter colorSetter;

  public void Apply(Match.DataManager.RecentRecordData recordData)
  {
    // The empty text is set on every call, even when a record is shown.
    UIUtil.SetText(txtEmpty, MakeKey.Key_910040);

    if (recordData == null)
    {
      UIUtil.SetActive(goInfoGroup, false);
      UIUtil.SetActive(goEmptyGroup, true);
      return;
    }
    else
    {
      UIUtil.SetActive(goInfoGroup, true);
      UIUtil.SetActive(goEmptyGroup, false);
    }

    ApplyResult(recordData.state);
    ApplyScore(recordData.awayScore, recordData.homeScore);

    // A missing team widget is skipped; the rest of the row is still filled.
    if(unitAwayTeam != null)
    {
      unitAwayTeam.Apply(recordData.awayTeamTID);
    }

    if (unitHomeTeam != null)
    {
      unitHomeTeam.Apply(recordData.homeTeamTID);
    }

  }

  /// <summary>
  /// 승리, 실패, 무
  /// </summary>
  private void ApplyResult(int state)
  {
    // States 0, 1 and 2 each pick their own text key and colour; any other value keeps key 0 and
    // Custom0.
    int textKey = 0;
    ColorSetter.State colorState = ColorSetter.State.Custom0;

    switch(state)
    {
      case 0: textKey = MakeKey.Key_910008; colorState = ColorSetter.State.Custom1; break;
      case 1: textKey = MakeKey.Key_910009; colorState = ColorSetter.State.Custom2; break;
      case 2: textKey = MakeKey.Key_910007; colorState = ColorSetter.State.Custom0; break;
    }

    UIUtil.SetText(txtResult, textKey);

    // Without a ColorSetter only the text is set.
    if(colorSetter != null)
    {
      colorSetter.SetColor(colorState);
    }
  }

  private void ApplyRegion()
  {

  }

  private void ApplyScore(int away, int home)
  {
    UIUtil.SetText(txtAwayScore, away.ToString());
    UIUtil.SetText(txtHomeScore, home.ToString());
  }
}
