/*
 * Queues, applies and triggers player substitutions. Player changes arrive through AddData and
 * ChangePlayer, which swaps cards in a Team and, for the batting side, rebuilds any base runner
 * whose card was replaced so the actor on the field matches. CheckChangeAIPlayer lets AI teams try
 * a pitcher then a defender change for the defending side, and a batter then a runner change for
 * the attacking side, stopping at the first one started. Each Check method runs the ChangeManager
 * Start, Change, ChangeComplete sequence and then sends the change over the network, hands it to
 * GameKeeper and pauses, or applies it at once and enters the ChangePlayer state.
 */
using System.Collections.Generic;

using Gong;
using Gong.Mechanism;

namespace Match
{
    //=====================================================================
    public partial class GameAct
    //=====================================================================
    {
          //====================================================================
        /** 선수 교체 */
        public class Change : Act
        //====================================================================
        {
           // #################################################################

            public Change(GameManager gMgr) : base(gMgr)
            {            
                offenseTeamChangeList = new List<ChangeInfo>();
                defenseTeamChangeList = new List<ChangeInfo>();
                                                
                // One ChangeManager is reused for every AI change; each Check method calls Start
                // before Change and ChangeComplete.
                manager = new ChangeManager();
            }

           // #################################################################

            /** 교체 반영 할 공격팀 교체 관련 정보 리스트 */
            public List<ChangeInfo> offenseTeamChangeList { get; private set; }

            /** 교체 반영 할 수비팀 교체 관련 정보 리스트 */
            public List<ChangeInfo> defenseTeamChangeList { get; private set; }

            /** 교체될 공격팀 선수 포지션 */
            public E_PLAYER_POSITION offenseTeamChangeRole { get; private set; }

            /** 교체될 수비팀 선수 포지션 */
            public E_PLAYER_POSITION defenseTeamChangeRole { get; private set; }

            /** 선수 교체 관리자 */
            public ChangeManager manager { get; private set; }

            #region Public

           // #################################################################

           
            /** 
             * @brief 팀에 교체 데이터를 추가 한다.
             * @param team 반영할 팀 정보
             * @param data 교체 정보
             */
            public void AddData( Team team, ChangeInfo data )
            {
                // Null team or data is ignored. The list is chosen by whether the team is the
                // current attack team, so the same team's data goes to the other list after the
                // sides switch.
                if ( data == null || team == null )
                    return;
                
                if ( team == attackTeam )                
                    offenseTeamChangeList.Add( data );                
                else                
                    defenseTeamChangeList.Add( data );                
            }

           // #################################################################

           /**
            * @brief 교체될 선수 포지션 설정
            */
            public void SetChangePlayerRole(bool attack, E_PLAYER_POSITION position)
            {
                if (attack)
                {
                    offenseTeamChangeRole = position;
                }
                else
                {
                    defenseTeamChangeRole = position;
                }
            }

           // #################################################################

           
            /** 
             * @brief 선수교체 관련 데이터를 초기화하는 함수
             */
            public void Clear()
            {
                offenseTeamChangeList.Clear();
                defenseTeamChangeList.Clear();
                // Writing through gameMgr.gameAct.change resets the instance GameManager exposes,
                // which is this one when it was built by GameManager's GameAct.
                gameMgr.gameAct.change.offenseTeamChangeRole = E_PLAYER_POSITION.ePP_NONE;
                gameMgr.gameAct.change.defenseTeamChangeRole = E_PLAYER_POSITION.ePP_NONE;
            }

           // #################################################################

            public void ChangePlayer( FieldType type, List<ChangeData> changeList, int[] runnerIDs )
            {
                // Any type other than Away maps to the home team.
                Team team = (FieldType.Away == type) ? gameMgr.awayTeam : gameMgr.homeTeam;
                ChangePlayer( team, changeList, runnerIDs );
            }

           // #################################################################

            public void ChangePlayer(Team team, List<ChangeData> changeList, int[] runnerIDs)
            {
                // Changes are applied in list order; runner sync only runs for a successful swap,
                // when runner IDs were given and the team is batting.
                foreach (ChangeData data in changeList)
                {
                    if (team.ChangePlayer(data.outCardTID, data.inCardTID))
                    {
                        if (runnerIDs == null)
                            continue;

                        if (attackTeam.fieldType != team.fieldType)
                            continue;

                        // runnerIDs is indexed from first base: index i maps to ePP_RUNNER_1B + i,
                        // so a replaced card found at index 1 rebuilds the second-base runner, and
                        // the first match ends the search.
                        for ( int i = 0; i < runnerIDs.Length; ++i )
                        {
                            if ( runnerIDs[i] == data.outCardTID )
                            {
                                SynchRunner((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i), data.inCardTID);
                                break;
                            }
                        }
                    }
                }

                // The pending list sorted is chosen the same way as in AddData, by whether the
                // team is the attack team.
                if (team == attackTeam)
                    offenseTeamChangeList.Sort(ChangeInfo.SortOffense);
                else
                    defenseTeamChangeList.Sort(ChangeInfo.SortDefense);
            }


           // #################################################################

            /**
            * @brief 점수표표시및 캐릭터관련 적용을 위해 교체처리를 마친시점에서 주자데이터를 캐릭터에반영
            * @param runnerID 교체된 주자 ID
            * @param position 주자 위치
            */
            static public void SynchRunner(E_PLAYER_POSITION eRunner, int runnerId)
            {
                // Only first, second and third base runners are handled; an empty base or a runner
                // already on the card means there is nothing to do, else the actor is destroyed
                // and recreated with the new card.
                if ((int)eRunner < (int)E_PLAYER_POSITION.ePP_RUNNER_1B || (int)eRunner > (int)E_PLAYER_POSITION.ePP_RUNNER_3B )
                        return;

                Player runner = Instance.gameMgr.playerMgr.GetPlayer(eRunner);

                if (runner == null)
                    return;

                if (runner.cardTID == runnerId)
                    return;
            
                Gong.Mechanism.Instance.DestroyRunner(eRunner);
                Instance.gameMgr.playerMgr.CreateRunner(eRunner, runnerId);
            }
            
           // #################################################################

            /**
             * @brief 점수표표시및 캐릭터관련 적용을 위해 교체처리를 마친시점에서 주자데이터를 캐릭터에반영
             * @param runnerID1 교체된 주자 ID(1루주자)
             * @param runnerID2 교체된 주자 ID(2루주자)
             * @param runnerID3 교체된 주자 ID(3루주자)
             */
            static public void SynchRunner(int runnerID1, int runnerID2, int runnerID3)
            {
                // For each base in turn, a mismatch between the occupant and the expected ID (0
                // meaning an empty base) clears every runner and recreates all three from the IDs;
                // later iterations then compare against the recreated runners.
                Player pPLAYER                  =   null;
                int[]  anRunnerID               =   new int[3];
                anRunnerID[ 0 ]                 =   runnerID1;
                anRunnerID[ 1 ]                 =   runnerID2;
                anRunnerID[ 2 ]                 =   runnerID3;

                for ( int i = 0 ; i < 3 ; ++i )
                {
                    pPLAYER                     =   Instance.gameMgr.playerMgr.GetPlayer( ( E_PLAYER_POSITION ) ( ( int ) E_PLAYER_POSITION.ePP_RUNNER_1B + i ) ); 
                    if ( pPLAYER == null )
                    {
                        // An empty base expected to stay empty (ID 0) counts as a match.
                        if (anRunnerID[i] == 0)
                            continue;
                    }
                    else if ( pPLAYER.cardTID == anRunnerID[ i ] )
                    {
                        continue;
                    }

                    Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.ClearRunner);
                    Instance.gameMgr.playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, runnerID1);
                    Instance.gameMgr.playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, runnerID2);
                    Instance.gameMgr.playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, runnerID3);
                }
            }
            #endregion
            //=================================================================


            //=================================================================
            #region PrivateProperty

            bool isNetworkGame
            {
                get { return gameMgr.isNetworkGame; }
            }

            GameKeeper gameKeeper
            {
                get { return gameMgr.gameKeeper; }
            }

            GameSound gameSound
            {
                get { return gameMgr.gameSound; }
            }

            Team awayTeam
            {
                get { return gameMgr.awayTeam; }
            }
            #endregion
            //=================================================================
           
           
            //======================================================================================

             /**
              * @brief AI가 일단 투수,수비 순서대로 체크해보고 교체되거나 교체되지않으면 추가교체가 있기위에 return true 로 교체 시도했음을 리턴해준다
              */
            #region BlindChange

            public bool CheckChangeAIPlayer()
            {
                // Defense checks run before offense and the first change started returns true, so
                // one call starts at most one substitution.
                if ( defenseTeam.isAI )
                {
                    if (CheckPitcher())
                        return true;

                    if (CheckDefender())
                        return true;
                }

                if ( attackTeam.isAI )
                {
                    if (CheckBatter())
                        return true;

                    if (CheckRunner())
                        return true;
                }
                return false;
            }

            //======================================================================================
           
            public bool CheckPitcher()
            {
                Player  changePlayer            =   null;

                // All-star games use their own reliever rule.
                if (!gameMgr.isAllStar)
                    changePlayer                =   GetPitcherChange(gameMgr);
                else
                    changePlayer                =   GetPitcherChange_AllStar(gameMgr);

                if (changePlayer != null)
                {
                    // CheckPitcher and CheckDefender pass false to Start, CheckBatter and
                    // CheckRunner pass true; Change takes the incoming card first and the outgoing
                    // second, and a refusal abandons the change without sending anything.
                    manager.Start(false);
                    if (!manager.Change(changePlayer.cardTID, defenseTeam.pitcher.cardTID))
                        {
                        return false;
                        }

                    List<ChangeData>    changePlayerData    = null;
                    if ( !manager.ChangeComplete( out changePlayerData ) )
                        return false;

                    // In a network game, pause and player-change messages are sent. With a
                    // GameKeeper, outside placement matches, the change goes to GameKeeper and the
                    // game pauses. Otherwise the change is applied at once with a time-out sound
                    // and the ChangePlayer state.
                    if (isNetworkGame)
                    {
                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, (awayTeam == defenseTeam), false );
                        Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE((awayTeam == defenseTeam), changePlayerData);
                    }
                    else if (gameKeeper != null && gameInfo.isPlacementMatch == false)
                    {
                        gameSound.PlaySound(EffectSoundType.CallTime);
                        GameKeeper.OnSend_INGAME_PLAYER_CHANGE(defenseTeam.fieldType, changePlayerData);
                        gameMgr.SetGameState(GameStateType.Pause, true);
                    }
                    else
                    {
                        gameSound.PlaySound( EffectSoundType.CallTime );
                        // Null runnerIDs skips runner sync, since the change is applied to the
                        // defending team.
                        ChangePlayer(defenseTeam.fieldType, changePlayerData, null);
                        gameMgr.SetGameState(GameStateType.ChangePlayer, false);
                    }
                    return true;
                }
                return false;
            }

            //======================================================================================

            public bool CheckDefender()
            {
                Player pOffData                 =   null;
                Player pInData                  =   null;

                pInData                         =   GetDefenderChange(gameMgr, out pOffData);

                if (pInData != null && pOffData != null)
                {
                    manager.Start(false);
                    if ( !manager.Change( pInData.cardTID, pOffData.cardTID ) )
                    {
                        return false;
                    }

                    List< ChangeData >  changePlayerData    =   null;
                    if ( !manager.ChangeComplete( out changePlayerData ) )
                        return false;
                        
                    // 교체
                    if (isNetworkGame)
                    {
                        // Pause flags record which side called time, as seen from the local
                        // player.
                        gameInfo.isMyPause = defenseTeam.isMyTeam;
                        gameInfo.isOtherPause = !(defenseTeam.isMyTeam);

                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true, (awayTeam == defenseTeam), false);
                        Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE((awayTeam == defenseTeam), changePlayerData);
                    }
                    else if (gameKeeper != null)
                    {
                        gameSound.PlaySound(EffectSoundType.CallTime);
                        GameKeeper.OnSend_INGAME_PLAYER_CHANGE(defenseTeam.fieldType, changePlayerData);
                        gameMgr.SetGameState(GameStateType.Pause, true);
                    }
                    else
                    {
                        gameSound.PlaySound( EffectSoundType.CallTime );
                        ChangePlayer(defenseTeam.fieldType, changePlayerData, null);
                        gameMgr.SetGameState(GameStateType.ChangePlayer, false);
                    }
                    return true;
                }
                return false;
            }

            //======================================================================================

            public bool CheckBatter()
            {
                Player pInData                  =   null;

                pInData                         =   GetBatterChange( gameMgr );

                if ( pInData != null )
                {
                    manager.Start( true );
                    // The outgoing player is the attack team's current batter, the one
                    // GetBatterChange evaluated.
                    if ( !manager.Change( pInData.cardTID, attackTeam.curBatter.cardTID ) )
                    {
                        return false;
                    }

                    List< ChangeData >  changePlayerData    =   null;
                    if ( !manager.ChangeComplete( out changePlayerData ) )
                        return false;

                    // 교체
                    if ( isNetworkGame )
                    {
                        gameInfo.isMyPause = attackTeam.isMyTeam;
                        gameInfo.isOtherPause = !( attackTeam.isMyTeam );

                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE( true, ( awayTeam == attackTeam ), false );
                        Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE( ( awayTeam == attackTeam ), changePlayerData );
                    }
                    else if ( gameKeeper != null )
                    {
                        gameSound.PlaySound( EffectSoundType.CallTime );
                        GameKeeper.OnSend_INGAME_PLAYER_CHANGE( attackTeam.fieldType, changePlayerData );
                        gameMgr.SetGameState( GameStateType.Pause, true );
                    }
                    else
                    {
                        gameSound.PlaySound( EffectSoundType.CallTime );
                        ChangePlayer( attackTeam.fieldType, changePlayerData, null );
                        gameMgr.SetGameState( GameStateType.ChangePlayer, false );
                    }
                    return true;
                }
                return false;
            }

            //======================================================================================

            public bool CheckRunner()
            {
                Player pOffData                 =   null;
                Player pInData                  =   null;

                pInData                         =   GetRunnerChange( gameMgr, out pOffData );

                // Both players must be set; GetRunnerChange returns the runner it replaces through
                // pOffData.
                if ( pInData != null && pOffData != null )
                {
                    manager.Start( true );
                    if ( !manager.Change( pInData.cardTID, pOffData.cardTID ) )
                    {
                        return false;
                    }

                    List< ChangeData >  changePlayerData    =   null;
                    if ( !manager.ChangeComplete( out changePlayerData ) )
                        return false;

                    // 교체
                    if ( isNetworkGame )
                    {
                        gameInfo.isMyPause = attackTeam.isMyTeam;
                        gameInfo.isOtherPause = !( attackTeam.isMyTeam );

                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE( true, ( awayTeam == attackTeam ), false );
                        Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE( ( awayTeam == attackTeam ), changePlayerData );
                    }
                    else if ( gameKeeper != null )
                    {
                        gameSound.PlaySound( EffectSoundType.CallTime );
                        GameKeeper.OnSend_INGAME_PLAYER_CHANGE( attackTeam.fieldType, changePlayerData );
                        gameMgr.SetGameState( GameStateType.Pause, true );
                    }
                    else
                    {
                        gameSound.PlaySound( EffectSoundType.CallTime );
                        ChangePlayer( attackTeam.fieldType, changePlayerData, null );
                        gameMgr.SetGameState( GameStateType.ChangePlayer, false );
                    }
                    return true;
                }
                return false;
            }
            #endregion
            //=================================================================
        }
    }
}
