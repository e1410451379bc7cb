/*
 * Shows a progress panel while league matches auto-play. Callers fetch the shared AutoPlayInfo
 * with GetSetInfo, update its counts, and pass it to Active. Active opens the panel and prints
 * current and maximum counts. The break button invokes the info's onBreakAction, and Close hides
 * the panel.
 */
using UnityEngine;
using System;


#region var
namespace League
{
	public class AutoPlayInfo
	{
		public int curPlayCount = 0;		// 현재 플레이 카운트.
		public int maxPlayCount;			// 최대 플레이 카운트.
		public Action onBreakAction = null;	// 중단 델리게이트.
	}
}
#endregion // var

#region LeagueAutoPlayUI
public class LeagueAutoPlayUI : UIBase
{
	#region var
	[SerializeField] private UnityEngine.UI.Text text_PlayCount;
	#endregion // var

	#region variable
	private League.AutoPlayInfo autoInfo;
	#endregion // variable

	#region public static function
	public static League.AutoPlayInfo GetSetInfo()
	{
		League.AutoPlayInfo _info = null;
		LeagueAutoPlayUI _ui = MainUI.GetUI<LeagueAutoPlayUI>( UI.LeagueAutoPlayUI );
		if( null != _ui )
			_info = _ui.autoInfo;

		// Falls back to a fresh info with count 0 when the panel or its info is missing, so
		// callers never receive null.
		return ( null == _info ) ? new League.AutoPlayInfo() : _info;
	}

	public static LeagueAutoPlayUI Active( League.AutoPlayInfo _info )
	{
		if( null == _info )
			return null;

		LeagueAutoPlayUI _ui = MainUI.ActiveUI<LeagueAutoPlayUI>( UI.LeagueAutoPlayUI, new UIResc( "League", "LeagueMatch", "LeagueAutoPlayUI" ), 920, true, false );
		if( null != _ui ) {
			_ui.Apply( _info );
		}
		return _ui;
	}

	public static void Close()
	{
		LeagueAutoPlayUI _ui = MainUI.GetUI<LeagueAutoPlayUI>( UI.LeagueAutoPlayUI );
		if( null != _ui )
			_ui.OnClose();
	}
	#endregion // end public static function

	#region protected soon override function
	public override bool Shuts()
	{
		return true;
	}
	#endregion // public override function

	#region override function
	private void Apply( League.AutoPlayInfo _info )
	{
		if( null == _info )
			return;

		autoInfo = _info;
		// With curPlayCount 3 and maxPlayCount 10, the second line reads "( 3/10 )" at size 18.
		UIUtil.SetText( text_PlayCount, string.Format( "리그모드 경기 자동 진행 중... \n<size=18>( {0}/{1} )</size>", 
			autoInfo.curPlayCount, autoInfo.maxPlayCount ) );
	}

	private void OnClose()
	{
		SetActive( false );
	}
	#endregion

	#region public function
	public void OnClickBreak()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );

		// autoInfo is assigned only by Apply, so the panel must have been opened through Active
		// before the button is pressed.
		if( null != autoInfo.onBreakAction ) {
			autoInfo.onBreakAction();
		}
	}
	#endregion // public function
}
#endregion // LeagueAutoPlayUI
