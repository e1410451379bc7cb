/*
 * Shows the batting result banner for each turn. Init subscribes OnTurnResult to the game
 * interface's "OnTurnResult" event. That handler unpacks the result and the player and passes them
 * to Set. Set refills every result item with the player, the attacking team's id and the result,
 * adds record texts from GetRecord and GetStreakRecord, and turns each item's record line on or
 * off by result and game mode. The game state machine controls visibility through OnEnter and
 * SetActive, and entering Ready2Hit calls Reset, which hands each item the Max result. currResult
 * is the only state kept between calls.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MatchHitResultUI : UIBase, Match.IGameStateUI {
	[SerializeField]
    private MatchHitResultItem[] item_Results;
    [SerializeField]
    private Unit.UnitStringUI unit_Strings;

    Match.TurnResult currResult { get; set; }

    public override void Init() {
		base.Init();
		// The handler is registered once here and expects args[0] to be a TurnResult and args[1] a
		// Player.
		Match.Instance.gameInterface.AttachDelegate("OnTurnResult", OnTurnResult);
        SetStrings();
    }

    void SetStrings() { 
    
    }

    public void Set (Match.Player player, Match.TurnResult res, float rec) {
        if (item_Results == null) {
            return;
        }
        currResult = res;

        for (int i = 0; i < item_Results.Length; ++i) {
            if (item_Results[i] == null) continue;
            // Each item is switched off before being refilled, and SetActive(res) then decides
            // what it shows for this result.
            item_Results[i].SetActive(false);

            item_Results[i].Set(player, Match.Instance.attackTeam.teamInfo.teamTID);
            item_Results[i].SetActive(res);

            item_Results[i].SetRecord(GetRecord(player, res), GetStreakRecord(player, res));

            // For homeruns and NicePlay the record line follows IsActiveRecordByMode. For a
            // strikeout it shows only when the attacking team is not the local team. Other results
            // skip SetActiveRecord, and continue just moves on to the next item.
            switch (res) {
                case Match.TurnResult.SoloHomerun:
                case Match.TurnResult.TwoRunHomerun:
                case Match.TurnResult.ThreeRunHomerun:
                case Match.TurnResult.Grandslam:
                case Match.TurnResult.NicePlay:
                    item_Results[i].SetActiveRecord(res, IsActiveRecordByMode());
                    break;
                case Match.TurnResult.StrikeOut:
                    item_Results[i].SetActiveRecord(res, Match.Instance.gameMgr.attackTeam.isMyTeam == false);
                    break;
                default:
                    continue;
            }
        }
    }

    public void Reset() { 
        if(item_Results != null) {
            currResult = Match.TurnResult.Max;
            for (int i = 0; i < item_Results.Length; ++i) { 
                if(item_Results[i] == null) continue;

                item_Results[i].SetActive( currResult);
            }
        }
    }

    /// <summary>
    /// A null args is logged and ignored. A shorter array or a non-TurnResult first entry would
    /// throw at the cast, and a non-Player second entry becomes null, so both record texts come
    /// back null.
    /// </summary>
    public void OnTurnResult(object[] args) {
        if (args == null) {
            Debug.LogErrorFormat("[ TURN RESULT ] NOT Parameter !! ");
            return;
        }

		Match.TurnResult engTurnResult = (Match.TurnResult)args[0];
		Match.Player player = args[1] as Match.Player;

		float rec = 0;
		Set(player, engTurnResult, rec);
    }

	/// <summary>
	/// Adds one to the stored count so the text includes this turn's event: 4 stored homeruns are
	/// shown as 5. A null player, or a result other than a homerun or strikeout, returns null.
	/// </summary>
	private string GetRecord(Match.Player player, Match.TurnResult res) {
        if (player == null) {
            return null;
        }

        string msg = null;
        switch (res) {
            case Match.TurnResult.SoloHomerun:
            case Match.TurnResult.TwoRunHomerun:
            case Match.TurnResult.ThreeRunHomerun:
            case Match.TurnResult.Grandslam:
                int homerun = player.recorder.totalRecord.GetRecord(BatterRecord.Type.Homerun) + 1;
                msg = Manage.Utility.GetStringFormat(910060, homerun);

                Match.GameMode eMode = Match.Instance.dataMgr.gameMode;
				Match.GameSubMode eSubMode = Match.Instance.dataMgr.gameSubMode;
				// In a MyClub versus game that is not a placement match, the homerun text switches
				// to the season format, with the season number first and the count second.
				if (eMode == Match.GameMode.MyClub
					&& eSubMode == Match.GameSubMode.MyClub_Versus
					&& Match.Instance.gameInfo.isPlacementMatch == false)
				{
					msg = Manage.Utility.GetStringFormat(931202, new object[]{Match.Instance.dataMgr.setInfo.seasonNo, homerun});
				}
                break;
            case Match.TurnResult.StrikeOut:
                int strikeOut = player.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut);
		        msg = Manage.Utility.GetStringFormat(910059, strikeOut + 1);
                break;
        }

        return msg;
    }

    /// <summary>
    /// Returns text only for homeruns whose ongoing streak, counting this turn, reaches two.
    /// Ongoing 1 gives 2 and shows the text, while ongoing 0 gives 1 and returns null. A missing
    /// streak record also returns null.
    /// </summary>
    private string GetStreakRecord(Match.Player player, Match.TurnResult res) {
        if (player == null) {
            return null;
        }

        string msg = null;
        switch (res) {
            case Match.TurnResult.SoloHomerun:
            case Match.TurnResult.TwoRunHomerun:
            case Match.TurnResult.ThreeRunHomerun:
            case Match.TurnResult.Grandslam:
                if (player.recorder.streakRecord != null) {
                    StreakRecord.Value maxRecord = player.recorder.streakRecord.GetRecord(StreakRecord.Type.Bat_Homerun);
                    if (2 <= (maxRecord.ongoing + 1)) {
                        msg = Manage.Utility.GetString(910061);
                    }
                }
                break;
        }

        return msg;
    }

    /// <summary>
    /// League, event and editor games show the record line, and MyClub shows it except in placement
    /// matches. QuickMatch, Challenge and any unlisted mode hide it.
    /// </summary>
    bool IsActiveRecordByMode() {
        switch (Match.Instance.dataMgr.gameMode) {
            case Match.GameMode.League:
            case Match.GameMode.EventMatch:
            case Match.GameMode.Editor:
                return true;
            case Match.GameMode.MyClub:
                if (Match.Instance.gameInfo.isPlacementMatch) {
                    return false;
                }
                return true;
            case Match.GameMode.QuickMatch:
            case Match.GameMode.Challenge:
                return false;
        }

        return false;
    }

    /// <summary>
    /// SetActive runs first, so Reset happens only when the panel stays visible for Ready2Hit.
    /// </summary>
    public void OnEnter(Match.GameStateType state) {
        SetActive(state);
        if (isActive == false) {
            return;
        }
        
        switch (state) {
            case Match.GameStateType.Ready2Hit:
                Reset();
                break;
        }
    }

    public void OnUpdate(Match.GameStateType state) {

    }

    public void OnExit(Match.GameStateType state) {

    }

    /// <summary>
    /// Visible from Ready2Hit through the hit and control states. TurnEnd keeps the panel's current
    /// visibility, and every other state hides it.
    /// </summary>
    public void SetActive(Match.GameStateType state) {
        bool bEnable = false;
        switch (state) {
            case Match.GameStateType.Hit:
            case Match.GameStateType.ThrowEnd:
            case Match.GameStateType.Hold:
            case Match.GameStateType.Control:
            case Match.GameStateType.ControlEnd:
            case Match.GameStateType.HomeRun:
            case Match.GameStateType.Ready2Hit:
                bEnable = true;
                break;
            case Match.GameStateType.TurnEnd:
                bEnable = isActive;
                break;
        }

        SetActive(bEnable);
    }
}
