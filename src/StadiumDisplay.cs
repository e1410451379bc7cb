/*
 * Draws the stadium scoreboard for a match and refreshes it as the game state machine enters
 * states through IGameStateUI. The first OnEnter runs Initialize, which sets team names, logos and
 * the inning headers. Later entries call Apply, which pushes current match data into the nested
 * panels: two roster lists, the inning board, the run, hit, error and ball totals, the count lamps
 * and the current batter. All match data is read live from Match.Instance through the getter
 * properties, so nothing is cached between refreshes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

using Unit;
using Manage;
using Match;

public class StadiumDisplay : UIBase, IGameStateUI
{
    [SerializeField] Image image_AwayLogo;
    [SerializeField] Image image_HomeLogo;

    [SerializeField] Text text_AwayTeam;
    [SerializeField] Text text_HomeTeam;

    [SerializeField] TeamRosterUI awayRosterUI;
    [SerializeField] TeamRosterUI homeRosterUI;

    [SerializeField] InningScoreBoardUI inningScoreUI;
    [SerializeField] RHEBUI rhebUI;
    [SerializeField] CountUI countUI;

    [SerializeField] PlayerUI batterUI;

    /// <summary>
    /// Set by Initialize, so that OnEnter runs initialization only on the first state entry.
    /// </summary>
    bool isInit = false;

    DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    InningType inningType { get { return gameInfo.inningType; } }
    GameScoreboard gameScore { get { return gameInfo.gameScore; } }

    Team awayTeam { get { return gameMgr.awayTeam; } }
    /// <summary>
    /// The top half of an inning means the away team bats; the bottom half means the home team
    /// bats.
    /// </summary>
    bool isAwayAttack { get { return InningType.Top == inningType; } }
    string topTeamName { get { return Utility.GetTeamNameFromTeamTID(awayTeam.teamInfo.teamTID, false, false); } } // Away

    Team homeTeam { get { return gameMgr.homeTeam; } }
    bool isHomeAttack { get { return InningType.Bottom == inningType; } }
    string bottomTeamName { get { return Utility.GetTeamNameFromTeamTID(homeTeam.teamInfo.teamTID, false, false); } } // Home


    public void Initialize()
    {
        if (inningScoreUI != null)
            inningScoreUI.Init(topTeamName, bottomTeamName);

        if (batterUI != null)
            batterUI.SetActive(false);

        // When the team data or its logo resource is missing, SetTeamMark hides the logo image
        // instead of leaving an old sprite.
        SetTeamMark(image_AwayLogo, awayTeam.teamInfo);
        SetTeamMark(image_HomeLogo, homeTeam.teamInfo);
        UIUtil.SetText(text_AwayTeam, topTeamName);
        UIUtil.SetText(text_HomeTeam, bottomTeamName);
        // The batter panel stays hidden from here until the BatterAdmission state shows it.
        isInit = true;
    }
    void SetTeamMark( Image image, TeamInfo teamInfo )
    {
        if (null == image || teamInfo == null )
            return;
        TeamResourceData resData = TeamResourceTBL.GetData(teamInfo.teamTID);

        if( resData == null )
        {
            UIUtil.SetActive(image as MonoBehaviour, false);
            return;
        }

        // A missing atlas also hides the logo; otherwise the sprite named by emblem_430 is taken
        // from that atlas.
        SpriteAtlas sa = Utility.GetAtlasTeamMark430();

        if( sa == null )
            UIUtil.SetActive(image as MonoBehaviour, false);
        else
            UIUtil.SetImageWithAtlas(image, sa, resData.emblem_430);
    }

    public void Apply()
    {
        // Any exception from a panel hides the whole display instead of propagating. Panels
        // updated before the exception keep their new values.
        try {
            awayRosterUI.Apply(awayTeam, isAwayAttack);
            homeRosterUI.Apply(homeTeam, isHomeAttack);
            inningScoreUI.Apply(gameScore, gameInfo.inning);
            rhebUI.Apply(gameScore);
            countUI.Apply(gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
            // The bottom half shows the home team's current batter, and any other inning type
            // shows the away team's.
            batterUI.Apply(InningType.Bottom == inningType ? homeTeam.curBatter : awayTeam.curBatter, dataMgr.gameMode);
        }
        catch (Exception) {
            SetActive(false);
        }
        
    }
    
    public void OnEnter(GameStateType type)
    {
        if (!isInit)
            Initialize();

        // Start, match info, turn-end and player-change states only refresh. Batter admission also
        // shows the batter panel. Inning change and game end hide the batter panel without
        // refreshing, and any other state does nothing.
        switch (type)
        {
            case GameStateType.StartWait:
            case GameStateType.MatchInfo:
                Apply();
                break;

            case GameStateType.BatterAdmission:
                if (batterUI != null)
                    batterUI.SetActive(true);

                Apply();
                break;

            case GameStateType.TurnEnd:
            case GameStateType.ChangePlayer:
                Apply();
                break;

            case GameStateType.ChangeInning:
            case GameStateType.GameEnd:
                if (batterUI != null)
                    batterUI.SetActive(false);
                break;
        }
    }
    public void OnUpdate(GameStateType type)
    {
    }
    public void OnExit(GameStateType type)
    {
    }

    //--- class ---//

    [Serializable]
    public class RosterPlayerUI
    {
        [SerializeField] Image image_Select;
        [SerializeField] Text text_PlayerName;
        [SerializeField] Text text_Position;

        public void Init()
        {
        }

        public void Apply(Player player)
        {
            string playerName   = player.name;
            // Pitchers get an empty position label; other players get the English position name.
            string posName      = player.isPitcher == false ? Utility.GetPositionNameENG(player.position) : string.Empty;

            UIUtil.SetText(text_PlayerName, playerName);
            UIUtil.SetText(text_Position, posName);
        }

        public void SetSelect(bool select)
        {
            UIUtil.SetActive(image_Select, select);
            // The selected row uses content color 31 for both texts and other rows use color 99,
            // so the highlight image and text color change together.
            UIUtil.SetColor(text_PlayerName, select == false ? ContentsColorTBL.GetColor(99) : ContentsColorTBL.GetColor(31));
            UIUtil.SetColor(text_Position, select == false ? ContentsColorTBL.GetColor(99) : ContentsColorTBL.GetColor(31));
        }
    }

    [Serializable]
    public class TeamRosterUI
    {
        /// <summary>
        /// Default slot count for one team list; the last slot is reserved for the pitcher.
        /// </summary>
        public const int PLAYER_MAX = 10;


        [SerializeField] RosterPlayerUI[] players = new RosterPlayerUI[PLAYER_MAX];
        RosterPlayerUI pitcherUI { get { return players[(players.Length - 1)]; } }

        public void Init()
        {
            foreach (RosterPlayerUI ui in players)
                ui.Init();
        }

        public void Apply(Team team, bool isAttack)
        {
            if (null == team)
                return;

            // Batters fill slots by index. Indexes beyond the slot array are skipped, and a batter
            // whose batterPos is Max is skipped, so that slot keeps its previous contents.
            for (int i = 0; i < team.batters.Length; i++)
            {
                Player batter = team.batters[i];
                
                if( i < players.Length && players[i] != null  )
                {
                    if (PlayerPosition.Max == batter.batterPos)
                        continue;
                    
                    players[i].Apply(team.batters[i]);
                    // A batter row is highlighted only when this team is batting and the row holds
                    // its current batter.
                    players[i].SetSelect((isAttack && team.batters[i] == team.curBatter ) == true );
                }
            }

            // The pitcher is written after the loop, so it wins the last slot even if a batter
            // index reached it. The pitcher is highlighted only while the team is fielding.
            if( pitcherUI != null )
            {
                pitcherUI.Apply(team.pitcher);
                pitcherUI.SetSelect( isAttack == false );
            }
        }

    }

    [Serializable]
    public class ScoreUI
    {
        [SerializeField] Text text_Contents;
        [SerializeField] Text text_Top;
        [SerializeField] Text text_Bottom;

        public void SetActive(bool active)
        {

        }

        public void Init(string contents)
        {
            // Sets the column header and makes both score cells visible but empty until Apply
            // fills them.
            UIUtil.SetText(text_Contents, contents);
            UIUtil.SetActive(text_Bottom, true);
            UIUtil.SetText(text_Bottom, string.Empty);
            UIUtil.SetActive(text_Top, true);
            UIUtil.SetText(text_Top, string.Empty);
        }

        public void Apply(int topScore, Color topColor, int bottomScore, Color bottomColor)
        {
            // A negative score stands for a half-inning not yet played and is shown as an empty
            // cell.
            UIUtil.SetText(text_Top, 0 > topScore ? string.Empty : topScore.ToString());
            UIUtil.SetColor(text_Top, topColor);

            UIUtil.SetText(text_Bottom, 0 > bottomScore ? string.Empty : bottomScore.ToString());
            UIUtil.SetColor(text_Bottom, bottomColor);
        }
    }

    [Serializable]
    public class InningScoreBoardUI
    {
        [SerializeField] Text text_Contents;

        [SerializeField] Text text_TopTeamName;
        [SerializeField] Image image_TopSelect;

        [SerializeField] Text text_BottomTeamName;
        [SerializeField] Image image_BottomSelect;

        [SerializeField] ScoreUI[] scoreUI = new ScoreUI[12];

        private Color color_Def { get { return new Color(1f, 1f, 1f); } }
        private Color color_Atk { get { return new Color(0.93f, 0.09f, 0.09f); } }
        
        /// <summary>
        /// Columns are numbered from 1 in array order, so 12 serialized columns are labelled 1 to
        /// 12.
        /// </summary>
        public void Init(string topTeamName, string bottomTeamName)
        {
            int inning = 1;
            foreach (ScoreUI ui in scoreUI)
            {
                ui.Init(inning.ToString());
                inning++;
            }

            UIUtil.SetText(text_TopTeamName, topTeamName);
            UIUtil.SetText(text_BottomTeamName, bottomTeamName);
        }

        public void Apply(GameScoreboard score, int currInning)
        {
            int inning = 1;

            UIUtil.SetActive(image_TopSelect, InningType.Top == score.inningType);
            UIUtil.SetActive(image_BottomSelect, InningType.Bottom == score.inningType);
            
            foreach (ScoreUI ui in scoreUI)
            {
                // Only the current inning's cell on the batting side turns red; every other cell
                // stays white.
                Color currAwayColor = (inning == currInning && InningType.Top == score.inningType) ? color_Atk : color_Def;
                Color currHomeColor = (inning == currInning && InningType.Bottom == score.inningType) ? color_Atk : color_Def;

                ui.Apply(GetScore(inning, score, true), currAwayColor, GetScore(inning, score, false), currHomeColor);
                inning++;
            }
        }

        private int GetScore(int settingInning, GameScoreboard scoreboard, bool isAway)
        {
            int score = -1;
            // Innings after the scoreboard's current inning return -1 and show blank. For example,
            // with scoreboard inning 3 in the top half, away shows innings 1 to 3, home shows 1 to
            // 2, and home inning 3 and all of innings 4 to 12 stay blank.
            if (settingInning <= scoreboard.inning)
            {
                score = scoreboard.GetInningScore(settingInning, isAway);

                // 홈팀은 공격 하지 않았을떈 -1을 리턴한다.
                if (false == isAway)
                    score = (settingInning == scoreboard.inning && scoreboard.inningType != InningType.Bottom) ? -1 : score;
            }
            return score;
        }
    }

    [Serializable]
    public class RHEBUI
    {
        [SerializeField] ScoreUI r;
        [SerializeField] ScoreUI h;
        [SerializeField] ScoreUI e;
        [SerializeField] ScoreUI b;

        private Color color_Yellow { get { return new Color(1f, 0.76f, 0.06f); } }

        public void Apply(GameScoreboard score)
        {
            {
                // A null scoreboard or a null team record counts as 0, so the totals show zeros
                // instead of throwing. Each block keeps its own values in separate braces.
                int awayValue = null == score ? 0 : score.awayScore;
                int homeValue = null == score ? 0 : score.homeScore;

                // The run column uses the running team scores, while hits, errors and balls come
                // from each team's record.
                r.Apply(awayValue, color_Yellow, homeValue, color_Yellow);
            }

            {
                int awayValue = (null == score || null == score.awayRecord) ? 0 : score.awayRecord.hits;
                int homeValue = (null == score || null == score.homeRecord) ? 0 : score.homeRecord.hits;

                h.Apply(awayValue, color_Yellow, homeValue, color_Yellow);
            }

            {
                int awayValue = (null == score || null == score.awayRecord) ? 0 : score.awayRecord.errors;
                int homeValue = (null == score || null == score.homeRecord) ? 0 : score.homeRecord.errors;

                e.Apply(awayValue, color_Yellow, homeValue, color_Yellow);
            }

            {
                int awayValue = (null == score || null == score.awayRecord) ? 0 : score.awayRecord.balls;
                int homeValue = (null == score || null == score.homeRecord) ? 0 : score.homeRecord.balls;

                b.Apply(awayValue, color_Yellow, homeValue, color_Yellow);
            }
        }
    }

    [Serializable]
    public class CountUI
    {
        [SerializeField] Image image_Hit;
        [SerializeField] Image image_Error;
        [SerializeField] Image image_FC;

        [SerializeField] Image[] image_Ball = new Image[3];
        [SerializeField] Image[] image_Strike = new Image[2];
        [SerializeField] Image[] image_Out = new Image[2];

        public void Apply(int ballCount, int strikeCount, int outCount)
        {
            ApplyCount(ref image_Ball, ballCount);
            ApplyCount(ref image_Strike, strikeCount);
            ApplyCount(ref image_Out, outCount);
        }

        private void ApplyCount(ref Image[] images, int count)
        {
            if (images != null)
            {
                // Lamp i lights when i is less than the count. A strike count of 1 lights only the
                // first of two lamps, and counts above the lamp count light every lamp.
                for (int i = 0; i < images.Length; i++)
                {
                    if (images[i] != null)
                        UIUtil.SetActive(images[i], i < count);
                }
            }
        }
    }

    [Serializable]
    public class PlayerUI
    {
        [SerializeField] RawImage rawImage_PlayerPhoto;
        [SerializeField] Text text_number;
        [SerializeField] Text text_name;

        [SerializeField] UnitRecordUI unitSRecord;

        /// <summary>
        /// Toggles the photo, number, name and record together; Apply does not show the panel
        /// itself.
        /// </summary>
        public void SetActive(bool active)
        {
            UIUtil.SetActive(rawImage_PlayerPhoto, active);
            UIUtil.SetActive(text_number, active);
            UIUtil.SetActive(text_name, active);
            UIUtil.SetActive(unitSRecord, active);
        }

        public void Apply(Player player, GameMode gameMode)
        {
            // A null player leaves the panel showing the previous batter.
            if (null == player)
                return;

            if (null != rawImage_PlayerPhoto)
            {
                rawImage_PlayerPhoto.texture = Card.Utility.GetPlayerPhoto(player.playerBase, false);
            }

            UIUtil.SetText(text_number, player.playerBase.playerData.backNO);
            UIUtil.SetText(text_name, player.name);

            if (null == player)
                return;

            // Quick and event matches show the player's real-life record, while club and league
            // modes show the record from the game itself. Other modes leave the record panel
            // unchanged.
            switch (gameMode)
            {
                case GameMode.QuickMatch:
                case GameMode.EventMatch:
                    if (null != unitSRecord)
                        unitSRecord.Apply(player.realRec);
                    break;

                case GameMode.MyClub:
                case GameMode.League:
                    if (null != unitSRecord)
                        unitSRecord.Apply(player.sBatterRec);
                    break;
            }
        }
    }
}
