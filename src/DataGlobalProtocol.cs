/*
 * Routes server packets for the main game connection to per-protocol handlers, and wraps the
 * matching outgoing requests for the rest of the client. Each receive handler passes the reader to
 * Net.GProtocol to parse the packet and get a Net.Result. On success it updates shared singletons
 * such as UserInfo, MyClubManager, MissionManager and QuickMatchManager, and the set-info objects
 * that UI boxes expose, then refreshes or opens those boxes. On failure most handlers show
 * result.GetMessage() in an Ok box next to string 900085. Some replies send a further request
 * whose reply then finishes the UI update: mail receive, mastery reset, daily reward and reset,
 * gift send and growth reward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Manage;
using User;
using Lineup;

/// <summary>
/// The class declares no fields, so everything a handler reads or writes lives in other singletons
/// or in UI set-info objects. Handlers that send a follow-up request go back through
/// Singleton&lt;DataGlobalProtocol&gt;.Inst or call the send method directly.
/// </summary>
public class DataGlobalProtocol : Singleton<DataGlobalProtocol>
{


	/// <summary>
	/// Entry point for PROTOCOL_TYPE packets. It logs every packet, then selects exactly one
	/// handler by type. Handlers that return Net.Result have that value dropped here, so only
	/// callers of the public send methods ever see a result. The two AX and CHX overloads at the
	/// end of the class take the other protocol enums.
	/// </summary>
	public void OnRecvMessage(Net.PROTOCOL_TYPE type, PacketRead reader)
	{
		UnityEngine.Debug.LogFormat("[ Global ] RECV Packet >> {0} !!", type.ToString());

		switch (type)
		{
			case Net.PROTOCOL_TYPE.E_BROADCAST_MESSAGE: 				OnRecv_E_BROADCAST_MESSAGE(reader);				break;
            case Net.PROTOCOL_TYPE.E_BROADCAST_NOTICE:                  OnRecv_E_BROADCAST_NOTICE(reader);              break;
            case Net.PROTOCOL_TYPE.E_GAMENOTI_UPDATE:                   OnRecv_E_GAMENOTI_UPDATE(reader);               break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_MYCLUB:          OnRecv_A_ACCOUNT_PLAYBOARD_MYCLUB(reader);      break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_QUICKMATCH:      OnRecv_A_ACCOUNT_PLAYBOARD_QUICKMATCH(reader);  break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_LEAGUE:          OnRecv_A_ACCOUNT_PLAYBOARD_LEAGUE(reader);      break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_PLAYPATTERN_MYCLUB:        OnRecv_A_ACCOUNT_PLAYPATTERN_MYCLUB(reader);    break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_PLAYPATTERN_QUICKMATCH:    OnRecv_A_ACCOUNT_PLAYPATTERN_QUICKMATCH(reader);break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_PLAYPATTERN_LEAGUE:        OnRecv_A_ACCOUNT_PLAYPATTERN_LEAGUE(reader);    break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_CHANGE_NAME:               OnRecv_A_ACCOUNT_CHANGE_NAME(reader);           break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_EQUIP_SKIN:                OnRecv_A_ACCOUNT_EQUIP_SKIN(reader);            break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_EQUIP_EMBLEM:              OnRecv_A_ACCOUNT_EQUIP_EMBLEM(reader);          break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_GAMEINFO:                  OnRecv_A_ACCOUNT_GAMEINFO(reader);              break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_MASTERY:         OnRecv_A_ACCOUNT_PLAYBOARD_MASTERY(reader);     break;
            case Net.PROTOCOL_TYPE.A_FRIEND_INFO:                       OnRecv_A_FRIEND_INFO(reader);                   break;
            case Net.PROTOCOL_TYPE.A_FRIEND_LIST:                       OnRecv_A_FRIEND_LIST(reader);                   break;
            case Net.PROTOCOL_TYPE.A_FRIEND_REQUEST_RECV_LIST:          OnRecv_A_FRIEND_REQUEST_RECV_LIST(reader);      break;
            case Net.PROTOCOL_TYPE.A_FRIEND_REQUEST_SEND_LIST:          OnRecv_A_FRIEND_REQUEST_SEND_LIST(reader);      break;
            case Net.PROTOCOL_TYPE.A_FRIEND_SEARCH:                     OnRecv_A_FRIEND_SEARCH(reader);                 break;
            case Net.PROTOCOL_TYPE.A_FRIEND_REQUEST_RECV_CONFIRM:       OnRecv_A_FRIEND_REQUEST_RECV_CONFIRM(reader);   break;
            case Net.PROTOCOL_TYPE.A_FRIEND_REQUEST_RECV_DENY:          OnRecv_A_FRIEND_REQUEST_RECV_DENY(reader);      break;
            case Net.PROTOCOL_TYPE.A_FRIEND_REQUEST_SEND:               OnRecv_A_FRIEND_REQUEST_SEND(reader);           break;
            case Net.PROTOCOL_TYPE.A_FRIEND_REQUEST_SEND_CANCEL:        OnRecv_A_FRIEND_REQUEST_SEND_CANCEL(reader);    break;
            case Net.PROTOCOL_TYPE.A_FRIEND_GIFT_SEND:                  OnRecv_A_FRIEND_GIFT_SEND(reader);              break;
            case Net.PROTOCOL_TYPE.A_FRIEND_GIFT_RECV_REWARD:           OnRecv_A_FRIEND_GIFT_RECV_REWARD(reader);       break;
            case Net.PROTOCOL_TYPE.A_FRIEND_REMOVE:                     OnRecv_A_FRIEND_REMOVE(reader);                 break;
            case Net.PROTOCOL_TYPE.A_MISSION_DAILY_INFO:                OnRecv_A_MISSION_DAILY_INFO(reader);            break;
            case Net.PROTOCOL_TYPE.A_MISSION_DAILY_RECV_REWARD:         OnRecv_A_MISSION_DAILY_RECV_REWARD(reader);     break;
            // The enum name here does not match the handler name (RECV_RESET versus RESET), so a
            // search by one name will not find the other.
            case Net.PROTOCOL_TYPE.A_MISSION_DAILY_RECV_RESET:          OnRecv_A_MISSION_DAILY_RESET(reader);           break;
			case Net.PROTOCOL_TYPE.E_MISSION_DAILY_CLEAR:				OnRecv_E_MISSION_DAILY_CLEAR(reader);			break;
            case Net.PROTOCOL_TYPE.A_MISSION_ACHIEVEMENT_INFO:          OnRecv_A_MISSION_ACHIEVEMENT_INFO(reader);       break;
            case Net.PROTOCOL_TYPE.A_MISSION_ACHIEVEMENT_REWARD:        OnRecv_A_MISSION_ACHIEVEMENT_REWARD(reader);    break;
			case Net.PROTOCOL_TYPE.E_MISSION_ACHIEVEMENT_CLEAR:			OnRecv_E_MISSION_ACHIEVEMENT_CLEAR(reader);		break;
			case Net.PROTOCOL_TYPE.E_LOAD_MISSION_GROW:					OnRecv_E_LOAD_MISSION_GROW(reader);				break;
			case Net.PROTOCOL_TYPE.E_PROGRESS_MISSION_GROW:				OnRecv_E_PROGRESS_MISSION_GROW(reader);			break;
            case Net.PROTOCOL_TYPE.A_MISSION_GROW_REWARD:               OnRecv_A_MISSION_GROW_REWARD(reader);           break;
			case Net.PROTOCOL_TYPE.A_MYCLUB_CARD_EXPUP:					OnRecv_A_MYCLUB_CARD_EXPUP(reader);				break;
			case Net.PROTOCOL_TYPE.A_MYCLUB_CARD_TRAINING:				OnRecv_A_MYCLUB_CARD_TRAINING(reader);			break;
			case Net.PROTOCOL_TYPE.A_MYCLUB_CARD_UPGRADE:				OnRecv_A_MYCLUB_CARD_UPGRADE(reader);			break;

			case Net.PROTOCOL_TYPE.A_MYCLUB_CARD_CHANGE_TRAINING:		OnRecv_A_MYCLUB_CARD_CHANGE_TRAINING(reader);	break;
			case Net.PROTOCOL_TYPE.A_MYCLUB_CARD_CHANGE_SKILLPOINT:		OnRecv_A_MYCLUB_CARD_CHANGE_SKILLPOINT(reader);	break;
			case Net.PROTOCOL_TYPE.A_MYCLUB_CARD_SKILL_LEVELUP:			OnRecv_A_MYCLUB_CARD_SKILL_LEVELUP(reader);		break;
            case Net.PROTOCOL_TYPE.A_MYCLUB_CARD_LOCK:                  OnRecv_A_MYCLUB_CARD_LOCK(reader);              break;
            case Net.PROTOCOL_TYPE.A_MYCLUB_CARD_CONDITION_RECOVERY:    OnRecv_A_MYCLUB_CARD_CONDITION_RECOVERY(reader);break;
			case Net.PROTOCOL_TYPE.A_VERSUS_USER_LINEUP:					OnRecv_A_VERSUS_USER_LINEUP(reader);			break;
			case Net.PROTOCOL_TYPE.A_MYCLUB_CARD_RECORD_VERSUS:			OnRecv_A_MYCLUB_CARD_RECORD_VERSUS(reader);		break;
			case Net.PROTOCOL_TYPE.A_MAILITEM_LIST:						OnRecv_A_MAILITEM_LIST(reader);					break;
			case Net.PROTOCOL_TYPE.A_MAILITEM_RECV:						OnRecv_A_MAILITEM_RECV(reader);					break;
			case Net.PROTOCOL_TYPE.A_MAILITEM_DELETE:					OnRecv_A_MAILITEM_DELETE(reader);				break;
			case Net.PROTOCOL_TYPE.A_SHOP_LIST:							OnRecv_A_SHOP_LIST(reader);						break;
			case Net.PROTOCOL_TYPE.A_SHOP_ELEMENT:						OnRecv_A_SHOP_ELEMENT(reader);					break;
			case Net.PROTOCOL_TYPE.A_SHOP_BUY:							OnRecv_A_SHOP_BUY(reader);						break;
			case Net.PROTOCOL_TYPE.E_CARDPACK_OPEN:						OnRecv_E_CARDPACK_OPEN(reader);					break;
			case Net.PROTOCOL_TYPE.A_INVENTORY_ITEM_USE:				OnRecv_A_INVENTORY_ITEM_USE(reader);			break;
			case Net.PROTOCOL_TYPE.A_INVENTORY_ITEM_DELETE:				OnRecv_A_INVENTORY_ITEM_DELETE(reader);			break;
			case Net.PROTOCOL_TYPE.E_ACCOUNT_LOGOUT:					OnRecv_E_ACCOUNT_LOGOUT(reader);				break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_NAMECHECK:                 OnRecv_A_ACCOUNT_NAMECHECK(reader);             break;
            case Net.PROTOCOL_TYPE.A_ACCOUNT_MASTERY_LEVELUP:           OnRecv_A_ACCOUNT_MASTERY_LEVELUP(reader);       break;
            // The enum value is A_MASTERY_PAGE_RESET but the handler carries an ACCOUNT prefix;
            // keep both in mind when renaming.
            case Net.PROTOCOL_TYPE.A_MASTERY_PAGE_RESET:                OnRecv_A_ACCOUNT_MASTERY_PAGE_RESET(reader);    break;
			case Net.PROTOCOL_TYPE.A_QUICKMATCH_EXERCISE_INVITE:		OnRecv_A_QUICKMATCH_EXERCISE_INVITE(reader);	break;
			case Net.PROTOCOL_TYPE.E_QUICKMATCH_EXERCISE_INVITE:		OnRecv_E_QUICKMATCH_EXERCISE_INVITE(reader);	break;
			case Net.PROTOCOL_TYPE.A_QUICKMATCH_EXERCISE_ANSWER:		OnRecv_A_QUICKMATCH_EXERCISE_ANSWER(reader);	break;
			case Net.PROTOCOL_TYPE.E_QUICKMATCH_EXERCISE_ANSWER:		OnRecv_E_QUICKMATCH_EXERCISE_ANSWER(reader);	break;
			case Net.PROTOCOL_TYPE.A_QUICKMATCH_EXERCISE_INVITE_DENY:	OnRecv_A_QUICKMATCH_EXERCISE_INVITE_DENY(reader);break;
			case Net.PROTOCOL_TYPE.E_QUICKMATCH_EXERCISE_INVITE_DENY:	OnRecv_E_QUICKMATCH_EXERCISE_INVITE_DENY(reader);break;
			case Net.PROTOCOL_TYPE.E_MATCH_MATCHING:					OnRecv_E_MATCH_MATCHING(reader);				break;

			case Net.PROTOCOL_TYPE.E_CHAMP_INVITE:						OnRecv_E_CHAMP_INVITE(reader);					break;
			case Net.PROTOCOL_TYPE.A_CHAMP_JOININFO:					OnRecv_A_CHAMP_JOININFO(reader);				break;
			// Any type not listed only produces a warning and the reader is never consumed. A new
			// protocol needs both a case here and a handler method before its data is read.
			default:
				UnityEngine.Debug.LogWarning("##Network : " + type.ToString());
				break;
		}
	}


	/// <summary>
	/// GProtocol reads a single reason byte into type. Reason 0 and reason 1 each open an Ok box
	/// with their own string, paired with string 900085. Any other value is parsed but shows
	/// nothing.
	/// </summary>
	public void OnRecv_E_ACCOUNT_LOGOUT(PacketRead reader)
	{
        byte type = 0;
		Net.GProtocol.OnRecv_E_ACCOUNT_LOGOUT(reader, out type);

        switch (type)
        {
            case 0: 
                MessageBoxUI.Open(MsgType.Ok, null, Utility.GetString(999905), Utility.GetString(900085));
                break;
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, Utility.GetString(999906), Utility.GetString(900085));
                break;
        }
	}


	/// <summary>
	/// All parsing and display for broadcast messages happen inside GProtocol; this class refreshes
	/// nothing afterwards.
	/// </summary>
	public void OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_BROADCAST_MESSAGE(reader);
	}



    public void OnRecv_E_BROADCAST_NOTICE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_BROADCAST_NOTICE(reader);
    }



    /// <summary>
    /// The enum is narrowed to a byte for the wire, so GameNotiType values must lie in 0..255 or
    /// they wrap.
    /// </summary>
    public void OnSend_N_GAMENOTI_UPDATE(GameNotiType notiType)
    {
        Net.GProtocol.OnSend_N_GAMENOTI_UPDATE((byte)notiType);
    }


    /// <summary>
    /// GProtocol stores the new notification state first. Both refresh calls come after it so the
    /// icon manager and the top bar read the updated state rather than the old one.
    /// </summary>
    public void OnRecv_E_GAMENOTI_UPDATE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_GAMENOTI_UPDATE(reader);

        GameNotiIconUIManager.Inst.Refresh();

        MainTopUI.RefreshNoti(); 
    }



    // Send / Recv GAME_INFO MY CLUB
    public Net.Result OnSend_R_ACCOUNT_PLAYBOARD_MYCLUB(int gameIndex)
    {
		// Returns the send result so the caller can tell whether the request actually went out.
		return Net.GProtocol.OnSend_R_ACCOUNT_PLAYBOARD_MYCLUB(gameIndex);
    }
    /// <summary>
    /// The set-info object comes from UserInfoBoxUI, and GProtocol writes team TID, overall, season
    /// and versus straight into its fields through ref. The box is redrawn only when the parse
    /// succeeds. The four PLAYBOARD and PLAYPATTERN handlers below follow the same pattern and
    /// differ only in the fields they fill.
    /// </summary>
    Net.Result OnRecv_A_ACCOUNT_PLAYBOARD_MYCLUB(PacketRead reader)
    {
        UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_PLAYBOARD_MYCLUB(
		reader,
		ref setInfo.myClubTeamTID,
		ref setInfo.myClubTeamOverall,
		ref setInfo.season,
		ref setInfo.versus
		);

        if (result.isOK)
        {
            UserInfoBoxUI.Refresh();
        }

        return result;
    }



    // Send / Recv GAME_INFO ONLINE
    public Net.Result OnSend_R_ACCOUNT_PLAYBOARD_QUICKMATCH(int gameIndex)
    {
        return Net.GProtocol.OnSend_R_ACCOUNT_PLAYBOARD_QUICKMATCH(gameIndex);
    }
    /// <summary>
    /// Fills only the quick-match win/loss/draw field of the shared info-box data.
    /// </summary>
    Net.Result OnRecv_A_ACCOUNT_PLAYBOARD_QUICKMATCH(PacketRead reader)
    {
        UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_PLAYBOARD_QUICKMATCH(
         reader,
         ref setInfo.quickMatchWLD
         );

        if (result.isOK)
        {
            UserInfoBoxUI.Refresh();
        }

        return result;
    }



    // Send / Recv GAME_INFO LEAGUE
    public Net.Result OnSend_R_ACCOUNT_PLAYBOARD_LEAGUE(int gameIndex)
    {
        return Net.GProtocol.OnSend_R_ACCOUNT_PLAYBOARD_LEAGUE(gameIndex);
    }
    /// <summary>
    /// Fills only the league field of the shared info-box data before the refresh.
    /// </summary>
    Net.Result OnRecv_A_ACCOUNT_PLAYBOARD_LEAGUE(PacketRead reader)
    {
        UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_PLAYBOARD_LEAGUE(
             reader,
             ref setInfo.league
             );

        if (result.isOK)
        {
            UserInfoBoxUI.Refresh();
        }

        return result;
    }

    // Send / Recv PLAYPATTERN MY CLUB
    public Net.Result OnSend_R_ACCOUNT_PLAYPATTERN_MYCLUB(int gameIndex)
    {
        return Net.GProtocol.OnSend_R_ACCOUNT_PLAYPATTERN_MYCLUB(gameIndex);
    }
    /// <summary>
    /// Writes the creation flag into the nested account object as well as the my-club record, so
    /// both parts of the box change together.
    /// </summary>
    Net.Result OnRecv_A_ACCOUNT_PLAYPATTERN_MYCLUB(PacketRead reader)
    {
        UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_PLAYPATTERN_MYCLUB(
             reader, 
             ref setInfo.account.isMyClubCreate,
             ref setInfo.myClubRecord
             );

        if (result.isOK)
        {
            UserInfoBoxUI.Refresh();
        }
        return result;
    }
    
    // Send / Recv PLAYPATTERN QUICKMATCH
    public Net.Result OnSend_R_ACCOUNT_PLAYPATTERN_QUICKMATCH(int gameIndex)
    {
        return Net.GProtocol.OnSend_R_ACCOUNT_PLAYPATTERN_QUICKMATCH(gameIndex);
    }
    /// <summary>
    /// Fills only the quick-match record of the shared info-box data.
    /// </summary>
    Net.Result OnRecv_A_ACCOUNT_PLAYPATTERN_QUICKMATCH(PacketRead reader)
    {
        UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_PLAYPATTERN_QUICKMATCH(
         reader,
         ref setInfo.quickMatchRecord
         );

        if (result.isOK)
        {
            UserInfoBoxUI.Refresh();
        }

        return result;
    }

    // Send / Recv PLAYPATTERN LEAGUE
    public Net.Result OnSend_R_ACCOUNT_PLAYPATTERN_LEAGUE(int gameIndex)
    {
        return Net.GProtocol.OnSend_R_ACCOUNT_PLAYPATTERN_LEAGUE(gameIndex);
    }
    /// <summary>
    /// Writes the league creation flag into the nested account object together with the league
    /// record.
    /// </summary>
    Net.Result OnRecv_A_ACCOUNT_PLAYPATTERN_LEAGUE(PacketRead reader)
    {
        UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_PLAYPATTERN_LEAGUE(
         reader,
         ref setInfo.account.isLeagueCreate,
         ref setInfo.leagueRecord
         );

        if (result.isOK)
        {
            UserInfoBoxUI.Refresh();
        }

        return result;
    }


    // Send / Recv GAMEINFO
    public Net.Result OnSend_R_ACCOUNT_GAMEINFO(int gameIndex)
    {
        return Net.GProtocol.OnSend_R_ACCOUNT_GAMEINFO(gameIndex);
    }
    /// <summary>
    /// Unlike the PLAYBOARD and PLAYPATTERN handlers, this one calls Active with the filled
    /// set-info instead of Refresh. It is therefore the reply that brings the user info box up,
    /// filling account, versus and challenge info in one pass.
    /// </summary>
    Net.Result OnRecv_A_ACCOUNT_GAMEINFO(PacketRead reader)
    {
        UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_GAMEINFO(
            reader,
            ref setInfo.account,
            ref setInfo.versus,
            ref setInfo.challengeInfo
            );

        if (result.isOK)
        {
            UserInfoBoxUI.Active(setInfo);
        }

        return result;
    }

    // Send / Recv ACCOUNT NAME_CHECK
    public void OnSend_R_ACCOUNT_NAMECHECK(string accountName)
    {
        Net.GProtocol.OnSend_R_ACCOUNT_NAMECHECK(accountName);
    }
    /// <summary>
    /// No isOK branch here. The name change box receives the raw return code and decides what to
    /// show for every outcome, success included.
    /// </summary>
    void OnRecv_A_ACCOUNT_NAMECHECK(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_NAMECHECK(reader);
        UserNameChangeBoxUI.Refresh(result.returnCode);
    }

    // Send / Recv ACCOUNT CHANGE_NAME
    public void OnSend_R_ACCOUNT_CHANGE_NAME(string accountName)
    {
        Net.GProtocol.OnSend_R_ACCOUNT_CHANGE_NAME(accountName);
    }
	/// <summary>
	/// On success the new name is copied from UserInfo into the info box's account data. Whatever
	/// UserInfo holds after the parse is therefore what the box shows. The null check covers the
	/// case where the info box has no set-info at all.
	/// </summary>
	void OnRecv_A_ACCOUNT_CHANGE_NAME(PacketRead reader)
	{
        Net.Result rst = Net.GProtocol.OnRecv_A_ACCOUNT_CHANGE_NAME(reader);

        if(rst.isOK)
        {
            UserNameChangeBoxUI.Close();
            MainTopUI.Refresh();

            UserInfoBoxUI.SetInfo info = UserInfoBoxUI.GetSetInfo();
            if(info != null)
            {
                info.account.accountName = Singleton<UserInfo>.Inst.accountName;
                UserInfoBoxUI.Refresh();
            }

            MessageBoxUI.Open(MsgType.Ok, 928022);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                , null
                , rst.GetMessage()
                , Utility.GetString(900085));
        }
	}

    // Send / Recv ACCOUNT CHANGE_SKIN
    public void OnSend_R_ACCOUNT_EQUIP_SKIN(int uiSkinTID)
    {
        Net.GProtocol.OnSend_R_ACCOUNT_EQUIP_SKIN(uiSkinTID);
    }
    /// <summary>
    /// After a successful equip, the skin TID is taken from UserInfo rather than from the packet.
    /// The info box and the top bar are then both refreshed so each shows the new skin.
    /// </summary>
    void OnRecv_A_ACCOUNT_EQUIP_SKIN(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_EQUIP_SKIN(reader);

        if (result.isOK)
        {
            UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();
            
            setInfo.skinTID = Singleton<UserInfo>.Inst.accountSkinTID;
            
            UserInfoBoxUI.Refresh();

            MainTopUI.Refresh();
        }
    }

    // Send / Recv ACCOUNT CHANGE_EMBLEM
    public void OnSend_R_ACCOUNT_EQUIP_EMBLEM(int emblemTID)
    {
        Net.GProtocol.OnSend_R_ACCOUNT_EQUIP_EMBLEM(emblemTID);
    }
    /// <summary>
    /// Same flow as the skin handler: the emblem TID is read back from UserInfo into the info-box
    /// data and both UIs are refreshed.
    /// </summary>
    void OnRecv_A_ACCOUNT_EQUIP_EMBLEM(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_ACCOUNT_EQUIP_EMBLEM(reader);

        if (result.isOK)
        {
            UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

            setInfo.emblemTID = Singleton<UserInfo>.Inst.emblemTID;

            UserInfoBoxUI.Refresh();

            MainTopUI.Refresh();
        }
    }

    // Send / Recv MASTERY PLAYBOARD
    public void OnSend_R_ACCOUNT_PLAYBOARD_MASTERY(int gameIndex)
    {
        Net.GProtocol.OnSend_R_ACCOUNT_PLAYBOARD_MASTERY(gameIndex);
    }
    /// <summary>
    /// The parse goes through the GProtocol method named OnSend_A_ACCOUNT_PLAYBOARD_MASTERY even
    /// though this is a receive. The full mastery info is cached in UserInfo's MasteryManager. The
    /// mastery panel is refreshed only when both the info box and its MasteryUI exist, so the cache
    /// is updated even with no panel open.
    /// </summary>
    void OnRecv_A_ACCOUNT_PLAYBOARD_MASTERY(PacketRead reader)
    {
        Mastery.InfoCacheData info;
        Net.Result result = Net.GProtocol.OnSend_A_ACCOUNT_PLAYBOARD_MASTERY(reader, out info);

        if (result.isOK)
        {
            User.MasteryManager mgr = Singleton<UserInfo>.Inst.masteryMgr;
            mgr.CacheMasteryInfo(info);
            if (null != UserInfoBoxUI.inst && null != UserInfoBoxUI.inst.MasteryUI)
            {
                UserInfoBoxUI.inst.MasteryUI.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                     , null
                     , result.GetMessage()
                     , Utility.GetString(900085));
        }
    }

    // Send / Recv MASTERY LEVELUP
    public void OnSend_R_ACCOUNT_MASTERY_LEVELUP(int gameIndex, int masterySkillTID, int level)
    {
        Net.GProtocol.OnSend_R_ACCOUNT_MASTERY_LEVELUP(gameIndex, masterySkillTID, level);
    }
    /// <summary>
    /// After a successful level-up, the mastery whose list TID equals cache.masteryTID is moved to
    /// nextMasteryLevel. A mastery that is not found is skipped. The remaining points are then
    /// cached from the first three entries of arr_masteryPoint, so the array must hold at least
    /// three values. The panel is refreshed through UserInfoBoxUI.inst directly.
    /// </summary>
    void OnRecv_A_ACCOUNT_MASTERY_LEVELUP(PacketRead reader)
    {
        Mastery.LevelupCacheData cache;
        Net.Result result = Net.GProtocol.OnSend_A_ACCOUNT_MASTERY_LEVELUP(reader, out cache);

        if (result.isOK)
        {
            User.MasteryManager mgr = Singleton<UserInfo>.Inst.masteryMgr;

            Mastery.MasteryBase mb = mgr.GetMastery(a => a.listData.TID == cache.masteryTID);
            if (null != mb)
            {
                mb.LevelUp(cache.nextMasteryLevel);
            }
            mgr.CacheRemainPoint(
                cache.arr_masteryPoint[0]
                , cache.arr_masteryPoint[1]
                , cache.arr_masteryPoint[2]
                );

            UserInfoBoxUI.inst.MasteryUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                , null
                , result.GetMessage()
                , Utility.GetString(900085));
        }
    }

    // Send / Recv MASTERY PAGE_RESET
    public void OnSend_R_ACCOUNT_MASTERY_PAGE_RESET(int masteryType)
    {
        Net.GProtocol.OnSend_R_ACCOUNT_MASTERY_PAGE_RESET(masteryType);
    }
    /// <summary>
    /// On success the reset cost is first applied to the user's money and the top bar is redrawn.
    /// The remaining points are then cached from the reply. Finally the full mastery board is
    /// requested again with index 0. The mastery panel is redrawn by
    /// OnRecv_A_ACCOUNT_PLAYBOARD_MASTERY when that reply arrives, not here.
    /// </summary>
    void OnRecv_A_ACCOUNT_MASTERY_PAGE_RESET(PacketRead reader)
    {
        Mastery.ResetCacheData cache;
        Net.Result result = Net.GProtocol.OnSend_R_ACCOUNT_MASTERY_PAGE_RESET(reader, out cache);

        if (result.isOK)
        {
            Singleton<UserInfo>.Inst.SetMoney(cache.costType, cache.costValue);
            MainTopUI.Refresh();
            Singleton<UserInfo>.Inst.masteryMgr.CacheRemainPoint(cache);

            Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_PLAYBOARD_MASTERY(0);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                , null
                , result.GetMessage()
                , Utility.GetString(900085));
        }
    }

    #region [Mail]

	/// <summary>
	/// Requests one page of mail: mailCount entries starting from mailIndex. The mail receive
	/// handler also calls this to top up the list after mails are removed.
	/// </summary>
	public void OnSend_R_MAILITEM_LIST(int mailIndex, int mailCount)
	{
		Net.GProtocol.OnSend_R_MAILITEM_LIST(mailIndex, mailCount);
	}
	/// <summary>
	/// Each Net.MailData becomes a MailBox.MailData appended to setInfo.lstMail. Pages accumulate
	/// rather than replacing earlier ones. A card TID above zero wins over an item TID. For
	/// example, cardTID 0 with itemTID 5 and count 3 calls SetItem(5, 3, remainSec). When both are
	/// zero, neither setter runs and only UID, type and remaining seconds are set.
	/// </summary>
	void OnRecv_A_MAILITEM_LIST(PacketRead reader)
	{
        Net.MailListData listData = null;

        Net.Result result = Net.GProtocol.OnRecv_A_MAILITEM_LIST(reader, out listData);

        if (result.isOK)
        {
            MailInvenBox.SetInfo setInfo = MailInvenBoxUI.GetSetInfo();

            if(listData != null && setInfo != null)
            {
                setInfo.maxMailCount = listData.maxMailCount;

                for (int i = 0; i < listData.mailDatas.Count; i++)
                {
                    Net.MailData data = listData.mailDatas[i];

                    MailBox.MailData md = new MailBox.MailData();
                    md.mailUID = data.mailUID;
                    md.mailType = data.mailType;

                    if(0 < listData.mailDatas[i].cardTID)
                    {
                        md.SetCard(data.itemTID, data.cardTID, data.remainSec);
                    }
                    else if(0 < data.itemTID)
                    {
                        md.SetItem(data.itemTID, data.itemCount, data.remainSec);
                    }

                    md.remainSec = listData.mailDatas[i].remainSec;

                    setInfo.lstMail.Add(md);
                }
            }

            // The box is activated on every successful reply, including pages that added no
            // entries.
            MailInvenBoxUI.Active(setInfo);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                , null
                , result.GetMessage()
                , Utility.GetString(900085));
        }
	}

	public void OnSend_R_MAILITEM_RECV(int mailUID)
	{
		Net.GProtocol.OnSend_R_MAILITEM_RECV(mailUID);
	}

    /// <summary>
    /// Batch form of the single receive above; both are answered by the same A_MAILITEM_RECV
    /// handler.
    /// </summary>
    public void OnSend_R_MAILITEM_RECV_ALL(List<int> mailUIDs)
    {
        Net.GProtocol.OnSend_R_MAILITEM_RECV_ALL(mailUIDs);
    }

    /// <summary>
    /// Money views are refreshed before the null checks, so currency updates even when there is no
    /// mail box data to update. At most three received items go into the popup's ItemUnits. Every
    /// item and card is logged, including those not shown.
    /// </summary>
    void OnRecv_A_MAILITEM_RECV(PacketRead reader)
    {
        Net.MailRecvData recvData = null;

        Net.Result result = Net.GProtocol.OnRecv_A_MAILITEM_RECV(reader, out recvData);

        if (result.isOK)
        {
            MainTopUI.Refresh();
            MainMenuScene.RefreshMoney();

            if (recvData == null)
            {
                return;
            }

            MailInvenBox.SetInfo setInfo = MailInvenBoxUI.GetSetInfo();

            if (setInfo == null)
            {
                return;
            }

            ItemUnits itemUnits = new ItemUnits();
            
            for(int i = 0; i < recvData.items.Count; ++i)
            {
                if(recvData.items[i] != null)
                {
                    if(itemUnits.count < 3)
                    {
                        itemUnits.Add(new ItemUnitEx(recvData.items[i].itemData.TID, recvData.items[i].itemCount));
                    }

                    UnityEngine.Debug.LogErrorFormat("[ MAIL BOX ] RECV ITEM >>[ {0} x{1} ]", recvData.items[i].itemData.itemName, recvData.items[i].itemCount);
                }
            }

            for(int i = 0; i < recvData.cards.Count; ++i)
            {
                if(recvData.cards[i] != null)
                {
                    UnityEngine.Debug.LogErrorFormat("[ MAIL BOX ] RECV CARD >> [ '{0} {1} ]", recvData.cards[i].year % 100, recvData.cards[i].name);
                }
            }

            string tip = null;

            // The popup text depends on whether any mail failed. For example, 5 mails requested
            // with 3 successes and 2 failures formats string 980031 with 5 and 3. With no
            // failures, the plain string 980030 is used.
            if (0 < recvData.failedMails.Count)
            {
                tip = Utility.GetStringFormat(980031, recvData.totalCount, recvData.successMails.Count);
            }
            else
            {
                tip = Utility.GetString(980030);
            }

            if(false == string.IsNullOrEmpty(tip))
            {
                MessageBoxUI.Open(MsgType.Ok, null, itemUnits, tip, null, null, null);
            }

            // The reset flag and the cleared selection make the box rebuild its rows. After that,
            // only the mails the server reported as successful are removed.
            setInfo.isResetList = true;
            setInfo.selectedMail.Clear();
                    
            foreach(int successMailUID in recvData.successMails)
            {
                setInfo.RemoveMail(successMailUID);
            }

            // Tops the list back up to reqMailCount, capped by the mails the server still holds.
            // For example, reqMailCount 20 with 17 left after removal needs 3; if remainMailCount
            // is 2, only 2 are requested from lastMailIndex. In that case the box is activated by
            // OnRecv_A_MAILITEM_LIST when the page arrives, not here.
            if (false == setInfo.isLastMail && setInfo.lstMail.Count < setInfo.reqMailCount)
            {
                int recvCount = setInfo.reqMailCount - setInfo.lstMail.Count;
                recvCount = UnityEngine.Mathf.Min(recvCount, setInfo.remainMailCount);

                OnSend_R_MAILITEM_LIST(setInfo.lastMailIndex, recvCount);
            }
            else
            {
                MailInvenBoxUI.Active(setInfo);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                , null
                , result.GetMessage()
                , Utility.GetString(900085));
        }
    }

    public void OnSend_R_MAILITEM_DELETE(int mailUID)
    {
        Net.GProtocol.OnSend_R_MAILITEM_DELETE(mailUID);
    }
    /// <summary>
    /// Removes each deleted UID from the box data and redraws with the reset flag set. Unlike
    /// receive, no further page is requested to fill the gap.
    /// </summary>
    void OnRecv_A_MAILITEM_DELETE(PacketRead reader)
    {
        Net.MailDelData delData = null;

        Net.Result result = Net.GProtocol.OnRecv_A_MAILITEM_DELETE(reader, out delData);

        if(result.isOK)
        {
            if(delData == null)
            {
                return;
            }

            MailInvenBox.SetInfo setInfo = MailInvenBoxUI.GetSetInfo();

            if(setInfo == null)
            {
                return;
            }

            for(int i = 0; i < delData.mails.Count; ++i)
            {
                setInfo.RemoveMail(delData.mails[i]);
            }

            setInfo.isResetList = true;

            MailInvenBoxUI.Active(setInfo);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                , null
                , result.GetMessage()
                , Utility.GetString(900085));
        }
    }

    #endregion

    #region [Shop]

    /// <summary>
    /// The category is narrowed to a byte, so values above 255 wrap.
    /// </summary>
    public void OnSend_R_SHOP_LIST(int category)
    {
        Net.GProtocol.OnSend_R_SHOP_LIST((byte)category);
    }
    /// <summary>
    /// The parsed shop data is kept inside GProtocol's side of the code. This handler only
    /// activates ShopBoxUI on success.
    /// </summary>
    void OnRecv_A_SHOP_LIST(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_SHOP_LIST(reader);

        if (result.isOK)
        {
            ShopBoxUI.Active();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
            , null
            , result.GetMessage()
            , Utility.GetString(900085));
        }
    }

    public void OnSend_R_SHOP_ELEMENT(int shopLinkID)
    {
        Net.GProtocol.OnSend_R_SHOP_ELEMENT(shopLinkID);
    }
    /// <summary>
    /// The detail box opens only when the reply carries goods data and the detail box has set-info.
    /// Its buy action is wired to ShopManager.OnBuyProcess, so purchases from that box start in the
    /// manager.
    /// </summary>
    void OnRecv_A_SHOP_ELEMENT(PacketRead reader)
    {
        GoodsData goodsData = null;

        Net.Result result = Net.GProtocol.OnRecv_A_SHOP_ELEMENT(reader, ref goodsData);

        if (result.isOK)
        {
            if (goodsData != null)
            {
                ShopBox.DetailInfo setInfo = ShopDetailBoxUI.GetSetInfo();

                if (setInfo == null)
                {
                    return;
                }

                setInfo.goodsData = goodsData;
                setInfo.onBuy = Singleton<ShopManager>.Inst.OnBuyProcess;

                ShopDetailBoxUI.Open(setInfo);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
            , null
            , result.GetMessage()
            , Utility.GetString(900085));
        }
    }

    /// <summary>
    /// The goods index is narrowed to a byte for the wire.
    /// </summary>
    public void OnSend_R_SHOP_BUY(int shopUID, int index)
    {
        Net.GProtocol.OnSend_R_SHOP_BUY(shopUID, (byte)index);
    }
    /// <summary>
    /// isOK holds for several server codes, so the branch below refines the outcome. S_SUCCESS
    /// shows the reward box unless a card pack was opened. For the two inventory codes, items did
    /// not go straight to the player: one flags CardOpenFX as having remaining cards, the other
    /// shows string 990714. Any other OK code only gets the refreshes above.
    /// </summary>
    void OnRecv_A_SHOP_BUY(PacketRead reader)
    {
        Net.ShopBuyList buyList = null;

        Net.Result result = Net.GProtocol.OnRecv_A_SHOP_BUY(reader, out buyList);

        if (result.isOK)
        {
            MainTopUI.Refresh();
            MainMenuScene.RefreshMoney();

            ShopDetailBoxUI.Close();

            UserInfoBoxUI.Refresh();

            switch ((Net.ReturnCode)result.server)
            {
                case Net.ReturnCode.S_SUCCESS:
                    if (false == buyList.isPackOpen)
                    {
                        // Zero or negative amounts are passed as -1 so the box leaves that
                        // currency out. For example, getGold 0 becomes -1 while getCash 300 stays
                        // 300.
                        MessageBoxUI.Open(MsgType.Ok, null, buyList.getItems, Utility.GetString(990710),
                            0 >= buyList.getGold ? -1 : buyList.getGold,
                            0 >= buyList.getCash ? -1 : buyList.getCash,
                            0 >= buyList.getMileage ? -1 : buyList.getMileage);
                    }
                    break;
                case Net.ReturnCode.S_PLAYER_IS_INVEN_RECV:
                    CardOpenFX.SetRemain(true);
                    break;
                case Net.ReturnCode.S_PLAYER_IS_INVEN_RECV_ALL:
                    MessageBoxUI.Open(MsgType.Ok, 990714);
                    break;
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                , null
                , result.GetMessage()
                , Utility.GetString(900085));
        }
    }

    /// <summary>
    /// This event carries no Net.Result. The card reveal effect plays, and RefreshUI.Refresh(0)
    /// runs, only when the parsed list has at least one card.
    /// </summary>
    void OnRecv_E_CARDPACK_OPEN(PacketRead reader)
    {
        Net.CardPackOpen cardPackOpen = null;

        Net.GProtocol.OnRecv_E_CARDPACK_OPEN(reader, out cardPackOpen);

        if(cardPackOpen.cardList != null 
            && 0 < cardPackOpen.cardList.Count)
        {
            CardOpenFX.Open(cardPackOpen.cardList);

            RefreshUI.Refresh(0);
        }
    }

    #endregion



    #region [Inventory]


	public void OnSend_R_INVENTORY_ITEM_USE(int itemUID, int itemCount)
	{
		Net.GProtocol.OnSend_R_INVENTORY_ITEM_USE(itemUID, itemCount);
	}
	/// <summary>
	/// Top bar and mail/inventory box are refreshed on every success. The popup counts the used
	/// items: more than one formats 980024 with the item name and count, for example 3 gives
	/// 980024(name, 3). A single use formats 980025 with the name only. Items without table data
	/// show nothing.
	/// </summary>
	void OnRecv_A_INVENTORY_ITEM_USE(PacketRead reader)
	{
        Net.ItemUseData itemUseData = null;

        Net.Result result = Net.GProtocol.OnRecv_A_INVENTORY_ITEM_USE(reader, out itemUseData);

        if (result.isOK)
        {
            MainTopUI.Refresh();

            MailInvenBoxUI.RefreshBox();

            // 오픈류 아이템일 경우 사용 성공 팝업을 하지 않는다. ( 오픈 연출 Panel 이 뜸 )
            if(0 < itemUseData.useItemTID && false == itemUseData.isOpen)
            {
                ItemData itemData = ItemTBL.GetData(itemUseData.useItemTID);
                if (itemData != null)
                {
                    if (1 < itemUseData.useItemCount)
                    {
                        string tip = Utility.GetStringFormat(980024, itemData.itemName, itemUseData.useItemCount);
                        MessageBoxUI.Open(MsgType.Ok, tip);
                    }
                    else
                    {
                        string tip = Utility.GetStringFormat(980025, itemData.itemName);
                        MessageBoxUI.Open(MsgType.Ok, tip);
                    }
                }
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                , null
                , result.GetMessage()
                , Utility.GetString(900085));
        }
	}

	public void OnSend_R_INVENTORY_ITEM_DELETE(int invenUID)
	{
		Net.GProtocol.OnSend_R_INVENTORY_ITEM_DELETE(invenUID);
	}
	/// <summary>
	/// The deleted inventory UID is parsed and then dropped; no UI is refreshed from this reply.
	/// </summary>
	void OnRecv_A_INVENTORY_ITEM_DELETE(PacketRead reader)
	{
        int invenUID = 0;

        Net.GProtocol.OnRecv_A_INVENTORY_ITEM_DELETE(reader, out invenUID);
	}
	#endregion [Inventory]




	#region [MyClub ]


	public void OnSend_R_MYCLUB_CARD_EXPUP(int cardUID, int type) {
		Net.GProtocol.OnSend_R_MYCLUB_CARD_EXPUP(cardUID, type);
	}
	/// <summary>
	/// On success the detail box, if open, switches to the Training view and runs its exp-up
	/// refresh. The promote-training sub-scene gets the same refresh. The `as` cast yields null
	/// outside MyClubScene, so other scenes skip that part.
	/// </summary>
	void OnRecv_A_MYCLUB_CARD_EXPUP(PacketRead reader) {
		Net.Result result = Net.GProtocol.OnRecv_A_MYCLUB_CARD_EXPUP(reader);

		if (result.isOK) {

			MainTopUI.Refresh();
			MainMenuScene.RefreshMoney();

			if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI)) {
				PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
				setInfo.currType = PlayerDetailBoxUI.UIType.Training;
				PlayerDetailBoxUI.Refresh_ExpUp(setInfo);
			}

			MyClubScene scene = AppScene.scene as MyClubScene;
            if (null != scene)
            {
                switch (scene.sceneMgr.currentScene)
                {
                    case MyClubSubScene.Type.PromoteTraining:
                        {
                            MyClubPromoteTrainingScene subScene = scene.sceneMgr.GetCurrentScene<
                             MyClubPromoteTrainingScene>(MyClubSubScene.Type.PromoteTraining);
                            if (null != subScene)
                            {
                                subScene.Refresh_ExpUp();
                            }
                        }
                        break;
                }
            }
            
		}
		else {
			MessageBoxUI.Open(MsgType.Ok
				, null
				, result.GetMessage()
				, Utility.GetString(900085));
		}
	}

	/// <summary>
	/// stat and detailStat travel as single bytes.
	/// </summary>
	public void OnSend_R_MYCLUB_CARD_TRAINING(int cardUID, int type, byte stat, byte detailStat) {
		Net.GProtocol.OnSend_R_MYCLUB_CARD_TRAINING(cardUID, type, stat, detailStat);
	}
	/// <summary>
	/// The trained card is looked up in the roster after the parse. If the detail box or the match
	/// exp box is open and the card is no longer in the roster, that box is closed and the handler
	/// returns. In that case the scene refreshes and the result popup below never run.
	/// </summary>
	void OnRecv_A_MYCLUB_CARD_TRAINING(PacketRead reader) {
		Net.CardTrainingResult trainingResult = new Net.CardTrainingResult();
		Net.Result result = Net.GProtocol.OnRecv_A_MYCLUB_CARD_TRAINING(reader, ref trainingResult);

		if (result.isOK) {
			MainTopUI.Refresh();
			MainMenuScene.RefreshMoney();

			PlayerBase pBase = Singleton<MyClubManager>.Inst.roster.FindCard(trainingResult.cardUID);

			if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI)) {
				if (pBase == null) {
					PlayerDetailBoxUI.Close();
					return;
				}
				else {
					// The detail box's own training result is reset before the four fields are
					// copied, so values from an earlier training cannot remain in it.
					PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
					setInfo.pBase = pBase;
					setInfo.currType = PlayerDetailBoxUI.UIType.Training;
					setInfo.trainingResult.Reset();
					setInfo.trainingResult.trainingType = trainingResult.trainingType;
					setInfo.trainingResult.detailStat = trainingResult.detailStat;
					setInfo.trainingResult.prevStat = trainingResult.prevStat;
					setInfo.trainingResult.currStat = trainingResult.currStat;
					PlayerDetailBoxUI.Refresh(setInfo);
				}
			}
			if (MainUI.IsActiveUI(UI.MatchExpBoxUI)) {
				if (pBase == null) {
					MatchExpBoxUI.Close();
					return;
				}
				else {
					MatchExpBoxUI.Refresh_Training(pBase);
				}
			}
            MyClubScene scene = AppScene.scene as MyClubScene;
            if (null != scene)
            {
                switch (scene.sceneMgr.currentScene)
                {
                    case MyClubSubScene.Type.TeamManageLineup:
                        {
                            TeamManageLineupScene subScene = scene.sceneMgr.GetCurrentScene<
                                TeamManageLineupScene>(MyClubSubScene.Type.TeamManageLineup);
                            if (null != subScene)
                            {
                                subScene.Refresh();
                            }
                        }
                        break;
                    case MyClubSubScene.Type.PromoteTraining:
                        {
                            MyClubPromoteTrainingScene subScene = scene.sceneMgr.GetCurrentScene<
                                    MyClubPromoteTrainingScene>(MyClubSubScene.Type.PromoteTraining);
                            if (null != subScene)
                            {
                                subScene.Refresh();
                            }
                        }
                        break;
                }
            }

			// A break shows fixed strings 930222 and 930221. Otherwise a fresh TrainingResult is
			// built from the packet so GetSuccessString can describe the stat change for the card.
			if (trainingResult.isBreak) {
				MessageBoxUI.Open(MsgType.Ok, null, Utility.GetString(930222), Utility.GetString(930221));
			}
			else {
				PlayerDetailBoxUI.TrainingResult trainingResult2 =
					new PlayerDetailBoxUI.TrainingResult();
				trainingResult2.trainingType = trainingResult.trainingType;
				trainingResult2.detailStat = trainingResult.detailStat;
				trainingResult2.prevStat = trainingResult.prevStat;
				trainingResult2.currStat = trainingResult.currStat;
				MessageBoxUI.Open(MsgType.Ok
					, null
					, trainingResult2.GetSuccessString(pBase)
					, Utility.GetString(930220));
			}
		}
		else {
			MessageBoxUI.Open(MsgType.Ok
				, null
				, result.GetMessage()
				, Utility.GetString(900085));
		}
	}


	/// <summary>
	/// type chooses the conversion kind and lstUIDs lists the cards to convert into training
	/// points.
	/// </summary>
	public void OnSend_R_MYCLUB_CARD_CHANGE_TRAINING(int type, List<int> lstUIDs) {
		Net.GProtocol.OnSend_R_MYCLUB_CARD_CHANGE_TRAINING(type, lstUIDs);
	}
	/// <summary>
	/// The message is built before the loop that removes cards, because FindCard looks up the first
	/// target in the roster and would miss it once it is removed. totalPoint is the MyClubTP
	/// balance read from UserInfo after the parse.
	/// </summary>
	void OnRecv_A_MYCLUB_CARD_CHANGE_TRAINING(PacketRead reader) {
		List<int> lstTargetCard = new List<int>();
		int usedPoint = 0;
		Net.Result result = Net.GProtocol.OnRecv_A_MYCLUB_CARD_CHANGE_TRAINING(reader, ref lstTargetCard, ref usedPoint);

		if (result.isOK) {
			MainTopUI.Refresh();
			MainMenuScene.RefreshMoney();

			long totalPoint = Singleton<UserInfo>.Inst.GetMoney(MoneyType.MyClubTP);

			// One card formats 930333 with the two-digit year, name, used points, total minus
			// used, and total. Several cards format 930334 with an extra count of the other cards.
			// For example, 3 cards, 120 used and 500 total give (yy, name, 2, 120, 380, 500); year
			// 2015 gives yy 15.
			if (lstTargetCard.Count == 1) {
				PlayerBase pBase = Singleton<MyClubManager>.Inst.roster.FindCard(lstTargetCard[0]);
				if (pBase != null) {
					MessageBoxUI.Open(MsgType.Ok
						, Utility.GetStringFormat(930333
							, pBase.year % 100
							, pBase.name
							, usedPoint
							, totalPoint - usedPoint
							, totalPoint)
						);
				}
			}
			else {
				PlayerBase pBase = Singleton<MyClubManager>.Inst.roster.FindCard(lstTargetCard[0]);
				if (pBase != null) {
					MessageBoxUI.Open(MsgType.Ok
						, Utility.GetStringFormat(930334
							, pBase.year % 100
							, pBase.name
							, lstTargetCard.Count - 1
							, usedPoint
							, totalPoint - usedPoint
							, totalPoint)
						);
				}
			}

			for (int i = 0; i < lstTargetCard.Count; ++i) {
				Singleton<MyClubManager>.Inst.roster.RemoveCard(lstTargetCard[i]);
			}

			MyClubScene scene = AppScene.scene as MyClubScene;
            if (null != scene)
            {
                switch (scene.sceneMgr.currentScene)
                {
                    case MyClubSubScene.Type.TeamManageLineup:
                        {
                            TeamManageLineupScene subScene = scene.sceneMgr.GetCurrentScene<
                                TeamManageLineupScene>(MyClubSubScene.Type.TeamManageLineup);
                            if (null != subScene)
                            {
                                subScene.Refresh();
                            }
                        }
                        break;
                    // The TP change sub-scene is told to Apply rather than Refresh, while the
                    // lineup sub-scene is refreshed.
                    case MyClubSubScene.Type.PromoteTPChange:
                        {
                            MyClubPromoteTPScene subScene = scene.sceneMgr.GetCurrentScene<
                                MyClubPromoteTPScene>(MyClubSubScene.Type.PromoteTPChange);
                            if (null != subScene)
                            {
                                subScene.Apply();
                            }
                        }
                        break;
                }
            }
		}
		else {
			MessageBoxUI.Open(MsgType.Ok
				, null
				, result.GetMessage()
				, Utility.GetString(900085));
		}
	}



    public void OnSend_R_MYCLUB_CARD_CHANGE_SKILLPOINT(List<int> lstUIDs)
    {
        Net.GProtocol.OnSend_R_MYCLUB_CARD_CHANGE_SKILLPOINT(lstUIDs);
    }
    /// <summary>
    /// Unlike the training conversion, cards are removed first. The first non-null card returned by
    /// RemoveCard is kept, so its year and name are still available for the message after removal.
    /// The balance is the MyClubSP currency.
    /// </summary>
    void OnRecv_A_MYCLUB_CARD_CHANGE_SKILLPOINT(PacketRead reader)
    {
        List<int> lstTargetCard = new List<int>();
        int usedPoint = 0;
        int selectCount = 0;
        Net.Result result = Net.GProtocol.OnRecv_A_MYCLUB_CARD_CHANGE_SKILLPOINT(
            reader
            , ref lstTargetCard
            , ref usedPoint
            , ref selectCount
            );

        if (result.isOK)
        {
            MainTopUI.Refresh();
            MainMenuScene.RefreshMoney();

            PlayerBase pBase = null;

            for(int i = 0; i < lstTargetCard.Count; ++i)
            {
                PlayerBase pb = Singleton<MyClubManager>.Inst.roster.RemoveCard(lstTargetCard[i]);
                if(null == pBase)
                {
                    pBase = pb;
                }   
            }
            long totalPoint = Singleton<UserInfo>.Inst.GetMoney(MoneyType.MyClubSP);



            // Same message layout as the training conversion, with strings 930705 for one card and
            // 930706 for several. For example, 4 cards with 50 used out of 200 format (yy, name,
            // 3, 50, 150, 200).
            if (lstTargetCard.Count == 1) {
                if (pBase != null) {
                    MessageBoxUI.Open(MsgType.Ok
                        , Utility.GetStringFormat(930705
                            , pBase.year % 100
                            , pBase.name
                            , usedPoint
                            , totalPoint - usedPoint
                            , totalPoint)
                        );
                }
            }
            else {
                if (pBase != null)
                {
                    MessageBoxUI.Open(MsgType.Ok
                        , Utility.GetStringFormat(930706
                            , pBase.year % 100
                            , pBase.name
                            , lstTargetCard.Count - 1
                            , usedPoint
                            , totalPoint - usedPoint
                            , totalPoint)
                        );
                }
            }

            MyClubScene scene = AppScene.scene as MyClubScene;
            if (null != scene)
            {
                switch (scene.sceneMgr.currentScene)
                {
                    case MyClubSubScene.Type.PromoteSPChange:
                        {
                            MyClubPromoteSPScene subScene = scene.sceneMgr.GetCurrentScene<
                                MyClubPromoteSPScene>(MyClubSubScene.Type.PromoteSPChange);
                            if (null != subScene)
                            {
                                subScene.Apply();
                            }
                        }
                        break;
                }
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok
                , null
                , result.GetMessage()
                , Utility.GetString(900085));
        }
    }



    public void OnSend_R_MYCLUB_CARD_SKILL_LEVELUP(int cardUID, int slotIdx) {
		Net.GProtocol.OnSend_R_MYCLUB_CARD_SKILL_LEVELUP(cardUID, slotIdx);
	}
	/// <summary>
	/// Both the detail box, switched to the Mentoring view, and the promote-skill sub-scene are
	/// refreshed whether or not the level-up succeeded. The popup is chosen afterwards.
	/// </summary>
	void OnRecv_A_MYCLUB_CARD_SKILL_LEVELUP(PacketRead reader) {
		Net.CardSkillLevelUpResult levelupResult = null;
		Net.Result result = Net.GProtocol.OnRecv_A_MYCLUB_CARD_SKILL_LEVELUP(reader, out levelupResult);

		if (result.isOK) {
			MainTopUI.Refresh();
			MainMenuScene.RefreshMoney();

			PlayerBase pBase = Singleton<MyClubManager>.Inst.roster.FindCard(levelupResult.cardUID);

			if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI)) {
				PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
				setInfo.currType = PlayerDetailBoxUI.UIType.Mentoring;
				PlayerDetailBoxUI.Refresh(setInfo);
			}
			
			MyClubScene scene = AppScene.scene as MyClubScene;
            if (null != scene)
            {
                switch (scene.sceneMgr.currentScene)
                {
                    case MyClubSubScene.Type.PromoteSkill:
                        {
                            MyClubPromoteSkillScene subScene = scene.sceneMgr.GetCurrentScene<
                                MyClubPromoteSkillScene>(MyClubSubScene.Type.PromoteSkill);
                            if (null != subScene)
                            {
                                subScene.Refresh();
                            }
                        }
                        break;
                }
            }
            

			// On success the slot at slotIdx is read back from the card's my-club info. No popup
			// is shown when the slot is missing, invalid or empty.
			if (levelupResult.isSuccess) {

                MyClub.Attribute slot = pBase.myClubInfo.GetAttribute(levelupResult.slotIdx);
                if(null == slot)
                {
                    return;
                }

                if (false == slot.isVaild || slot.isEmpty)
                    return;

                // slot.level already holds the new level, so level minus one is the previous one.
                // For example, level 4 formats "3" and "4" into string 930225.
                string desc = Utility.GetStringFormat(930225
                    , pBase.year % 100
                    , pBase.name
                    , Utility.GetString(slot.data.nameTID)
                    , (slot.level - 1).ToString()
                    , slot.level.ToString());

                MessageBoxUI.Open(MsgType.Ok
                    , null
                    , desc
                    , Utility.GetString(930223)
                );
            }
			else {
				MessageBoxUI.Open(MsgType.Ok
					, null
					, Utility.GetString(930226)
					, Utility.GetString(930224)
					);
			}
		}
		else {
			MessageBoxUI.Open(MsgType.Ok
				, null
				, result.GetMessage()
				, Utility.GetString(900085));
		}
	}



	public void OnSend_R_MYCLUB_CARD_UPGRADE(int cardUID, int type) {
		Net.GProtocol.OnSend_R_MYCLUB_CARD_UPGRADE(cardUID, type);
	}
	/// <summary>
	/// No result popup for upgrades. The detail box returns to the Training view, and whichever of
	/// the lineup or promote-training sub-scenes is current is refreshed.
	/// </summary>
	void OnRecv_A_MYCLUB_CARD_UPGRADE(PacketRead reader) {
		Net.Result result = Net.GProtocol.OnRecv_A_MYCLUB_CARD_UPGRADE(reader);
		if (result.isOK) {
			MainTopUI.Refresh();
			MainMenuScene.RefreshMoney();

			if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI)) {
				PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
				setInfo.currType = PlayerDetailBoxUI.UIType.Training;
				PlayerDetailBoxUI.Refresh(setInfo);
			}

			MyClubScene scene = AppScene.scene as MyClubScene;
            if (null != scene)
            {
                switch (scene.sceneMgr.currentScene)
                {
                    case MyClubSubScene.Type.TeamManageLineup:
                        {
                            TeamManageLineupScene subScene = scene.sceneMgr.GetCurrentScene<
                                TeamManageLineupScene>(MyClubSubScene.Type.TeamManageLineup);
                            if (null != subScene)
                            {
                                subScene.Refresh();
                            }
                        }
                        break;
                    case MyClubSubScene.Type.PromoteTraining:
                        {
                            MyClubPromoteTrainingScene subScene = scene.sceneMgr.GetCurrentScene<
                                    MyClubPromoteTrainingScene>(MyClubSubScene.Type.PromoteTraining);
                            if (null != subScene)
                            {
                                subScene.Refresh();
                            }
                        }
                        break;
                }
            }
		}
		else {
			MessageBoxUI.Open(MsgType.Ok
				, null
				, result.GetMessage()
				, Utility.GetString(900085));
		}
	}



	/// <summary>
	/// isPitcher travels as an int, not a bool.
	/// </summary>
	public void OnSend_R_MYCLUB_CARD_RECORD_VERSUS(int cardUID, int isPitcher) {
		Net.GProtocol.OnSend_R_MYCLUB_CARD_RECORD_VERSUS(cardUID, isPitcher);
	}
	/// <summary>
	/// The per-opponent records are stored in the detail box data only while that box is open;
	/// otherwise the parsed list is discarded.
	/// </summary>
	void OnRecv_A_MYCLUB_CARD_RECORD_VERSUS(PacketRead reader) {
		List<Net.DetailMyClubRecord> lstMyClubRec;
		Net.Result result = Net.GProtocol.OnRecv_A_MYCLUB_CARD_RECORD_VERSUS(reader, out lstMyClubRec);

		if (result.isOK) {


			if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI)) {
               PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
                setInfo.lstMyClubRec = lstMyClubRec;
				PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.setInfo);
            }
        }
		else {
			MessageBoxUI.Open(MsgType.Ok
				, null
				, result.GetMessage()
				, Utility.GetString(900085));
		}

	}


	/// <summary>
	/// isLock is an int flag applied to every card UID in lst.
	/// </summary>
	public void OnSend_R_MYCLUB_CARD_LOCK(int isLock, List<int> lst) {
		Net.GProtocol.OnSend_R_MYCLUB_CARD_LOCK(isLock, lst);
	}
	/// <summary>
	/// Only redraws the detail box if it is open; lock state itself is not changed by this class.
	/// </summary>
	void OnRecv_A_MYCLUB_CARD_LOCK(PacketRead reader) {
		Net.Result result = Net.GProtocol.OnRecv_A_MYCLUB_CARD_LOCK(reader);

		if (result.isOK) {
			if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI)) {
				PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
				PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.setInfo);
			}
		}
		else {
			MessageBoxUI.Open(MsgType.Ok
				, null
				, result.GetMessage()
				, Utility.GetString(900085));
		}
	}

	/// <summary>
	/// Uses itemCount of the inventory item invenUID to raise condition by condition on each card
	/// in lst.
	/// </summary>
	public void OnSend_R_MYCLUB_CARD_CONDITION_RECOVERY(int invenUID, int itemCount, int condition, List<int> lst) {
		Net.GProtocol.OnSend_R_MYCLUB_CARD_CONDITION_RECOVERY(invenUID, itemCount, condition, lst);
	}
	/// <summary>
	/// Each open view that shows condition or condition items is rebuilt: detail box, condition-up
	/// box, lineup sub-scene and small card list. The condition-up box is reset and refilled from
	/// the current condition item; with none held, UID and count become 0.
	/// </summary>
	void OnRecv_A_MYCLUB_CARD_CONDITION_RECOVERY(PacketRead reader) {
		List<int> conditionRecoveryCompleteCard = null;

		Net.Result result = Net.GProtocol.OnRecv_A_MYCLUB_CARD_CONDITION_RECOVERY(reader, out conditionRecoveryCompleteCard);

		if (result.isOK) {

			if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI)) {
				PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
				PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.setInfo);
			}

			// 사용 처리.
			if (MainUI.IsActiveUI(UI.MyClubConditionUpBoxUI)) {
				MyClubConditionUpBoxUI.SetInfo setInfo = MyClubConditionUpBoxUI.setInfo;
				setInfo.Reset();
				ItemBase haveItem = Singleton<ItemManager>.Inst.GetItemByTID(ItemTBL.GetItemTID(ItemEffectType.Condition));
				setInfo.itemUID = haveItem == null ? 0 : haveItem.itemUID;
				setInfo.haveItemCount = haveItem == null ? 0 : haveItem.itemCount;
				setInfo.roster = Singleton<MyClubManager>.Inst.roster;
				setInfo.manageSetInfo.teamTID = Singleton<MyClubManager>.Inst.teamTID;
				setInfo.manageSetInfo.isMyPlayer = false;
				setInfo.manageSetInfo.isDetailBoxTab = false;

				MyClubConditionUpBoxUI.Refresh(setInfo);
			}

			MyClubScene scene = AppScene.scene as MyClubScene;
            if (null != scene)
            {
                switch (scene.sceneMgr.currentScene)
                {
                    case MyClubSubScene.Type.TeamManageLineup:
                        {
                            TeamManageLineupScene subScene = scene.sceneMgr.GetCurrentScene<
                             TeamManageLineupScene>(MyClubSubScene.Type.TeamManageLineup);
                            if (null != subScene)
                            {
                                subScene.Refresh();
                            }
                        }
                        break;
                }
            }

            // Only the first UID in the completed list is removed from the small card list, and
            // the loop stops at the first card that matches. An empty completed list gives target
            // 0.
            if (MainUI.IsActiveUI(UI.SmallCardListBoxUI)) {
				SmallCardListBoxUI.SetInfo setInfo = SmallCardListBoxUI.GetSetInfo();

				int targetUID = conditionRecoveryCompleteCard.Count <= 0 ? 0 : conditionRecoveryCompleteCard[0];

				List<PlayerBase> players = setInfo.lstPlayerBase;
				for (int i = 0; i < players.Count; ++i) {
					if (players[i].cardUID == targetUID) {
						players.Remove(players[i]);
						break;
					}
				}

				// The selectable count follows the held item count. With no item held it is 0, and
				// the messages are formatted with the table name and "0". When the table has no
				// data for that item, the previous messages are kept.
				ItemBase haveItem = Singleton<ItemManager>.Inst.GetItemByTID(ItemTBL.GetItemTID(ItemEffectType.Condition));
				if (haveItem != null) {
					setInfo.selectCount = haveItem.itemCount;
					setInfo.errorMsg = Utility.GetStringFormat(930726, new object[] { haveItem.itemData.itemName });
					setInfo.descMsg = Utility.GetStringFormat(930721, new object[] { haveItem.itemData.itemName, haveItem.itemCount });
				}
				else {
					ItemData iData = ItemTBL.GetData(ItemTBL.GetItemTID(ItemEffectType.Condition));
					if (iData != null) {
						setInfo.errorMsg = Utility.GetStringFormat(930726, new object[] { iData.itemName });
						setInfo.descMsg = Utility.GetStringFormat(930721, new object[] { iData.itemName, 0.ToString() });
					}
					setInfo.selectCount = 0;
				}

				setInfo.lstPlayerBase = players;
                setInfo.selectList.Clear();
				SmallCardListBoxUI.Refresh(setInfo);
			}
		}
		else {
			MessageBoxUI.Open(MsgType.Ok
				, null
				, result.GetMessage()
				, Utility.GetString(900085));
		}
	}





	public void OnSend_R_VERSUS_USER_LINEUP(int accountNo)
	{
		Net.GProtocol.OnSend_R_VERSUS_USER_LINEUP(accountNo);
	}
	/// <summary>
	/// Nothing happens unless the lineup view box has set-info. A lineup count below 1 shows string
	/// 990135 and the box is not opened. Otherwise the data is reset and filled from the reply, and
	/// the team TID is derived from the team group TID.
	/// </summary>
	public void OnRecv_A_VERSUS_USER_LINEUP(PacketRead reader)
	{
		Net.UserLineupInfo info = null;

		Net.Result result = Net.GProtocol.OnRecv_A_VERSUS_USER_LINEUP(reader, out info);

		if(result.isOK)
		{
			Lineup.VersusViewSetInfo data = MyClubLineupViewBoxUI.GetSetInfo();

			if (data != null)
			{
                if(info.teamRoster.lineupCount < 1)
                {
                    MessageBoxUI.Open(MsgType.Ok, 990135);
                    return;
                }

                data.Reset();

                data.account = info.account;
				data.manageInfo.teamTID = Utility.GetTeamTIDFromTeamGroupTID(info.teamGroupTID);
				data.manageInfo.teamRoster = info.teamRoster;
				data.userEmblemTID = info.emblemTID;

                data.headCoachTID = info.staffTID;
				data.uniformTID = info.uniformTID;
                data.uniformEffTID = info.uniformEffTID;

                data.patchTID = info.patchTID;
                data.patchEffTID = info.patchEffTID;
                
                data.manageInfo.isMyPlayer = false;
				data.manageInfo.isDetailBoxTab = true;

				// Both record arrays are created with 7 slots only when absent. The slots follow a
				// fixed order: win points, wins, losses, draws, win rate, streak and previous
				// rank. A null record in the reply leaves its array as it was after Reset.
				if (data.actionRec == null) {
					data.actionRec = new float[7];
				}

				if (info.actionRec != null) {
                    data.actionRec[0] = info.actionRec.winPoint;
                    data.actionRec[1] = info.actionRec.winCount;
                    data.actionRec[2] = info.actionRec.loseCount;
                    data.actionRec[3] = info.actionRec.drawCount;
                    data.actionRec[4] = info.actionRec.winRate;
                    data.actionRec[5] = info.actionRec.streakCount;
                    data.actionRec[6] = info.actionRec.prevRank;
				}

				if (data.highlightRec == null) {
					data.highlightRec = new float[7];
				}
				if (info.highlightRec != null) {
                    data.highlightRec[0] = info.highlightRec.winPoint;
                    data.highlightRec[1] = info.highlightRec.winCount;
                    data.highlightRec[2] = info.highlightRec.loseCount;
                    data.highlightRec[3] = info.highlightRec.drawCount;
                    data.highlightRec[4] = info.highlightRec.winRate;
                    data.highlightRec[5] = info.highlightRec.streakCount;
                    data.highlightRec[6] = info.highlightRec.prevRank;
				}

				MyClubLineupViewBoxUI.Open(data);
			}
		}
		else
		{
			MessageBoxUI.Open(MsgType.Ok
				, null
				, result.GetMessage()
				, Utility.GetString(900085));
		}
	}
	#endregion [MyClub ]

    #region [Mission]

    #region [Daily]
    public void OnSend_R_MISSION_DAILY_INFO()
    {
        Net.GProtocol.OnSend_R_MISSION_DAILY_INFO();
    }
    /// <summary>
    /// Failure is silent here: no message box, unlike most handlers. On success the daily mission
    /// data is rebuilt and then the box is redrawn, in that order.
    /// </summary>
    void OnRecv_A_MISSION_DAILY_INFO(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_MISSION_DAILY_INFO(reader);

        if(result.isOK)
        {
            Singleton<MissionManager>.Inst.dailyMission.Refresh();
            MissionBoxUI.Refresh();
        }
    }

    public void OnSend_R_MISSION_DAILY_RECV_REWARD(List<int> lst)
    {
        Net.GProtocol.OnSend_R_MISSION_DAILY_RECV_REWARD(lst);
    }
    /// <summary>
    /// Reward items from every rewarded mission are summed by TID into gold, cash, mileage and
    /// card-pack totals; any other TID is ignored. For example, two missions paying 100 and 50 gold
    /// give addGold 150. Daily info is requested again before the popup, so the list updates once
    /// that reply arrives.
    /// </summary>
    void OnRecv_A_MISSION_DAILY_RECV_REWARD(PacketRead reader)
    {
        List<DailyMissionRewardTBLData> dmrTBLRecvLst = null;

        Net.Result result = Net.GProtocol.OnRecv_A_MISSION_DAILY_RECV_REWARD(reader, out dmrTBLRecvLst);

        if(result.isOK)
        {
            MainTopUI.Refresh();
            MainMenuScene.RefreshMoney();

            long addGold = 0;
            long addCash = 0;
            long addMileage = 0;
            long addCardPack = 0;

            if (null != dmrTBLRecvLst)
            {
                for (int i = 0; i < dmrTBLRecvLst.Count; ++i)
                {
                    var itemList = dmrTBLRecvLst[i].rewardItemList;

                    if (null != itemList)
                    {
                        for(int j = 0; j < itemList.Count; ++j)
                        {
                            if(itemList[j].itemTID == ItemTBL.GetItemTID(ItemEffectType.Gold))
                            {
                                addGold += itemList[j].itemCount;
                            }
                            else if(itemList[j].itemTID == ItemTBL.GetItemTID(ItemEffectType.Cash))
                            {
                                addCash += itemList[j].itemCount;
                            }
                            else if (itemList[j].itemTID == ItemTBL.GetItemTID(ItemEffectType.Mileage))
                            {
                                addMileage += itemList[j].itemCount;
                            }
                            else if (itemList[j].itemTID == ItemTBL.GetItemTID(ItemEffectType.CardPack))
                            {
                                addCardPack += itemList[j].itemCount;
                            }
                        }
                    }
                }
            }

            Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_DAILY_INFO();

            ItemUnits itemUnits = new ItemUnits();

            // Only the card-pack total goes into ItemUnits, under a fixed TID. Gold, cash and
            // mileage are passed separately, with -1 when their total is zero.
            if (0 < addCardPack)
            {
                itemUnits.Add(new ItemUnitEx(42100001, addCardPack));
            }

            // Any rewarded mission shows the reward box with string 990809; an empty list shows
            // the plain string 990808.
            if (0 < dmrTBLRecvLst.Count)
            {
                MessageBoxUI.Open(MsgType.Ok, null, itemUnits, Utility.GetString(990809)
                            , 0 < addGold ? addGold : -1
                            , 0 < addCash ? addCash : -1
                            , 0 < addMileage ? addMileage : -1);
            }
            else
            {
                MessageBoxUI.Open(MsgType.Ok, null, Utility.GetString(990808));
            }
        }
    }

    public void OnSend_R_MISSION_DAILY_RESET()
    {
        Net.GProtocol.OnSend_R_MISSION_DAILY_RESET();
    }
    /// <summary>
    /// After the local count is raised, money views are refreshed and daily info is requested
    /// again; the mission box is redrawn by that reply.
    /// </summary>
    void OnRecv_A_MISSION_DAILY_RESET(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_MISSION_DAILY_RESET(reader);

        if (result.isOK)
        {
            // A reset made: the next one's price and the resets left count from it.
            Singleton<MissionManager>.Inst.dailyMission.missionResetInfo.resetCount++;
            MainTopUI.Refresh();
            MainMenuScene.RefreshMoney();

            Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_DAILY_INFO();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }

    /// <summary>
    /// Notifies the server that a content tied to missions was entered, identified by its protocol
    /// type.
    /// </summary>
    public void OnSend_N_MISSION_CONTENTS_ENTER(Net.PROTOCOL_TYPE protocolType)
    {
        Net.GProtocol.OnSend_N_MISSION_CONTENTS_ENTER(protocolType);
    }

    /// <summary>
    /// Parsed here directly: one byte count, then one Int32 TID per mission. Every TID is read even
    /// when the mission is not found, so the reader stays aligned with the packet. Each found
    /// mission raises a completion alarm that calls OnComplete.
    /// </summary>
    void OnRecv_E_MISSION_DAILY_CLEAR(PacketRead reader)
    {
        byte missionCount = reader.ReadByte();

        for(int i = 0; i < missionCount; ++i)
        {
            int tid = reader.ReadInt32();
            var item = Singleton<MissionManager>.Inst.dailyMission.FindMissionBaseFromTID(tid);
            if(null != item)
            {
                AlarmBoxUI.OnDailyMissionComplete(item, OnComplete);
            }
        }
    }
    #endregion

    #region [Achievement]
    public void OnSend_R_MISSION_ACHIEVEMENT_INFO()
    {
        Net.GProtocol.OnSend_R_MISSION_ACHIEVEMENT_INFO();
    }
    /// <summary>
    /// The achievement items are replaced only on success; a failure leaves the old list and shows
    /// the error.
    /// </summary>
    void OnRecv_A_MISSION_ACHIEVEMENT_INFO(PacketRead reader)
    {
        Achievement achievementMgr = Singleton<MissionManager>.Inst.achievement;
        List<Achievement.ItemPacket> lst = new List<Achievement.ItemPacket>();

        Net.Result result = Net.GProtocol.OnRecv_A_MISSION_ACHIEVEMENT_INFO(reader, out lst);

        if(result.isOK)
        {
            achievementMgr.SetItems(lst);
            MissionBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }

    public void OnSend_R_MISSION_ACHIEVEMENT_REWARD(Achievement.RewardSerialize serialize)
    {
        Net.GProtocol.OnSend_R_MISSION_ACHIEVEMENT_REWARD(serialize);
    }
    /// <summary>
    /// The reward packet is handed to the achievement manager to mark completion, then the mission
    /// box is redrawn.
    /// </summary>
    void OnRecv_A_MISSION_ACHIEVEMENT_REWARD(PacketRead reader)
    {
        Achievement achievementMgr = Singleton<MissionManager>.Inst.achievement;
        Achievement.RewardPacket packet = new Achievement.RewardPacket();

        Net.Result result = Net.GProtocol.OnRecv_A_MISSION_ACHIEVEMENT_REWARD(reader, out packet);

        if (result.isOK)
        {
            achievementMgr.CompleteAchievement(packet);
            MissionBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }

    /// <summary>
    /// Read directly from the reader: a byte count, then a category byte and a sequence byte per
    /// entry. The lookup adds one to the sequence, so sequence 0 finds item 1.
    /// </summary>
    void OnRecv_E_MISSION_ACHIEVEMENT_CLEAR(PacketRead reader)
    {
        int count = reader.ReadByte();

        for(int i = 0; i < count; ++i)
        {
            int categoryID = reader.ReadByte();
            byte seq = reader.ReadByte();
           
            var item = Singleton<MissionManager>.Inst.achievement.FindItem(categoryID, seq + 1);
            if(null != item)
            {
                // Confirming opens the mission box on the Achievement tab and focuses the cleared
                // category when that tab's UI is an AchievementUI, then hides the alarm. Other
                // buttons do nothing here.
                AlarmBoxUI.OnAchievementComplete(item, (btnID) =>
                {
                    if (btnID == AlarmBox.ButtonID.Confirm)
                    {
                        MissionBoxUI.SetInfo mbInfo = new MissionBoxUI.SetInfo();
                        mbInfo.currentTab = MissionBoxUI.MissionTab.Achievement;
                        MissionBoxUI.Open(mbInfo);
                        AchievementUI achiUI = MissionBoxUI.GetUI(MissionBoxUI.MissionTab.Achievement) as AchievementUI;
                        if (null != achiUI)
                        {
                            achiUI.FocusCategory(item);
                        }
                        AlarmBoxUI.instance.SetActive(false);
                    }
                });
            }
            return;
        }
    }
    #endregion

    #region [Growth]
    /// <summary>
    /// Loading the growth mission data is handled entirely by GProtocol.
    /// </summary>
    void OnRecv_E_LOAD_MISSION_GROW(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_LOAD_MISSION_GROW(reader);
    }
    /// <summary>
    /// The guide is refreshed on every progress event. Only a level-up raises the growth alarm for
    /// that season and level. Confirming redraws the mission box if it is open, or opens it on the
    /// Growth tab using its stored set-info, then hides the alarm.
    /// </summary>
    void OnRecv_E_PROGRESS_MISSION_GROW(PacketRead reader)
    {
        int seasonTID;
        int currLv;
        bool isLvUp;
        Net.GProtocol.OnRecv_E_PROGRESS_MISSION_GROW(reader, out seasonTID, out currLv, out isLvUp);

        MissionGuideUI.Refresh();

        if(isLvUp)
        {
            MissionGrowData mgData = MissionGrowTBL.GetData(seasonTID, currLv);
            AlarmBoxUI.OnMission_GrowthComplete(mgData, (btnID) =>
            {
                if (btnID == AlarmBox.ButtonID.Confirm)
                {
                    if (MainUI.IsActiveUI(UI.MissionBoxUI))
                    {
                        MissionBoxUI.Refresh();
                    }
                    else
                    {
                        MissionBoxUI.SetInfo mbInfo = MissionBoxUI.GetSetInfo();
                        mbInfo.currentTab = MissionBoxUI.MissionTab.Growth;
                        MissionBoxUI.Open(mbInfo);
                    }
                    AlarmBoxUI.instance.SetActive(false);
                }
            });
        }

        // Independent of any level-up, an open mission box is redrawn so progress values stay
        // current.
        if(MainUI.IsActiveUI(UI.MissionBoxUI))
        {
            MissionBoxUI.Refresh();
            
        }
    }

    public void OnSend_R_MISSION_GROW_REWARD(int seasonTID)
    {
        Net.GProtocol.OnSend_R_MISSION_GROW_REWARD(seasonTID);
    }
    /// <summary>
    /// The shared RewardEffectBoxUI set-info is cleared and refilled in three sections: experience,
    /// level-up reward and mission reward. It is shown starting from the experience section. When
    /// the box closes, the mission guide reopens and an open mission box is redrawn.
    /// </summary>
    void OnRecv_A_MISSION_GROW_REWARD(PacketRead reader)
    {
        Net.MissionGrowReward packet;

        Net.Result result = Net.GProtocol.OnRecv_A_MISSION_GROW_REWARD(reader, out packet);

        if(result.isOK)
        {
            MainTopUI.Refresh();
            MissionGuideUI.Active();

            RewardEffectBoxUI.SetInfo setInfo = RewardEffectBoxUI.setInfo;
            setInfo.Clear();

            // exp
            setInfo.expSetInfo.startExp = packet.startExp;
            setInfo.expSetInfo.endExp = packet.endExp;
            setInfo.expSetInfo.prevExp = packet.prevExp;
            setInfo.expSetInfo.startLevel = packet.startLevel;
            setInfo.expSetInfo.endLevel = packet.endLevel;
            setInfo.expSetInfo.titleID = 991401;
            setInfo.expSetInfo.descID = 990860;
            setInfo.expSetInfo.Apply();

            // level up reward
            setInfo.SetLevelUp();
            setInfo.levelUpSetInfo.titleID = 991402;
            setInfo.levelUpSetInfo.descID = 991403;
            setInfo.levelUpSetInfo.nameType = Unit.UnitItemUI.NameType.NAMExCOUNT;

            // mission reward
            MissionGrowData mgData = MissionGrowTBL.GetData(packet.seasonTID, packet.tID);
            // The growth name and target are joined with a space and formatted into string 990862.
            // When there is no table data, the description is left as Clear set it. The reward is
            // added only when it is valid.
            if (null != mgData)
            {
                string growthName = string.Empty;
                string growthTarget = string.Empty;
                Mission.Utility.GetGrowthString(mgData, out growthName, out growthTarget);

                setInfo.missionSetInfo.desc = Utility.GetStringFormat(990862
                                                       , String.Format("{0} {1}", growthName, growthTarget));
            }
            setInfo.missionSetInfo.titleID = 990861;
            setInfo.missionSetInfo.type = RewardEffectBoxUI.Type.MissionReward;
            setInfo.missionSetInfo.nameType = Unit.UnitItemUI.NameType.NAMExCOUNT;
            if (packet.reward.isValid)
            {
                setInfo.missionSetInfo.Add(packet.reward);
            }

            setInfo.startType = RewardEffectBoxUI.Type.Exp;
            RewardEffectBoxUI.Open(setInfo, () =>
                {
                    MissionGuideUI.Open();
                    if (MainUI.IsActiveUI(UI.MissionBoxUI))
                    {
                        MissionBoxUI.Refresh();
                    }
                }
            );

            // With the user info box open, game info is requested again for the user's own
            // accountID, so OnRecv_A_ACCOUNT_GAMEINFO re-activates the box with the new level.
            if (MainUI.IsActiveUI(UI.UserInfoBoxUI))
            {
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_GAMEINFO(Singleton<UserInfo>.Inst.accountID);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
    #endregion

    /// <summary>
    /// Reports the outbreak missions in lst to the server as a notification; no reply is handled in
    /// this class.
    /// </summary>
    public void OnSend_N_MISSION_OUTBREAK_REWARD(List<Match.Mission> lst)
    {
        Net.GProtocol.OnSend_N_MISSION_OUTBREAK_REWARD(lst);
    }

    #endregion [Mission]

    /// <summary>
    /// Callback for daily-mission completion alarms. Only Confirm acts: it opens the mission box on
    /// the Daily tab and hides the alarm.
    /// </summary>
    void OnComplete(AlarmBox.ButtonID id)
    {
        MissionBoxUI.SetInfo mbInfo = new MissionBoxUI.SetInfo();
        if (id == AlarmBox.ButtonID.Confirm)
        {
            mbInfo.currentTab = MissionBoxUI.MissionTab.Daily;
            MissionBoxUI.Open(mbInfo);
            AlarmBoxUI.instance.SetActive(false);
        }
    }
    #region [Friend]
    /// <summary>
    /// inviteType 0 asks for the plain friend box; non-zero values are cast to
    /// FriendInviteBoxUI.InviteType in the reply.
    /// </summary>
    public void OnSend_R_FRIEND_INFO(int inviteType = 0)
    {
        Net.GProtocol.OnSend_R_FRIEND_INFO(inviteType);
    }
    /// <summary>
    /// The invite type is read back from the reply. Zero activates the friend box; any other value
    /// activates the invite box for that type.
    /// </summary>
    void OnRecv_A_FRIEND_INFO(PacketRead reader)
    {
        int inviteType = 0;
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_INFO(reader, out inviteType);

        if (result.isOK)
        {
            if (0 != inviteType)
            {
                FriendInviteBoxUI.Active((FriendInviteBoxUI.InviteType)inviteType);
            }
            else
            {
                FriendBoxUI.Active();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
    public void OnSend_R_FRIEND_LIST()
    {
        Net.GProtocol.OnSend_R_FRIEND_LIST();
    }
    /// <summary>
    /// The friend list, both request lists and search all only redraw FriendBoxUI, which reads the
    /// data GProtocol stored.
    /// </summary>
    void OnRecv_A_FRIEND_LIST(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_LIST(reader);

        if (result.isOK)
        {
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
    public void OnSend_R_FRIEND_REQUEST_RECV_LIST()
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_RECV_LIST();
    }
    void OnRecv_A_FRIEND_REQUEST_RECV_LIST(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_REQUEST_RECV_LIST(reader);

        if (result.isOK)
        {
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
    public void OnSend_R_FRIEND_REQUEST_SEND_LIST()
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_SEND_LIST();
    }
    void OnRecv_A_FRIEND_REQUEST_SEND_LIST(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_REQUEST_SEND_LIST(reader);

        if (result.isOK)
        {
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
    public void OnSend_R_FRIEND_SEARCH(string searchName)
    {
        Net.GProtocol.OnSend_R_FRIEND_SEARCH(searchName);
    }
    void OnRecv_A_FRIEND_SEARCH(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_SEARCH(reader);

        if (result.isOK)
        {
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
	

    #region [Friend Request Recv / Send] 
    /// <summary>
    /// A friend is addressed by the gameIndex and division pair in this and the following friend
    /// requests.
    /// </summary>
    public void OnSend_R_FRIEND_REQUEST_RECV_CONFIRM(int gameIndex, int division)
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_RECV_CONFIRM(gameIndex, division);
    }
    /// <summary>
    /// A confirmation message is shown before the friend box is redrawn.
    /// </summary>
    void OnRecv_A_FRIEND_REQUEST_RECV_CONFIRM(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_REQUEST_RECV_CONFIRM(reader);

        if (result.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, 991049);
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }

    public void OnSend_R_FRIEND_REQUEST_RECV_DENY(int gameIndex, int division)
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_RECV_DENY(gameIndex, division);
    }
    /// <summary>
    /// Denies every pending received request; answered by the same handler as the single deny.
    /// </summary>
    public void OnSend_R_FRIEND_REQUEST_RECV_DENY_ALL()
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_RECV_DENY_ALL();
    }
    void OnRecv_A_FRIEND_REQUEST_RECV_DENY(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_REQUEST_RECV_DENY(reader);

        if (result.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, 991050);
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }

    
    public void OnSend_R_FRIEND_REQUEST_SEND(int gameIndex, int division)
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_SEND(gameIndex, division);
    }
    /// <summary>
    /// The message names the account returned in the reply, formatted into string 991060.
    /// </summary>
    void OnRecv_A_FRIEND_REQUEST_SEND(PacketRead reader)
    {
        FriendBase friend = null;
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_REQUEST_SEND(reader, out friend);

        if (result.isOK)
        {
            string msg = Utility.GetStringFormat(991060, friend.accountName);
            MessageBoxUI.Open(MsgType.Ok, msg);
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
    
    public void OnSend_R_FRIEND_REQUEST_SEND_CANCEL(int gameIndex, int division)
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_SEND_CANCEL(gameIndex, division);
    }
    /// <summary>
    /// Cancels every sent request; answered by the same handler as the single cancel.
    /// </summary>
    public void OnSend_R_FRIEND_REQUEST_SEND_CANCEL_ALL()
    {
        Net.GProtocol.OnSend_R_FRIEND_REQUEST_SEND_CANCEL_ALL();
    }
    void OnRecv_A_FRIEND_REQUEST_SEND_CANCEL(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_REQUEST_SEND_CANCEL(reader);

        if (result.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, 991051);
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
    #endregion  [Friend Request Recv / Send]

    #region [Friend Gift]
    public void OnSend_R_FRIEND_GIFT_SEND(int gameIndex, int division)
    {
        Net.GProtocol.OnSend_R_FRIEND_GIFT_SEND(gameIndex, division);
    }
    public void OnSend_R_FRIEND_GIFT_SEND_ALL(List<Friend> lstFriend)
    {
        Net.GProtocol.OnSend_R_FRIEND_GIFT_SEND_ALL(lstFriend);
    }
    /// <summary>
    /// Instead of redrawing directly, the friend list is requested again. The friend box updates
    /// when OnRecv_A_FRIEND_LIST handles that reply.
    /// </summary>
    void OnRecv_A_FRIEND_GIFT_SEND(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_GIFT_SEND(reader);

        if (result.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, 991061);
            OnSend_R_FRIEND_LIST();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }

    public void OnSend_R_FRIEND_GIFT_RECV_REWARD(int gameIndex, int division)
    {
        Net.GProtocol.OnSend_R_FRIEND_GIFT_RECV_REWARD(gameIndex, division);
    }
    /// <summary>
    /// Collects gifts from every friend in lstFriend in one request.
    /// </summary>
    public void OnSend_R_FRIEND_GIFT_RECV_REWARD_ALL(List<Friend> lstFriend)
    {
        Net.GProtocol.OnSend_R_FRIEND_GIFT_RECV_REWARD_ALL(lstFriend);
    }
    /// <summary>
    /// The confirmation uses the MessageBoxUI overload with an extra 1.5f argument, then the friend
    /// box is redrawn.
    /// </summary>
    void OnRecv_A_FRIEND_GIFT_RECV_REWARD(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_GIFT_RECV_REWARD(reader);

        if (result.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, 991062, 1.5f);
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
    #endregion [Friend Gift]
    
    #region [Friend Remove]
    public void OnSend_R_FRIEND_REMOVE(int gameIndex, int division)
    {
        Net.GProtocol.OnSend_R_FRIEND_REMOVE(gameIndex, division);
    }
    /// <summary>
    /// The removed friend's account name from the reply is formatted into string 991063 before the
    /// box is redrawn.
    /// </summary>
    void OnRecv_A_FRIEND_REMOVE(PacketRead reader)
    {
        FriendBase friend = null;
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_REMOVE(reader, out friend);

        if (result.isOK)
        {
            string msg = Utility.GetStringFormat(991063, friend.accountName);
            MessageBoxUI.Open(MsgType.Ok, msg);
            FriendBoxUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
        }
    }
    #endregion  [Friend Remove]
    #endregion   [Friend]
	#region [QuickMatch]
	/// <summary>
	/// Returns default(Net.Result) without sending when the quick-match manager is absent. It does
	/// the same, after showing string 991078, while the manager is in either change-lineup state or
	/// an alarm invite is pending. Otherwise it returns the result of the real send.
	/// </summary>
	public Net.Result OnSend_R_QUICKMATCH_EXERCISE_INVITE(byte matchQType,int nGameIndex, byte modeType)
	{
		///<summary> 빠른대전 매니저 가져오기 </summary>
		QuickMatchManager qMatchMgr = Singleton<QuickMatchManager>.Inst;

		if (qMatchMgr == null)
			return default(Net.Result);

		///<summary> 빠른대전 클라이언트 체크. </summary>
		if (
				qMatchMgr.state == QuickMatch.QuickMatchState.Friend_ChangeLineup || 
				qMatchMgr.state == QuickMatch.QuickMatchState.Random_ChangeLineup ||
				AlarmBoxUI.instance.isInviting
			)
		{
			///<summary> 연습경기 신청 메세지 처리중 </summary>
			MessageBoxUI.Open(MsgType.Ok, Utility.GetString(991078));
			return default(Net.Result);
		}

		return Net.GProtocol.OnSend_R_QUICKMATCH_EXERCISE_INVITE(matchQType, nGameIndex, modeType);
	}
	/// <summary>
	/// Reply to the inviter. If the current quick-match scene is still on its result screen,
	/// nothing is shown. Otherwise a timer box names the friend found by the stored opponent index,
	/// with delay values from the common define table. Pressing Cancel sends INVITE_DENY.
	/// </summary>
	void OnRecv_A_QUICKMATCH_EXERCISE_INVITE(PacketRead reader)
	{
		Net.QuickMatchInvite invite = null;
		Net.Result result = Net.GProtocol.OnRecv_A_QUICKMATCH_EXERCISE_INVITE(reader, out invite);

		if (result.isOK)
		{
			QuickMatchScene scene = AppScene.scene as QuickMatchScene;
			QuickMatchSceneManager sceneManager = null;

			// The implicit truth test on scene guards the scene manager read; the later condition
			// still repeats the null checks.
			if (scene)
			{
				sceneManager = scene.sceneMgr;
			}
			if (null != scene && null != sceneManager && sceneManager.IsStayingResultScene())
			{
				return;
			}
			string accName = Singleton<FriendsManager>.Inst.FindFriend(Singleton<QuickMatchManager>.Inst.friendVersusInfo.opponentIndex).accountName;
			int inviteDelayTime = QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.FRIENDLY_INVITE_DELAY_TIME);
			int inviteCancleDelayTime = QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.FRIENDLY_INVITE_CANCLE_DELAY_TIME);
			TimerBoxUI.Open(MsgType.Cancel, (msgID) =>
			{
				if (msgID == MsgID.Cancel)
				{
					Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_INVITE_DENY();
				}
			}, null, Utility.GetStringFormat(991067, accName), Utility.GetString(991073), inviteDelayTime, inviteCancleDelayTime);
		}
		else
		{
			QuickMatchRequestUI.Close();
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
			UnityEngine.Debug.LogErrorFormat(result.GetMessage());
		}
	}
	/// <summary>
	/// Invitee side. The match queue type is stored first. The invite is declined automatically
	/// with answer (0, 1) while on login or game play, or in the listed match, season and league
	/// sub-scenes. Everywhere else the user answers.
	/// </summary>
	void OnRecv_E_QUICKMATCH_EXERCISE_INVITE(PacketRead reader)
	{
		byte qMatchType = 0;
		byte notResponse = 0;
		string accName = null;
		Net.GProtocol.OnRecv_E_QUICKMATCH_EXERCISE_INVITE(reader, out qMatchType, out accName, out notResponse);

		Singleton<QuickMatchManager>.Inst.SetMatchQType(qMatchType);

		QuickMatchScene scene = AppScene.scene as QuickMatchScene;
		QuickMatchSceneManager sceneManager = null;
		MyClubScene myClubScene = AppScene.scene as MyClubScene;
		LeagueScene leagueScene = AppScene.scene as LeagueScene;
		if (scene)
		{
			sceneManager = scene.sceneMgr;
		}

		if(AppScene.sceneType == SceneType.LoginScene || AppScene.sceneType == SceneType.GamePlayScene
			|| (AppScene.sceneType == SceneType.MyClubScene && myClubScene != null
				&& (myClubScene.sceneMgr.currentScene == MyClubSubScene.Type.VersusMatchStart || myClubScene.sceneMgr.currentScene == MyClubSubScene.Type.SeasonMatchQuick
				|| myClubScene.sceneMgr.currentScene == MyClubSubScene.Type.SeasonLoad || myClubScene.sceneMgr.currentScene == MyClubSubScene.Type.SeasonMatchResult
				|| myClubScene.sceneMgr.currentScene == MyClubSubScene.Type.VersusAction ||myClubScene.sceneMgr.currentScene == MyClubSubScene.Type.VersusHighlight))
			|| (AppScene.sceneType == SceneType.LeagueScene && leagueScene != null 
				&& (leagueScene.sceneMgr.currentScene == LeagueSubScene.Type.MatchSimulate || leagueScene.sceneMgr.currentScene == LeagueSubScene.Type.MatchQuick
				|| leagueScene.sceneMgr.currentScene == LeagueSubScene.Type.MatchResult))
			)
		{
			QuickMatchManager qMatchMgr = Singleton<QuickMatchManager>.Inst;
			if (qMatchMgr == null)
				return;
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_ANSWER(0,1);
			qMatchMgr.friendVersusInfo.isAgree = 0;
		}
		else
		{
			// With notResponse 1, the request UI offers three buttons: Ok answers (1, 1), while
			// Cancel and Unresponsiveness both answer (0, 0). Otherwise an alarm with Confirm (1,
			// 1) and Cancel (0, 0) is used. isAgree records the choice that
			// OnRecv_A_QUICKMATCH_EXERCISE_ANSWER later reads.
			if (notResponse == 1)
			{
				QuickMatchRequestUI.OpenToAnswer(
					(id) =>
					{
						QuickMatchManager qMatchMgr = Singleton<QuickMatchManager>.Inst;
						if (qMatchMgr == null)
							return;
						if (id == QuickMatchRequestUI.AnswerID.Ok)
						{
							QuickMatchRequestUI.Close();
							Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_ANSWER(1, 1);
							qMatchMgr.friendVersusInfo.isAgree = 1;
						}
						if (id == QuickMatchRequestUI.AnswerID.Cancel)
						{
							QuickMatchRequestUI.Close();
							Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_ANSWER(0, 0);
							qMatchMgr.friendVersusInfo.isAgree = 0;
						}
						if (id == QuickMatchRequestUI.AnswerID.Unresponsiveness)
						{
							QuickMatchRequestUI.Close();
							Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_ANSWER(0, 0);
							qMatchMgr.friendVersusInfo.isAgree = 0;
						}
					});
			}
			else
			{
				AlarmBoxUI.OnFriendVersus(accName,
					(id) =>
					{
						QuickMatchManager qMatchMgr = Singleton<QuickMatchManager>.Inst;
						if (qMatchMgr == null)
							return;
						if (id == AlarmBox.ButtonID.Confirm)
						{
							AlarmBoxUI.Close(true);
							Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_ANSWER(1,1);
							qMatchMgr.friendVersusInfo.isAgree = 1;
						}
						if (id == AlarmBox.ButtonID.Cancel)
						{
							AlarmBoxUI.Close(true);
							Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_ANSWER(0,0);
							qMatchMgr.friendVersusInfo.isAgree = 0;
						}
					});
			}
		}
	}
	public void OnSend_R_QUICKMATCH_EXERCISE_INVITE_DENY()
	{
		Net.GProtocol.OnSend_R_QUICKMATCH_EXERCISE_INVITE_DENY();
	}
	/// <summary>
	/// A successful deny needs no UI change here; only failures show a message.
	/// </summary>
	void OnRecv_A_QUICKMATCH_EXERCISE_INVITE_DENY(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_QUICKMATCH_EXERCISE_INVITE_DENY(reader);

		if (result.isOK)
		{
		}
		else
		{
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
		}
	}
	/// <summary>
	/// The other side denied the invite, so any open alarm and request UI are closed.
	/// </summary>
	void OnRecv_E_QUICKMATCH_EXERCISE_INVITE_DENY(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_E_QUICKMATCH_EXERCISE_INVITE_DENY(reader);

		if (result.isOK)
		{
			AlarmBoxUI.Close(true);
			QuickMatchRequestUI.Close();
		}
		else
		{
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
		}
	}
	/// <summary>
	/// isAgree 1 accepts; denyType is the second byte, 1 for the automatic decline and 0 for a user
	/// decline in this class.
	/// </summary>
	public void OnSend_R_QUICKMATCH_EXERCISE_ANSWER(byte isAgree,byte denyType)
	{
		Net.GProtocol.OnSend_R_QUICKMATCH_EXERCISE_ANSWER(isAgree,denyType);
	}
	/// <summary>
	/// Which windows close depends on the answer this client gave earlier through
	/// friendVersusInfo.isAgree. An accept closes the message box with false and the request UI. A
	/// decline closes the alarm, the message box with true and the request UI.
	/// </summary>
	void OnRecv_A_QUICKMATCH_EXERCISE_ANSWER(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_QUICKMATCH_EXERCISE_ANSWER(reader);

		if (result.isOK)
		{
			QuickMatchManager qMatchMgr = Singleton<QuickMatchManager>.Inst;
			if (qMatchMgr == null)
				return;
			if (qMatchMgr.friendVersusInfo.isAgree == 1)
			{
				MessageBoxUI.Close(false);
				QuickMatchRequestUI.Close();
			}
			else
			{
				AlarmBoxUI.Close(true);
				MessageBoxUI.Close(true);
				QuickMatchRequestUI.Close();
			}
		}
		else
		{
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
		}
	}
	/// <summary>
	/// Inviter side. Either way the timer box closes. An accept also closes the request UI and the
	/// quick-match invite box. A refusal shows 991082 when isOK is 1 and 920115 otherwise.
	/// </summary>
	void OnRecv_E_QUICKMATCH_EXERCISE_ANSWER(PacketRead reader)
	{
		QuickMatchManager qMatchMgr = Singleton<QuickMatchManager>.Inst;
		bool result = false;
		byte isOK = 0;
		Net.GProtocol.OnRecv_E_QUICKMATCH_EXERCISE_ANSWER(reader, out result,out isOK);

		if (result == true)
		{
			TimerBoxUI.Close(true);
			QuickMatchRequestUI.Close();

            // 친선전 초대 UI 창 닫기.
            FriendInviteBoxUI.Close(FriendInviteBoxUI.InviteType.QuickMatch);
        }
		else
		{
			TimerBoxUI.Close(true);
			if(isOK == 1)
				MessageBoxUI.Open(MsgType.Ok, Utility.GetString(991082));
			else
				MessageBoxUI.Open(MsgType.Ok, Utility.GetString(920115));
			QuickMatchRequestUI.Close();
		}
	}
	#endregion [QuickMatch]
    #region [Match]
    /// <summary>
    /// The matching error code is parsed and not used by this class.
    /// </summary>
    void OnRecv_E_MATCH_MATCHING(PacketRead reader)
    {
        int errorCode;
        Net.GProtocol.OnRecv_E_MATCH_MATCHING(reader, out errorCode);
    }
    #endregion [Match]

	#region [Championship]
	/// <summary>
	/// The friend record and then the room info are read from the same reader in that order, which
	/// must match the packet layout. Both alarm buttons send the invite-deny notification. Confirm
	/// additionally requests to join the room with its ID and password. The QuickMatchManager null
	/// check gates both buttons.
	/// </summary>
	void OnRecv_E_CHAMP_INVITE(PacketRead reader)
	{
		FriendBase friend = new FriendBase();
		EventMode.Championship.RoomInfo ChampInfo = new EventMode.Championship.RoomInfo();
		
		Net.GProtocol.OnRead_FRIEND_BASE(reader, friend);
		Net.GProtocol.OnRead_CHAMP_ROOMINFO(reader, ChampInfo);
		AlarmBoxUI.OnFriendInvite(friend.accountName, ChampInfo.roomName
			, (id) =>
			{
				QuickMatchManager qMatchMgr = Singleton<QuickMatchManager>.Inst;
				if (qMatchMgr == null)
					return;
				if (id == AlarmBox.ButtonID.Confirm)
				{
					AlarmBoxUI.Close(true);
					Net.GProtocol.OnSend_N_CHAMP_INVITE_DENY();
					OnSend_R_CHAMP_JOININFO(ChampInfo.roomID, ChampInfo.password);
				}
				if (id == AlarmBox.ButtonID.Cancel)
				{
					AlarmBoxUI.Close(true);
					Net.GProtocol.OnSend_N_CHAMP_INVITE_DENY();
				}
			}
			);
	}
	/// <summary>
	/// Built here instead of in GProtocol. If the protocol is already locked, Locked is returned
	/// and nothing is sent. Otherwise the waiting UI is shown and the room index and then the
	/// password are serialized without encryption. The send outcome maps to Failed or OK.
	/// </summary>
	public static Net.Result OnSend_R_CHAMP_JOININFO(int champIndex, int password)
	{
		NetworkManager netManager = Singleton<NetworkManager>.Inst;

		if (Packet.Lock(Net.PROTOCOL_TYPE.R_CHAMP_JOININFO) == false)
		{
			return Net.Result.Locked;
		}

		WaitingUI.Active(true);
		PacketWriter writer = netManager.PacketEx(Net.PROTOCOL_TYPE.R_CHAMP_JOININFO, PACKET_ENCRYPT_TYPE.pET_NONE);

		writer.Serialize(champIndex);
		writer.Serialize(password);

		return writer.SendPacketEx(false) == false ? Net.Result.Failed : Net.Result.OK;
	}
	/// <summary>
	/// Success loads the event mode scene with arguments 3 and true. A full room shows string
	/// 950105; every other failure shows the generic error.
	/// </summary>
	public static void OnRecv_A_CHAMP_JOININFO(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_CHAMP_JOININFO(reader);

		if (result.isOK)
		{
			AppScene.Load(SceneType.EventModeScene, 3, true);
		}
		else
		{
			if (result.returnCode == Net.ReturnCode.ChmpFull)
			{
				MessageBoxUI.Open(MsgType.Ok, 950105);
				return;
			}
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Utility.GetString(900085));
		}
	}
	#endregion [Championship]

	/// <summary>
	/// No AX protocol has a handler: every packet is logged as a warning, then as an error, and its
	/// reader is never consumed.
	/// </summary>
	public void OnRecvMessage(Net.PROTOCOL_TYPE_AX type, PacketRead reader)
	{
		UnityEngine.Debug.LogWarning("##Network : " + type.ToString());
		OnRecv_UnknownProtocolAx(type);
	}

	private void OnRecv_UnknownProtocolAx(Net.PROTOCOL_TYPE_AX type)
	{
		UnityEngine.Debug.LogErrorFormat("Unknown protocol ax receive!!! : {0}",type.ToString());
	}

	/// <summary>
	/// E_CHAMP_CANCEL is the only CHX type handled. The else branch resolves to the CHX overload of
	/// OnRecv_UnknownProtocolAx by parameter type.
	/// </summary>
	public void OnRecvMessage(Net.PROTOCOL_TYPE_CHX type, PacketRead reader)
	{
		UnityEngine.Debug.LogWarning("##Network : " + type.ToString());
		if(type == Net.PROTOCOL_TYPE_CHX.E_CHAMP_CANCEL)
		{
			OnRecv_E_CHAMP_CANCEL(reader);
		}
		else 
		{
			OnRecv_UnknownProtocolAx(type);
		}
	}
	/// <summary>
	/// After parsing, the cheat box is closed and the championship manager reset. The champ server
	/// is disconnected only when a connection to it exists.
	/// </summary>
	private void OnRecv_E_CHAMP_CANCEL(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_CHAMP_CANCEL(reader);
		
		EventModeChampionshipCheatBoxUI.Close();
		Singleton<EventModeManager>.Inst.champMgr.Reset();
		if(Singleton<NetworkManager>.Inst.IsConnected(SERVER_TYPE.CHAMPSERVER))
		{
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.CHAMPSERVER);
		}
	}
    
	/// <summary>
	/// Overload for CHX types, picked by the compiler from the parameter type; it only logs the
	/// unknown type.
	/// </summary>
	private void OnRecv_UnknownProtocolAx(Net.PROTOCOL_TYPE_CHX type)
	{
		UnityEngine.Debug.LogErrorFormat("Unknown protocol chx receive!!! : {0}",type.ToString());
	}
}
