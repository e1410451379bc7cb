/*
 * Tracks one mission's state and hands the real work to two pluggable parts. ITerms decides on
 * each Checking call whether the mission is cleared or broken, and the optional IControls applies
 * the mission's setup to the game manager. A new mission starts in eDoing, and term checks and
 * controls run only while it stays there. Once the terms report a result, the mission is no longer
 * checked until OnDoing puts it back. Every state change goes through OnState, which ignores
 * repeats.
 */
using UnityEngine;

namespace Match
{
    public class Mission
    {
        public interface ITerms
        {
            int count { get; }
            int exValue { get; }

            string typeInfo { get; }
            string valueInfo { get; }
            eState Checking(bool isMatchEnd = false);
        }
        public interface IControls
        {
            void Setting(GameManager gMgr);
        }

        public enum eState
        {
            eReady,
            eDoing,
            eClear,
            eBreak,

            /// <summary>
            /// This is what ITerms.Checking returns for no change, and Checking never stores it as
            /// a state.
            /// </summary>
            eRemain
        }

        public Mission(int _uID, ITerms _terms, IControls _controls = null)
        {
            uID = _uID;
            terms = _terms;
            controls = _controls;
            state = eState.eDoing;

            if (terms != null)
                LOG("[MISSION] ID.{0} ({1},{2})",
                    uID, 
                    terms.typeInfo,
                    terms.valueInfo);
        }

        public int uID { get; set; }

        public IControls controls { get; set; }
        public ITerms terms { get; set; }

        public eState state { get; set; }
        public bool isReady { get { return eState.eReady == state; } }
        public bool isDoing { get { return eState.eDoing == state; } }
        public bool isClear { get { return eState.eClear == state; } }

        public void Checking(GameManager gMgr, bool isMatchEnd = false)
        {
            if (!isDoing)
                return;

            if (state == eState.eClear)
                return;

            // If the terms return eClear, a mission in eDoing moves to eClear; if they return
            // eRemain, it stays in eDoing and is checked again on the next call.
            var result = terms.Checking(isMatchEnd);
            if (result != eState.eRemain)
                OnState(result);
        }

        public void Setting(GameManager gMgr)
        {
            if (controls == null)
                return;

            if (!isDoing)
                return;

            controls.Setting(gMgr);
        }

        public void OnDoing()
        {
            // Forces eDoing from any state, even eClear or eBreak, which opens the mission to
            // checks and controls again.
            OnState(eState.eDoing);
        }

        public void OnBreaking()
        {
            // Unlike OnDoing, this only breaks a mission that is still in progress, so a cleared
            // mission keeps its eClear state.
            if (!isDoing)
                return;

            OnState(eState.eBreak);
        }

        public void OnState(eState _state)
        {
            // Returning early on an unchanged state stops repeated calls from logging a change
            // that didn't happen.
            if (_state == state)
                return;

            LOG("[MISSION] ID.{0} ({1},{2}) : change state ({3} > {4})",
                uID,
                terms.typeInfo,
                terms.valueInfo,
                state.ToString(), _state.ToString()
                );

            state = _state;
        }


        public static void LOG(string format, params object[] args)
        { 
        }
    }
}
