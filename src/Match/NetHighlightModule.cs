/*
 * Network-match version of the single highlight module. It reports the NetHighlight module type,
 * and after the base entry logic it writes the inherited CalcTimeScale result for the entered
 * state into Unity's global Time.timeScale.
 */
using UnityEngine;

namespace Match
{
    public class NetHighlightModule : SingleHighlightModule
    {
        public NetHighlightModule() : base() { }

        public override bool Initialize(GameManager gm)
        {
            base.Initialize(gm);
            // Returns true whatever the base Initialize reports.
            return true;
        }

        public override void Destroy()
        {
        }
        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.NetHighlight;
        }

        public override void OnEnter(GameStateType state)
        {
            base.OnEnter(state);
            Time.timeScale = CalcTimeScale(state);
        }

        public override void OnUpdate(GameStateType state)
        {
            base.OnUpdate(state);
        }

        public override void OnExit(GameStateType state)
        {
            base.OnExit(state);
        }
    }
}
