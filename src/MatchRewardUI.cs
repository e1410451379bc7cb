/*
 * Post-match reward popup. Open shows it through MainUI and refreshes the top bar. The caller then
 * sets the teams, the score and one of three reward panels, each Set*Reward call showing its own
 * panel and hiding the other two. SetScore picks a color table index per side from the result and
 * the score difference and uses it for the score text and light images. Closing, by button or by
 * Shuts, runs the stored callback, plays the cancel sound and deactivates the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Manage;
using Unit;

public class MatchRewardUI : UIBase
{
    [SerializeField] private PopupFrameUI uiFrame = null;
    [SerializeField] private UnitStringUI stringUIs = null;

    [SerializeField] private Text txtWin = null;
    [SerializeField] private Text txtLose = null;
    [SerializeField] private Text txtDraw = null;
    [SerializeField] private Text txtScore_A = null;
    [SerializeField] private Text txtScore_H = null;

    [SerializeField] private Image imgLight_A = null;
    [SerializeField] private Image imgLight_H = null;

    [SerializeField] private UnitTeamUI unitAway = null;
    [SerializeField] private UnitTeamUI unitHome = null;

    [SerializeField] private MatchRewardQuickMatchUI qmReward = null;
    [SerializeField] private MatchRewardVersusActionUI vaReward = null;
    [SerializeField] private MatchRewardVersusHighlightUI vhReward = null;

    public Action onClickClose = null;
    

    public override void Init()
    {
        base.Init();

        if( uiFrame != null )
        {
            uiFrame.Init();
        }

        // Fills nine string slots by index; slots 3 and 4 reuse the IDs of slots 0 and 1.
        UnitStringUI.Set( stringUIs, 0, 920118 );
        UnitStringUI.Set( stringUIs, 1, 920119 );
        UnitStringUI.Set( stringUIs, 2, 920120 );

        UnitStringUI.Set( stringUIs, 3, 920118 );
        UnitStringUI.Set( stringUIs, 4, 920119 );

        UnitStringUI.Set( stringUIs, 5, 920128 );
        UnitStringUI.Set( stringUIs, 6, 920125 );
        UnitStringUI.Set( stringUIs, 7, 920127 );
        UnitStringUI.Set( stringUIs, 8, 920126 );
    }

    public override bool Shuts()
    {
        // Any caller of Shuts gets the same callback, sound and deactivation as the close button.
        OnClickClose();

        return true;
    }

    public static MatchRewardUI Open( Action onClickClose )
    {
        MatchRewardUI ui = Open();
        if( null != ui )
        {
            // Open() may return null, in which case the callback is dropped and null is returned.
            ui.onClickClose = onClickClose;
        }

        return ui;
    }

    public static MatchRewardUI Open()
    {
        MatchRewardUI ui = MainUI.ActiveUI<MatchRewardUI>( UI.RewardBoxUI, new UIResc( "Match", "MatchRewardUI" ), 920, true, false );

        if( null != ui )
        {
            MainTopUI.Refresh();
        }

        return ui;
    }

    public void SetTeam( int awayTeamTID, int homeTeamTID )
    {
        unitAway.Apply( awayTeamTID );
        unitHome.Apply( homeTeamTID );
    }

    public void SetScore( Match.MatchResult state, int scoreA, int scoreH )
    {
        UIUtil.SetActive( txtWin, state == Match.MatchResult.Win  );
        UIUtil.SetActive( txtLose, state == Match.MatchResult.Lose  );
        UIUtil.SetActive( txtDraw, state == Match.MatchResult.Draw  );

        UIUtil.SetText( txtScore_A, scoreA );
        UIUtil.SetText( txtScore_H, scoreH );

        // Index 4 is the neutral case: it is kept for a draw or any other result, and it hides the
        // light.
        int colorIndex_A = 4;
        int colorIndex_H = 4;

        int teamDiffScore = scoreA - scoreH;

        // Win gives 11 to the leading side (away on ties), and Lose gives 21 to the trailing side
        // (home on ties). Example: Win 5-3 gives away 11 and home 4; Lose 5-3 gives away 4 and
        // home 21; Draw leaves both at 4.
        if( state == Match.MatchResult.Win )
        {
            colorIndex_A = ( teamDiffScore >= 0 ) ? 11 : 4;
            colorIndex_H = ( teamDiffScore >= 0 ) ? 4 : 11;
        }
        else if( state == Match.MatchResult.Lose )
        {
            colorIndex_A = ( teamDiffScore >= 0 ) ? 4 : 21;
            colorIndex_H = ( teamDiffScore >= 0 ) ? 21 : 4;
        }

        UIUtil.SetColor( txtScore_A, ContentsColorTBL.GetColor( colorIndex_A ) );
        UIUtil.SetColor( imgLight_A, ContentsColorTBL.GetColor( colorIndex_A ) );
        // The light shows only for a side whose index was changed from 4.
        UIUtil.SetActive( imgLight_A, ( colorIndex_A != 4 ) );

        UIUtil.SetColor( txtScore_H, ContentsColorTBL.GetColor( colorIndex_H ) );
        UIUtil.SetColor( imgLight_H, ContentsColorTBL.GetColor( colorIndex_H ) );
        UIUtil.SetActive( imgLight_H, ( colorIndex_H != 4 ) );
    }



    /*********** Quick Match Reward ********/
    public void SetQuickMatchReward( int gold1, int gold2 )
    {
        qmReward.SetReward( gold1, gold2 );

        // Each reward setter activates its own panel and hides the other two.
        UIUtil.SetActive( qmReward.gameObject, true );
        UIUtil.SetActive( vaReward.gameObject, false );
        UIUtil.SetActive( vhReward.gameObject, false );
    }

    /*********** Versus Action Reward ********/
    public void SetVersusActionReward( int point1, int point2, int point3, int point4, int gold1, int gold2, int extraGold, byte type, int exp)
    {
        vaReward.SetReward( point1, point2, point3, point4, gold1, gold2, extraGold );
        vaReward.SetGrade( type, exp );
    

        UIUtil.SetActive( qmReward.gameObject, false );
        UIUtil.SetActive( vaReward.gameObject, true );
        UIUtil.SetActive( vhReward.gameObject, false );
    }
    /*********** Versus Highlight Reward ********/
    public void SetVersusHighlightReward( int exp, long total, long max )
    {
        vhReward.SetReward( exp, total, max );

        UIUtil.SetActive( qmReward.gameObject, false );
        UIUtil.SetActive( vaReward.gameObject, false );
        UIUtil.SetActive( vhReward.gameObject, true );
    }




    public void OnClickClose()
    {
        if( null != onClickClose )
        {
            onClickClose();
        }
        // The callback runs before the sound and deactivation, so it sees the popup still active.
        AppSound.PlayUISound( UIEffectSound.Cancel, true, 0f, 0f );
        SetActive( false );
    }
}
