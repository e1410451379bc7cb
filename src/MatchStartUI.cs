/*
 * Builds the pre-match screen: stadium name, two data titles and one panel per team, plus the
 * placement round and record when the match is a placement match. A caller gets the shared SetInfo
 * from GetSetInfo, which clears it, then fills it and passes it to Apply. OnMatchStart later fires
 * onMatchStart from that stored instance, not from Apply's argument. MatchStartTeamUI fills one
 * team panel from Match.TeamInfo and the strings and emblem passed in.
 */
using UnityEngine;
using System;
using Unit;
using Manage;
using Gong.UI;

/// <summary>
/// Match Start UI (팀)
/// </summary>
public class MatchStartTeamUI : UIBase
{
    [SerializeField]
    private UnitCardUI unit_CardUI = null;

    [SerializeField]
    private UnitTeamUI unit_TeamUI = null;

    [SerializeField]
    private UILabel text_UserName = null;

    [SerializeField]
    private UISprite image_Emblem = null;

    [SerializeField]
    private UISprite image_UserEmblem = null;

    [SerializeField]
    private UILabel text_TopData = null;

    [SerializeField]
    private UILabel text_BotData = null;

    public void Apply( Match.TeamInfo team, string topData, string botData, Sprite emblemSprite, bool activeEmblem )
    {
        // A null team leaves the whole panel with its previous content.
        if (team == null)
        {
            return;
        }

        if( null != unit_CardUI )
        {
            unit_CardUI.Apply( team.startPitcher );
        }

        if( null != unit_TeamUI )
        {
            unit_TeamUI.Apply( team.teamTID );
        }

        if( null != text_UserName )
        {
            UIUtil.SetText( text_UserName, team.teamName );
        }

        if( null != text_TopData )
        {
            UIUtil.SetText( text_TopData, topData );
        }

        if( null != text_BotData )
        {
            UIUtil.SetText( text_BotData, botData );
        }

        if (image_UserEmblem != null)
        {
            // The user emblem comes from the team's userEmblemTID, while image_Emblem uses the
            // sprite passed in, so a panel can show two different emblems.
            image_UserEmblem.sprite = Manage.Emblem.Utility.GetUserEmblem(team.userEmblemTID);
        }

        if( null != image_Emblem )
        {
            image_Emblem.sprite = emblemSprite;
        }

        if( null != image_UserEmblem )
        {
            // activeEmblem hides or shows the passed emblem; MatchStartUI passes false for
            // placement matches.
            UIUtil.SetActive( image_Emblem, activeEmblem );
        }
    }

    
}

/// <summary>
/// Match Start UI
/// </summary>
public class MatchStartUI : UIBase
{
    #region SetInfo struct

    /// <summary>
    /// A class rather than a struct, so GetSetInfo hands out the same object that this UI keeps and
    /// later reads in OnMatchStart.
    /// </summary>
    public class SetInfo
    {
        public Sprite awayEmblem            = null;
        public Sprite homeEmblem            = null;

        public string topDataTitle          = null;
        public string botDataTitle          = null;
        public string awayTopData           = null;
        public string awayBotData           = null;
        public string homeTopData           = null;
        public string homeBotData           = null;

        public bool isPlacement             = false; // 배치전 정보 출력

        /// <summary>
        /// Max is the initial value; Reset does not touch this field or isPlacement, so both keep
        /// their last values across resets.
        /// </summary>
        public MyClub.VersusType versusType = MyClub.VersusType.Max;

        public Action onMatchStart          = null; // Match Start

        public void Reset()
        {
            awayEmblem    = null;
            homeEmblem    = null;
            
            topDataTitle  = null;
            botDataTitle  = null;
            awayTopData   = null;
            awayBotData   = null;
            homeTopData   = null;
            homeBotData   = null;

            onMatchStart  = null;
        }
    }

    #endregion

    [SerializeField]
    private UnitStringUI unit_Strings = null;

    [SerializeField]
    private MatchStartTeamUI ui_AwayTeam = null;

    [SerializeField]
    private MatchStartTeamUI ui_HomeTeam = null;

    [SerializeField]
    private UILabel text_Stadium = null;

    [SerializeField]
    private UILabel text_TopDataTitle = null;

    [SerializeField]
    private UILabel text_BotDataTitle = null;

    [SerializeField]
    private GameObject go_NormalMatchInfo = null;

    [SerializeField]
    private GameObject go_PlacementMatchInfo = null;

    [SerializeField]
    private UILabel text_PlacementRound = null;

    [SerializeField]
    private UILabel text_PlacementRec = null;

    private SetInfo setInfo = null;

    public static MatchStartUI Load( GameObject parents )
    {
        if( null == parents )
        {
            return null;
        }

        // Builds the screen under the given parent; a null parent returns null without building
        // anything.
        return UIBase.MakeUI<MatchStartUI>( parents, new UIResc( "Match", "MatchStartUI" ), true, false );
    }

    public override void Init()
    {
        base.Init();

        InitString();

        if( null != ui_AwayTeam )
        {
            ui_AwayTeam.Init();
        }

        if( null != ui_HomeTeam )
        {
            ui_HomeTeam.Init();
        }

        // The SetInfo is created once and then reset on every Init, so callers holding it keep the
        // same object.
        if( null == setInfo )
        {
            setInfo = new SetInfo();
        }

        if( null != setInfo )
        {
            setInfo.Reset();
        }
    }

    public void Apply( Match.DataManager dataMgr, SetInfo setInfo )
    {
        if( null == setInfo )
        {
            return;
        }

        if( null != text_Stadium )
        {
            // The stadium comes from dataMgr's own setInfo, not from the SetInfo argument, so
            // dataMgr must not be null here.
            UIUtil.SetText( text_Stadium, Utility.GetStadiumName( dataMgr.setInfo.stadiumTID ) );
        }

        if( null != text_TopDataTitle )
        {
            UIUtil.SetText( text_TopDataTitle, setInfo.topDataTitle );
        }

        if( null != text_BotDataTitle )
        {
            UIUtil.SetText( text_BotDataTitle, setInfo.botDataTitle );
        }

        if( null != ui_AwayTeam )
        {
            // Team panels show their emblem only outside placement matches.
            ui_AwayTeam.Apply( dataMgr.teamMgr.awayTeam, setInfo.awayTopData, setInfo.awayBotData, setInfo.awayEmblem, !setInfo.isPlacement );
        }

        if( null != ui_HomeTeam )
        {
            ui_HomeTeam.Apply( dataMgr.teamMgr.homeTeam, setInfo.homeTopData, setInfo.homeBotData, setInfo.homeEmblem, !setInfo.isPlacement );
        }

        // N배치전 인지
        if( null != go_NormalMatchInfo )
        {
            UIUtil.SetActive( go_NormalMatchInfo, !setInfo.isPlacement );
        }

        // 배치전 인지
        if( null != go_PlacementMatchInfo )
        {
            UIUtil.SetActive( go_PlacementMatchInfo, setInfo.isPlacement );
        }

        // 배치전 인지
        if( true == setInfo.isPlacement )
        {
            int winCount = 0;
            int lossCount = 0;
            int drawCount = 0;
            Singleton<MyClubManager>.Inst.placementMatchRec.GetResult( setInfo.versusType, out winCount, out lossCount, out drawCount );
            // Adds 1 to the value from GetCurrRound for display, e.g. 0 shows as round 1.
            int currentRound = Singleton<MyClubManager>.Inst.placementMatchRec.GetCurrRound( setInfo.versusType ) + 1;
            UIUtil.SetText( text_PlacementRound, string.Format( Utility.GetString( 930325 ), currentRound ) );
            // Arguments are passed as wins, draws, losses, though GetResult returns wins, losses,
            // draws; the format string receives them in this reordered sequence.
            UIUtil.SetText( text_PlacementRec, string.Format( Utility.GetString( 932018 ), winCount, drawCount, lossCount ) );
        }
    }

    public SetInfo GetSetInfo()
    {
        if( null != setInfo )
        {
            // Each call clears the previous contents, so fields set before calling GetSetInfo are
            // lost; isPlacement and versusType are kept.
            setInfo.Reset();
        }

        return setInfo;
    }

    private void InitString()
    {
        UnitStringUI.Set( unit_Strings, 0, 991301 ); // Attack Field
        UnitStringUI.Set( unit_Strings, 1, 991302 ); // HOME
        UnitStringUI.Set( unit_Strings, 2, 991303 ); // Away
    }

    public void OnMatchStart()
    {
        // Reads the stored SetInfo, so this fires whatever the GetSetInfo caller assigned, not a
        // callback that was only passed to Apply.
        if( null != setInfo.onMatchStart )
        {
            setInfo.onMatchStart();
        }
    }
}
