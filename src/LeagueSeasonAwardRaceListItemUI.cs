/*
 * Shows one row of a season award ranking: player name, team mark, rank, and either a record value
 * or cumulative points, over a background whose colour the owner can switch. Each Apply overload
 * ignores a null player, stores the player for OnClickItem, and resets the background to Custom0.
 * The owner must therefore re-mark a selected row with SetSelect after reapplying it.
 */
using UnityEngine;
using UnityEngine.UI;

// 시즌어워드 리스트 itemUI
public class LeagueSeasonAwardRaceListItemUI : UIBase
{
    [SerializeField]    private Unit.UnitPlayerUI           unit_Player;        // 유닛 선수
    [SerializeField]    private Unit.UnitTeamUI             unit_Team;          // 유닛 팀
    [SerializeField]    private Unit.UnitRecordUI           unit_Record;        // 유닛 레코드
    [SerializeField]    private Text                        text_Rank;          // 순위
    [SerializeField]    private Text                        text_Point;         // 누적 포인트
    [SerializeField]    private ColorSetter                 cs_Back;            // 배경 색
    
    public System.Action<PlayerBase>    onSelect { get; set; }  // onSelect 액션
    public PlayerBase                   playerBase { get; private set; }    // 선수

    // 적용
    public  void                Apply(PlayerBase pBase, int teamTID, int rank, UnitEnum.PlayerRecord recType, IRecord rec)
    {
        // A null player leaves the row and playerBase from the last call unchanged.
        if (pBase == null)
            return;

        playerBase  = pBase;

        // 이름
        if (null != unit_Player)
            unit_Player.SetPlayerName(pBase.name);

        // 팀
        if (null != unit_Team)
            unit_Team.SetTeamMarkByTeamTID(teamTID);

        // 기록
        if (null != unit_Record)
        {
            // Only the first record slot is used; its type is set before Apply so the record is
            // shown as recType.
            unit_Record.records[0].recordType   = recType;
            unit_Record.Apply(rec);
        }

        // 순위
        UIUtil.SetText(text_Rank, rank.ToString());

        // 색상 초기화
        if (null != cs_Back)
            cs_Back.SetColor(ColorSetter.State.Custom0);
    }

    // 적용 - 누적 포인트
    public  void                Apply(PlayerBase pBase, int teamTID, int rank, int point)
    {
        if (pBase == null)
            return;

        playerBase  = pBase;

        // 이름
        if (null != unit_Player)
            unit_Player.SetPlayerName(pBase.name);

        // 팀
        if (null != unit_Team)
            unit_Team.SetTeamMarkByTeamTID(teamTID);

        // 포인트
        UIUtil.SetText(text_Point, point.ToString());

        // 순위
        UIUtil.SetText(text_Rank, rank.ToString());

        // 색상 초기화
        if (null != cs_Back)
            cs_Back.SetColor(ColorSetter.State.Custom0);
    }

    public   void               SetSelect(ColorSetter.State colorState)
    {
        if (null == cs_Back)
            return;

        cs_Back.SetColor(colorState);
    }
    
    public   void               OnClickItem()
    {
        if(null == onSelect)
            return;

        // Passes the stored player, which stays null until an Apply with a non-null player.
        onSelect(playerBase);
    }
}
