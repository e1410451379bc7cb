/*
 * Models a player card built from table data: a layered stat model, six equipment slots, a stamina
 * accumulator and club bonus layers. Stats live in Status as StatUnit layers keyed by int, and
 * each key also names a bit in two flags. One flag picks the layers for plain stat reads and the
 * other picks the layers for overall ratings; every read sums the picked layers and floors the sum
 * at a global minimum. Construction loads the tables first, then creates Status with the Table
 * layer and fills it from the stat tables, and MyClubInfoInit adds the club layers later. Overall
 * ratings are cached and only recomputed after a layer changes or a different flag is passed.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using MyClub;
using Manage.MyClub;
using Utility = Manage.Utility;

public partial class PlayerBase
{
    /// <summary>
    /// Fixed set of equipment slots. Every slot holds a non-null EquipUnit from construction until
    /// OnDestroy, so most lookups only need to check the array itself.
    /// </summary>
    public class Equipment
    {
        public EquipUnit[] equips;

        /// <summary>
        /// Always six slots, and ConvertTypeToIndex maps equipment types onto slot indices 0 to 5.
        /// </summary>
        public Equipment()
        {
            var len = 6;
            equips = new EquipUnit[len];
            for (int i = 0; i < equips.Length; i++)
            {
                equips[i] = new EquipUnit();
            }
        }

        /// <summary>
        /// Counts slots whose equipData is set, while count is the slot total (six) whether filled
        /// or not.
        /// </summary>
        public int equipCount => GetEquipCount();
        //장비의 개수수
        public int count => equips.Length;
        //배열의 길이
        public bool isValid => equips != null && 0 < equips.Length;
        //유요한 장비
        public void OnDestroy()
        {
            // After teardown equips is null, so isValid turns false and the guarded methods return
            // their empty results.
            if (equips != null)
            {
                for (int i = 0; i < equips.Length; i++)
                {
                    if (equips[i] != null)
                    {
                        equips[i].OnDestroy();
                        equips[i] = null;
                    }
                }

                equips = null;
            }
        }
        /// <summary>
        /// Linear scan that returns the data of the first slot whose equipID matches, or null when
        /// none matches.
        /// </summary>
        public PlayerEquipData GetPlayerEquipData(int equipID)
        {
            if (equips != null && 0 < equips.Length)
            {
                foreach (var e in equips)
                {
                    if (e.equipID == equipID) { return e.equipData; }
                }
            }
            return null;
        }
        /// <summary>
        /// slotID must be 0 to count-1, because only the container is checked and the index is not.
        /// </summary>
        public EquipUnit GetEquipment(int slotID)
        {
            if (!isValid) { return null; }

            return equips[slotID];
        }

        /// <summary>
        /// Returns a new list holding only slots flagged isEquip, or null rather than an empty list
        /// when the container is gone.
        /// </summary>
        public List<EquipUnit> GetEquipmentList()
        {
            if (!isValid) { return null; }

            List<EquipUnit> list = new List<EquipUnit>();
            for (int i = 0; i < equips.Length; i++)
            {
                if (equips[i].isEquip)
                {
                    list.Add(equips[i]);
                }
            }

            return list;
        }
        /// <summary>
        /// Returns false without changes for equipID 0, a destroyed container, a null slot or an ID
        /// missing from EquipListTBL. Otherwise Set overwrites whatever the slot held, so no
        /// UnEquip is needed first.
        /// </summary>
        public bool Equip(int slotIDx, int equipID)
        {
            if (equipID == 0) { return false; }
            if (!isValid) { return false; }
            if (equips[slotIDx] == null) { return false; }


            var data = EquipListTBL.GetData(equipID);
            if (data == null) { return false; }

            equips[slotIDx].Set(data);
            return true;
        }

        /// <summary>
        /// Returns the ID that was in the slot before Reset, so the caller learns what was removed;
        /// returns 0 when the container is gone.
        /// </summary>
        public int UnEquip(int slotID)
        {
            if (!isValid) { return 0; }


            var id = equips[slotID].equipID;
            equips[slotID].Reset();

            return id;
        }
        /// <summary>
        /// Tests the slot object itself for null, not its isEquip state.
        /// </summary>
        public bool IsEmpty(int slotID)
        {
            if (!isValid) { return false; }

            return equips[slotID] == null;
        }
        /// <summary>
        /// Counts by equipData rather than by isEquip.
        /// </summary>
        public int GetEquipCount()
        {
            if (!isValid) { return 0; }

            int accCount = 0;
            for (int i = 0; i < count; i++)
            {
                if (equips[i].equipData != null) { accCount++; }
            }
            return accCount;
        }

        /// <summary>
        /// Types not listed return -1. Batter and pitcher types share the same indices, e.g. Bat
        /// and PitcherBubblegum both give 1. ElbowGuard and AnkleGuard both give 4.
        /// </summary>
        public int ConvertTypeToIndex(EquipType equipType)      //타입을 인덱스로로
        {
            int idx = -1;
            switch (equipType)
            {
                case EquipType.Bat: idx = 1; break;
                case EquipType.BatterGlove: idx = 2; break;
                case EquipType.ElbowGuard: idx = 4; break;
                case EquipType.AnkleGuard: idx = 4; break;
                case EquipType.BatterGoggles: idx = 0; break;
                case EquipType.BatterDefGlove: idx = 3; break;
                case EquipType.BatterSpikes: idx = 5; break;
                case EquipType.PitcherGoggles: idx = 0; break;
                case EquipType.PitcherGlove: idx = 3; break;
                case EquipType.PitcherSpikes: idx = 5; break;
                case EquipType.PitcherNecklace: idx = 2; break;
                case EquipType.PitcherRosinbag: idx = 4; break;
                case EquipType.PitcherBubblegum: idx = 1; break;
            }

            return idx;
        }

        /// <summary>
        /// No isValid guard, so it must not be called after OnDestroy. Only the first addStat entry
        /// of each equipped unit is looked at. Example: two equipped units whose first entries are
        /// the requested stat with values 3 and 5 give 8.
        /// </summary>
        public int GetStatValue(PlayerDetailStat stat)
        {
            int statValue = 0;
            for (int i = 0; i < equips.Length; i++)
            {
                if (equips[i].isEquip)
                {
                    if (equips[i].equipData.addStat[0].statType == stat)
                    {
                        statValue += equips[i].equipData.addStat[0].statValue;
                    }
                }
            }
            return statValue;
        }
    }

    /// <summary>
    /// Value type, so a copy held elsewhere does not see later Calc calls on this one.
    /// </summary>
    public struct Stamina      //선수의 지구력 (스태미너)
    {
        private float _useStamina;
        private float _accFatigue;

        public float useStamina
        {
            get { return _useStamina; }
        }

        public float accFatigue
        {
            get { return _accFatigue; }
        }

        /// <summary>
        /// Adds this use to the running total and clamps it to the range 0 to pitchLimitStat;
        /// fatigue is replaced, not added. Example: total 80, use 30, limit 100 gives 110, which
        /// clamps to 100. A negative use lowers the total but never below 0.
        /// </summary>
        public void Calc(float pitchLimitStat, int curUseStamina, int accFatigue)
        {
            float ability = pitchLimitStat;
            float result = _useStamina + curUseStamina;

            _useStamina = Mathf.Clamp(result, 0f, ability);
            _accFatigue = accFatigue;
        }
    }

    /// <summary>
    /// Stack of StatUnit layers for one card. An int key names a layer in dicStatus and is also the
    /// bit index set in statFlag and overFlag.
    /// </summary>
    public class Status
    {
        private Dictionary<int, StatUnit> dicStatus;

        /// <summary>
        /// Missing keys give null instead of throwing, which is why baseStatus and the club
        /// properties can be null before their layers are added.
        /// </summary>
        public StatUnit this[int idx] => dicStatus.ContainsKey(idx) == false ? null : dicStatus[idx];
        public static readonly int Table = 30;
        public static readonly int AddInGame = 31;
        /// <summary>The divine layer's key; no layer is added under it yet, so it adds nothing.</summary>
        public static readonly int Divine = 29;
        /// <summary>
        /// Passed to StatUnit.Build for every layer created by Add.
        /// </summary>
        private int cardTID;

        /// <summary>
        /// Cached results of RefreshOverall; valid only while isUpdate is false and adjustFlag
        /// equals the flag being asked for.
        /// </summary>
        private int pitcherOverall;
        private int batterOverall;
        private Bit32Flag adjustFlag;
        private bool isUpdate = true;

        /// <summary>
        /// Layers counted in overall ratings; the plain GetStat overloads of PlayerBase read
        /// statFlag instead.
        /// </summary>
        private Bit32Flag overFlag = new Bit32Flag();
        public Bit32Flag overallFlag => overFlag;

        private Bit32Flag statFlag = new Bit32Flag();
        public Bit32Flag statusFlag => statFlag;

        public Status(int cardTID)
        {
            dicStatus = new Dictionary<int, StatUnit>();
            this.cardTID = cardTID;
        }
        public void Destroy()
        {
            dicStatus.Clear();
            dicStatus = null;
        }

        public void Clear()
        {
            dicStatus.Clear();
        }

        /// <summary>
        /// Creates the layer only on the first call for a key; later calls only set the flag bits
        /// again. With bOver false the layer counts in stat reads but not in overall. Its onRefresh
        /// is hooked so that changes inside the layer also void the overall cache.
        /// </summary>
        public void Add(int key, bool bOver = true)
        {
            var idx = key;
            if (!dicStatus.ContainsKey(idx))
            {
                var stat = StatUnit.Build(cardTID);
                stat.onRefresh = OnRefresh;
                dicStatus.Add(idx, stat);
            }
            statFlag.Active(idx);
            if (bOver)
            {
                overFlag.Active(idx);
            }
            isUpdate = true;
        }
        /// <summary>
        /// Clears the key only from the overall flag. The layer stays in the dictionary and in
        /// statusFlag, so stat reads through statusFlag still include it.
        /// </summary>
        public void Remove(int key)
        {
            overFlag.Remove(key);
            isUpdate = true;
        }
        /// <summary>
        /// Shares one cache with GetPitcherOverall: a refresh for either fills both values for the
        /// given flag.
        /// </summary>
        public int GetBatterOverall(Bit32Flag flag)
        {
            if (isUpdate || !adjustFlag.Equals(flag))
            {
                RefreshOverall(flag);
            }

            return batterOverall;
        }

        public int GetPitcherOverall(Bit32Flag flag)
        {
            if (isUpdate || !adjustFlag.Equals(flag))
            {
                RefreshOverall(flag);
            }

            return pitcherOverall;
        }

        /// <summary>
        /// Averages the pitcher stats from P_Control up to, but not including, enum value 10, and
        /// the batter stats from B_Contact up to, but not including, enum value 4. Each stat is
        /// floored before it is summed, and the average is floored again. Example: if a range held
        /// the three stats 50, 60 and 71, the result is 181 / 3 = 60.33, which rounds to 60.
        /// </summary>
        private void RefreshOverall(Bit32Flag flag)
        {
            pitcherOverall = 0;
            batterOverall = 0;
            var batterCount = 0;
            var pitcherCount = 0;

            var pStatStart = PlayerStat.P_Control;
            var pStatEnd = (PlayerStat)10;
            for (var stat = pStatStart; stat < pStatEnd; stat++)
            {
                pitcherOverall += GetStat(stat, flag);
                pitcherCount++;
            }

            var bStatStart = PlayerStat.B_Contact;
            var bStatEnd = (PlayerStat)4;
            for (var stat = bStatStart; stat < bStatEnd; stat++)
            {
                batterOverall += GetStat(stat, flag);
                batterCount++;
            }

            pitcherOverall = LimitStat(Utility.RoundToInt((float)pitcherOverall / (float)pitcherCount));
            batterOverall = LimitStat(Utility.RoundToInt((float)batterOverall / (float)batterCount));
            // Saving the flag and clearing isUpdate is what lets the next overall call with the
            // same flag skip the refresh.
            adjustFlag = flag;
            isUpdate = false;
        }
        /// <summary>
        /// Sums this stat across every layer whose key bit is set in flag and only then floors the
        /// sum. A negative layer can pull the total down, but never below minStatusLimit.
        /// </summary>
        public int GetStat(PlayerStat statType, Bit32Flag flag)
        {
            var accStat = 0;
            foreach (var stat in dicStatus)
            {
                if (flag.IsActive(stat.Key))
                {
                    accStat += stat.Value.Get(statType);
                }
            }

            return LimitStat(accStat);
        }

        /// <summary>
        /// Same sum-then-floor rule as the PlayerStat overload, for detailed stats.
        /// </summary>
        public int GetStat(PlayerDetailStat statType, Bit32Flag flag)
        {
            var accStat = 0;
            foreach (var stat in dicStatus)
            {
                if (flag.IsActive(stat.Key))
                {
                    accStat += stat.Value.Get(statType);
                }
            }

            return LimitStat(accStat);
        }

        /// <summary>
        /// Same rule, for the single value StatUnit returns for a pitch type.
        /// </summary>
        public int GetStat(PitchType pitchType, Bit32Flag flag)
        {
            var accStat = 0;
            foreach (var stat in dicStatus)
            {
                if (flag.IsActive(stat.Key))
                {
                    accStat += stat.Value.Get(pitchType);
                }
            }

            return LimitStat(accStat);
        }

        /// <summary>
        /// Same rule, for one stat of one pitch type.
        /// </summary>
        public int GetStat(PitchType pitchType, PitchStatType statType, Bit32Flag flag)
        {
            var accStat = 0;
            foreach (var stat in dicStatus)
            {
                if (flag.IsActive(stat.Key))
                {
                    accStat += stat.Value.Get(pitchType, statType);
                }
            }

            return LimitStat(accStat);
        }

        /// <summary>
        /// Raises a value to the global minimum and leaves it unchanged above it; no upper bound is
        /// applied. For example, if the minimum were 1, a sum of -5 would become 1.
        /// </summary>
        private int LimitStat(int stat)
        {
            return Mathf.Max(stat, (int)Singleton<GameGlobal>.Inst.minStatusLimit);
        }

        private void OnRefresh()
        {
            isUpdate = true;
        }
    }
}

public partial class PlayerBase
{
    /// <summary>
    /// Club part of the player. The club layers sit in playerStatus under PlayerStatus values cast
    /// to int.
    /// </summary>
    public LeagueInfo leagueInfo { get; set; }
    public MyClubInfo myClubInfo { get; set; }
    public bool IsValidMyClubInfo => myClubInfo != null;
    /// <summary>
    /// All five club layer properties return null until MyClubInfoInit has added their layers.
    /// </summary>
    public StatUnit myClubCoachStatus => playerStatus[(int)PlayerStatus.HeadCoach];
    public StatUnit myClubSkillsStatus => playerStatus[(int)PlayerStatus.Skill];
    public StatUnit myClubEquipStatus => playerStatus[(int)PlayerStatus.Equip];
    public StatUnit myClubTrainingStatus => playerStatus[(int)PlayerStatus.Training];
    public StatUnit myClubAttributeStatus => playerStatus[(int)PlayerStatus.Attribute];

    /// <summary>
    /// Reuses an existing MyClubInfo but always resets it. Adding the five layers again on a later
    /// call does not duplicate them, because Status.Add only creates a layer once. They are added
    /// with bOver left true, so they count in overall ratings.
    /// </summary>
    public void MyClubInfoInit()
    {
        if (myClubInfo == null)
        {
            myClubInfo = new MyClubInfo(cardTID, cardKindTID);
        }

        myClubInfo.Reset();

        playerStatus.Add((int)PlayerStatus.HeadCoach);
        playerStatus.Add((int)PlayerStatus.Skill);
        playerStatus.Add((int)PlayerStatus.Equip);
        playerStatus.Add((int)PlayerStatus.Training);
        playerStatus.Add((int)PlayerStatus.Attribute);
    }

    public void MyClubInfoClear()
    {

    }

    /// <summary>
    /// Does nothing when club info or addStat is missing, or when the category is not one of the
    /// five. The Equip category uses AddTo while every other category uses CopyTo. HeadCoach also
    /// sets isEffHeadCoach.
    /// </summary>
    public void MyClubAddStat(PlayerStatus category, StatUnit addStat)
    {
        if (myClubInfo == null) { return; }
        if (addStat == null) { return; }

        switch (category)
        {
            case PlayerStatus.HeadCoach:
                myClubInfo.isEffHeadCoach = true;
                myClubCoachStatus.CopyTo(addStat);
                break;
            case PlayerStatus.Skill:
                myClubSkillsStatus.CopyTo(addStat);
                break;
            case PlayerStatus.Equip:
                myClubEquipStatus.AddTo(addStat);
                break;
            case PlayerStatus.Training:
                myClubTrainingStatus.CopyTo(addStat);
                break;
            case PlayerStatus.Attribute:
                myClubAttributeStatus.CopyTo(addStat);
                break;
        }
    }

    /// <summary>
    /// Resets only the named layer; the layer and its flag bits stay in place. HeadCoach also
    /// clears isEffHeadCoach.
    /// </summary>
    public void MyClubClearAddStat(PlayerStatus category)
    {
        if (myClubInfo == null) { return; }
        switch (category)
        {
            case PlayerStatus.HeadCoach:
                myClubInfo.isEffHeadCoach = false;
                myClubCoachStatus.Reset();
                break;
            case PlayerStatus.Skill:
                myClubSkillsStatus.Reset();
                break;
            case PlayerStatus.Equip:
                myClubEquipStatus.Reset();
                break;
            case PlayerStatus.Training:
                myClubTrainingStatus.Reset();
                break;
            case PlayerStatus.Attribute:
                myClubAttributeStatus.Reset();
                break;
        }
    }

    /// <summary>
    /// Same effect as the HeadCoach branch of MyClubAddStat.
    /// </summary>
    public void MyClubSetHeadCoach(StatUnit addStat)
    {
        if (myClubInfo == null) { return; }
        myClubInfo.isEffHeadCoach = true;
        myClubCoachStatus.CopyTo(addStat);
    }

    /// <summary>
    /// Same effect as MyClubClearAddStat with HeadCoach.
    /// </summary>
    public void MyClubClearHeadCoach()
    {
        if (myClubInfo == null) { return; }
        myClubInfo.isEffHeadCoach = false;
        myClubCoachStatus.Reset();
    }

    public void MyClubSetSkills(StatUnit addStat)
    {
        if (myClubInfo == null) { return; }
        myClubSkillsStatus.CopyTo(addStat);
    }

    /// <summary>
    /// Forwards the rate to MyClubInfo and is skipped when club info has not been created.
    /// </summary>
    public void MyClubSetStaffExpUp(double rate)
    {
        if (myClubInfo == null) { return; }
        myClubInfo.SetStaffExpUp(rate);
    }

    public void MyClubClearStaffExpUp()
    {
        if (myClubInfo == null) { return; }
        myClubInfo.ClearStaffExpUp();
    }
}

public partial class PlayerBase
{
    /// <summary>
    /// Table rows loaded by SetPlayerData, all keyed by the card's cardTID.
    /// </summary>
    public PlayerData playerData { get; private set; }
    public PlayerStatData playerStat { get; private set; }
    public PlayerBallStatData playerBallStat { get; private set; }
    public PlayerBaseRecordData playerBaseRecord { get; private set; }
    public PlayerPositionData positionData { get; private set; }

    public PlayerDefineTendencyData[] playerTendency { get; private set; }
    public int cardUID { get; set; }
    public RealRecord realRecord { get; private set; }
    public Status playerStatus { get; private set; }       //캐릭터의 상태
    public int fatigue { get; set; }              //캐릭터의 피로도
    public int useStamina { get; set; }
    public bool isLock { get; set; }      //캐릭터를 잠글지의 여부
    public long price { get; set; }
    public bool isSpecialMotion { get; set; }
    public int rosterNO { get; set; }
    /// <summary>
    /// Assigning cardTID reloads every table row through SetPlayerData, and once playerStatus
    /// exists it also refills the Table layer.
    /// </summary>
    public int cardTID { get { return playerData == null ? 0 : playerData.cardTID; } set { SetPlayerData(value); } }
    public int cardGroupTID { get { return playerData == null ? 0 : playerData.cardGroupTID; } }
    public int cardClassTID { get { return playerData == null ? 0 : playerData.cardClassTID; } }
    public int cardKindTID { get { return playerData == null ? 0 : playerData.cardKindTID; } }
    public int playerTID { get { return playerData == null ? 0 : playerData.playerTID; } }
    public string name { get { return playerData == null ? string.Empty : playerData.name; } }
    public int year { get { return playerData == null ? 0 : playerData.year; } }
    public int teamGroupTID { get { return playerData == null ? 0 : playerData.teamGroupTID; } }
    /// <summary>
    /// Without player data the Max/TOTAL values stand in. A cast of the stored integer is not
    /// checked against the enum.
    /// </summary>
    public PlayerPosition mainPosition { get { return playerData == null ? PlayerPosition.Max : (PlayerPosition)playerData.mainposition; } }
    public PlayerHand playerHand { get { return playerData == null ? PlayerHand.TOTAL : (PlayerHand)playerData.hithand; } }
    public PlayerPitcherHand pitcherHand { get { return playerData == null ? PlayerPitcherHand.TOTAL : (PlayerPitcherHand)playerData.throwhand; } }

    public PlayerHand batterHand => playerHand;
    public bool isPitcher => IsPitcher();
    /// <summary>
    /// Reads the throwing hand for pitchers and the batting hand value for everyone else.
    /// </summary>
    public bool isLeftThrowHand => IsLeftThrowHand(isPitcher);
    public bool isLeftHit => IsLeftHit();

    /// <summary>
    /// Reads through overallFlag, so layers added with bOver false or cut by Remove do not count
    /// here.
    /// </summary>
    public int overall
    {
        get
        {
            if (!isPitcher)
                return playerStatus.GetBatterOverall(playerStatus.overallFlag);
            else
                return playerStatus.GetPitcherOverall(playerStatus.overallFlag);
        }
    }

    /// <summary>
    /// Null until Constructor adds the Table layer; addStatus stays null unless key 31 is added.
    /// </summary>
    public StatUnit baseStatus => playerStatus[Status.Table];
    public StatUnit addStatus => playerStatus[Status.AddInGame];

    /// <summary>
    /// Both read the field pair that SetPosition and SetIndex write, chosen by main position.
    /// </summary>
    public PlayerPosition position => isPitcher ? pitcherPosition : batterPosition;
    public int slotIndex => isPitcher ? pitcherIndex : batterIndex;
    public PlayerPosition batterPosition = PlayerPosition.Max;
    public PlayerPosition pitcherPosition = PlayerPosition.Max;
    public int batterIndex = -1;
    public int pitcherIndex = -1;
    /// <summary>
    /// One rating per PlayerPosition value, copied from positionData by SetPositionStat.
    /// </summary>
    public int[] positionStat = new int[(int)PlayerPosition.Max];

    /// <summary>
    /// Filled from the report tables in Constructor at indices 1 to 13 only, so index 0 stays 0.
    /// </summary>
    public float[] pitchLocation = new float[14];
    public float[] hotColdZone = new float[14];
    public float[] pitchValue = new float[8];
    public float[] pitchResponse = new float[8];

    public Condition condition { get; set; }

    /// <summary>
    /// Reads as Normal when no condition object exists.
    /// </summary>
    public ConditionState conditionState => condition == null ? ConditionState.Normal : condition.state;
}

public partial class PlayerBase
{
    /// <summary>
    /// The order matters. SetPlayerData runs while playerStatus is still null, so its InitStatus is
    /// skipped. IsSpecialMotion reads the cardTID property set just before. Constructor then builds
    /// Status and fills it. rosterNO -1 marks the card as outside any roster.
    /// </summary>
    public PlayerBase(int uniqueID, int cardTID)
    {
        cardUID = uniqueID;
        SetPlayerData(cardTID);
        isSpecialMotion = IsSpecialMotion(cardTID);
        rosterNO = -1;
        Constructor();
    }

    /// <summary>
    /// playerData must be non-null: SetPlayerData ignores null, and the next line reads
    /// playerData.cardTID.
    /// </summary>
    public PlayerBase(int uniqueID, PlayerData playerData)
    {
        cardUID = uniqueID;
        SetPlayerData(playerData);
        isSpecialMotion = IsSpecialMotion(playerData.cardTID);
        rosterNO = -1;
        Constructor();
    }

    /// <summary>
    /// Builds a fresh card through PlayerFactory and then copies the listed fields. Status is a
    /// class, so the clone and the original share one Status object and the stat layers it holds.
    /// fatigue is not copied.
    /// </summary>
    public PlayerBase Clone()
    {
        var clone = PlayerFactory.BuildNewCard(cardUID, cardTID);
        if (clone != null)
        {
            clone.useStamina = useStamina;
            clone.isLock = isLock;
            clone.price = price;
            clone.batterPosition = batterPosition;
            clone.batterIndex = batterIndex;
            clone.pitcherPosition = pitcherPosition;
            clone.pitcherIndex = pitcherIndex;
            clone.myClubInfo = myClubInfo;
            clone.playerStatus = playerStatus;
            clone.condition = condition;
        }
        return clone;
    }

    /// <summary>
    /// Creates the stat stack with only the Table layer and fills it. It then copies the report
    /// weights as plain values or hundredths, e.g. a stored 25 becomes 0.25. If either report row
    /// is missing, the four arrays stay at zero. Needs playerData to be set.
    /// </summary>
    private void Constructor()
    {
        playerStatus = new Status(cardTID);
        playerStatus.Add(Status.Table);

        InitStatus();
        //레포트 정보
        var reportBbtData = PlayerReportBatterTBL.GetData(playerData.cardTID);
        var reportPchData = PlayerReportPitcherTBL.GetData(playerData.cardTID);
        if (reportPchData != null && reportBbtData != null)
        {
            for (int i = 1; i < 14; i++)
            {
                pitchLocation[i] = reportPchData.courseWeight[i];
                hotColdZone[i] = reportBbtData.courseAVG[i] / 100f;
            }

            for (int i = 0; i < 8; i++)
            {
                pitchValue[i] = reportPchData.pitchWeight[i] / 100f;
                pitchResponse[i] = reportBbtData.hitWeight[i] / 100f;
            }
        }

        condition = new Condition();
    }

    /// <summary>
    /// Returns false for a non-positive argument. Otherwise it looks up the parts row by the card's
    /// current cardTID property and is true when that row names a special motion.
    /// </summary>
    private bool IsSpecialMotion(int _partsID)
    {
        if (0 < _partsID)
        {
            var tbl = PlayerPartsTBL.GetData(cardTID);
            if (tbl != null)
            {
                return !string.IsNullOrEmpty(tbl.specialMotion);
            }
        }
        return false;
    }

    public void SetPlayerData(int cardTID)
    {
        SetPlayerData(PlayerTBL.GetData(cardTID));
    }

    /// <summary>
    /// A null argument keeps the previous data. positionData must be found, because its position
    /// array is copied without a null check. Three tendency rows are read from tendency indices 0
    /// to 2.
    /// </summary>
    public void SetPlayerData(PlayerData playerData)
    {
        if (playerData == null) { return; }

        this.playerData = playerData;
        playerStat = PlayerStatTBL.GetData(playerData.cardTID);
        playerBallStat = PlayerBallStatTBL.GetData(playerData.cardTID);
        playerBaseRecord = PlayerBaseRecordTBL.GetData(playerData.cardTID);
        positionData = PlayerPositionTBL.GetData(playerData.cardTID);
        realRecord = new RealRecord(this);

        playerTendency = new PlayerDefineTendencyData[3];
        for (int i = 0; i < 3; i++)
        {
            playerTendency[i] = PlayerDefineTendencyTBL.GetData(playerData.tendency[i]);
        }

        SetPositionStat(positionData.position);

        // Null only during construction, which is why Constructor calls InitStatus itself.
        if (playerStatus != null)
        {
            InitStatus();
        }
    }

    /// <summary>
    /// Only positions strictly between DH and Max have a rating. Anything else reads as 0.
    /// </summary>
    public int GetPositionStat(PlayerPosition position)
    {
        if ((int)PlayerPosition.DH < (int)position
            && (int)position < (int)PlayerPosition.Max)
        {
            return positionStat[(int)position];
        }

        return 0;
    }

    /// <summary>
    /// stat must hold at least as many entries as positionStat, which has one per PlayerPosition
    /// value.
    /// </summary>
    public void SetPositionStat(int[] stat)
    {
        for (int i = 0; i < positionStat.Length; i++)
        {
            positionStat[i] = stat[i];
        }
    }

    /// <summary>
    /// DH is never penalised. Any other position is penalised if its rating is 0 or below, or if
    /// it is not the main position.
    /// </summary>
    public bool IsPanaltyPosition(PlayerPosition position)
    {
        // Example: main position SS and a second-base rating of 60 gives true, because the rating
        // is positive but 2B is not the main position.
        if (position != PlayerPosition.DH)
        {
            if (GetPositionStat(position) <= 0)
            {
                return true;
            }
            else if (mainPosition != position)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// DH and Max are never penalised. Any other position is penalised at a rating of 48 or less.
    /// Positions at or below DH in the enum read as 0 from GetPositionStat, so they are always
    /// penalised here.
    /// </summary>
    public bool IsPanaltyPositionEx(PlayerPosition position)
    {
        switch (position)
        {
            case PlayerPosition.DH:
            case PlayerPosition.Max:
                break;

            default:
                if (GetPositionStat(position) <= 48)
                    return true;
                break;
        }

        return false;
    }

    /// <summary>
    /// Decided only by main position, so position and index fields set later do not change it.
    /// </summary>
    public bool IsPitcher()
    {
        switch (mainPosition)
        {
            case PlayerPosition.SP:
            case PlayerPosition.RP:
            case PlayerPosition.CP:
            case PlayerPosition.P:
                return true;
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// For non-pitchers it reads the batting hand value (LTLH or LTRH); for pitchers it reads the
    /// throwing hand (any L_ style).
    /// </summary>
    public bool IsLeftThrowHand(bool bPitcher = false)       //왼손잡이 유무
    {
        if (!bPitcher)
        {
            if (playerHand == PlayerHand.LTLH || playerHand == PlayerHand.LTRH)
            {
                return true;
            }
        }
        else
        {
            if (pitcherHand == PlayerPitcherHand.L_Over
                || pitcherHand == PlayerPitcherHand.L_Under
                || pitcherHand == PlayerPitcherHand.L_Side)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true for RTLH and LTLH only.
    /// </summary>
    public bool IsLeftHit()
    {
        switch (playerHand)
        {
            case PlayerHand.RTLH:
            case PlayerHand.LTLH:
                return true;

            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// An index past the ball stat array gives 0 instead of throwing.
    /// </summary>
    public int GetPitchTID(PitchType pitchType)
    {
        if (playerBallStat.ballStat.Length <= (int)pitchType) { return 0; }

        return playerBallStat.ballStat[(int)pitchType].pitchTID;
    }

    /// <summary>
    /// Returns the index of the first entry with a matching pitchTID, or PitchType.Max when none
    /// matches. The pitchTID-based overloads below rely on this lookup.
    /// </summary>
    public PitchType GetPitchType(int pitchTID)
    {
        for (int i = 0; i < playerBallStat.ballStat.Length; i++)
        {
            if (playerBallStat.ballStat[i].pitchTID == pitchTID)
            {
                return (PitchType)i;
            }
        }
        return PitchType.Max;
    }

    /// <summary>
    /// An index past the ball stat array gives false.
    /// </summary>
    public bool IsValidPitch(PitchType pitchType)
    {
        if (playerBallStat.ballStat.Length <= (int)pitchType) { return false; }

        return playerBallStat.ballStat[(int)pitchType].isValid;
    }

    /// <summary>
    /// Max counts as playable. Any other position needs a positive rating in positionData, which is
    /// read directly, so DH and the positions below it are checked too, unlike GetPositionStat.
    /// </summary>
    public bool IsPlayerablePosition(PlayerPosition pos)        //선수가 수행가능한 포지션의 유무
    {
        if (positionData == null) { return false; }
        if (pos == PlayerPosition.Max) { return true; }
        return 0 < positionData.position[(int)pos];
    }

    /// <summary>
    /// Writes the same field that the position property reads, chosen by main position.
    /// </summary>
    public void SetPosition(PlayerPosition position)
    {
        if (IsPitcher())
        {
            pitcherPosition = position;
        }
        else
        {
            batterPosition = position;
        }
    }

    public void SetIndex(int index)
    {
        if (IsPitcher())
        {
            pitcherIndex = index;
        }
        else
        {
            batterIndex = index;
        }
    }

    public bool IsMainPos(PlayerPosition pos)        //선수의 포지션 확인
    {
        return mainPosition == pos;
    }

    /// <summary>
    /// A tID below 1 is logged but still passed to Apply. condition must exist, which Constructor
    /// ensures.
    /// </summary>
    public void ApplyCondition(int tID, int addCount, int today)
    {
        if (tID < 1)
        {
            Debug.LogErrorFormat("Condition Setting Error!! CarUID : {0} / CardTID : {1} / conditionTID {2}", cardUID, cardTID, tID);
        }

        condition.Apply(tID, addCount, today);
    }

    public void SetCondition(ConditionState _state)
    {
        if (condition == null) return;
        condition.SetState(_state);
    }

    /// <summary>
    /// Does nothing until the Table layer exists. It resets that layer, copies each detailed stat
    /// by index, and stores clones of the ball stats so later edits to the layer leave the table
    /// rows untouched. pitchStats must be at least as long as ballStat.
    /// </summary>
    private void InitStatus()
    {
        if (baseStatus == null) { return; }

        baseStatus.Reset();
        for (int i = 0; i < playerStat.detailStats.Length; i++)
        {
            baseStatus.Set((PlayerDetailStat)i, playerStat.detailStats[i]);
        }

        for (int i = 0; i < playerBallStat.ballStat.Length; i++)
        {
            baseStatus.pitchStats[i] = playerBallStat.ballStat[i].Clone();
        }
    }

    /// <summary>
    /// Overloads without a flag read through statusFlag, i.e. every layer added so far; overloads
    /// with a flag let the caller pick the layers.
    /// </summary>
    public int GetStat(PlayerStat statType)
    {
        return playerStatus.GetStat(statType, playerStatus.statusFlag);
    }

    public int GetStat(PlayerStat statType, Bit32Flag flag)
    {
        return playerStatus.GetStat(statType, flag);
    }

    public int GetStat(PlayerDetailStat statType)
    {
        return playerStatus.GetStat(statType, playerStatus.statusFlag);
    }

    public int GetStat(PlayerDetailStat statType, Bit32Flag flag)
    {
        return playerStatus.GetStat(statType, flag);
    }

    /// <summary>
    /// Resolves the ID to a pitch type first, so an unknown ID is read as PitchType.Max.
    /// </summary>
    public int GetPitchAverage(int pitchTID)
    {
        return GetPitchAverage(GetPitchType(pitchTID));
    }

    public int GetPitchAverage(int pitchTID, Bit32Flag flag)
    {
        return GetPitchAverage(GetPitchType(pitchTID), flag);
    }

    public int GetPitchAverage(PitchType pitchType)
    {
        return playerStatus.GetStat(pitchType, playerStatus.statusFlag);
    }

    public int GetPitchAverage(PitchType pitchType, Bit32Flag flag)
    {
        return playerStatus.GetStat(pitchType, flag);
    }

    public int GetPitchStat(int pitchTID, PitchStatType statType)
    {
        return GetPitchStat(GetPitchType(pitchTID), statType);
    }

    public int GetPitchStat(int pitchTID, PitchStatType statType, Bit32Flag flag)
    {
        return GetPitchStat(GetPitchType(pitchTID), statType, flag);
    }

    public int GetPitchStat(PitchType pitchType, PitchStatType statType)
    {
        return playerStatus.GetStat(pitchType, statType, playerStatus.statusFlag);
    }

    public int GetPitchStat(PitchType pitchType, PitchStatType statType, Bit32Flag flag)
    {
        return playerStatus.GetStat(pitchType, statType, flag);
    }

    /// <summary>
    /// Any value of 0 or more counts as in a roster; both constructors start at -1.
    /// </summary>
    public bool IsIncludeToRoster()
    {
        return 0 <= rosterNO;
    }

    public bool IsIncludeToRoster(int rosterNo)
    {
        return this.rosterNO == rosterNo;
    }
}
