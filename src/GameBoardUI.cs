/*
 * Scoreboard overlay that shows both teams with their scores, the inning, the ball, strike, out
 * and pitch counts, the last pitch's type and speed, and which bases hold runners. Each
 * serializable nested class owns a group of inspector-assigned widgets and exposes Apply and
 * Clear. The board fills them from the match singleton's scoreboard, match info and game info.
 * Game-state changes arrive through OnEnter, where SetActive picks visibility and side effects per
 * state, and a visible board then redraws everything through Apply. During Control, OnUpdate
 * redraws only the runner markers.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;
using Match;
using Manage;

public class GameBoardUI : UIBase, IGameStateUI
{
    #region Auto Code

    [System.Serializable]
    public class TeamInfo
    {
        public UnitTeamUI unit_teamUI;
        public GameObject playerMark;
        public Text txtScore;
        public Text txt_Name;
        public Image img_OffenceMark;

        public bool isHomeTeam;

        /// <summary>
        /// Does nothing for a null team. Net play modules label the team with its team name and
        /// single-player modules by team TID; any other module type keeps whatever name
        /// UnitTeamUI.Apply set. The player mark follows team.isMyTeam.
        /// </summary>
        public void Apply(Team team, int score)
        {
            if (team == null)
            {
                return;
            }

            if (unit_teamUI != null)
            {
                unit_teamUI.Apply(team.teamInfo.teamTID);

                switch (Match.Instance.gameMgr.curModuleType)
                {
                    case PlayModuleType.NetHighlight:
                    case PlayModuleType.NetPlay:
                    case PlayModuleType.NetView:
                            unit_teamUI.SetTeamNameByUserName(team.teamInfo.teamName);
                        break;
                    case PlayModuleType.SingleHighlight:
                    case PlayModuleType.SinglePlay:
                    case PlayModuleType.SingleView:
                            unit_teamUI.SetTeamNameByTeamTID(team.teamInfo.teamTID);
                        break;
                }
            }
            UIUtil.SetText(txtScore, score.ToString());
            ActivePlayerMark(team.isMyTeam);
        }

        /// <summary>
        /// Drops only the team widget and score text references; the other widgets stay assigned.
        /// </summary>
        public void Clear()
        {
            unit_teamUI = null;
            txtScore = null;
        }

        public void ActivePlayerMark(bool bActive)
        {
            playerMark.SetActive(bActive);
        }

        /// <summary>
        /// When requested, the home entry's mark shows while game info reports a Bottom inning, and
        /// the away entry's mark shows otherwise, so with one home and one away entry only one side
        /// carries it. Passing false hides both.
        /// </summary>
        public void ActiveOffenceMark(bool bActive)
        {
            bool bActiveState = false;
            if (bActive)
            {
                bool bTop = Match.Instance.gameMgr.gameInfo.inningType == InningType.Bottom;
                bActiveState = isHomeTeam ? bTop : !bTop;
            }
            img_OffenceMark.gameObject.SetActive(bActiveState);
        }
    }

    [System.Serializable]
    public class InningInfo
    {
        public Image img_TopInning;
        public Image img_BotInning;
        public Text txt_Inning;

        /// <summary>
        /// Both inning images must be assigned for either to change; they are toggled as a pair so
        /// only one is shown.
        /// </summary>
        public void Apply(int inning, bool bTopInning)
        {
            UIUtil.SetText(txt_Inning, inning);

            if (img_TopInning != null && img_BotInning != null)
            { 
                UIUtil.SetActive(img_TopInning, bTopInning);
                UIUtil.SetActive(img_BotInning, (bTopInning == false));
            }
           


        }

        public void Clear()
        {
            img_TopInning = null;
            img_BotInning = null;
            txt_Inning = null;
        }
    }

    [System.Serializable]
    public class BallCountInfo
    {
        public Text txt_ball;
        public Text txt_strike;
        public Text txt_out;
        public Text txt_pitchCount;

        public void Apply(int ballCount, int strikeCount, int outCount, int pitchCount)
        {
            UIUtil.SetText(txt_ball, ballCount);
            UIUtil.SetText(txt_strike, strikeCount);
            UIUtil.SetText(txt_out, outCount);
            UIUtil.SetText(txt_pitchCount, pitchCount);
        }

        public void Clear()
        {
            txt_ball = null;
            txt_strike = null;
            txt_out = null;
            txt_pitchCount = null;
        }
    }

    [System.Serializable]
    public class BaseInfo
    {
        public ColorSetter[] toggleColor;

        /// <summary>
        /// The caller passes first, second and third base in that order, so toggleColor needs at
        /// least three slots. An occupied base gets FirstBase_On and an empty one gets State.Max.
        /// </summary>
        public void Apply(bool bFB, bool bSB, bool bTB)
        {
            if (toggleColor != null)
            {
                if (toggleColor[0] != null)
                    toggleColor[0].SetColor(bFB ? ColorSetter.State.FirstBase_On : ColorSetter.State.Max);

                if (toggleColor[1] != null)
                    toggleColor[1].SetColor(bSB ? ColorSetter.State.FirstBase_On : ColorSetter.State.Max);

                if (toggleColor[2] != null)
                    toggleColor[2].SetColor(bTB ? ColorSetter.State.FirstBase_On : ColorSetter.State.Max);
            }
        }

        public void Clear()
        {
            toggleColor = null;
        }
    }

    [System.Serializable]
    public class PitchInfo
    {
        public Text txt_speed;
        public Text txt_kind;

        /// <summary>
        /// The kind text is looked up from the pitch ID through Utility.GetPitchTypeEngString; the
        /// speed is shown as the integer it is given.
        /// </summary>
        public void Apply(int pitchID, int speed)
        {
            UIUtil.SetText(txt_kind, Utility.GetPitchTypeEngString(pitchID));
            UIUtil.SetText(txt_speed, speed.ToString());
        }

        public void Clear()
        {
            txt_speed = null;
            txt_kind = null;
        }
    }

    #endregion

    #region Property
        
    [SerializeField]
    TeamInfo info_HomeTeam;

    [SerializeField]
    TeamInfo info_AwayTeam;

    [SerializeField]
    InningInfo info_inning;

    [SerializeField]
    BallCountInfo info_ballCount;

    [SerializeField]
    BaseInfo info_runner;

    [SerializeField]
    PitchInfo info_pitchInfo;

    [SerializeField]
    Unit.UnitTweener tweener;

    [SerializeField]
    GameObject pitchResult;

    [SerializeField]
    GameObject Eff_LineShiny;

    #endregion Property
    GameScoreboard gameScore { get { return Match.Instance.gameScore; } }
    Team awayTeam { get { return Match.Instance.awayTeam; } }
    Team homeTeam { get { return Match.Instance.homeTeam; } }
    Player pitcher { get { return Match.Instance.defenseTeam.pitcher; } }
    #region New Code

    #region UI
    public override void Init()
    {
        base.Init();
        // The tween's delay comes from the pitch info time entry of the in-game common table.
        tweener.delayTime = IngameCommonTBL.GetData(IngameCommonData.PitchInfoTime);

        // The pitch result panel starts hidden and is shown again only when a ThrowEnd state
        // arrives.
        ActivePitchResult(false);
    }
    /// <summary>
    /// After the section holders are nulled, later Apply and Refresh calls skip those sections
    /// through their null checks.
    /// </summary>
    public override void Clear()
    {
        if (info_HomeTeam != null)
        {
            info_HomeTeam = null;
        }
        if (info_AwayTeam != null)
        {
            info_AwayTeam = null;
        }
        if (info_inning != null)
        {
            info_inning = null;
        }
        if (info_ballCount != null)
        {
            info_ballCount = null;
        }
        if (info_runner != null)
        {
            info_runner = null;
        }
        if (info_pitchInfo != null)
        {
            info_pitchInfo = null;
        }

        base.Clear();
    }
    #endregion

    #region 강제 업데이트.
    /// <summary>
    /// Team panels are redrawn only here, away before home, ahead of the shared Refresh. OnEnter
    /// calls this each time the board becomes visible.
    /// </summary>
    public void Apply()
    {
        if (info_AwayTeam != null)
        {
            info_AwayTeam.Apply(awayTeam,gameScore.awayScore);
        }
        if (info_HomeTeam != null)
        {
            info_HomeTeam.Apply(homeTeam,gameScore.homeScore);
        }

        Refresh();
    }
    #endregion

    #region IGameStateUI / 업데이트
    /// <summary>
    /// Pitch info is left unchanged while ballReachTime is exactly zero, so the last pitch stays on
    /// screen until a new pitch gives a nonzero reach time. GameUtil.CalcPitchSpeedForUI turns that
    /// reach time into the speed shown. Ball counts come from match info, but the pitch count comes
    /// from the defending team's current pitcher.
    /// </summary>
    public void Refresh()
    {
        if (info_inning != null)
        {
            bool bTopInning = (gameScore.inningType == InningType.Top);
            info_inning.Apply(gameScore.inning, bTopInning);
        }
        if (info_ballCount != null)
        {
            info_ballCount.Apply(Match.Instance.MatchInfo.ballCount, Match.Instance.MatchInfo.strikeCount, Match.Instance.MatchInfo.outCount, pitcher.pitchCount);
        }

        if (info_pitchInfo != null)
        {
            float time = Match.Instance.gameInfo.ballReachTime;

            if (time != 0)
            {
                info_pitchInfo.Apply(Match.Instance.gameInfo.pitchTID, GameUtil.CalcPitchSpeedForUI(Match.Instance.gameInfo.ballReachTime));
            }
        }
        RefreshRunnerInfo();
    }

    /// <summary>
    /// Ignores its arguments and does a full refresh.
    /// </summary>
    public void Refresh(object[] args)
    {
        Refresh();
    }

    /// <summary>
    /// Leaves the base markers as they were once there are three or more outs, or once the play
    /// ended in a fly out.
    /// </summary>
    public void RefreshRunnerInfo()
    {
        bool isOut = Match.Instance.MatchInfo.outCount > 2;
        if (isOut == true)
        {
            return;
        }
        if (Match.Instance.MatchInfo.hitResult == Match.HitResult.FlyOut)
        {
            return;
        }

        if (info_runner != null)
        {
            bool bFB = false;
            bool bSB = false;
            bool bTB = false;
            // Checks four consecutive positions starting at the batter. Missing actors, actors
            // without runner AI and runners marked out are skipped, and a runner on any base other
            // than the three listed sets no flag.
            for (int i = 0; i < 4; i++)
            {
                Gong.Mechanism.Actor actor = Gong.Mechanism.Instance.GetActor((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_BATTER + i));
                if (actor == null)
                {
                    continue;
                }
                if (actor.aiRunner != null && actor.aiRunner.isOut == true)
                {
                    continue;
                }
                if (actor.aiRunner != null)
                {
                    switch (actor.aiRunner.currentBase)
                    {
                        case Gong.Mechanism.MBaseType.Base1:
                            bFB = true;
                            break;
                        case Gong.Mechanism.MBaseType.Base2:
                            bSB = true;
                            break;
                        case Gong.Mechanism.MBaseType.Base3:
                            bTB = true;
                            break;
                    }
                }
            }
            info_runner.Apply(bFB, bSB, bTB);
        }
    }


    /// <summary>
    /// Always resets the tween to its begin state, but only a forward request plays it; false
    /// leaves the board at the begin state with the shine effect off.
    /// </summary>
    public void ActiveTween(bool bFoward)
    {
        Eff_LineShiny.SetActive(bFoward);
        tweener.SetBeginState();
        if (bFoward)
        {
            tweener.Play(true);
        }
    }

    public void ActivePitchResult(bool bActive)
    {
        pitchResult.SetActive(bActive);
    }

    public void ActiveOffenceMark(bool bActive)
    {
        info_HomeTeam.ActiveOffenceMark(bActive);
        info_AwayTeam.ActiveOffenceMark(bActive);
    }
    #endregion

    #region GameStateUI
    public void OnEnter(GameStateType state)
    {
        SetActive(state);
        if (false == isActive)
            return;

        Apply();
    }

    public void OnUpdate(GameStateType state)
    {
        switch (state)
        {
            case GameStateType.Control:
                {
                    //강제로 한번 업데이트 해줍니다
                    RefreshRunnerInfo();
                }
                break;
        }
    }

    public void OnExit(GameStateType state)
    {
    }

    /// <summary>
    /// BatterAdmission hides the board and resets its tween and result, while Ready2Hit shows it
    /// and plays the tween. States from ThrowRelease through TurnEnd keep it visible unless the
    /// result was a hit by pitch or a ball. ThrowEnd does the same and also refreshes and shows the
    /// pitch result. Any state not listed hides the board.
    /// </summary>
    public void SetActive(GameStateType state)
    {
        bool bActive = false;

        switch (state)
        {
            case GameStateType.BatterAdmission:
                {
                    bActive = false;

                    ActiveTween(false);
                    ActivePitchResult(false);
                }
                break;
            case GameStateType.Ready2Hit:
                {
                    // Resolves to the bool overload and then returns, so the base.SetActive call
                    // at the end is skipped for this state.
                    SetActive(true);

                    ActiveTween(true);
                    ActivePitchResult(false);
                }
                return;
            case GameStateType.ThrowRelease:
            case GameStateType.ThrowWait:
            case GameStateType.ThrowStart:
            case GameStateType.Throw:
            case GameStateType.Hit:
            case GameStateType.Hold:
            case GameStateType.Control:
            case GameStateType.ControlEnd:
            case GameStateType.TurnEnd:
                {
                    bActive = true;
                    if (Match.Instance.gameMgr.gameInfo.hitResult == Match.HitResult.HitByPitch ||
                        Match.Instance.gameMgr.gameInfo.hitResult == Match.HitResult.Balls)
                    {
                        bActive = false;
                    }



                    // Turns the shine effect off directly, without touching the tween.
                    UIUtil.SetActive(Eff_LineShiny, false);
                }
                break;
            case GameStateType.ThrowEnd:
                {
                    bActive = true;
                    if (Match.Instance.gameMgr.gameInfo.hitResult == Match.HitResult.HitByPitch ||
                        Match.Instance.gameMgr.gameInfo.hitResult == Match.HitResult.Balls)
                    {
                        bActive = false;
                    }


                    Refresh();

                    ActivePitchResult(true);
                }
                break;
        }

        base.SetActive(bActive);
    }


    #endregion
    #endregion
}
