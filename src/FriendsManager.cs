/*
 * Keeps the player's friend data in five lists (friends, received requests, sent requests,
 * recommendations and search results) plus a per-account ExpireTimer map. Initialize must run
 * first because it creates every collection. Each list has its own add, delete, find, get and
 * clear methods: add skips an account ID already in that list, and delete returns the removed
 * entry or null. The accessors at the end hand out the live lists or filtered copies. The
 * recommendation accessor returns search results in search mode and otherwise a random sorted
 * sample.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendsManager : Singleton<FriendsManager>
{
    public List<Friend> friendList { get; private set; }
    public List<FriendBase> reqRecvList { get; private set; }
    public List<FriendBase> reqSendList { get; private set; }
    public List<FriendSearch> recommendList { get; private set; }
    public List<FriendSearch> searchList { get; private set; }
    public Dictionary<int, ExpireTimer> dicInviteDelay { get; private set; }
    public bool isSearch { get; private set; }

    #region FriendsManager
    public void Initialize()
    {
        // The capacities only presize the lists; each list still grows past them.
        friendList = new List<Friend>(50);
        reqRecvList = new List<FriendBase>(50);
        reqSendList = new List<FriendBase>(50);
        recommendList = new List<FriendSearch>(50);
        searchList = new List<FriendSearch>(30);
        dicInviteDelay = new Dictionary<int, ExpireTimer>();
    }

    /// <summary>
    /// Empties all five lists but keeps the list objects and dicInviteDelay, so the manager stays
    /// usable without another Initialize.
    /// </summary>
    public void CleanUp()
    {
        ClearFriends();
        ClearReqSend();
        ClearReqRecv();
        ClearSearch();
        ClearRecommend();
    }

    /// <summary>
    /// Only friendList and reqRecvList are cleared and set to null here, so the friend and
    /// received-request methods need Initialize again before use.
    /// </summary>
    public void Destroy()
    {
        friendList.Clear();
        friendList = null;
        reqRecvList.Clear();
        reqRecvList = null;
    }
    #endregion FriendsManager

    #region Friends
    /// <summary>
    /// The first entry stored for an account is kept, so adding a newer Friend with the same
    /// accountID does not replace it.
    /// </summary>
    public void AddFriend(Friend friend)
    {
        // 이미 소유중인 친구정보일경우
        if (FindFriend(friend.accountID) != null) return;
        friendList.Add(friend);
    }

    public Friend DelFriend(int accountID)
    {
        // Removal is by reference to the entry Find returned, so it takes out exactly the first
        // match for that account.
        Friend delFriend = FindFriend(accountID);
        if (delFriend != null)
        {
            friendList.Remove(delFriend);
        }
        return delFriend;
    }

    public Friend FindFriend(int accountID)
    {
        // Linear scan by accountID; the first match wins and an unknown ID gives null.
        for (int i = 0; i < friendList.Count; i++)
        {
            if (friendList[i].accountID == accountID)
                return friendList[i];
        }
        return null;
    }

    public Friend GetFriend(int index)
    {
        // Only the upper bound is checked: with 5 friends, GetFriend(5) is null.
        return (index < friendList.Count) ? friendList[index] : null;
    }

    public void SortingFriend()
    {
        // Ordering comes from Friend.Sorting; the request and search lists are not sorted on the
        // client.
        friendList.Sort(Friend.Sorting);
    }

    public void ClearFriends()
    {
        friendList.Clear();
    }
    #endregion Friends

    #region Request Send Friends
    /// <summary>
    /// Duplicates are checked only within the sent list, so the same account can appear in both the
    /// sent and received lists.
    /// </summary>
    public void AddReqSendFriend(FriendBase friend)
    {
        // 이미 소유중인 친구정보일경우
        if (FindReqSendFriend(friend.accountID) != null) return;
        reqSendList.Add(friend);
    }

    public FriendBase DelReqSendFriend(int accountID)
    {
        FriendBase delFriend = FindReqSendFriend(accountID);
        if (delFriend != null)
        {
            reqSendList.Remove(delFriend);
        }
        return delFriend;
    }

    public FriendBase FindReqSendFriend(int accountID)
    {
        for (int i = 0; i < reqSendList.Count; i++)
        {
            if (reqSendList[i].accountID == accountID)
                return reqSendList[i];
        }
        return null;
    }

    public FriendBase GetReqSendFriend(int index)
    {
        return (index < reqSendList.Count) ? reqSendList[index] : null;
    }

    public void SortingReqSend()
    {
        // 서버정렬대로 처리함.
    }

    public void ClearReqSend()
    {
        reqSendList.Clear();
    }
    #endregion Request Send Friends

    #region Request Receive Friends
    /// <summary>
    /// Same rule as the sent list, applied to received requests only.
    /// </summary>
    public void AddReqRecvFriend(FriendBase friend)
    {
        // 이미 소유중인 친구정보일경우
        if (FindReqRecvFriend(friend.accountID) != null) return;
        reqRecvList.Add(friend);
    }

    public FriendBase DelReqRecvFriend(int accountID)
    {
        FriendBase delFriend = FindReqRecvFriend(accountID);
        if (delFriend != null)
        {
            reqRecvList.Remove(delFriend);
        }
        return delFriend;
    }

    public FriendBase FindReqRecvFriend(int accountID)
    {
        for (int i = 0; i < reqRecvList.Count; i++)
        {
            if (reqRecvList[i].accountID == accountID)
                return reqRecvList[i];
        }
        return null;
    }

    public FriendBase GetReqRecvFriend(int index)
    {
        return (index < reqRecvList.Count) ? reqRecvList[index] : null;
    }

    public void SortingReqRecv()
    {
        // 서버정렬대로 처리함.
    }

    public void ClearReqRecv()
    {
        reqRecvList.Clear();
    }
    #endregion Request Receive Friends

    #region Search Friends
    /// <summary>
    /// Switches GetRecommandList between returning searchList and sampling recommendList.
    /// </summary>
    public void SetSearchMode(bool bSearch)
    {
        isSearch = bSearch;
    }

    public void AddSearchFriend(FriendSearch friend)
    {
        // 이미 소유중인 친구정보일경우
        if (FindSearchFriend(friend.accountID) != null) return;
        searchList.Add(friend);
    }

    public FriendSearch DelSearchFriend(int accountID)
    {
        FriendSearch delFriend = FindSearchFriend(accountID);
        if (delFriend != null)
        {
            searchList.Remove(delFriend);
        }
        return delFriend;
    }

    public FriendSearch FindSearchFriend(int accountID)
    {
        for (int i = 0; i < searchList.Count; i++)
        {
            if (searchList[i].accountID == accountID)
                return searchList[i];
        }
        return null;
    }

    public FriendSearch GetSearchFriend(int index)
    {
        return (index < searchList.Count) ? searchList[index] : null;
    }

    public void SortingSearch()
    {
        // 서버정렬대로 처리함.
    }

    public void ClearSearch()
    {
        searchList.Clear();
    }
    #endregion Search Friends

    #region Recommend Friends
    public void AddRecommendFriend(FriendSearch friend)
    {
        // 이미 소유중인 친구정보일경우
        if (FindRecommendFriend(friend.accountID) != null) return;
        recommendList.Add(friend);
    }

    public FriendSearch DelRecommendFriend(int accountID)
    {
        FriendSearch delFriend = FindRecommendFriend(accountID);
        if (delFriend != null)
        {
            recommendList.Remove(delFriend);
        }
        return delFriend;
    }

    public FriendSearch FindRecommendFriend(int accountID)
    {
        for (int i = 0; i < recommendList.Count; i++)
        {
            if (recommendList[i].accountID == accountID)
                return recommendList[i];
        }
        return null;
    }

    public FriendSearch GetRecommendFriend(int index)
    {
        return (index < recommendList.Count) ? recommendList[index] : null;
    }

    public void SortingRecommend()
    {
        // Sorts the full recommendation list in place with FriendSearch.Sorting; GetRecommandList
        // sorts its random sample the same way.
        recommendList.Sort(FriendSearch.Sorting);
    }

    public void ClearRecommend()
    {
        recommendList.Clear();
    }
    #endregion Recommend Friends

    #region UI 표시용 함수
    public List<Friend> GetFriendList(System.Func<Friend, bool> onFilter = null)
    {
        // Without a filter the live list itself is returned, so changes the caller makes alter the
        // manager's data.
        if (onFilter == null) return friendList;

        List<Friend> list = new List<Friend>();
        for (int i = 0; i < friendList.Count; i++)
        {
            if (onFilter(friendList[i]))
                list.Add(friendList[i]);
        }
        return list.Count <= 0 ? null : list; // 필터후 개수가 0개면 null 반환
    }

    public List<FriendBase> GetRequestList(int reqType, System.Func<FriendBase, bool> onFilter = null)
    {
        List<FriendBase> reqList = null;
        // 0 selects received requests and 1 sent requests; any other value returns null.
        if (reqType == 0) reqList = reqRecvList;
        else if (reqType == 1) reqList = reqSendList;
        if (reqList == null) return null;
        if (onFilter == null) return reqList;

        List<FriendBase> list = new List<FriendBase>();
        for (int i = 0; i < reqList.Count; i++)
        {
            if (onFilter(reqList[i]))
                list.Add(reqList[i]);
        }
        return list.Count <= 0 ? null : list; // 필터후 개수가 0개면 null 반환
    }

    public List<FriendSearch> GetRecommandList(int count = 10)
    {
        // 검색모드 일때는 검색된 유저만 출력 
        if (isSearch) return searchList;

        // 전체개수 보다 적으면 바로 결과 리턴
        if (recommendList.Count <= count)
            return recommendList;

        // 랜덤으로 count개 뽑음
        List<FriendSearch> recommands = new List<FriendSearch>();
        // Drawn indices are tracked so no user is picked twice. The loop ends because count is
        // below recommendList.Count here: with 25 recommendations and count 10, it collects 10
        // distinct indices.
        List<int> recommandIndex = new List<int>();
        while (recommandIndex.Count < count)
        {
            // Unity's integer Random.Range excludes its upper bound, so rand runs from 0 to Count
            // - 1.
            int rand = Random.Range(0, recommendList.Count);
            if (recommandIndex.Contains(rand)) continue;
            recommands.Add(recommendList[rand]);
            recommandIndex.Add(rand);
        }
        recommands.Sort(FriendSearch.Sorting);
        // The sample is empty only when count is 0 or negative, and then null is returned.
        return recommands.Count <= 0 ? null : recommands;
    }
    #endregion UI 표시용 함수

    private void Log(string log, params object[] args)
    {
        // Formats the arguments into the message first, then prefixes the result with the friend
        // tag for the Unity console.
        Debug.LogFormat("[FRIEND] {0}", string.Format(log, args));
    }

    private void LogWarning(string log, params object[] args)
    {
        Debug.LogWarningFormat("[FRIEND] {0}", string.Format(log, args));
    }

    private void LogError(string log, params object[] args)
    {
        Debug.LogErrorFormat("[FRIEND] {0}", string.Format(log, args));
    }
}
