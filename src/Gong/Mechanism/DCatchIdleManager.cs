/*
 * Reports when the runners ahead of the bases change while one defender is being tracked. Setup
 * snapshots, for each base from Base1 through HomeBase, the runner AIFunc.GetBaseAheadRunner
 * returns, if that runner is not out, scored or already at a base, together with its run state.
 * Update is polled repeatedly and compares at most once per DDefine.Idle_Check_Time of the defense
 * manager's clock. When Check sees any difference, Update re-snapshots and returns true for that
 * one call. Until Setup succeeds, Update returns false.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gong.Mechanism {
    // Dragon Baseball
    // 수비 플레이어 idle 체크

    public class DCatchIdleManager {

        private DefenseManager dManager;

        /// <summary>
        /// Reset leaves SetupDone false, so Update does nothing until Setup receives a non-null
        /// player.
        /// </summary>
        public DCatchIdleManager( DefenseManager cm ) {
            dManager = cm;
            Reset();
        }

        public bool SetupDone { get; set; }

        public DPlayer Player;
        /// <summary>
        /// Measured on dManager.CurTime's clock; set at each snapshot and at each comparison.
        /// </summary>
        public float LastCheckTime;

        /// <summary>
        /// Both dictionaries are filled together in Setup and cleared together in Reset. A base
        /// with no key means it had no active runner at snapshot time, and Check treats that
        /// absence as part of the snapshot.
        /// </summary>
        public Dictionary<MBaseType, RunnerAI> baseAheadRunner = new Dictionary<MBaseType, RunnerAI>();
        public Dictionary<MBaseType, runDirection> baseAheadRunnerState = new Dictionary<MBaseType, runDirection>();

        public void Reset() {
            SetupDone = false;
            Player = null;
            LastCheckTime = 0;
            baseAheadRunner.Clear();
            baseAheadRunnerState.Clear();
        }

        public void Setup( DPlayer player ) {
            // A null player returns before Reset, so any earlier snapshot stays in force.
            if( null == player ) {
                return;
            }

            // Reset must come first because Dictionary.Add throws on a duplicate key, and Update
            // calls Setup again on an existing snapshot.
            Reset();
            Player = player;
            SetupDone = true;
            LastCheckTime = dManager.CurTime;

            for ( MBaseType baseType = MBaseType.Base1; baseType <= MBaseType.HomeBase; baseType++ ) {
                RunnerAI target = AIFunc.GetBaseAheadRunner( baseType, false );

                if ( target != null  && !target.isOut && !target.isScore && !target.isBaseReach ) {
                    baseAheadRunner.Add( baseType, target );
                    baseAheadRunnerState.Add( baseType, target.runState );
                }                
            }
        }


        /// <summary>
        /// Returns true at the first base that differs from the snapshot. A recorded base differs
        /// if it now has no runner, a different runner, the same runner in another run state, or a
        /// runner that is out, scored or at a base. An unrecorded base differs if it now has an
        /// active runner.
        /// </summary>
        private bool Check() {

            for ( MBaseType baseType = MBaseType.Base1; baseType <= MBaseType.HomeBase; baseType++ ) {

                RunnerAI prevRunner = null;
                runDirection prevRunState = runDirection.None;

                if ( baseAheadRunner.ContainsKey( baseType ) ) {

                    baseAheadRunner.TryGetValue( baseType, out prevRunner );
                    baseAheadRunnerState.TryGetValue( baseType, out prevRunState );

                    RunnerAI curRunner = AIFunc.GetBaseAheadRunner( baseType, false );
                    if ( curRunner == null ) {
                        return true;
                    }

                    if ( prevRunner != curRunner || prevRunState != curRunner.runState ) {
                        return true;
                    }

                    if ( curRunner.isOut || curRunner.isScore || curRunner.isBaseReach ) {
                        return true;
                    }
                }
                else {
                    RunnerAI curRunner = AIFunc.GetBaseAheadRunner( baseType, false );

                    if ( curRunner != null && !curRunner.isOut && !curRunner.isScore && !curRunner.isBaseReach ) {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool Update() {

            if ( !SetupDone ) {
                return false;
            }

            // With Idle_Check_Time 0.1 and LastCheckTime 5.0, the comparison runs only once
            // CurTime is strictly above 5.1.
            if ( dManager.CurTime > LastCheckTime + DDefine.Idle_Check_Time ) {
                if ( Check() ) {
                    // Re-snapshotting makes the same change report only once.
                    Setup( Player );
                    LastCheckTime = dManager.CurTime;
                    return true;
                }

                // Advanced even when nothing changed, so the next comparison waits another full
                // interval.
                LastCheckTime = dManager.CurTime;
            }

            return false;
        }
    }
}
