/*
 * Fills a team-select info panel from a TeamSelect.TeamBase. Apply first looks up the team's
 * resource row by teamTID to set the background, batter and pitcher sprites, then styles the team
 * unit by teamGroupTID. The two steps are independent, so a missing resource row leaves the images
 * unchanged while the unit is still applied.
 */
using Manage;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class TeamSelectInfoUI : UIBase {
    //@Field
    //定数

    //変数

    //SerializeField
    [SerializeField]
    private UnitTeamUI unitTeamUI;

    [SerializeField]
    private UnitTeamUI unitTeamLineColor;       // 糸のカラー変更

    [SerializeField]
    private Text txtTeamDesc;

    [SerializeField]
    private Image imgMainBG;                    // メイン背景画像
    [SerializeField]
    private Image imgBatter;                    // 打者画像
    [SerializeField]
    private Image imgPitcher;                    // 投手画像

    //@Method
    /// <summary>
    /// 適用
    /// </summary>
    public void Apply(TeamSelect.TeamBase teamBase)
    {
        // A null team leaves every image and the unit as they were.
        if (teamBase == null) return;

        //リソース
        ApplyTeamResc(teamBase.teamTID);

        //ユニット
        ApplyTeamUnit(teamBase.teamGroupTID);
    }

    /// <summary>
    /// チームユニット
    /// </summary>
    private void ApplyTeamUnit(int teamGroupTID)
    {
        if(unitTeamUI == null) return;

        unitTeamUI.ApplyByGroupTID(teamGroupTID);

        // Groups 1, 3, 7, 8, 9 and 10 take the sub color and every other group takes the main
        // color. In both cases the main unit gets 1 as the second argument and the line unit gets
        // 0.8.
        switch (teamGroupTID)
        {
            case 1:
            case 3:
            case 7:
            case 8:
            case 9:
            case 10:
                unitTeamUI.SetTeamSubColorByTeamGroupTID(teamGroupTID, 1);
                unitTeamLineColor.SetTeamSubColorByTeamGroupTID(teamGroupTID, 0.8f);
                break;
            default:
                unitTeamUI.SetTeamColorByTeamGroupTID(teamGroupTID, 1);
                unitTeamLineColor.SetTeamColorByTeamGroupTID(teamGroupTID, 0.8f);
                break;
        }
    }

    /// <summary>
    /// チームリソース
    /// </summary>
    private void ApplyTeamResc(int teamTID)
    {
        var data = TeamResourceTBL.GetData(teamTID);
        // Without a resource row, none of the three images is touched.
        if (data == null) return;

        //背景合成フォーマット
        UIUtil.SetImage(imgMainBG, Utility.GetSpriteTeamSelectBG(data.createBG), true);    // メイン背景

        //変動部分のキャラ
        UIUtil.SetImage(imgBatter, Utility.GetSpriteTeamSelectPlayer(data.mainBatterImage), true);    //打者画像
        UIUtil.SetImage(imgPitcher, Utility.GetSpriteTeamSelectPlayer(data.mainPitcherImage), true);    //投手画像
        
    }
}
