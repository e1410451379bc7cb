/*
 * Models friend entries. FriendBase holds account and login data plus shared comparers; Friend
 * adds gift counts and flags and derives a FriendState; FriendSearch adds search-result flags.
 * Gift setters feed the flags, and CalcState combines them with the FriendshipMax table value into
 * a state. Sorting then orders friends by that state, then by login status, then by account ID.
 * Invite delay timers live per account in FriendsManager.dicInviteDelay, so a new Friend object
 * for the same account can pick up a timer that is already running.
 */
using UnityEngine;

public class FriendBase
{
    public enum ConnectState
    {
        Disconnect = 0,
        Connect = 1,
        GamePlaying = 2
    }

    public int division { get; protected set; }
    public int emblemTID { get; protected set; }
    public int logoutSec { get; protected set; }
	public int loginState { get; protected set; }

    // 접속 상태 변경시 갱신
    public int remainTime { set { expireTimer.Active(value); } }
    /// <summary>
    /// These read through accountInfo and return 0 or null if it is null.
    /// </summary>
    public int accountID { get { return accountInfo == null ? 0 : accountInfo.accountID; } }
    public string accountName { get { return accountInfo == null ? null : accountInfo.accountName; } }
    public int accountGroupTID { get { return 0; } }
    public int accountLevel { get { return accountInfo == null ? 0 : accountInfo.accountLevel; } }

    protected User.Account accountInfo = new User.Account();
    public ExpireTimer expireTimer = new ExpireTimer();

    /// <summary>
    /// Sets ID, name and experience only; accountLevel is read from accountInfo and is not assigned
    /// here.
    /// </summary>
    public void SetAccountBase(int userID, int division, string name, long exp, int emblemTID)
    {
        accountInfo.accountID = userID;
        accountInfo.accountName = name;
        accountInfo.accountExp = exp;

        this.division = division;
        this.emblemTID = emblemTID;
    }

    public void SetFriendData(int loginState, int logoutSec)
    {
        this.loginState = loginState;
        this.logoutSec = logoutSec;
    }

    // 다른 친구 정보 데이터로 내 정보 변경
    public void CopyTo(FriendBase friendBase)
    {
        accountInfo.accountID = friendBase.accountInfo.accountID;
        accountInfo.accountName = friendBase.accountInfo.accountName;
        accountInfo.accountExp = friendBase.accountInfo.accountExp;
        division = friendBase.division;
        emblemTID = friendBase.emblemTID;
        logoutSec = friendBase.logoutSec;
        loginState = friendBase.loginState;
    }

    /// <summary>
    /// Higher loginState sorts first; ties go to the smaller logoutSec. Example: loginState 2
    /// against 0 returns -1, so the left friend comes first.
    /// </summary>
    protected static int CompareLogin(FriendBase lf, FriendBase rf)
    {
        if (lf.loginState > rf.loginState)
            return -1;
        else if (lf.loginState < rf.loginState)
            return 1;

        if (lf.logoutSec < rf.logoutSec)
            return -1;
        else if (lf.logoutSec > rf.logoutSec)
            return 1;

        return 0;
    }

    /// <summary>
    /// Final tie-break by ascending accountID; it returns 0 only when both IDs are equal.
    /// </summary>
    protected static int CompareGameIndex(FriendBase lf, FriendBase rf)
    {
        if (lf.accountID < rf.accountID) return -1;
        else if (lf.accountID > rf.accountID) return 1;
        return 0;
    }
}

public class Friend : FriendBase
{
    public int sendGift { get; protected set; }
    public int recvGift { get; protected set; }
    public int champIndex { get; protected set; }

    public bool isVersus { get { return true; } }
    public bool isInviteClub { get { return false; } }

    public bool isSend { get; protected set; }
    public bool isRecv { get; protected set; }
    public bool isRecvReward { get; protected set; }
    public bool isPlayRewardEff { get; protected set; }
    public bool isFriendRecvReward { get; protected set; }

    public FriendState state { get; protected set; }

    public ExpireTimer inviteExpireTimer = new ExpireTimer();

    /// <summary>
    /// True only when nothing is pending in either direction, both counts have reached the maximum,
    /// and expireTimer has expired.
    /// </summary>
    public bool isRecvable { get { return (isSend || isRecv || !isPointMax || !expireTimer.isExpire ? false : true); } }
    public bool isPointMax { get { { return IsPointMax(); } } }
    public bool isSendPointMax { get { return IsSendPointMax(); } }
    /// <summary>
    /// Connect (1) and GamePlaying (2) both count as online.
    /// </summary>
    public bool isOnline { get { return 1 <= loginState; } }

    // 정보 소스로 부터 값 채움
    public void SetGiftInfo(int send, int recv)
    {
        sendGift = send;
        recvGift = recv;
    }

    public void AddSendGiftInfo(int addSend)
    {
        sendGift += addSend;
    }

    public void SetSendGiftState(byte btSend)
    {
        // Any nonzero byte sets the flag; only 0 clears it.
        isSend = (0 < btSend ? 1 : 0) != 0;
    }

    public void SetRecvGiftState(byte btRecv)
    {
        isRecv = (0 < btRecv ? 1 : 0) != 0;
    }

    public void SetRecvRewardState(byte btRecv)
    {
        isRecvReward = (0 < btRecv ? 1 : 0) != 0;       // 알아서 보상 받아짐 ( 서버에서 자동으로 아이템 줌, 이펙트만 출력 )
    }

    public void SetFriendRecvReward( byte btRecv )
    {
        isFriendRecvReward = ( 0 < btRecv ? 1 : 0 ) != 0;
    }

    public void SetPlayRewardEffect( bool bPlay )
    {
        isPlayRewardEff = bPlay;
    }

    public void SetInviteTimer(int accountTID)
    {
        ExpireTimer timer;

        // The lookup key is this friend's accountID. With no entry, inviteExpireTimer keeps its
        // current timer.
        if(Singleton<FriendsManager>.Inst.dicInviteDelay.TryGetValue(accountInfo.accountID, out timer))
        {
            inviteExpireTimer = timer;
        }
    }

    public void SetChampIndex( int index )
    {
        champIndex = index;
    }

    // 친구 정보 상태 계산
    public void CalcState()
    {
        if (isPointMax == false)
        {
            if (isSendPointMax)
            {
                state = FriendState.MyPointMax;
            }
            else if (isSend)
            {
                state =  FriendState.Send;
            }
            else
            {
                state =  FriendState.Normal;
            }
        }
        else
        {
            if (isRecvReward)                           // 알아서 보상 받아짐, 보상 가능시 클라에서 계산하던 거임
            {
                if(isFriendRecvReward == false)
                {
                    state = FriendState.Receive;
                }
                else
                {
                    state = FriendState.Normal;
                }
            }
            else if (expireTimer.isExpire)
            {
                state = FriendState.Reward;
            }
            else
            {
                state = FriendState.PointMax;
            }
        }
    }

    private bool IsPointMax()
    {
        // Both counts must reach the table value. Example: with a max of 10, send 10 and recv 7
        // gives false.
        int maxPoint = FriendDefineTBL.GetData(FriendDefineData.FriendshipMax);
        if (maxPoint <= sendGift && maxPoint <= recvGift)
            return true;

        return false;
    }

    private bool IsSendPointMax()
    {
        // Only the send count is compared here, so this can be true while IsPointMax is false.
        int maxPoint = FriendDefineTBL.GetData(FriendDefineData.FriendshipMax);
        if (maxPoint <= sendGift)
            return true;

        return false;
    }

    #region Follow Chip

    /// <summary>
    /// result starts at 0, so CompareRecvable always runs first, and each later comparer runs only
    /// on a tie.
    /// </summary>
    public static int Sorting(Friend lf, Friend rf)
    {
        int result = 0;
        if (result == 0)
        {
            result = CompareRecvable(lf, rf);
        }
        if (result == 0)
        {
            result = FriendBase.CompareLogin(lf, rf);
        }
        if (result == 0)
        {
            result = FriendBase.CompareGameIndex(lf, rf);
        }
        return result;
    }

    // 뿌릴 수 있는지
    protected static int CompareRecvable(Friend lf, Friend rf)
    {
        if (lf.state == rf.state)
            return 0;

        if (lf.state == FriendState.Reward)
            return -1;

        else if (lf.state == FriendState.Normal)
        {
            if (rf.state == FriendState.Reward)
                return 1;

            return -1;

        }
        else if (lf.state == FriendState.PointMax ||
                            lf.state == FriendState.MyPointMax ||
                            lf.state == FriendState.Send ||
                            lf.state == FriendState.Receive)
        {
            if (rf.state == FriendState.Reward ||
                rf.state == FriendState.Normal)
                return 1;
        }

        return 0;
    }

    #endregion

    #region explan code

    public static bool ValidSending(Friend friend)
    {
        // Sending is allowed only for a non-null friend that has not sent yet and whose send count
        // is below FriendshipMax.
        return friend == null || friend.isSend || friend.isSendPointMax ? false: true;
    }

    #endregion


    #region Old code
    /// <summary>
    /// Each call creates a fresh timer and stores it under accountID, replacing any earlier one, so
    /// other Friend objects for the same account can pick it up through SetInviteTimer.
    /// </summary>
    public void ActiveInviteDelay(int delay)
    {
        ExpireTimer timer = new ExpireTimer();
        timer.Active(delay);

        if (Singleton<FriendsManager>.Inst.dicInviteDelay.ContainsKey(accountID))
            Singleton<FriendsManager>.Inst.dicInviteDelay[accountID] = timer;
        else
            Singleton<FriendsManager>.Inst.dicInviteDelay.Add(accountID, timer);

        inviteExpireTimer = timer;

    }
    #endregion

}

public class FriendSearch : FriendBase
{
    public bool isFriend { get; protected set; }
    public bool isRequest { get; protected set; }

    public void SetFriendState(bool bFriend)
    {
        isFriend = bFriend;
    }

    public void SetRequestState(bool bRequest)
    {
        isRequest = bRequest;
    }

    /// <summary>
    /// Search results ignore gift state: they order by login status, then by account ID.
    /// </summary>
    public static int Sorting(FriendSearch lf, FriendSearch rf)
    {
        int result = 0;
        if (result == 0)
        {
            result = FriendBase.CompareLogin(lf, rf);
        }
        if (result == 0)
        {
            result = FriendBase.CompareGameIndex(lf, rf);
        }
        return result;
    }
}
