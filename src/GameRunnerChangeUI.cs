/*
 * Shows an OUT and IN player card pair when the user's team substitutes a fielder or base runner
 * during the ChangePlayer state. SetActive decides visibility from the change role of whichever
 * team is the user's, checking defense before attack. Apply then looks for a showable change on
 * the defense team first and falls back to the attack team. Only the first entry of that team's
 * change list is displayed, and the two cards are created once and reused.
 */
using Card;
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class GameRunnerChangeUI : UIBase, Match.IGameStateUI
{
  [SerializeField] private Unit.UnitStringUI unitString;
  [SerializeField] private Unit.UnitTeamUI unitTeam;

  [SerializeField] private Text txtTitle;               // 포지션 명 노출(ex : 포수 수비, 1루 주자)

  [SerializeField] private GameObject goInCardRoot;     // 대체 카드 루트 보드
  [SerializeField] private GameObject goOutCardRoot;    // 원래 카드 루트 보드

  /// <summary>
  /// Created on first use by SetCard and reused on later applies.
  /// </summary>
  private PlayerCard_Normal uiInCard;
  private PlayerCard_Normal uiOutCard;

  // Function ---------------------------------
  public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
  public Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

  // Init -------------------------
  public override void Init()
  {
    base.Init();

    Unit.UnitStringUI.Set(unitString, 0, "OUT  ▶");
    Unit.UnitStringUI.Set(unitString, 1, "◀  IN");
  }

  // Apply ------------------------
  public void Apply()
  {
    if (Apply(gameMgr.defenseTeam))
    {
      return;
    }

    Apply(gameMgr.attackTeam);
  }

  private bool Apply(Match.Team team)
  {
    // Any team that is not the attacking team is treated as the defense for both the role and the
    // list lookup.
    var chgRole = (team != gameMgr.attackTeam) ? gameMgr.gameAct.change.defenseTeamChangeRole : gameMgr.gameAct.change.offenseTeamChangeRole;
    var listChgInfo = (team != gameMgr.attackTeam) ? gameMgr.gameAct.change.defenseTeamChangeList : gameMgr.gameAct.change.offenseTeamChangeList;

    // Needs at least one change entry, the user's team and a role that IsShowRole accepts;
    // otherwise nothing is drawn and false lets the caller try the other team.
    if (0 < listChgInfo.Count && team.isMyTeam && IsShowRole(chgRole))
    {
      // GetRoleName cannot return null here, because every role that passes IsShowRole has a name.
      UIUtil.SetText(txtTitle, string.Format("{0} 교체", GetRoleName(chgRole)));
      SetCard(ref uiInCard, goInCardRoot, listChgInfo[0].inPlayer);
      SetCard(ref uiOutCard, goOutCardRoot, listChgInfo[0].outPlayer);

      if (unitTeam != null)
      {
        unitTeam.Apply(team.teamInfo.teamTID);
      }

      return true;
    }

    return false;
  }

  private void SetCard(ref PlayerCard_Normal uiCard, GameObject parent, Match.Player player)
  {
    // The new card is parented to its root, and its scale and position are reset so it sits at the
    // root's origin.
    if (uiCard == null)
    {
      uiCard = Card.Utility.CreatePlayerCard_Normal(null);
      uiCard.transform.SetParent(parent.transform);
      uiCard.transform.localScale = Vector3.one;
      uiCard.rectTransform.anchoredPosition = Vector3.zero;
    }

    if (uiCard == null) { return; }

    // A null player hides the card without calling SetPlayer, so the previous player data stays on
    // it.
    if (player == null)
    {
      UIUtil.SetActive(uiCard, false);
      return;
    }
    else
    {
      UIUtil.SetActive(uiCard, true);
    }

    uiCard.SetPlayer(player.playerBase);
  }

  private string GetRoleName(E_PLAYER_POSITION role)
  {
    switch (role)
    {
      case E_PLAYER_POSITION.ePP_C:
        return "포수 수비";
      case E_PLAYER_POSITION.ePP_1B:
        return "1루수 수비";
      case E_PLAYER_POSITION.ePP_2B:
        return "2루수 수비";
      case E_PLAYER_POSITION.ePP_3B:
        return "3루수 수비";
      case E_PLAYER_POSITION.ePP_SS:
        return "유격수 수비";
      case E_PLAYER_POSITION.ePP_LF:
        return "좌익수 수비";
      case E_PLAYER_POSITION.ePP_CF:
        return "중견수 수비";
      case E_PLAYER_POSITION.ePP_RF:
        return "우익수 수비";
      case E_PLAYER_POSITION.ePP_RUNNER_1B:
        return "1루 주자";
      case E_PLAYER_POSITION.ePP_RUNNER_2B:
        return "2루 주자";
      case E_PLAYER_POSITION.ePP_RUNNER_3B:
        return "3루 주자";
      default: return null;
    }
  }

  private bool IsShowRole(E_PLAYER_POSITION chgRole)
  {
    // Eleven roles pass: the eight fielding positions and the three runner positions; every other
    // role is hidden.
    switch (chgRole)
    {
      case E_PLAYER_POSITION.ePP_C:
      case E_PLAYER_POSITION.ePP_1B:
      case E_PLAYER_POSITION.ePP_2B:
      case E_PLAYER_POSITION.ePP_3B:
      case E_PLAYER_POSITION.ePP_SS:
      case E_PLAYER_POSITION.ePP_LF:
      case E_PLAYER_POSITION.ePP_CF:
      case E_PLAYER_POSITION.ePP_RF:
      case E_PLAYER_POSITION.ePP_RUNNER_1B:
      case E_PLAYER_POSITION.ePP_RUNNER_2B:
      case E_PLAYER_POSITION.ePP_RUNNER_3B:
        return true;
    }

    return false;
  }

  // Interface ------------------------
  public void OnEnter(Match.GameStateType state)
  {
    SetActive(state);

    if (isActive == false) { return; }

    Apply();
  }

  public void OnUpdate(Match.GameStateType state)
  {
  }

  public void OnExit(Match.GameStateType state)
  {
  }

  public void SetActive(Match.GameStateType state)
  {
    bool bCheck = false;

    // Outside ChangePlayer, or when neither side is the user's team, the panel stays hidden.
    if (state == Match.GameStateType.ChangePlayer)
    {
      if (gameMgr.defenseTeam.isMyTeam)
      {
        bCheck = IsShowRole(gameMgr.gameAct.change.defenseTeamChangeRole);
      }
      else if (gameMgr.attackTeam.isMyTeam)
      {
        bCheck = IsShowRole(gameMgr.gameAct.change.offenseTeamChangeRole);
      }
    }

    SetActive(bCheck);
  }
}
