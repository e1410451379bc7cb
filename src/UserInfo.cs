/*
 * Singleton holding the signed-in user's account, money, union, and the emblem, skin and mastery
 * managers. Initialize creates only the parts that are missing, resets the instance, then
 * initializes the three managers, so a repeat call keeps existing objects and any references to
 * them. SetMoney and AddMoney write a balance only when GameMoney.InitPrevExchange returns true,
 * while SetMoneyWithoutSave writes directly. Many getters read straight from their backing object
 * and need Initialize to have run first.
 */
using Manage;

public class UserInfo : Singleton<UserInfo>
{

    public static void Initialize()
    {
        if (null == Inst.account)
        {
            Inst.account = new User.Account();
        }

        if (null == Inst.accountMoney)
        {
            Inst.accountMoney = new GameMoney();
        }

        if (null == Inst.union)
        {
            Inst.union = new User.Union();
        }

        if (null == Inst.emblemMgr)
        {
            Inst.emblemMgr = new User.EmblemManager();
        }

        if (null == Inst.skinMgr)
        {
            Inst.skinMgr = new User.SkinManager();
        }


        if (null == Inst.masteryMgr)
        {
            Inst.masteryMgr = new User.MasteryManager();
        }

        // Reset comes first, so managers reused from an earlier session are emptied before their
        // Initialize runs.
        Inst.Reset();
        Inst.emblemMgr.Initialize();
        Inst.skinMgr.Initialize();
        Inst.masteryMgr.Initialize();
    }

    public static void Destroy()
    {
        Inst.Reset();
    }
    
    /// <summary>
    /// Resets account, money, emblem, skin and union when each is present, and sets the name change
    /// count back to 0. masteryMgr is left as it is.
    /// </summary>
    public void Reset()
    {
        if (null != account)
        {
            account.Reset();
        }

        if (null != accountMoney)
        {
            accountMoney.Reset();
        }

        if (null != Inst.emblemMgr)
        {
            Inst.emblemMgr.Reset();
        }

        if (null != Inst.skinMgr)
        {
            Inst.skinMgr.Reset();
        }


        if (null != union)
        {
            union.Reset();
        }

        nameChangeCount = 0;
    }

    /// <summary>
    /// Drops only account and money. Getters such as accountID and gameMoney then throw a null
    /// reference exception until Initialize creates those objects again.
    /// </summary>
    public void Clear()
    {
        account = null;
        accountMoney = null;
    }

    //
    // [Account Inform]
    //
    public int accountID { get { return account.accountID; } }
    public string accountName { get { return account.accountName; } }

    public User.Account account { get; private set; }
    public User.Union   union { get; private set; }

    public User.EmblemManager   emblemMgr { get; private set; }
    public int                  emblemTID { get { return emblemMgr.GetCurrentTID(); } }

    public User.SkinManager     skinMgr { get; private set; }
    public int                  accountSkinTID { get { return skinMgr.GetCurrentTID(); } }

    public User.MasteryManager  masteryMgr { get; private set; }

    public bool isCreate
    {
        get; set;
    }
    

    public int nameChangeCount { get; private set; }
    /// <summary>
    /// Read from the settings table on every access.
    /// </summary>
    public int maxNameChangeCount { get { return UserSettingDefineTBL.GetData(UserSettingDefineData.NameChangeLimit); } }

    
    private GameMoney accountMoney { get; set; }

    public long gameMoney { get { return GetMoney(MoneyType.Gold); } }
    public long cash { get { return GetMoney(MoneyType.Cash); } }
    public long mileage { get { return GetMoney(MoneyType.Mileage); } }
    public long unionMoney { get { return GetMoney(MoneyType.Union); } }
    public long leagueMoney { get { return GetMoney(MoneyType.League); } }
    public long challengeMoney { get { return GetMoney(MoneyType.ChallengePoint); } }

    public void SetMoney(MoneyType moneyType, long value)
    {
        if (accountMoney.InitPrevExchange(moneyType))
        {
            accountMoney.SetValue(moneyType, value);
        }
    }

    public void AddMoney(MoneyType moneyType, long value)
    {
        // The balance is read before InitPrevExchange runs, and current plus value is written only
        // when that call returns true. For example, a balance of 100 and AddMoney(Gold, 50) gives
        // 150.
        long current = GetMoney(moneyType);

        if (accountMoney.InitPrevExchange(moneyType))
        {
            accountMoney.SetValue(moneyType, current + value);
        }
    }

    public void SetMoneyWithoutSave(MoneyType moneyType, long value)
    {
        // Writes the value with no InitPrevExchange call.
        accountMoney.SetValue(moneyType, value);
    }

    public void SavePreviousMoney(MoneyType moneyType)
    {
        // Calls InitPrevExchange on its own and ignores the result.
        accountMoney.InitPrevExchange(moneyType);
    }

    public long GetMoney(MoneyType moneyType)
    {
        return accountMoney.GetValue(moneyType);
    }

    public void SetNameChangeCount(int count)
    {
        nameChangeCount = count;
    }

    public void IncNameChangeCount(int count = 1)
    {
        nameChangeCount += count;
    }

    public bool IsFreeNameChange()
    {
        // True when the count is 0 or below. After one IncNameChangeCount call from 0 it is false.
        return (0 >= nameChangeCount) ? true : false;
    }
}
