/*
 * Holds a team's three timed staff slots (farm, scouter, trainer) and lets the farm slot's rate be
 * pushed onto players. Each slot is a TeamStaffInfo that loads its data row by TID from
 * MyClubStaffConstTBL and derives rate, type and grade from that row, giving 0 or None while the
 * slot is empty. TeamStaff's apply methods reset a slot, load the new row, log success or failure
 * and return whether the lookup found data. A slot can be filled through ApplyStaff by type or
 * through the matching dedicated method. ApplyFarmBuff writes the farm rate onto players and
 * ClearFarm sets it back to 0.
 */
using Manage;
using System.Collections.Generic;

namespace MyClub
{
    public class TeamStaffInfo
    {
        /// <summary>
        /// The timer is created once and reused: Reset and SetTimer re-arm it through Active
        /// instead of replacing it.
        /// </summary>
        public ExpireTimer remainTimer = new ExpireTimer();
        public MyClubStaffConstData coachInfo;
        public int expireTime;

        /// <summary>
        /// Falls back to 0 when no row is loaded, so callers can read it without checking isVaild
        /// first.
        /// </summary>
        public double rate => !isVaild ? 0 : coachInfo.rate;

        /// <summary>
        /// Validity means only that the table lookup returned a row; expireTime plays no part in
        /// it.
        /// </summary>
        public bool isVaild => coachInfo != null;

        public MyClubStaffConstData.Type type => !isVaild ? MyClubStaffConstData.Type.None : coachInfo.type;

        public MyClubStaffConstData.Grade grade => !isVaild ? MyClubStaffConstData.Grade.None : coachInfo.grade;

        /// <summary>
        /// Clearing coachInfo makes isVaild false, so rate, type and grade return their fallbacks,
        /// and the timer is re-armed with 0.
        /// </summary>
        public void Reset()
        {
            coachInfo = null;
            expireTime = 0;
            remainTimer.Active(0);
        }

        /// <summary>
        /// This does not clear the slot itself: if the lookup returns null, coachInfo becomes null
        /// but expireTime is still stored and the timer keeps its old value, which is why every
        /// caller runs Reset first.
        /// </summary>
        public void SetCoach(int TID, int expireTime)
        {
            coachInfo = MyClubStaffConstTBL.GetData(TID);
            this.expireTime = expireTime;

            SetTimer();
        }

        /// <summary>
        /// The timer is armed only when a row was found, so a failed lookup leaves the value Reset
        /// gave it.
        /// </summary>
        private void SetTimer()
        {
            if (isVaild)
            {
                remainTimer.Active(expireTime);
            }
        }
    }

    public class TeamStaff
    {
        public TeamStaffInfo farm;
        public TeamStaffInfo scouter;
        public TeamStaffInfo trainer;
        /// <summary>
        /// -1 is the value that both the constructor and Reset restore.
        /// </summary>
        public int saveTab;

        public double farmRate => !farm.isVaild ? 0f : farm.rate;
        /// <summary>
        /// Reads the scouter slot, which is the slot ApplyTraining and the Scouter branch of
        /// ApplyStaff fill.
        /// </summary>
        public double trainingRate => !scouter.isVaild ? 0f : scouter.rate; // 트레이닝캠프
        public double trainerRate => !trainer.isVaild ? 0f : trainer.rate; // 트레이너 관리팀


        /// <summary>
        /// All three slots are allocated here, so the rate properties and apply methods can
        /// dereference them without null checks.
        /// </summary>
        public TeamStaff()
        {
            farm = new TeamStaffInfo();
            scouter = new TeamStaffInfo();
            trainer = new TeamStaffInfo();
            saveTab = -1;
        }

        public void Reset()
        {
            farm.Reset();
            scouter.Reset();
            trainer.Reset();
            saveTab = -1;
        }

        /// <summary>
        /// Dispatches on type. Any type other than Farm, Trainer or Scouter, such as None, returns
        /// false and leaves every slot unchanged. The Scouter branch logs the same Training text as
        /// ApplyTraining.
        /// </summary>
        public bool ApplyStaff(MyClubStaffConstData.Type type, int uID, int expireTime)
        {
            switch (type)
            {
                case MyClubStaffConstData.Type.Farm:
                    {
                        // Resetting before SetCoach makes a failed lookup leave the slot fully
                        // empty instead of keeping the previous expireTime and timer.
                        farm.Reset();
                        farm.SetCoach(uID, expireTime);

                        if (farm.isVaild)
                        {
                            UnityEngine.Debug.LogWarningFormat("[MyClub] TeamStaff_Farm Success! uID : {0}", uID);
                        }
                        else
                        {
                            UnityEngine.Debug.LogErrorFormat("[MyClub] TeamStaff_Farm Fail! uID : {0}", uID);
                        }

                        return farm.isVaild;
                    }
                case MyClubStaffConstData.Type.Trainer:
                    {
                        trainer.Reset();
                        trainer.SetCoach(uID, expireTime);

                        if (trainer.isVaild)
                        {
                            UnityEngine.Debug.LogWarningFormat("[MyClub] TeamStaff_Trainer Success! uID : {0}", uID);
                        }
                        else
                        {
                            UnityEngine.Debug.LogErrorFormat("[MyClub] TeamStaff_Trainer Fail! uID : {0}", uID);
                        }

                        return trainer.isVaild;
                    }
                case MyClubStaffConstData.Type.Scouter:
                    {
                        scouter.Reset();
                        scouter.SetCoach(uID, expireTime);

                        if (scouter.isVaild)
                        {
                            UnityEngine.Debug.LogWarningFormat("[MyClub] TeamStaff_Training Success! uID : {0}", uID);
                        }
                        else
                        {
                            UnityEngine.Debug.LogErrorFormat("[MyClub] TeamStaff_Training Fail! uID : {0}", uID);
                        }

                        return scouter.isVaild;
                    }
            }

            return false;
        }

        public bool ApplyFarm(int uID, int expireTime)
        {
            farm.Reset();
            farm.SetCoach(uID, expireTime);

            if (farm.isVaild)
            {
                UnityEngine.Debug.LogWarningFormat("[MyClub] TeamStaff_Farm Success! uID : {0}", uID);
            }
            else
            {
                UnityEngine.Debug.LogErrorFormat("[MyClub] TeamStaff_Farm Fail! uID : {0}", uID);
            }

            return farm.isVaild;
        }

        /// <summary>
        /// Each player gets farm.rate through MyClubSetStaffExpUp. When the farm slot is empty, no
        /// player is touched, so a value set earlier stays until ClearFarm runs.
        /// </summary>
        public void ApplyFarmBuff(List<PlayerBase> lst)
        {
            if (lst == null) return;

            for (int i = 0; i < lst.Count; ++i)
            {
                if (farm.isVaild)
                {
                    lst[i].MyClubSetStaffExpUp(farm.rate);
                    UnityEngine.Debug.LogWarningFormat("Name : {0} TeamStaff Farm Buff Success!", lst[i].name);
                }
            }
        }

        /// <summary>
        /// Sets 0 on every player whatever the slot holds; the farm slot itself is not reset here.
        /// </summary>
        public void ClearFarm(List<PlayerBase> lst)
        {
            if (lst == null) return;

            for (int i = 0; i < lst.Count; ++i)
            {
                lst[i].MyClubSetStaffExpUp(0);
                UnityEngine.Debug.LogWarningFormat("Name : {0} TeamStaff Storage Buff Clear!", lst[i].name);
            }
        }

        /// <summary>
        /// Same reset, load and log sequence as the Scouter branch of ApplyStaff.
        /// </summary>
        public bool ApplyTraining(int uID, int expireTime)
        {
            scouter.Reset();
            scouter.SetCoach(uID, expireTime);

            if (scouter.isVaild)
            {
                UnityEngine.Debug.LogWarningFormat("[MyClub] TeamStaff_Training Success! uID : {0}", uID);
            }
            else
            {
                UnityEngine.Debug.LogErrorFormat("[MyClub] TeamStaff_Training Fail! uID : {0}", uID);
            }

            return scouter.isVaild;
        }

        /// <summary>
        /// Empties only the slot. No player value is changed, unlike ClearFarm.
        /// </summary>
        public void ClearTraining()
        {
            scouter.Reset();
        }

        public bool ApplyTrainer(int uID, int expireTime)
        {
            trainer.Reset();
            trainer.SetCoach(uID, expireTime);

            if (trainer.isVaild)
            {
                UnityEngine.Debug.LogWarningFormat("[MyClub] TeamStaff_Trainer Success! uID : {0}", uID);
            }
            else
            {
                UnityEngine.Debug.LogErrorFormat("[MyClub] TeamStaff_Trainer Fail! uID : {0}", uID);
            }

            return trainer.isVaild;
        }

        public void ClearTrainer()
        {
            trainer.Reset();
        }
    }
}
