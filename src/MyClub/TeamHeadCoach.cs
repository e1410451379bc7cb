/*
 * Holds one timed head coach, loaded by TID, plus two effect rows: prefer and disprefer, fetched
 * by the coach TID and its preferID or dispreferID. ApplyBuff splits players by whether their
 * teamGroupTID matches the group derived from the coach's teamTID. Matching players are tested
 * against preferEff's target lineups and the rest against dispreferEff's. A player accepted by a
 * target gets the addStat of that effect's stat row. ClearBuff removes the head coach stat from
 * every player in the list.
 */
using System.Collections.Generic;
using Manage;

namespace MyClub
{
    public class TeamHeadCoach
    {
        public int expireTime;
        public ExpireTimer remainTime = new ExpireTimer();
        public MyClubHeadCoachKindData coachInfo;
        public MyClubHeadCoachEffectData preferEff;
        public MyClubHeadCoachEffectData dispreferEff;

        public bool isVaild => coachInfo != null;

        /// <summary>
        /// expireTime is zeroed before it is handed to the timer, so the timer is re-armed with 0,
        /// and both effects are dropped with the coach.
        /// </summary>
        public void Reset()
        {
            expireTime = 0;
            remainTime.Active(expireTime);
            coachInfo = null;
            preferEff = null;
            dispreferEff = null;
        }

        public void ReSetting(List<PlayerBase> buffList)
        {
            ApplyBuff(buffList);
        }

        /// <summary>
        /// Resets first, so a failed lookup leaves no stale timer or effects. Expiry and effects
        /// are set only when the row exists, and the return value reports that.
        /// </summary>
        public bool ApplyCoach(int TID, int expireTime)
        {
            Reset();

            coachInfo = MyClubHeadCoachKindTBL.GetData(TID);

            if (coachInfo != null)
            {
                this.expireTime = expireTime;
                remainTime.Active(expireTime);

                // Either effect lookup may return null; IsPreferPlayer then returns false, so that
                // branch gives no stat.
                preferEff = MyClubHeadCoachEffectTBL.GetData(coachInfo.TID, coachInfo.preferID);
                dispreferEff = MyClubHeadCoachEffectTBL.GetData(coachInfo.TID, coachInfo.dispreferID);
            }

            return isVaild;
        }

        /// <summary>
        /// Each player goes through either the prefer branch or the disprefer branch, never both,
        /// so it receives at most one head coach stat.
        /// </summary>
        public void ApplyBuff(List<PlayerBase> lst)
        {
            if (lst == null) return;

            if (lst != null)
            {
                for(int i = 0; i < lst.Count; ++i)
                {
                    var pBase = lst[i];

                    if(IsPreferTeam(pBase))
                    {
                        if(IsPreferPlayer(pBase, preferEff))
                        {
                            var preferInfo = MyClubHeadCoachStatTBL.GetData(preferEff.addStatID);

                            if (preferInfo != null)
                            {
                                pBase.MyClubSetHeadCoach(preferInfo.addStat);
                            }
                        }
                    }
                    else
                    {
                        if(IsPreferPlayer(pBase, dispreferEff))
                        {
                            var dispreferInfo = MyClubHeadCoachStatTBL.GetData(dispreferEff.addStatID);

                            if (dispreferInfo != null)
                            {
                                pBase.MyClubSetHeadCoach(dispreferInfo.addStat);
                            }
                        }
                    }
                }
            }
        }

        public void ClearBuff(List<PlayerBase> lst)
        {
            if (lst == null) return;

            if (lst != null)
            {
                for (int i = 0; i < lst.Count; ++i)
                {
                    lst[i].MyClubClearHeadCoach();
                }
            }
        }

        public bool IsPreferTeam(PlayerBase pBase)
        {
            if (pBase == null || coachInfo == null) return false;

            // Compares team groups rather than team TIDs, so any team in the coach's group counts
            // as preferred.
            return pBase.teamGroupTID == Manage.Utility.GetTeamGroupTIDFromTeamTID(coachInfo.teamTID);
        }

        /// <summary>
        /// Returns true at the first target lineup that accepts the player. Negative target IDs and
        /// missing lineup rows are skipped. For example, with targets {-1, 5}, -1 is skipped and
        /// only lineup 5 is checked.
        /// </summary>
        public bool IsPreferPlayer(PlayerBase pBase, MyClubHeadCoachEffectData info)
        {
            if (pBase == null || info == null || isVaild == false) return false;

            for(int i = 0; i < info.targets.Length; ++i)
            {
                if (info.targets[i] < 0) continue;

                var lineup = MyClubLineupDefineTBL.GetData(info.targets[i]);
                if (lineup == null) continue;

                if(lineup.IsAdjust(pBase))
                    return true;
            }

            return false;
        }
    }
}
