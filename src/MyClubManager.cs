/*
 * Keeps the singleton state of the player's club: team identity, create and load progress, the
 * roster, and the option, staff, recruit, trade, auction, versus, season and placement match
 * objects. Initialize must run first, because it creates those objects and most methods use them
 * or the roster without null checks. Buff methods pair the team option with the main roster and
 * the farm staff with the sub roster. The remaining members forward to those objects or derive
 * rates and averages from tables and the user's money.
 */
using System.Collections.Generic;
using UnityEngine;
using MyClub;

public class MyClubManager : Singleton<MyClubManager>
{
    /// <summary>
    /// Fallback overall for mainRosterOverall when there is no lineup; nothing in this class
    /// assigns it.
    /// </summary>
    public int teamOverall;
    public int teamGroupTID { get; private set; }
    public int teamTID { get; private set; }

    public MyClub.CreateState createState { get; private set; }
    public MyClub.LoadState loadState { get; private set; }

    /// <summary>
    /// Any create state other than NotCreate counts as created.
    /// </summary>
    public bool isCreate { get { return createState != MyClub.CreateState.NotCreate; } }
    public bool isLoadComplete { get { return loadState == MyClub.LoadState.Complete; } }

    public UserInfo userInfo { get { return Singleton<UserInfo>.Inst; } }

    public Roster roster { get; private set; }
    public MyClub.TeamOption teamOption { get; private set; }
    public MyClub.TeamStaff teamStaff { get; private set; }
    public MyClub.RecruitFAData faData { get; private set; }
    public MyClub.RecruitTradeData tradeData { get; private set; }
    public MyClub.AuctionManager auctionMgr { get; private set; }
    public MyClub.Versus versus { get; private set; }
    public MyClub.Season season { get; private set; }
    public MyClub.MainMenuInfo mainMenuInfo { get; private set; }
    public MyClub.PlacementMatch placementMatchRec { get; private set; }
    public MyClub.PlacementMatchInfo placementMatch { get; private set; }

    /// <summary>
    /// loadState starts at MyClubInfo rather than Complete, so isLoadComplete stays false until
    /// SetLoadState is called with Complete. teamGroupTID is reset here but teamTID is not.
    /// </summary>
    public void Initialize()
    {
        teamGroupTID = 0;
        createState = MyClub.CreateState.NotCreate;
        loadState = MyClub.LoadState.MyClubInfo;
        teamOption = new MyClub.TeamOption();
        teamStaff = new MyClub.TeamStaff();
        faData = new MyClub.RecruitFAData();
        auctionMgr = new MyClub.AuctionManager();
        tradeData = new MyClub.RecruitTradeData();
        mainMenuInfo = new MyClub.MainMenuInfo();
        versus = new MyClub.Versus();
        season = new MyClub.Season();
        placementMatch = new MyClub.PlacementMatchInfo();
        placementMatchRec = new MyClub.PlacementMatch();
        season.Initialize();
        roster = new Roster();
    }

    /// <summary>
    /// Resets the team option with the main roster players, then the staff and the versus state;
    /// the other objects are kept.
    /// </summary>
    public void Destroy()
    {
        teamOption.Reset(roster.GetMainRosterPlayers());
        teamStaff.Reset();
        versus.Reset();
    }

    public void CleanUp()
    {
    }

    /// <summary>
    /// Derives teamTID from the group TID. SetTeamListTID instead takes both values from a list row
    /// and leaves them unchanged when no row exists.
    /// </summary>
    public void SetTeamGroupTID(int teamGroupTID)
    {
        this.teamGroupTID = teamGroupTID;
        teamTID = Manage.Utility.GetTeamTIDFromTeamGroupTID(teamGroupTID);
    }

    public void SetTeamListTID(int teamListTID)
    {
        TeamListData listData = Manage.Utility.GetTeamListData(teamListTID);
        if (listData != null)
        {
            teamGroupTID = listData.teamGroupTID;
            teamTID = listData.teamTID;
        }
    }

    public void SetCreate(MyClub.CreateState state)
    {
        createState = state;
    }

    public void SetLoadState(MyClub.LoadState state)
    {
        loadState = state;
    }
    
    /// <summary>
    /// Advances the shared day of week by one, wrapping from 6 to 0, but only for a created club
    /// and only when the day is not below 0. It then refreshes every main-roster player's condition
    /// with that day, whether or not the club is created.
    /// </summary>
    public void RefreshCondition()
    {
        if (isCreate)
        {
            if (Manage.Utility.dayOfWeek > -1)
            {
                Manage.Utility.dayOfWeek++;
                if (7 <= Manage.Utility.dayOfWeek)
                {
                    Manage.Utility.dayOfWeek = 0;
                }
            }
        }
        
        List<PlayerBase> workList = roster.GetMainRosterPlayers();
        if (null != workList)
        {
            for (int i = 0; i < workList.Count; i++)
            {
                workList[i].condition.Refresh(0, Manage.Utility.dayOfWeek);
            }
        }
    }
    
    /// <summary>
    /// Removes the team option buffs from the main roster and the farm buffs from the sub roster;
    /// ReSettingBuffs applies the same pairs again.
    /// </summary>
    public void ResetBuffs()
    {
        if (teamOption != null)
        {
            teamOption.ResetBuffs(roster.GetMainRosterPlayers());
        }

        if (teamStaff != null)
        {
            teamStaff.ClearFarm(roster.GetSubRosterPlayers());
        }
    }

    public void ReSettingBuffs()
    {
        if (teamOption != null)
        {
            teamOption.ReSettingBuffs(roster.GetMainRosterPlayers());
        }

        if (teamStaff != null)
        {
            teamStaff.ApplyFarmBuff(roster.GetSubRosterPlayers());
        }
    }

    public void ApplyTeamHeadCoach(int uID, int expireTime)
    {
        if (teamOption == null)
        {
            return;
        }

        teamOption.ApplyHeadCoach(uID, expireTime, roster.GetMainRosterPlayers());
    }

    public void ClearTeamHeadCoach()
    {
        if (teamOption == null)
        {
            return;
        }

        teamOption.ClearHeadCoach(roster.GetMainRosterPlayers());
    }

    public void TeamOnEquip(MyClub.EquipType type, int itemUID)
    {
        if (teamOption == null)
        {
            return;
        }

        teamOption.OnEquip(type, itemUID, roster.GetMainRosterPlayers());
    }

    public void TeamUnEquip(MyClub.EquipType type)
    {
        if (teamOption == null)
        {
            return;
        }

        teamOption.UnEquip(type, roster.GetMainRosterPlayers());
    }

    public void ApplyStaff(MyClubStaffConstData.Type type, int uID, int expireTime)
    {
        if (teamStaff == null)
        {
            return;
        }

        // Only the farm staff changes player stats right away, and it is applied to the sub
        // roster here, as ReSettingBuffs does.
        teamStaff.ApplyStaff(type, uID, expireTime);

        if (type == MyClubStaffConstData.Type.Farm)
        {
            teamStaff.ApplyFarmBuff(roster.GetSubRosterPlayers());
        }
    }

    /// <summary>
    /// The farm slot is reset before its buff is cleared from the sub roster.
    /// </summary>
    public void ClearStorageCoach()
    {
        if (teamStaff == null)
        {
            return;
        }

        teamStaff.farm.Reset();
        teamStaff.ClearFarm(roster.GetSubRosterPlayers());
    }

    public void ClearTrainingCoach()
    {
        if (teamStaff == null)
        {
            return;
        }

        teamStaff.ClearTraining();
    }

    public void ClearTrainerCoach()
    {
        if (teamStaff == null)
        {
            return;
        }

        teamStaff.ClearTrainer();
    }

    /// <summary>
    /// Forwards to faData, which ignores unknown slot numbers.
    /// </summary>
    public void OnOpenFASlot(int slotNo, int cardTID, MoneyType recruitMoneyType, long recruitPrice, bool isBuyToday = false)
    {
        faData.OnOpen(slotNo, cardTID, recruitMoneyType, recruitPrice, isBuyToday);
    }

    public void OnBuyFAPlayer(int slotNo)
    {
        faData.SetBuy(slotNo);
    }

    public void SetFAExpireTimer(int remainSec)
    {
        faData.SetExpireTimer(remainSec);
    }

    public float trainingPointRate { get { return GetTrainingPointRate(); } }
    public bool isFarmBuff { get { return teamStaff.farm.isVaild; } }
    public bool isTrainingBuff { get { return teamStaff.scouter.isVaild; } }
    public bool isTrainerBuff { get { return teamStaff.trainer.isVaild; } }
    public double farmRate { get { return teamStaff.farmRate; } }
    public double trainingRate { get { return teamStaff.trainingRate; } }
    public double trainerRate { get { return teamStaff.trainerRate; } }

    /// <summary>
    /// Fraction of the training point cap that is held: 50 points against a cap of 200 gives 0.25.
    /// Returns 0 when either value is 0 or below; a balance above the cap gives more than 1.
    /// </summary>
    private float GetTrainingPointRate()
    {
        int tpMax = MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.TrainingPointMax);
        long tp = userInfo.GetMoney(MoneyType.MyClubTP);
        if (tp <= 0 || tpMax <= 0)
        {
            return 0;
        }

        return (float)tp / tpMax;
    }

    /// <summary>
    /// Averages overall across the players of the given type, rounded to an int: 70, 71 and 73 give
    /// 214 / 3 = 71.33, so 71. Null or empty lists give 0.
    /// </summary>
    private int GetMainRosterOverall(RosterType type)
    {
        List<PlayerBase> workList = roster.GetPlayers(type);

        int total = 0;
        if (workList != null && 0 < workList.Count)
        {
            for (int i = 0; i < workList.Count; i++)
            {
                total += workList[i].overall;
            }
            return total > 0 ? Manage.Utility.RoundToInt((double)total / (double)workList.Count) : 0;
        }

        return total;
    }

    /// <summary>
    /// Uses teamOverall when there is no roster or the lineup is empty; otherwise returns the
    /// lineup average.
    /// </summary>
    public int mainRosterOverall
    {
        get
        {
            if (roster == null || roster.lineupCount == 0)
            {
                return teamOverall;
            }

            return GetMainRosterOverall(RosterType.Lineup);
        }
    }
}
