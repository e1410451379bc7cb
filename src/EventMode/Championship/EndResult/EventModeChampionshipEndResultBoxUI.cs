/*
 * Plain data holders for a championship end-result popup. SetInfo carries the room's play type and
 * details, round progress, an advance flag, the first and second MVP entries with their reward
 * item, and a close callback. isWinner and isSecondWinner compare the logged-in account ID from
 * UserInfo with each MVP entry's accountID.
 */
using Match;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EventMode.Championship.EndResult
{
    public class MVPInfo
    {
        public int accountID;
        public int accountLevel;
        public string accountName;
        public int rewardItemTID;
        public long rewardItemCount;
    }

    public class SetInfo
    {
        public PlayType playType;
        public int roomNumber;
        public string roomTitle;
        public string promoterName;
        public int roundOf;
        public int totalRound;
        public bool isAdvance;
        public MVPInfo winnerUserInfo = new MVPInfo();
        public MVPInfo secondWinnerUserInfo = new MVPInfo();
        public System.Action onClose;

        public bool isWinner                        { get { return Singleton<UserInfo>.Inst.accountID == this.winnerUserInfo.accountID; } }
        public bool isSecondWinner                  { get { return Singleton<UserInfo>.Inst.accountID == this.secondWinnerUserInfo.accountID; } }

        /// <summary>
        /// Restores defaults so the object can be reused. The MVP entries are replaced with new
        /// objects rather than cleared in place, so anyone still holding the old entries keeps
        /// their values.
        /// </summary>
        public void Reset()
        {
            this.playType = PlayType.Play;
            this.roomNumber = 0;
            this.roomTitle = string.Empty;
            this.promoterName = string.Empty;
            this.roundOf = 0;
            this.isAdvance = false;
            this.winnerUserInfo = new MVPInfo();
            this.secondWinnerUserInfo = new MVPInfo();
            this.onClose = null;
        }
    }
}
