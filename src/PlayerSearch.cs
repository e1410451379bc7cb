/*
 * Builds a list wrapping every PlayerData from PlayerTBL the first time it is needed, then answers
 * searches by filtering that list with a Filter and returning the matching card IDs. Action
 * reloads the list whenever it is empty, so calling Cleanup and then Action rebuilds it from the
 * table. Refresh only resets each entry's stored name value.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PlayerSearch : Singleton<PlayerSearch>
{
    /// <summary>
    /// Capacity is preset to the table's count; entries are added only by Setting.
    /// </summary>
    List<PlayerInfo> lstPlayer = new List<PlayerInfo>(PlayerTBL.GetCount());

    public PlayerSearch()
    {

    }

    /// <summary>
    /// _res is a deferred LINQ query, so the filter runs again each time the caller enumerates it.
    /// Count() here runs it once to decide the return value, which is true when at least one player
    /// matches.
    /// </summary>
    static public bool Action(Filter filter, out IEnumerable<int> _res)
    {
        if (!Inst.isValid)
        {
            Inst.Setting();
        }

        _res = Inst.lstPlayer.Where(it => it.Filtering(filter)).Select(it => it.playerID);

        return _res != null && 0 < _res.Count() ? true : false;
    }

    static public void Refresh()
    {
        foreach (PlayerInfo player in Inst.lstPlayer)
        {
            player.Reset();
        }
    }

    static public void Cleanup()
    {
        Inst.lstPlayer.Clear();
    }

    /// <summary>
    /// An empty list counts as not loaded, so if PlayerTBL yields no players, Setting runs again on
    /// every Action.
    /// </summary>
    bool isValid
    {
        get { return null != lstPlayer && 0 < lstPlayer.Count ? true : false; }
    }

    /// <summary>
    /// Appends without clearing, so it relies on Action calling it only while the list is empty;
    /// each player's team comes from teamTID.
    /// </summary>
    void Setting()
    {
        PlayerDefineKindData playerKindData = null;
        Dictionary<int, PlayerData> data = PlayerTBL.GetPlayerDataList();
        var en = data.GetEnumerator();
        while(en.MoveNext())
        {
            var kv = en.Current;
            var playerData = kv.Value;
            int team = playerData.teamTID;
            if (null == playerKindData || playerKindData.tID != playerData.cardKindTID)
            {
                playerKindData = PlayerDefineKindTBL.GetData(playerData.cardKindTID);
            }
            lstPlayer.Add(new PlayerInfo(playerData, team));
        }
    }

    public class Filter
    {
        public int year;
        public int team;
        public int kind;
        public int nameNo;
        public string name;
        public List<int> lstPosition;

        /// <summary>
        /// A null or empty name becomes string.Empty, which turns off the name test; year, team and
        /// kind of 0 likewise match anything. lstPosition is kept as given and must be non-null,
        /// since Filtering loops over it.
        /// </summary>
        public Filter(string _name, int _year, int _team, int _kind, List<int> _lstPosition)
        {
            if (string.IsNullOrEmpty(_name))
            {
                name = string.Empty;
                nameNo = 0;
            }
            else
            {
                name = _name.ToLower();
                nameNo = name.GetHashCode();
            }
            year = _year;
            team = _team;
            kind = _kind;
            lstPosition = _lstPosition;
        }
    }

    public class PlayerInfo
    {
        private PlayerData _data;
        private int _name, _fullName, _firstName, _lastName, _team;

        public PlayerInfo(PlayerData data, int team)
        {
            _data = data;
            _name = 0;
            _team = team;
        }

        public PlayerData player { get { return _data; } }
        public int playerID { get { return _data.cardTID; } }
        public string name { get { return _data.name; } }
        public int year { get { return _data.year; } }
        public int kind { get { return _data.cardKindTID; } }
        public int team { get { return _team; } }
        public int position { get { return _data.mainposition; } }
        public int grade { get { return _data.cardKindTID; } }

        public void Reset()
        {
            _name = 0;
        }

        /// <summary>
        /// All criteria must match; name compares the lower-cased filter text to the stored name
        /// ignoring case.
        /// </summary>
        public bool Filtering(Filter filter)
        {
            // found name
            if (!string.IsNullOrEmpty(filter.name) && !string.Equals(filter.name, name, StringComparison.OrdinalIgnoreCase))
            {
                // This is whole-name equality, so a partial name matches nothing.
                return false;
            }
            // found year
            if (0 != filter.year && filter.year != year)
            {
                return false;
            }
            // found kind
            if (0 != filter.kind && filter.kind != kind)
            {
                return false;
            }
            // found team
            if (0 != filter.team && filter.team != team)
            {
                return false;
            }

            // At least one listed position must equal the player's main position. Entries of -1
            // never match, and an empty list rejects every player; for example, {-1, 3} keeps only
            // players whose mainposition is 3.
            bool isFoundPos = false;
            foreach(var pos in filter.lstPosition)
            {
                if (-1 != pos && pos == position)
                {
                    isFoundPos = true;
                    break;
                }
            }

            if (!isFoundPos)
            {
                return false;
            }

            // Kinds that MyClubAuctionKindSearchTBL reports as inactive are dropped even when
            // every other test passed.
            if (IsIgnoreKind(kind)) { return false; }

            return true;
        }

        bool IsIgnoreKind(int kind)
        {
            return !MyClubAuctionKindSearchTBL.IsActive(kind);
        }
    }
}
