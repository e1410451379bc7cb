/*
 * Renders one match-history row for QuickMatchRecord_HistoryUI: the away and home teams, the
 * score, a win, lose or draw label, the two decision pitchers, the opponent's name and which side
 * was the user's. SetData does all the work in one pass over a RecordData. A tied score is forced
 * to Draw before anything that depends on the state is shown.
 */
using UnityEngine;
using Unit;
using UnityEngine.UI;


public class QuickMatchRecordItemUI : UIBase
{
	public enum GameResult
	{
		Win,
		Lose,
		Draw,
	}

	[SerializeField] UnitTeamUI		unit_awayTeamUI		= null;
	[SerializeField] UnitTeamUI		unit_homeTeamUI		= null;
	[SerializeField] Text			text_score			= null;
	[SerializeField] Text			text_result			= null;
	[SerializeField] Text			text_pitcherH		= null;
	[SerializeField] Text			text_pitcherA		= null;
	[SerializeField] Text			text_DrawDesc		= null;
	[SerializeField] Text			text_EnemyName		= null;
	[SerializeField] Image			image_pitcherH		= null;
	[SerializeField] Image			image_pitcherA		= null;
	[SerializeField] GameObject		go_Pitcher			= null;
	[SerializeField] GameObject		go_Myteam_A			= null;
	[SerializeField] GameObject		go_Myteam_H			= null;
	[SerializeField] GameObject		go_Pitcher_A		= null;
	[SerializeField] GameObject		go_Pitcher_H		= null;
	[SerializeField] UnitStringUI	stringUI			= null;

	private QuickMatchManager quickMatchMgr
	{
		get { return Singleton<QuickMatchManager>.Inst; }
	}

	public override void Init()
	{
		base.Init();

		// The string slots are filled once at Init because they do not depend on the record.
		UnitStringUI.Set(stringUI, 0, 930320);
		UnitStringUI.Set(stringUI, 1, 930321);
	}

	public void SetData(QuickMatch.RecordData data, QuickMatchMode mode)
	{

		unit_awayTeamUI.Apply(TeamUnit.Build(data.awayTeamTID));
		unit_homeTeamUI.Apply(TeamUnit.Build(data.homeTeamTID));

		UIUtil.SetText(text_score, Manage.Utility.GetStringFormat(930322, new object[]{data.awayScore, data.homeScore}));

		//同点時に区分に失格以外が入ってしまった時の対応（サーバー側の不具合）
		if( data.awayScore == data.homeScore )
		{
			data.state = (int)GameResult.Draw;
		}
		// The draw note and the two pitcher panels are mutually exclusive: a draw shows only the
		// note, and any other result shows only the pitchers.
		UIUtil.SetActive(text_DrawDesc, (data.state == (int)GameResult.Draw));
		UIUtil.SetActive(go_Pitcher_A, (data.state != (int)GameResult.Draw));
		UIUtil.SetActive(go_Pitcher_H, (data.state != (int)GameResult.Draw));

		// A state outside the three enum values matches no case, so text_result keeps whatever it
		// showed before.
		switch( (GameResult)data.state )
		{
		case GameResult.Win:
			 UIUtil.SetText( text_result, 900120 );
			ColorSetterUtil.SetColorSetter( text_result, ColorSetter.State.Custom0 );
				break;
			case GameResult.Lose:
				UIUtil.SetText( text_result, 900122 );
				ColorSetterUtil.SetColorSetter( text_result, ColorSetter.State.Custom1 );
			break;
			case GameResult.Draw:
				UIUtil.SetText( text_result, 900165 );
				ColorSetterUtil.SetColorSetter( text_result, ColorSetter.State.Custom2 );
			break;
		}

		if( data.state != (int)GameResult.Draw )
		{
			// Equal scores never reach here, so ">=" in practice means the away team won. Example:
			// away 5, home 3 gives pitcherL = pitcherID_L on the home side and pitcherL =
			// pitcherID_W on the away side; with home 5, away 3 the two IDs swap sides.
			int pitcherL = ( data.awayScore >= data.homeScore )? data.pitcherID_L : data.pitcherID_W;
			int pitcherW = ( data.awayScore >= data.homeScore )? data.pitcherID_W : data.pitcherID_L;
			UIUtil.SetText( text_pitcherH, Manage.Utility.GetPlayerNameText(pitcherL));
			UIUtil.SetText( text_pitcherA, Manage.Utility.GetPlayerNameText(pitcherW));

			// The sprites are swapped under the same score test as the names, so each side's icon
			// matches the pitcher named there. A missing UnitImage simply leaves that icon
			// unchanged.
			UnitImage	atlas = image_pitcherH.gameObject.GetComponent<UnitImage>();
			if( null != atlas ) atlas.spriteName = ( data.awayScore >= data.homeScore )? "S_IMG_011" : "S_IMG_010";
			atlas = image_pitcherA.gameObject.GetComponent<UnitImage>();
			if( null != atlas ) atlas.spriteName = ( data.awayScore >= data.homeScore )? "S_IMG_010" : "S_IMG_011";
		}

		// VS_AI rows hide the opponent name. Every other mode formats data.name into it and shows
		// it.
		switch(mode)
		{
		case QuickMatchMode.VS_AI:
			UIUtil.SetActive(text_EnemyName, false);
			break;
		default:
			UIUtil.SetText(text_EnemyName, Manage.Utility.GetStringFormat(930323, new object[]{data.name}));
			UIUtil.SetActive(text_EnemyName, true);
			break;
			
		}
		// Exactly one of the two markers is shown, flagging the user's team on the side given by
		// isHome.
		UIUtil.SetActive(go_Myteam_A, !data.isHome);
		UIUtil.SetActive(go_Myteam_H, data.isHome);
	}
}
