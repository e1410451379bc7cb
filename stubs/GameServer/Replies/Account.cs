// Replies of the login (J2): log in by device, check a name, create an account, and the account's
// data that follows a login (E_LOAD_GAMEINFO, E_LOAD_MISSION_GROW, E_LOAD_ITEMINFO), read by Net.GProtocol.OnRecv_*.
using System;
using System.Linq;
using Net;

namespace GameServer
{
    static class AccountReplies
    {
        const int NameMin = 2, NameMax = 12;

        [Handles(PROTOCOL_TYPE.R_ACCOUNT_LOGIN)]
        static void Login(Session s, Req req)
        {
            string deviceID = req.StrA();
            Account a = s.state.accounts.FirstOrDefault(x => x.deviceID == deviceID)
                     ?? s.state.accounts.FirstOrDefault(x => x.deviceID == null);
            if (a == null)
            {
                // A device the server doesn't know: the client goes on to create an account.
                s.newDeviceID = deviceID;
                s.Send(PROTOCOL_TYPE.A_ACCOUNT_LOGIN, new Body().I32((int)ReturnCode.S_SUCCESS).Bool(true).Bool(false));
                return;
            }
            a.deviceID = deviceID;
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_LOGIN, new Body().I32((int)ReturnCode.S_SUCCESS).Bool(false).Bool(false));
            Enter(s, a);
        }

        [Handles(PROTOCOL_TYPE.R_ACCOUNT_NAMECHECK)]
        static void NameCheck(Session s, Req req)
        {
            string name = req.Str();
            ReturnCode code = CheckName(s.state, name);
            if (code == ReturnCode.S_SUCCESS) s.checkedName = name;
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_NAMECHECK, new Body().I32((int)code));
        }

        [Handles(PROTOCOL_TYPE.R_ACCOUNT_CREATE)]
        static void Create(Session s, Req req)
        {
            // The new account takes the name this device last checked.
            ReturnCode code = s.newDeviceID == null ? ReturnCode.E_ACCOUNT_DUPLICATED_NAME : CheckName(s.state, s.checkedName);
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_CREATE, new Body().I32((int)code));
            if (code != ReturnCode.S_SUCCESS) return;
            Account a = s.state.NewAccount(s.newDeviceID, s.checkedName);
            s.newDeviceID = s.checkedName = null;
            Enter(s, a);
        }

        static ReturnCode CheckName(State state, string name)
        {
            if (name == null || name.Length < NameMin || name.Length > NameMax) return ReturnCode.E_STRING_INVAILED_LENGTH;
            if (!name.All(char.IsLetterOrDigit)) return ReturnCode.E_STRING_INVAILED;
            if (state.accounts.Any(x => string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase))) return ReturnCode.E_ACCOUNT_DUPLICATED_NAME;
            return ReturnCode.S_SUCCESS;
        }

        /// <summary> Binds the account to the connection and sends its data. </summary>
        static void Enter(Session s, Account a)
        {
            s.account = a;
            a.session = s;
            s.state.accountsByToken[s.token] = a;
            s.Send(PROTOCOL_TYPE.E_LOAD_GAMEINFO, GameInfo(a));
            s.Send(PROTOCOL_TYPE.E_LOAD_MISSION_GROW, GrowthReplies.Load(a));
            s.Send(PROTOCOL_TYPE.E_LOAD_ITEMINFO, ItemInfo(a));
        }

        static Body GameInfo(Account a)
        {
            var b = new Body()
                .I32(a.id).Str(a.name).I32(a.nameChangeCount)
                .I64(a.gold).I64(a.cash).I64(a.mileage)
                .I64(a.exp)
                .I32(a.emblemTID).I32(a.skinTID)
                .I32(a.myClubTP).I32(a.myClubSP)
                .I32(a.challengePoint)
                .I32(0)                                     // championship room: none
                .U8((int)DateTime.Now.DayOfWeek)
                .I32(SecondsToNextHour())                   // condition recovery timer
                .Bool(a.myClubCreated).Bool(a.leagueCreated);
            b.U8(a.auctionInterest.Count);
            foreach (int id in a.auctionInterest) b.I32(id);
            b.U8(0);                                        // game notifications
            ProfileReplies.WriteEquips(b, a);               // emblems and skins besides the defaults
            return ProfileReplies.WriteMastery(b, a);       // mastery points (club, league, role-playing) and skills
        }

        static Body ItemInfo(Account a)
        {
            var b = new Body().I16(a.cards.Count + a.items.Count);
            foreach (Card c in a.cards)
                b.I32(c.itemTID).I32(c.purchaseType).I32(c.trainLevel).Bool(c.isNew).I32(c.trainLevelBeforeReset).I32(c.playerTID);
            foreach (var i in a.items)     // an item's serial is its TID, as the shop and mail replies give it; a timed item's count is its hours left, its period in minutes
                b.I32(i.Key).I32(i.Key).I32(a.itemEnds.ContainsKey(i.Key) ? MinutesLeft(a, i.Key) / 60 : (int)i.Value).U8(a.itemEnds.ContainsKey(i.Key) ? 1 : 0).I32(MinutesLeft(a, i.Key)).I32(0);
            return b.I32(a.patchTID).I32(a.uniformTID);
        }

        /// <summary> The minutes left of an item's period (0 for an item without one). </summary>
        internal static int MinutesLeft(Account a, int item) =>
            a.itemEnds.TryGetValue(item, out DateTime end) ? Math.Max(0, (int)(end - DateTime.Now).TotalMinutes) : 0;

        static int SecondsToNextHour() => 3600 - (int)(DateTime.Now.TimeOfDay.TotalSeconds % 3600);
    }
}
