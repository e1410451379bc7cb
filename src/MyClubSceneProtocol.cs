/*
 * Routes the MyClub scene's network traffic. Public OnSend_ methods hand each request to
 * Net.GProtocol. The OnRecv_ handlers are reached through the two dispatch switches that
 * Initialize registers with NetworkManager; each lets GProtocol parse the reply into a Net.Result,
 * then updates whichever sub-scene or popup is showing. Initialize must run first, because the
 * handlers read scene and its sceneMgr; Destroy registers GlobalProtocol's handlers again, and any
 * packet type without a case here is forwarded to those same handlers. Many handlers follow one
 * pattern: on isOK they refresh the top bar and the current sub-scene looked up by type, otherwise
 * they open a box with the server's message. Several replies chain into further requests, such as
 * auction actions that resend a list request so the tab reloads when that second reply arrives.
 */
using Manage;
using Match;
using Net;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Its only stored state is the bound scene. Every other member either forwards a request to
/// Net.GProtocol or reacts to a parsed reply, so all shared state it touches sits behind the scene
/// and the singleton accessors.
/// </summary>
public class MyClubSceneProtocol : IProtocol
{
    #region Member Fields

    /// <summary>
    /// Assigned only in Initialize, by an as-cast. It is null before Initialize runs, or when the
    /// IScene passed in was not a MyClubScene. sceneUI, sceneMgr and sceneDataBase all dereference
    /// it and would throw in that state.
    /// </summary>
    MyClubScene scene { get; set; }
    MyClubSceneUI sceneUI
    {
        get { return scene.sceneUI; }
    }
    /// <summary>
    /// Read through scene on every access rather than cached, so handlers see whatever sub-scene
    /// manager the scene holds at that moment. Its currentScene and currentObject drive most of the
    /// routing below.
    /// </summary>
    MyClubSceneManager sceneMgr
    {
        get { return scene.sceneMgr; }
    }
    MyClubSceneDataBase sceneDataBase
    {
        get { return scene.sceneDataBase; }
    }
    /// <summary>
    /// Both singletons are resolved on each access. NetworkManager carries the receive-callback
    /// registration that Initialize and Destroy change.
    /// </summary>
    NetworkManager netMgr
    {
        get { return Singleton<NetworkManager>.Inst; }
    }
    MyClubManager myClubMgr
    {
        get { return Singleton<MyClubManager>.Inst; }
    }
    /// <summary>
    /// Shortcut to myClubMgr.auctionMgr. Several handlers also write myClubMgr.auctionMgr out in
    /// full; both forms reach the same object, because this getter just returns that property.
    /// </summary>
    MyClub.AuctionManager auctionMgrX
    {
        get { return myClubMgr.auctionMgr; }
    }
    /// <summary>
    /// Shortcut to myClubMgr.versus. The reward code uses it to read each mode's type and current
    /// winPoint, while other handlers reach myClubMgr.versus directly.
    /// </summary>
    MyClub.Versus versusMgr
    {
        get { return myClubMgr.versus; }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Each helper puts a fixed tag in front of the text and passes it to Unity's logger at its
    /// level, so MyClub protocol output can be filtered in the console.
    /// </summary>
    void Log(string logMsg)
    {
        Debug.LogFormat("[MYCLUB >> PROTOCOL] {0}", logMsg);
    }
    void LogWarning(string logMsg)
    {
        Debug.LogWarningFormat("[MYCLUB >> PROTOCOL] {0}", logMsg);
    }
    void LogError(string logMsg)
    {
        Debug.LogErrorFormat("[MYCLUB >> PROTOCOL] {0}", logMsg);
    }
    
    #endregion

    #region IProtocol

    /// <summary>
    /// Binds the protocol to its scene and takes over packet reception. The cast is checked before
    /// any callback is registered, so a wrong scene type only logs an error and returns false. The
    /// caller must treat false as not initialized, since the handlers below would then dereference
    /// a null scene.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        // For any IScene that is not a MyClubScene, the as-cast gives null instead of throwing,
        // and the next check turns that into a false return.
        scene = obj as MyClubScene;
        if (null == scene)
        {
            LogError("MyClubScene object failed at protocol");
            return false;
        }

        // Two registrations are needed because there are two packet families with separate enums:
        // PROTOCOL_TYPE goes to OnRecvMessage, and PROTOCOL_TYPE_AX, which OnRecvMessageAX logs as
        // the AServer family, goes to OnRecvMessageAX.
        netMgr.RegistRecvCallback(OnRecvMessage);
        netMgr.RegistRecvCallback(OnRecvMessageAX);

        return true;
    }

    /// <summary>
    /// Registers GlobalProtocol's handlers for both packet families, so reception goes back to the
    /// global dispatch when this scene's protocol is torn down. It leaves scene as it is, so the
    /// accessors can still be read afterwards.
    /// </summary>
    public void Destroy()
    {
        netMgr.RegistRecvCallback(GlobalProtocol.OnRecvMessage);
        netMgr.RegistRecvCallback(GlobalProtocol.OnRecvMessageAx);
    }

    #endregion

    #region IProtocol Recv

    /// <summary>
    /// Dispatches a main-server packet by type to its private handler. Each handler reads its own
    /// payload from reader, so reader must be positioned at the packet body. A type with no case
    /// falls to GlobalProtocol.OnRecvMessage, so adding a case here takes that type away from the
    /// global handler while this protocol is registered.
    /// </summary>
    public void OnRecvMessage(Net.PROTOCOL_TYPE pType, PacketRead reader)
    {
        Debug.LogFormat("[ MyClub ] RECV Packet >> {0} !!", pType.ToString());

        switch (pType)
        {
            #region Auction
            // In the auction region each case passes the reader on unread. Case and handler names
            // match here except for the hot issue case, whose handler drops RECV from its name.
            case PROTOCOL_TYPE.A_MYCLUB_CREATE:
                OnRecv_A_MYCLUB_CREATE(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_COMBINATE_INFO:
                OnRecv_A_MYCLUB_COMBINATE_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_COMBINATE:
                OnRecv_A_MYCLUB_COMBINATE(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_COMBINATE_RETRY:
                OnRecv_A_MYCLUB_COMBINATE_RETRY(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_COMBINATE_RECRUIT:
                OnRecv_A_MYCLUB_COMBINATE_RECRUIT(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_SCOUT_INFO:
                OnRecv_A_MYCLUB_SCOUT_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_SCOUT_SLOTEXTEND:
                OnRecv_A_MYCLUB_SCOUT_SLOTEXTEND(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_SCOUT_RECRUIT:
                OnRecv_A_MYCLUB_SCOUT_RECRUIT(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_SEARCH:
                OnRecv_A_AUCTION_SEARCH(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_DEFAULT_LIST:
                OnRecv_A_AUCTION_DEFAULT_LIST(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REGIST_COUNT:
                OnRecv_A_AUCTION_REGIST_COUNT(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_FAVORITE_SEARCH:
                OnRecv_A_AUCTION_FAVORITE_SEARCH(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_FAVORITE_PLAYER_ADD:
                OnRecv_A_AUCTION_FAVORITE_PLAYER_ADD(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_FAVORITE_PLAYER_REMOVE:
                OnRecv_A_AUCTION_FAVORITE_PLAYER_REMOVE(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REGIST_INFO:
                OnRecv_A_AUCTION_REGIST_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REGIST:
                OnRecv_A_AUCTION_REGIST(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REGIST_CANCEL:
                OnRecv_A_AUCTION_REGIST_CANCEL(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_GOODS_INFO:
                OnRecv_A_AUCTION_GOODS_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_BID:
                OnRecv_A_AUCTION_BID(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_BUYOUT:
                OnRecv_A_AUCTION_BUYOUT(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REGIST_LIST:
                OnRecv_A_AUCTION_REGIST_LIST(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_BID_LIST:
                OnRecv_A_AUCTION_BID_LIST(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_RECV_SELLER:
                OnRecv_A_AUCTION_RECV_SELLER(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_RECV_BIDDER:
                OnRecv_A_AUCTION_RECV_BIDDER(reader);
                break;
            // The enum value is A_AUCTION_RECV_HOT_ISSUE_PLAYER, but the handler is
            // OnRecv_A_AUCTION_HOT_ISSUE_PLAYER; search by the handler name when tracing this
            // packet.
            case PROTOCOL_TYPE.A_AUCTION_RECV_HOT_ISSUE_PLAYER:
                OnRecv_A_AUCTION_HOT_ISSUE_PLAYER(reader);
                break;
            case PROTOCOL_TYPE.E_AUCTION_SOLD_FAIL:
                OnRecv_E_AUCTION_SOLD_FAIL(reader);
                break;
            case PROTOCOL_TYPE.E_AUCTION_BID_SUCCESSFUL:
                OnRecv_E_AUCTION_BID_SUCCESSFUL(reader);
                break;
            case PROTOCOL_TYPE.E_AUCTION_BID_FAIL:
                OnRecv_E_AUCTION_BID_FAIL(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_HISTORY_BUY:
                OnRecv_A_AUCTION_HISTORY_BUY(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_HISTORY_REGIST:
                OnRecv_A_AUCTION_HISTORY_REGIST(reader);
                break;
            #endregion

            #region Season
            // Season replies step the load sub-scenes forward or move the scene between season
            // sub-scenes. Their handlers use the typed getters defined in the Season region.
            case PROTOCOL_TYPE.A_SEASON_PLAY_INFO:
                OnRecv_A_SEASON_PLAY_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_INFO:
                OnRecv_A_SEASON_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_INFO_TEAM:
                OnRecv_A_SEASON_INFO_TEAM(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_INFO_RECORD:
                OnRecv_A_SEASON_INFO_RECORD(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_INFO_ROUND:
                OnRecv_A_SEASON_INFO_ROUND(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_START:
                OnRecv_A_SEASON_START(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_END:
                OnRecv_A_SEASON_END(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_DESTROY:
                OnRecv_A_SEASON_DESTROY(reader);
                break;
            // The generic season match start and end packets go to the pennant race handlers;
            // postseason starts and ends have their own cases further down.
            case PROTOCOL_TYPE.A_SEASON_MATCH_START:
                OnRecv_A_SEASON_PENNANTRACE_MATCHSTART(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_MATCH_END:
                OnRecv_A_SEASON_PENNANTRACE_MATCHEND(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_MATCH_CONTINUE:
                OnRecv_A_SEASON_MATCH_CONTINUE(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO:
                OnRecv_A_SEASON_POSTSEASON_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCH_START:
                OnRecv_A_SEASON_POSTSEASON_MATCHSTART(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCH_END:
                OnRecv_A_SEASON_POSTSEASON_MATCHEND(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_SIMULATION:
                OnRecv_A_SEASON_POSTSEASON_SIMULATION(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_REWARD:
                OnRecv_A_SEASON_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD:
                OnRecv_A_SEASON_POSTSEASON_REWARD(reader);
                break;
            #endregion

            #region MyClub
            // Club region, including A_MYCLUB_INFO, whose reply advances the Load sub-scene or
            // sends the user to club creation.
            case PROTOCOL_TYPE.A_MYCLUB_INFO:
                OnRecv_A_MYCLUB_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_LINEUP_SWAP:
                OnRecv_A_MYCLUB_LINEUP_SWAP(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_LINEUP_REGIST_FROM_INVEN:
                OnRecv_A_MYCLUB_LINEUP_REGIST_FROM_INVEN(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_LINEUP_REGIST_FROM_FARM:
                OnRecv_A_MYCLUB_LINEUP_REGIST_FROM_FARM(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_POSITION_SWAP:
                OnRecv_A_MYCLUB_POSITION_SWAP(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_LINEUP_AUTOSETTING:
                OnRecv_A_MYCLUB_LINEUP_AUTOSETTING(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_FARM_EXTEND:
                OnRecv_A_MYCLUB_FARM_EXTEND(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_INVENTORY_EXTEND:
                OnRecv_A_MYCLUB_INVENTORY_EXTEND(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_FARM_REGIST:
                OnRecv_A_MYCLUB_FARM_REGIST(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_FARM_REGIST_CANCEL:
                OnRecv_A_MYCLUB_FARM_REGIST_CANCEL(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_HEADCOACH_RECRUIT:
                OnRecv_A_MYCLUB_HEADCOACH_RECRUIT(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_STAFF_RECRUIT:
                OnRecv_A_MYCLUB_STAFF_RECRUIT(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_PATCH_EQUIP:
                OnRecv_A_MYCLUB_PATCH_EQUIP(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_PATCH_UNEQUIP:
                OnRecv_A_MYCLUB_PATCH_UNEQUIP(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_UNIFORM_EQUIP:
                OnRecv_A_MYCLUB_UNIFORM_EQUIP(reader);
                break;
            case PROTOCOL_TYPE.A_MYCLUB_UNIFORM_UNEQUIP:
                OnRecv_A_MYCLUB_UNIFORM_UNEQUIP(reader);
                break;
            case PROTOCOL_TYPE.A_INVENTORY_ITEM_DELETE:
                OnRecv_A_INVENTORY_ITEM_DELETE(reader);
                break;
            #endregion

            #region Battle

            // Versus region. The placement handlers return a Result, which is dropped here because
            // the switch only calls them.
            case PROTOCOL_TYPE.A_VERSUS_LOBBY_INFO:
                OnRecv_A_VERSUS_LOBBY_INFO(reader);
                break;
            case PROTOCOL_TYPE.E_VERSUS_SEASON_REWARD:
                OnRecv_E_VERSUS_SEASON_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_RECORD_MATCH_HISTORY:
                OnRecv_A_VERSUS_RECORD_MATCH_HISTORY(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_RECORD_TEAM:
                OnRecv_A_VERSUS_RECORD_TEAM(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_RECORD_PLAYER:
                OnRecv_A_VERSUS_RECORD_PLAYER(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_RECORD_TOTAL:
                OnRecv_A_VERSUS_RECORD_TOTAL(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_ACTION_Q_JOIN:
                OnRecv_A_VERSUS_ACTION_Q_JOIN(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_Q_CANCEL:
                OnRecv_A_VERSUS_Q_CANCEL(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_HIGHLIGHT_Q_JOIN:
                OnRecv_A_VERSUS_HIGHLIGHT_Q_JOIN(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_ACTION_Q_MATCH_CONTINUE:
                OnRecv_A_VERSUS_ACTION_Q_MATCH_CONTINUE(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_HIGHLIGHT_MATCH_CONTINUE:
                OnRecv_A_VERSUS_HIGHLIGHT_MATCH_CONTINUE(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_HIGHLIGHT_MATCH_END:
                OnRecv_A_VERSUS_HIGHLIGHT_MATCH_END(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_USER_TOP_RANK:
                OnRecv_A_VERSUS_USER_TOP_RANK(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_PLAYER_PITCHER_TOP_RANK:
                OnRecv_A_VERSUS_PLAYER_PITCHER_TOP_RANK(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_PLAYER_BATTER_TOP_RANK:
                OnRecv_A_VERSUS_PLAYER_BATTER_TOP_RANK(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_ACTION_Q_EXTEND:
                OnRecv_A_VERSUS_ACTION_Q_EXTEND(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_PLACEMENT_MATCH_START:
                OnRecv_A_VERSUS_PLACEMENT_MATCH_START(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_PLACEMENT_PLAYER_CHANGE:
                OnRecv_A_VERSUS_PLACEMENT_PLAYER_CHANGE(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_PLACEMENT_MATCH_END:
                OnRecv_A_VERSUS_PLACEMENT_MATCH_END(reader);
                break;
            case PROTOCOL_TYPE.E_VERSUS_PLACEMENT_RESULT:
                OnRecv_E_VERSUS_PLACEMENT_RESULT(reader);
                break;
            case PROTOCOL_TYPE.E_MATCH_MATCHING:
                OnRecv_E_MATCH_MATCHING(reader);
                break;
            #endregion

		    // Anything not listed above, including packets the global protocol handles, goes to
		    // GlobalProtocol with the reader unread, so the global handler parses it as usual.
		    default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
		}
	}

    /// <summary>
    /// Same dispatch scheme for the AX family. Only user join, match enter and game result are
    /// handled here; every other AX type goes to GlobalProtocol.OnRecvMessageAx.
    /// </summary>
    public void OnRecvMessageAX(Net.PROTOCOL_TYPE_AX type, PacketRead reader)
    {
		Debug.LogFormat("[ MyClub ] AServer RECV Packet >> {0} !!", type.ToString());
        switch(type)
        {
            case PROTOCOL_TYPE_AX.A_USER_JOIN:
                OnRecv_A_USER_JOIN(reader);
                break;

            case PROTOCOL_TYPE_AX.E_NETOWRKMATCH_MATCH_ENTER:
                OnRecv_E_NETOWRKMATCH_MATCH_ENTER(reader);
                break;
            case PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT:
                OnRecv_E_MATCH_GAME_RESULT(reader);
                break;		
            
            default:
                GlobalProtocol.OnRecvMessageAx(type, reader);
                break;
        }
    }

	#endregion

	#region IProtocol Send

	/// <summary>
	/// The reply comes back through OnRecvMessage to OnRecv_A_MYCLUB_INFO below.
	/// </summary>
	public void OnSend_R_MYCLUB_INFO()
	{
		Net.GProtocol.OnSend_R_MYCLUB_INFO();
	}

	/// <summary>
	/// On failure, the return code E_MYCLUB_NEED_CREATE is handled as a route rather than an error:
	/// it switches to the Create sub-scene. Any other failure opens a box with the server message
	/// and stops. On success only the Load sub-scene reacts, by advancing its load sequence; when
	/// any other sub-scene is current, nothing more happens here.
	/// </summary>
	void OnRecv_A_MYCLUB_INFO(PacketRead reader)
	{
		Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_INFO(reader);
        
		if (false == serverResult.isOK)
        {
            if (serverResult.returnCode == Net.ReturnCode.E_MYCLUB_NEED_CREATE)
            {
                // The return keeps the generic error box below from opening on top of the Create
                // sub-scene.
                scene.ChangeSubScene(MyClubSubScene.Type.Create);
                return;
            }

            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
            return;
        }
        // Only Load has a case. A club info reply arriving on any other sub-scene leaves the
        // screen unchanged.
        switch (sceneMgr.currentScene)
        {
            case MyClubSubScene.Type.Load:
                {
                    MyClubLoadScene loadScene = scene.sceneMgr.GetCurrentScene<MyClubLoadScene>(MyClubSubScene.Type.Load);
                    if (null != loadScene)
                    {
                        loadScene.NextLoad();
                    }
                }
                break;
        }
    }
	/// <summary>
	/// TeamGroupUID is a byte, so callers must pass a group id from 0 to 255. The reply is handled
	/// by OnRecv_A_MYCLUB_CREATE.
	/// </summary>
	public void OnSend_R_MYCLUB_CREATE(byte TeamGroupUID)
    {
        Net.GProtocol.OnSend_R_MYCLUB_CREATE(TeamGroupUID);
    }

    /// <summary>
    /// Unlike its neighbours, this tests serverResult.server == 0 rather than isOK. A zero server
    /// code switches to the Load sub-scene; any other value shows the server message and leaves the
    /// current sub-scene in place.
    /// </summary>
    void OnRecv_A_MYCLUB_CREATE(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_CREATE(reader);
        if (0 == serverResult.server)
        {
            scene.ChangeSubScene(MyClubSubScene.Type.Load);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
	#endregion

	#region IProtocol Recruit

	public void OnSend_R_MYCLUB_COMBINATE_INFO()
	{
        Net.GProtocol.OnSend_R_MYCLUB_COMBINATE_INFO();
	}

	/// <summary>
	/// Success refreshes the trade sub-scene only when it is the current one. A failed reply opens
	/// no box here, unlike the trade replies below.
	/// </summary>
	void OnRecv_A_MYCLUB_COMBINATE_INFO(PacketRead reader)
	{
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_COMBINATE_INFO(reader);
        if (serverResult.isOK)
        {
            MyClubRecruitTradeScene sceneRecruitTrade = scene.sceneMgr.GetCurrentScene<MyClubRecruitTradeScene>(MyClubSubScene.Type.RecruitTrade);
            if (null != sceneRecruitTrade)
                sceneRecruitTrade.Refresh();
        }
    }

    /// <summary>
    /// srcPlayers and tradeType go to GProtocol as given; the reply is handled by
    /// OnRecv_A_MYCLUB_COMBINATE.
    /// </summary>
    public void OnSend_R_MYCLUB_COMBINATE(List<PlayerBase> srcPlayers, byte tradeType)
	{
		Net.GProtocol.OnSend_R_MYCLUB_COMBINATE(srcPlayers, tradeType);
	}

	/// <summary>
	/// On success MainTopUI is refreshed whichever sub-scene is showing, while the trade sub-scene
	/// is refreshed only when it is current. Failure shows the server message.
	/// </summary>
	void OnRecv_A_MYCLUB_COMBINATE( PacketRead reader )
	{
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_COMBINATE(reader);
        if (serverResult.isOK)
        {
            MainTopUI.Refresh();
            MyClubRecruitTradeScene sceneRecruitTrade = scene.sceneMgr.GetCurrentScene<MyClubRecruitTradeScene>(MyClubSubScene.Type.RecruitTrade);
            if (null != sceneRecruitTrade)
                sceneRecruitTrade.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    public void OnSend_R_MYCLUB_COMBINATE_RETRY()
    {
        Net.GProtocol.OnSend_R_MYCLUB_COMBINATE_RETRY();
    }

    /// <summary>
    /// Routed like the combine reply, except that the trade sub-scene gets OnTradeResult rather
    /// than Refresh.
    /// </summary>
    void OnRecv_A_MYCLUB_COMBINATE_RETRY (PacketRead reader)
    {
        Result serverResult = GProtocol.OnRecv_A_MYCLUB_COMBINATE_RETRY(reader);

        if (serverResult.isOK)
        {
            MainTopUI.Refresh();
            MyClubRecruitTradeScene sceneRecruitTrade = scene.sceneMgr.GetCurrentScene<MyClubRecruitTradeScene>(MyClubSubScene.Type.RecruitTrade);
            if (null != sceneRecruitTrade)
                sceneRecruitTrade.OnTradeResult();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }

    }

    public void OnSend_R_MYCLUB_COMBINATE_RECRUIT()
    {
        Net.GProtocol.OnSend_R_MYCLUB_COMBINATE_RECRUIT();
    }

    /// <summary>
    /// Success closes TradeResultBoxUI and does no sub-scene refresh; failure shows the server
    /// message in a box.
    /// </summary>
    void OnRecv_A_MYCLUB_COMBINATE_RECRUIT(PacketRead reader)
    {
        PlayerBase newPlayerBase = null;
        Result serverResult = GProtocol.OnRecv_A_MYCLUB_COMBINATE_RECRUIT(reader, out newPlayerBase);

        if (serverResult.isOK)
        {
            TradeResultBoxUI.Close();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }

    #endregion

    #region IProtocol Scout

    public void OnSend_R_MYCLUB_SCOUT_INFO()
	{
		Net.GProtocol.OnSend_R_MYCLUB_SCOUT_INFO();
	}

	/// <summary>
	/// Success refreshes the FA recruit sub-scene when it is current, and failure shows the server
	/// message. The slot extend and recruit replies below route the same way and add a top bar
	/// refresh.
	/// </summary>
	void OnRecv_A_MYCLUB_SCOUT_INFO(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_SCOUT_INFO(reader);

        if (serverResult.isOK)
        {
            MyClubRecruitFAPlayerScene sceneFA = scene.sceneMgr.GetCurrentScene<MyClubRecruitFAPlayerScene>(MyClubSubScene.Type.RecruitFAPlayer);
            if (null != sceneFA)
                sceneFA.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }

    /// <summary>
    /// slotNo goes to GProtocol unchanged, and the reply refreshes the same FA sub-scene.
    /// </summary>
    public void OnSend_R_MYCLUB_SCOUT_SLOTEXTEND(int slotNo)
    {
        Net.GProtocol.OnSend_R_MYCLUB_SCOUT_SLOTEXTEND(slotNo);
    }

    void OnRecv_A_MYCLUB_SCOUT_SLOTEXTEND(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_SCOUT_SLOTEXTEND(reader);

        if (serverResult.isOK)
        {
            MainTopUI.Refresh();
            MyClubRecruitFAPlayerScene sceneFA = scene.sceneMgr.GetCurrentScene<MyClubRecruitFAPlayerScene>(MyClubSubScene.Type.RecruitFAPlayer);
            if (null != sceneFA)
                sceneFA.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }

    public void OnSend_R_MYCLUB_SCOUT_RECRUIT(int slotNo)
    {
        Net.GProtocol.OnSend_R_MYCLUB_SCOUT_RECRUIT(slotNo);
    }

    /// <summary>
    /// There are two success outcomes. S_PLAYER_IS_MAILSEND shows text 930636 with no player
    /// details. Any other OK code formats text 930520 with the new player's two-digit year and
    /// name, so that branch needs GProtocol to have produced newPlayer. Both then refresh the top
    /// bar and the FA sub-scene.
    /// </summary>
    void OnRecv_A_MYCLUB_SCOUT_RECRUIT(PacketRead reader)
    {
        PlayerBase newPlayer = null;
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_SCOUT_RECRUIT(reader, out newPlayer);

        if (serverResult.isOK)
        {
            if (serverResult.returnCode == ReturnCode.S_PLAYER_IS_MAILSEND)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(930636));
            }
            else
            {
                // The year is reduced to its last two digits: 2017 gives 17, and 2005 gives 5, not
                // 05.
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(930520, newPlayer.year % 100, newPlayer.name));
            }
            MainTopUI.Refresh();
            MyClubRecruitFAPlayerScene sceneFA = scene.sceneMgr.GetCurrentScene<MyClubRecruitFAPlayerScene>(MyClubSubScene.Type.RecruitFAPlayer);
            if (null != sceneFA)
                sceneFA.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    #endregion

    #region Auction

    /// <summary>
    /// 선수등록 카드 리스트
    /// </summary>
    public void OnSend_R_AUCTION_REGIST_COUNT()
    {
        Net.GProtocol.OnSend_R_AUCTION_REGIST_COUNT();
    }
    /// <summary>
    /// The only visible handling here is for a failed reply, which shows the server message in a
    /// box.
    /// </summary>
    void OnRecv_A_AUCTION_REGIST_COUNT(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_REGIST_COUNT(reader);

        if (serverResult.isOK)
        {
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 선수영입 조회
    /// </summary>
    public void OnSend_R_AUCTION_SEARCH(List<int> lstPlayers, int page, List<byte> lstSellType)
    {
        // lstPlayers and lstSellType are passed on as given. The bid and buyout handlers resend
        // this request with the recruit tab's stored searchInfo and auctionMgr.recruit.currPage.
        Net.GProtocol.OnSend_R_AUCTION_SEARCH(lstPlayers, page, lstSellType);
    }

    /// <summary>
    /// Only the AuctionRecruit tab reacts. The other auction tabs have empty cases, so a search
    /// reply that arrives while another tab is current changes no view.
    /// </summary>
    void OnRecv_A_AUCTION_SEARCH(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_SEARCH(reader);

        if (serverResult.isOK)
        {
            switch (sceneMgr.currentScene)
            {
                case MyClubSubScene.Type.AuctionRecruit:
                    {
                        // This local named scene hides the scene property for the rest of the
                        // block, which is why the property is reached as this.scene on the same
                        // line.
                        MyClubAuctionRecruitScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionRecruitScene>(MyClubSubScene.Type.AuctionRecruit);
                        if (null != scene)
                        {
                            // The tab UI's isRefreshAction flag decides between Refresh and Apply.
                            // The default list, favorite search, regist list and bid list replies
                            // use the same rule.
                            if (scene.subSceneUI.isRefreshAction)
                                scene.Refresh();
                            else
                                scene.Apply();
                        }
                    }
                    break;
                case MyClubSubScene.Type.AuctionInterest:
                    break;
                case MyClubSubScene.Type.AuctionBid:
                    break;
                case MyClubSubScene.Type.AuctionHotIssue:
                    break;
                case MyClubSubScene.Type.AuctionRegist:
                    break;
            }
        
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 선수영입 조회
    /// </summary>
    public void OnSend_R_AUCTION_DEFAULT_LIST(int page)
    {
        Net.GProtocol.OnSend_R_AUCTION_DEFAULT_LIST(page);
    }

    /// <summary>
    /// Handled exactly like the search reply, so the recruit tab treats a default listing and a
    /// filtered search the same way.
    /// </summary>
    void OnRecv_A_AUCTION_DEFAULT_LIST(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_DEFAULT_LIST(reader);

        if (serverResult.isOK)
        {
            switch (sceneMgr.currentScene)
            {
                case MyClubSubScene.Type.AuctionRecruit:
                    {
                        MyClubAuctionRecruitScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionRecruitScene>(MyClubSubScene.Type.AuctionRecruit);
                        if (null != scene)
                        {
                            if (scene.subSceneUI.isRefreshAction)
                                scene.Refresh();
                            else
                                scene.Apply();
                        }
                    }
                    break;
                case MyClubSubScene.Type.AuctionInterest:
                    break;
                case MyClubSubScene.Type.AuctionBid:
                    break;
                case MyClubSubScene.Type.AuctionHotIssue:
                    break;
                case MyClubSubScene.Type.AuctionRegist:
                    break;
            }

        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 관심목록 조회
    /// </summary>
    public void OnSend_R_AUCTION_FAVORITE_SEARCH(List<int> lstPlayers, int page, List<byte> lstSellType)
    {
        Net.GProtocol.OnSend_R_AUCTION_FAVORITE_SEARCH(lstPlayers, page, lstSellType);
    }

    /// <summary>
    /// Mirror of the search reply, for the AuctionInterest tab only.
    /// </summary>
    void OnRecv_A_AUCTION_FAVORITE_SEARCH(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_FAVORITE_SEARCH(reader);

        if (serverResult.isOK)
        {
            switch (sceneMgr.currentScene)
            {
                case MyClubSubScene.Type.AuctionRecruit:
                    break;
                case MyClubSubScene.Type.AuctionInterest:
                    {
                        MyClubAuctionInterestScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionInterestScene>(MyClubSubScene.Type.AuctionInterest);
                        if (null != scene)
                        {
                            if(scene.subSceneUI.isRefreshAction)
                                scene.Refresh();
                            else
                                scene.Apply();
                        }
                    }
                    break;
                case MyClubSubScene.Type.AuctionBid:
                    break;
                case MyClubSubScene.Type.AuctionHotIssue:
                    break;
                case MyClubSubScene.Type.AuctionRegist:
                    break;
            }

        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 관심목록 선수 추가
    /// </summary>
    public void OnSend_R_AUCTION_FAVORITE_PLAYER_ADD(int cardTID)
    {
        Net.GProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_ADD(cardTID);
    }

    /// <summary>
    /// Each tab reacts on its own terms. The recruit, bid and regist tabs call Adjust_Interest, the
    /// interest tab re-applies its list, and the hot issue tab only looks its sub-scene up. Failure
    /// shows the server message.
    /// </summary>
    void OnRecv_A_AUCTION_FAVORITE_PLAYER_ADD(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_FAVORITE_PLAYER_ADD(reader);

        if (serverResult.isOK)
        {
            switch (sceneMgr.currentScene)
            {
                case MyClubSubScene.Type.AuctionRecruit:
                    {
                        MyClubAuctionRecruitScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionRecruitScene>(MyClubSubScene.Type.AuctionRecruit);
                        if (null != scene)
                        {
                            scene.Adjust_Interest();
                        }
                        }
                    break;
                case MyClubSubScene.Type.AuctionBid:
                        {
                            MyClubAuctionBidScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionBidScene>(MyClubSubScene.Type.AuctionBid);
                            if (null != scene)
                            {
                                scene.Adjust_Interest();
                            }
                        }
                        break;
                case MyClubSubScene.Type.AuctionRegist:
                        {
                            MyClubAuctionRegistScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionRegistScene>(MyClubSubScene.Type.AuctionRegist);
                            if (null != scene)
                            {
                                scene.Adjust_Interest();
                            }
                        }
                        break;
                case MyClubSubScene.Type.AuctionInterest:
                        {
                            MyClubAuctionInterestScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionInterestScene>(MyClubSubScene.Type.AuctionInterest);
                            if (null != scene)
                            {
                                scene.Apply();
                            }
                        }
                        break;
                case MyClubSubScene.Type.AuctionHotIssue:
                        {
                            MyClubAuctionHotIssueScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionHotIssueScene>(MyClubSubScene.Type.AuctionHotIssue);
                            if (null != scene)
                            {
                            }
                        }
                        break;
            }

        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 관심목록 선수 삭제
    /// </summary>
    public void OnSend_R_AUCTION_FAVORITE_PLAYER_REMOVE(int cardTID)
    {
        Net.GProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_REMOVE(cardTID);
    }

    /// <summary>
    /// Routed like the add reply, except on the interest tab, which also resets its search and asks
    /// for the favorite list again. That second reply comes back through
    /// OnRecv_A_AUCTION_FAVORITE_SEARCH and redraws the tab.
    /// </summary>
    void OnRecv_A_AUCTION_FAVORITE_PLAYER_REMOVE(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_FAVORITE_PLAYER_REMOVE(reader);

        if (serverResult.isOK)
        {
            switch (sceneMgr.currentScene)
            {
                case MyClubSubScene.Type.AuctionRecruit:
                        {
                            MyClubAuctionRecruitScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionRecruitScene>(MyClubSubScene.Type.AuctionRecruit);
                            if (null != scene)
                            {
                                scene.Adjust_Interest();
                            }
                        }
                        break;
                case MyClubSubScene.Type.AuctionBid:
                        {
                            MyClubAuctionBidScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionBidScene>(MyClubSubScene.Type.AuctionBid);
                            if (null != scene)
                            {
                                scene.Adjust_Interest();

                            }
                        }
                    break;
                case MyClubSubScene.Type.AuctionRegist:
                        {
                            MyClubAuctionRegistScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionRegistScene>(MyClubSubScene.Type.AuctionRegist);
                            if (null != scene)
                            {
                                scene.Adjust_Interest();
                            }
                        }
                        break;
                case MyClubSubScene.Type.AuctionInterest:
                        {
                            MyClubAuctionInterestScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionInterestScene>(MyClubSubScene.Type.AuctionInterest);
                            if (null != scene)
                            {
                                // Order matters here: OnDefaultSearch runs before searchInfo is
                                // read on the next line, so the resent request carries the reset
                                // filters.
                                scene.Apply();
                                scene.OnDefaultSearch();
                                // The page comes from auctionMgr.interest.currPage, so the list
                                // reloads on the page the user was viewing.
                                OnSend_R_AUCTION_FAVORITE_SEARCH(scene.searchInfo.lstRes, myClubMgr.auctionMgr.interest.currPage, scene.searchInfo.lstsellType);
                            }
                        }
                        break;
                case MyClubSubScene.Type.AuctionHotIssue:
                        {
                            MyClubAuctionHotIssueScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionHotIssueScene>(MyClubSubScene.Type.AuctionHotIssue);
                            if (null != scene)
                            {
                            }
                        }
                        break;
                }

        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 거래소 정보 리스트
    /// </summary>
    public void OnSend_R_AUCTION_REGIST_LIST()
    {
        Net.GProtocol.OnSend_R_AUCTION_REGIST_LIST();
    }
    /// <summary>
    /// Unlike the search reply, this skips the currentScene switch and asks for the Regist
    /// sub-scene by type, then uses the same Refresh-or-Apply rule.
    /// </summary>
    void OnRecv_A_AUCTION_REGIST_LIST(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_REGIST_LIST(reader);

        if (serverResult.isOK)
        {
            MyClubAuctionRegistScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionRegistScene>(MyClubSubScene.Type.AuctionRegist);
            if (null != scene)
            {
                if (scene.subSceneUI.isRefreshAction)
                    scene.Refresh();
                else
                    scene.Apply();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 선수등록 정보
    /// </summary>
    public void OnSend_R_AUCTION_REGIST_INFO(int cardTID, int cardUID)
    {
        Net.GProtocol.OnSend_R_AUCTION_REGIST_INFO(cardTID, cardUID);
    }
    /// <summary>
    /// Prepares the registration box's SetInfo and opens the box. The box's existing SetInfo is
    /// reused if it has one; otherwise a new one is made. Reset clears it before the fields are
    /// refilled. A failed reply shows only the server message, with no second text.
    /// </summary>
    public void OnRecv_A_AUCTION_REGIST_INFO(PacketRead reader)
    {
        Net.AuctionRegistInfo registInfo;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_REGIST_INFO(reader, out registInfo);

        if (serverResult.isOK)
        {
            // Because a SetInfo left from an earlier opening can come back here, the Reset below
            // is what keeps old prices and callbacks from carrying over.
            Auction.Regist.SetInfo setInfo = AuctionRegistBoxUI.GetSetInfo();
            if (null == setInfo)
                setInfo = new Auction.Regist.SetInfo();

            if (null != setInfo)
            {
                setInfo.Reset();

                // A positive cardUID takes the roster path: the card is looked up and prices and
                // the register callback are filled. Zero or a negative value builds a new card
                // from cardTID and leaves prices and onRegist as Reset left them.
                if (0 < registInfo.cardUID)
                {
                    setInfo.playerBase = Singleton<MyClubManager>.Inst.roster.FindCard(registInfo.cardUID);
                    setInfo.minPrice = registInfo.minPrice;
                    setInfo.maxPrice = registInfo.maxPrice;
                    setInfo.avgPrice = registInfo.avgPrice;
                    // The box's confirm action sends the registration through
                    // OnSend_R_AUCTION_REGIST in this class.
                    setInfo.onRegist = OnSend_R_AUCTION_REGIST;
                    setInfo.defaultPrice = registInfo.basePrice;
                    // Both the input price and the instant price start at the base price; for
                    // example, a base price of 5000 opens the box with 5000 in both.
                    setInfo.inputPrice = setInfo.defaultPrice;
                    setInfo.currentInstant = setInfo.defaultPrice;
                }
                else
                {
                    setInfo.playerBase = PlayerFactory.BuildNewCard(registInfo.cardTID);
                }
            }

            // The box opens in both branches, with whichever SetInfo was prepared.
            AuctionRegistBoxUI.Open(setInfo);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }
    /// <summary>
    /// 선수쥰 선수수 등록
    /// </summary>
    public void OnSend_R_AUCTION_REGIST(int cardUID, long price, int timeTID, int sellType)
    {
        Net.GProtocol.OnSend_R_AUCTION_REGIST(cardUID, price, timeTID, sellType);
    }

    /// <summary>
    /// A successful registration first asks for the regist list again, then announces the player
    /// built from the returned cardTID (text 930559), then refreshes the top bar. Failure shows the
    /// server message.
    /// </summary>
    void OnRecv_A_AUCTION_REGIST(PacketRead reader)
    {
        int cardTID;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_REGIST(reader, out cardTID);

        if (serverResult.isOK)
        {
            // This request is sent before the message box opens. Its reply reaches
            // OnRecv_A_AUCTION_REGIST_LIST, which redraws the Regist tab.
            OnSend_R_AUCTION_REGIST_LIST();

            // The card is built from its template id only to get a year and name for the message.
            // If PlayerFactory returns null, no message is shown, but the top bar still refreshes.
            var playerBase = PlayerFactory.BuildNewCard(cardTID);
            if (null != playerBase)
            {
                // The first format argument is the year mod 100: 1998 gives 98, 2005 gives 5.
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(930559, playerBase.year % 100, playerBase.name));
            }

            MainTopUI.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }

    /// <summary>
    /// 선수쥰 선수수 등록취소
    /// </summary>
    public void OnSend_R_AUCTION_REGIST_CANCEL(long tradeNo)
    {
        Net.GProtocol.OnSend_R_AUCTION_REGIST_CANCEL(tradeNo);
    }

    /// <summary>
    /// A successful cancel only asks for the regist list again; the redraw happens when that list
    /// reply arrives.
    /// </summary>
    void OnRecv_A_AUCTION_REGIST_CANCEL(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_REGIST_CANCEL(reader);

        if (serverResult.isOK)
        {
            OnSend_R_AUCTION_REGIST_LIST();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }

    /// <summary>
    /// tradeNo identifies the listing; the reply opens the bid box through
    /// OnRecv_A_AUCTION_GOODS_INFO.
    /// </summary>
    public void OnSend_R_AUCTION_GOODS_INFO(long tradeNo)
    {
        Net.GProtocol.OnSend_R_AUCTION_GOODS_INFO(tradeNo);
    }

    /// <summary>
    /// Before opening the bid box, this checks the bid count. When goodsInfo has sellType 0 and
    /// recruit.remainBicCount is zero or less, text 930932 is shown and the box stays closed.
    /// Otherwise the box's SetInfo is reset and filled from goodsInfo. If goodsInfo is null, the
    /// box opens with the SetInfo as it was found.
    /// </summary>
    void OnRecv_A_AUCTION_GOODS_INFO(PacketRead reader)
    {
        Net.AuctionGoodsInfo goodsInfo;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_GOODS_INFO(reader, out goodsInfo);

        if (serverResult.isOK)
        {
            // goodsInfo is null-checked before its sellType is read. A null goodsInfo skips this
            // check and reaches the open call below.
            if (null != goodsInfo && goodsInfo.sellType == 0 && myClubMgr.auctionMgr.recruit.remainBicCount <= 0)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(930932));
                return;
            }

            Auction.Bid.SetInfo setInfo = AuctionBidBoxUI.GetSetInfo();
            if (null == setInfo)
                setInfo = new Auction.Bid.SetInfo();
            if (null != setInfo && null != goodsInfo)
            {
                setInfo.Reset();
                setInfo.maxPrice = goodsInfo.maxPrice;
                setInfo.minPrice = goodsInfo.minPrice;
                setInfo.avgPrice = goodsInfo.avgPrice;
                setInfo.playerBase = goodsInfo.playerBase;
                setInfo.defaultPrice = goodsInfo.startPrice;
                setInfo.sellType = (MyClub.SellType)goodsInfo.sellType;
                // Only sellType 1 starts the input at the start price. For example, sellType 1
                // with startPrice 3000 gives inputPrice 3000, and sellType 0 gives 0 whatever the
                // start price.
                setInfo.inputPrice = goodsInfo.sellType == 1 ? goodsInfo.startPrice : 0;
                // The box's bid and buyout actions call back into this class, so their replies
                // come through OnRecv_A_AUCTION_BID and OnRecv_A_AUCTION_BUYOUT.
                setInfo.onBid = OnSend_R_AUCTION_BID;
                setInfo.onBuyout = OnSend_R_AUCTION_BUYOUT;
                // The listing's trade number is stored on the box next to the two callbacks that
                // take a trade number.
                setInfo.tradeNum = goodsInfo.tradeNo;
            }

            AuctionBidBoxUI.Open(setInfo);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// Called by the bid box through setInfo.onBid; both values go to the server as given.
    /// </summary>
    public void OnSend_R_AUCTION_BID(long TradeNo, long BidPrice)
    {
        Net.GProtocol.OnSend_R_AUCTION_BID(TradeNo, BidPrice);
    }
    /// <summary>
    /// On success the top bar refreshes, text 930782 names the player built from the returned
    /// cardTID, and the current tab's list is requested again. On Recruit that is the default list
    /// or the stored search; on Interest it is the favorite search at interest.currPage. Other tabs
    /// get no new request.
    /// </summary>
    void OnRecv_A_AUCTION_BID(PacketRead reader)
    {
        int cardTID;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_BID(reader, out cardTID);

        if (serverResult.isOK)
        {
            MainTopUI.Refresh();

            var playerBase = PlayerFactory.BuildNewCard(cardTID);
            if (null != playerBase)
            {
                MessageBoxUI.Open(MsgType.Ok, null, Manage.Utility.GetStringFormat(930782, playerBase.year % 100, playerBase.name));
            }

            // refresh
            switch (sceneMgr.currentScene)
            {
                    case MyClubSubScene.Type.AuctionRecruit:
                        MyClubAuctionRecruitScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionRecruitScene>(MyClubSubScene.Type.AuctionRecruit);
                        if (null != scene)
                        {
							// recruit.isDefault chooses which request reloads the tab, so the page
							// comes back the way it was last listed, either as the default list or
							// as a filtered search.
							if (auctionMgrX.recruit.isDefault)
							{
                                OnSend_R_AUCTION_DEFAULT_LIST(auctionMgrX.recruit.currPage);

                            }
							else
							{
								// The search is resent only when the recruit tab still has
								// searchInfo; otherwise no list request goes out.
								if (null != scene.searchInfo)
									OnSend_R_AUCTION_SEARCH(scene.searchInfo.lstRes, auctionMgrX.recruit.currPage, scene.searchInfo.lstsellType);
                            }
                        }
                        break;
                case MyClubSubScene.Type.AuctionInterest:
                        // The name scene1 is needed because case sections without braces share one
                        // scope with the scene declared in the case above.
                        MyClubAuctionInterestScene scene1 = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionInterestScene>(MyClubSubScene.Type.AuctionInterest);
                        if (null != scene1)
                        {
                            OnSend_R_AUCTION_FAVORITE_SEARCH(scene1.searchInfo.lstRes, auctionMgrX.interest.currPage, scene1.searchInfo.lstsellType);
                        }
                        break;
                }
            }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// Called by the bid box through setInfo.onBuyout; price is sent with the trade number as
    /// given.
    /// </summary>
    public void OnSend_R_AUCTION_BUYOUT(long tradeNo , long price)
    {
        Net.GProtocol.OnSend_R_AUCTION_BUYOUT(tradeNo, price);
    }
    /// <summary>
    /// Same flow as the bid reply: the top bar refreshes, text 930494 names the bought player, and
    /// the recruit or interest tab's list is requested again.
    /// </summary>
    void OnRecv_A_AUCTION_BUYOUT(PacketRead reader)
    {
        int cardTID = 0;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_BUYOUT(reader, out cardTID);

        if (serverResult.isOK)
        {
            MainTopUI.Refresh();

            var playerBase = PlayerFactory.BuildNewCard(cardTID);
            if (null != playerBase)
            {
                MessageBoxUI.Open(MsgType.Ok, null, Manage.Utility.GetStringFormat(930494, playerBase.year % 100, playerBase.name));
            }

            // refresh
            switch (sceneMgr.currentScene)
            {
                case MyClubSubScene.Type.AuctionRecruit:
                    MyClubAuctionRecruitScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionRecruitScene>(MyClubSubScene.Type.AuctionRecruit);
                    if (null != scene)
                    {
						if (auctionMgrX.recruit.isDefault)
						{
                            OnSend_R_AUCTION_DEFAULT_LIST(auctionMgrX.recruit.currPage);
                        }
						else
						{
							if (null != scene.searchInfo)
								OnSend_R_AUCTION_SEARCH(scene.searchInfo.lstRes, auctionMgrX.recruit.currPage, scene.searchInfo.lstsellType);
                        }
                    }
                    break;
                case MyClubSubScene.Type.AuctionInterest:
                    MyClubAuctionInterestScene scene1 = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionInterestScene>(MyClubSubScene.Type.AuctionInterest);
                    if (null != scene1)
                    {
                        OnSend_R_AUCTION_FAVORITE_SEARCH(scene1.searchInfo.lstRes, auctionMgrX.interest.currPage, scene1.searchInfo.lstsellType);
                    }
                    break;
            }        
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 선수쥰 선수수 입찰정보
    /// </summary>
    public void OnSend_R_AUCTION_BID_LIST()
    {
        Net.GProtocol.OnSend_R_AUCTION_BID_LIST();
    }

    /// <summary>
    /// Only the AuctionBid tab reacts, with the Refresh-or-Apply rule; a reply that arrives on
    /// another tab changes no view.
    /// </summary>
    void OnRecv_A_AUCTION_BID_LIST(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_BID_LIST(reader);

        if (serverResult.isOK)
        {
            switch (sceneMgr.currentScene)
            {
                case MyClubSubScene.Type.AuctionRecruit:
                    break;
                case MyClubSubScene.Type.AuctionInterest:
                    break;
                case MyClubSubScene.Type.AuctionBid:
                    MyClubAuctionBidScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionBidScene>(MyClubSubScene.Type.AuctionBid);
                    if (null != scene)
                    {
                        if (scene.subSceneUI.isRefreshAction)
                            scene.Refresh();
                        else
                            scene.Apply();
                    }
                    break;
                case MyClubSubScene.Type.AuctionHotIssue:
                    break;
                case MyClubSubScene.Type.AuctionRegist:
                    break;
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 거래완료 판매자용)
    /// </summary>
    public void OnSend_R_AUCTION_RECV_SELLER(long tradeNo)
    {
        Net.GProtocol.OnSend_R_AUCTION_RECV_SELLER(tradeNo);
    }

    /// <summary>
    /// The message depends on the return code. S_AUCTION_SOLD_SUCCESS_RECV formats 930808 with
    /// year, name and three amounts (bid, commission and reward, each through GetMoneyText).
    /// S_AUCTION_SOLD_FAIL_RECV formats 930809 with year and name. Any other OK code shows no
    /// message.
    /// </summary>
    void OnRecv_A_AUCTION_RECV_SELLER(PacketRead reader)
    {
        Net.AuctionGoodsRecv goodsRecv;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_RECV_SELLER(reader, out goodsRecv);

        if (serverResult.isOK)
        {
            var playerBase = PlayerFactory.BuildNewCard(goodsRecv.cardTID);
            if (null != playerBase)
            {
                if (serverResult.returnCode == Net.ReturnCode.S_AUCTION_SOLD_SUCCESS_RECV)
                {
                    MessageBoxUI.Open(MsgType.Ok, null,
                        Manage.Utility.GetStringFormat(930808, playerBase.year % 100, playerBase.name, Manage.Utility.GetMoneyText(goodsRecv.bidPrice), Manage.Utility.GetMoneyText(goodsRecv.commissionPrice), Manage.Utility.GetMoneyText(goodsRecv.rewardPrice)),
                        Manage.Utility.GetString(930814));
                }
                if (serverResult.returnCode == Net.ReturnCode.S_AUCTION_SOLD_FAIL_RECV)
                {
                    MessageBoxUI.Open(MsgType.Ok, null,
                        Manage.Utility.GetStringFormat(930809, playerBase.year % 100, playerBase.name),
                        Manage.Utility.GetString(930813));
                }
            }


            // The regist list is requested on every OK reply, even when no card could be built for
            // the message.
            OnSend_R_AUCTION_REGIST_LIST();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 거래완료 구매자용)
    /// </summary>
    public void OnSend_R_AUCTION_RECV_BIDDER(long tradeNo)
    {
        Net.GProtocol.OnSend_R_AUCTION_RECV_BIDDER(tradeNo);
    }

    /// <summary>
    /// Buyer-side counterpart of the seller reply. S_AUCTION_BUY_SUCCESS_RECV shows 930811.
    /// S_AUCTION_BUY_FAIL_RECV shows 930810 with the bid amount through GetMoneyText. Any other OK
    /// code shows nothing.
    /// </summary>
    void OnRecv_A_AUCTION_RECV_BIDDER(PacketRead reader)
    {
        Net.AuctionGoodsRecv goodsRecv;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_RECV_BIDDER(reader, out goodsRecv);

        if (serverResult.isOK)
        {
            var playerBase = PlayerFactory.BuildNewCard(goodsRecv.cardTID);
            if (null != playerBase)
            {
                if (serverResult.returnCode == Net.ReturnCode.S_AUCTION_BUY_SUCCESS_RECV)
                {
                    MessageBoxUI.Open(MsgType.Ok, null,
                        Manage.Utility.GetStringFormat(930811, playerBase.year % 100, playerBase.name),
                        Manage.Utility.GetString(930813));
                }
                if (serverResult.returnCode == Net.ReturnCode.S_AUCTION_BUY_FAIL_RECV)
                {
                    MessageBoxUI.Open(MsgType.Ok, null,
                        Manage.Utility.GetStringFormat(930810, playerBase.year % 100, playerBase.name, Manage.Utility.GetMoneyText(goodsRecv.bidPrice)),
                        Manage.Utility.GetString(930812));
                }
            }



            // The bid list is requested after the message opens; its reply redraws the Bid tab
            // through OnRecv_A_AUCTION_BID_LIST.
            OnSend_R_AUCTION_BID_LIST();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }
    /// <summary>
    /// 거래내역 구매자용
    /// </summary>
    public void OnSend_R_AUCTION_HISTORY_BUY()
    {
        Net.GProtocol.OnSend_R_AUCTION_HISTORY_BUY();
    }

    /// <summary>
    /// Opens the history box on the Bid side. A failed reply opens nothing and shows no message.
    /// </summary>
    void OnRecv_A_AUCTION_HISTORY_BUY(PacketRead reader)
    {
        List<MyClub.AuctionHistory> liHistories;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_HISTORY_BUY(reader, out liHistories);

        if (serverResult.isOK)
        {
            // Both lambdas go to the box so it can ask for either history; each reply reopens the
            // box through this handler or the regist one below.
            MyClubAuctionHistoryBoxUI.Open(MyClubSubScene.Type.AuctionBid, liHistories, () => { OnSend_R_AUCTION_HISTORY_BUY(); }, () => { OnSend_R_AUCTION_HISTORY_REGIST(); });
        }
    }
    /// <summary>
    /// 거래내역 판매자용
    /// </summary>
    public void OnSend_R_AUCTION_HISTORY_REGIST()
    {
        Net.GProtocol.OnSend_R_AUCTION_HISTORY_REGIST();
    }

    /// <summary>
    /// Same as the buy history, with the box opened on the Regist side and the same two request
    /// lambdas.
    /// </summary>
    void OnRecv_A_AUCTION_HISTORY_REGIST(PacketRead reader)
    {
        List<MyClub.AuctionHistory> liHistories;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_HISTORY_REGIST(reader, out liHistories);

        if (serverResult.isOK)
        {
            MyClubAuctionHistoryBoxUI.Open(MyClubSubScene.Type.AuctionRegist, liHistories, () => { OnSend_R_AUCTION_HISTORY_BUY(); }, () => { OnSend_R_AUCTION_HISTORY_REGIST(); });
        }
    }

    /// <summary>
    /// HOT ISSUE 선수 리스트
    /// </summary>
    public void OnSend_R_AUCTION_HOT_ISSUE_PLAYER(byte pagePivot)
    {
        // pagePivot is a byte and goes to the server as given; the reply fills the hot issue page.
        Net.GProtocol.OnSend_R_AUCTION_HOT_ISSUE_PLAYER(pagePivot);
    }

    /// <summary>
    /// Converts the returned hot items into SlotData and hands the page to the hot issue sub-scene.
    /// The conversion runs only when that sub-scene is found, so otherwise hotInfo.lstPlayerDatas
    /// is not set by this handler.
    /// </summary>
    void OnRecv_A_AUCTION_HOT_ISSUE_PLAYER(PacketRead reader)
    {
        Net.AuctionHotIssueInfo hotInfo;
        List<Net.AuctionHotIssueItemInfo> hotItems;
        var serverResult = Net.GProtocol.OnRecv_A_AUCTION_HOT_ISSUE_PLAYER(reader, out hotInfo, out hotItems);

        if (serverResult.isOK)
        {
            MyClubAuctionHotIssueScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubAuctionHotIssueScene>(MyClubSubScene.Type.AuctionHotIssue);
            if (null != scene)
            {
                // A new list is made for each reply, so slots from an earlier page are not kept.
                // An empty hotItems gives an empty list, not null.
                hotInfo.lstPlayerDatas = new List<MyClubAuctionHotIssueScene.SlotData>();
                for (int i = 0; i < hotItems.Count; i++)
                {
                    // Slots keep the reply's order, each built from the item's type, cardTID and
                    // value.
                    var slotData = new MyClubAuctionHotIssueScene.SlotData(hotItems[i].type, hotItems[i].cardTID, hotItems[i].value);
                    hotInfo.lstPlayerDatas.Add(slotData);
                }
                scene.RefreshPage(hotInfo);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }

    void OnRecv_E_AUCTION_SOLD_FAIL(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_E_AUCTION_SOLD_FAIL(reader);

        if (serverResult.isOK)
        {
        }
    }
    void OnRecv_E_AUCTION_BID_SUCCESSFUL(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_E_AUCTION_BID_SUCCESSFUL(reader);

        if (serverResult.isOK)
        {
        }
    }
    void OnRecv_E_AUCTION_BID_FAIL(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_E_AUCTION_BID_FAIL(reader);

        if (serverResult.isOK)
        {
        }
    }
    #endregion

    #region Season

    /// <summary>
    /// Season state shared by the handlers below, reached through the club manager on each access.
    /// </summary>
    MyClub.Season seasonMgr
    {
        get { return myClubMgr.season; }
    }
    /// <summary>
    /// Non-null only while Load is the current sub-scene and its object is a MyClubLoadScene. The
    /// getters below follow the same rule for their own sub-scene, so handlers can react only on
    /// the matching screen.
    /// </summary>
    MyClubLoadScene loadScene
    {
        get
        {
            return sceneMgr.currentScene == MyClubSubScene.Type.Load ?
                sceneMgr.currentObject as MyClubLoadScene : null;
        }
    }
    /// <summary>
    /// Same rule for SeasonLoad; the season handlers use this to decide whether a reply is one step
    /// of the season load sequence.
    /// </summary>
    MyClubSeasonLoadScene seasonLoadScene
    {
        get
        {
            return sceneMgr.currentScene == MyClubSubScene.Type.SeasonLoad ?
                sceneMgr.currentObject as MyClubSeasonLoadScene : null;
        }
    }
    MyClubSeasonStartScene seasonStartScene
    {
        get
        {
            return sceneMgr.currentScene == MyClubSubScene.Type.SeasonStart ?
                sceneMgr.currentObject as MyClubSeasonStartScene : null;
        }
    }
    /// <summary>
    /// Same rule for SeasonResult; OnRecv_A_SEASON_END uses it to tell a second end reply from the
    /// first.
    /// </summary>
    MyClubSeasonResultScene resultScene
    {
        get
        {
            return sceneMgr.currentScene == MyClubSubScene.Type.SeasonResult ?
                sceneMgr.currentObject as MyClubSeasonResultScene : null;
        }
    }
    public void OnSend_R_SEASON_PLAY_INFO()
    {
        Net.GProtocol.OnSend_R_SEASON_PLAY_INFO();
    }
    /// <summary>
    /// The three checks run in order, and each getter needs a different currentScene. The later
    /// checks read currentScene again after an earlier NextLoad may have run. On Load it also marks
    /// the club load state Complete before advancing.
    /// </summary>
    void OnRecv_A_SEASON_PLAY_INFO(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_PLAY_INFO(reader);

        if (serverResult.isOK)
        {
            if (null != seasonLoadScene)
            {
                seasonLoadScene.NextLoad();
            }
            if (null != seasonStartScene)
            {
                seasonStartScene.Refresh();
            }

            // Setting the load state to Complete before NextLoad means the Load sub-scene advances
            // from a completed state.
            if (null != loadScene)
            {
                myClubMgr.SetLoadState(MyClub.LoadState.Complete);
                loadScene.NextLoad();
            }
        }
    }
    public void OnSend_R_SEASON_INFO()
    {
        Net.GProtocol.OnSend_R_SEASON_INFO();
    }

    /// <summary>
    /// There are three outcomes. OK advances whichever load sub-scene is current, with the club
    /// load state set to Complete on Load. A failure with server code 21302 or client code 1001 is
    /// not shown: Load still completes, and SeasonLoad switches to SeasonStart instead of loading
    /// on. Any other failure shows the server message.
    /// </summary>
    void OnRecv_A_SEASON_INFO(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_INFO(reader);

        if (serverResult.isOK)
        {
            if (null != loadScene)
            {
                myClubMgr.SetLoadState(MyClub.LoadState.Complete);
                loadScene.NextLoad();
            }
            if (null != seasonLoadScene)
            {
                seasonLoadScene.NextLoad();
            }
        }
        else if (serverResult.server == 21302 || serverResult.client == 1001)
        {
            if (null != loadScene)
            {
                myClubMgr.SetLoadState(MyClub.LoadState.Complete);
                loadScene.NextLoad();
            }
            if (null != seasonLoadScene)
            {
                // Taking this branch from SeasonLoad ends the load sequence early and opens
                // SeasonStart in place of the next load step.
                scene.ChangeSubScene(MyClubSubScene.Type.SeasonStart);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    public void OnSend_R_SEASON_INFO_TEAM()
    {
        Net.GProtocol.OnSend_R_SEASON_INFO_TEAM();
    }
    /// <summary>
    /// Only the SeasonLoad sub-scene is advanced. On any other sub-scene a successful reply changes
    /// nothing, and failure shows the server message.
    /// </summary>
    void OnRecv_A_SEASON_INFO_TEAM(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_INFO_TEAM(reader);

        if (serverResult.isOK)
        {
            if (null != seasonLoadScene)
            {
                seasonLoadScene.NextLoad();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    public void OnSend_R_SEASON_INFO_RECORD()
    {
        Net.GProtocol.OnSend_R_SEASON_INFO_RECORD();
    }
    /// <summary>
    /// Routed like the team info reply: it advances SeasonLoad and is otherwise silent on success.
    /// </summary>
    void OnRecv_A_SEASON_INFO_RECORD(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_INFO_RECORD(reader);

        if (serverResult.isOK)
        {
            if (null != seasonLoadScene)
            {
                seasonLoadScene.NextLoad();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    public void OnSend_R_SEASON_INFO_ROUND()
    {
        Net.GProtocol.OnSend_R_SEASON_INFO_ROUND();
    }
    /// <summary>
    /// On SeasonLoad this reply sets the season load state to Complete, then advances. From any
    /// other sub-scene a successful reply switches to SeasonInfo.
    /// </summary>
    void OnRecv_A_SEASON_INFO_ROUND(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_INFO_ROUND(reader);

        if (serverResult.isOK)
        {
            if (null != seasonLoadScene)
            {
                seasonMgr.OnLoadState(MyClub.SeasonLoadState.Complete);
                seasonLoadScene.NextLoad();
            }
            else
            {
                scene.ChangeSubScene(MyClubSubScene.Type.SeasonInfo);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    /// <summary>
    /// level is cast to byte without a range check, so values over 255 wrap: 256 sends 0 and 300
    /// sends 44.
    /// </summary>
    public void OnSend_R_SEASON_START(int level, int teamTID)
    {
        Net.GProtocol.OnSend_R_SEASON_START((byte)level, teamTID);
    }

    /// <summary>
    /// A started season goes to SeasonLoad, whose load sequence the season info replies above then
    /// step through.
    /// </summary>
    void OnRecv_A_SEASON_START(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_START(reader);

        if (serverResult.isOK)
        {
            scene.ChangeSubScene(MyClubSubScene.Type.SeasonLoad);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    public void OnSend_R_SEASON_END()
    {
        Net.GProtocol.OnSend_R_SEASON_END();
    }

    /// <summary>
    /// The season state is read before CleanUp runs, and the saved value decides the next screen.
    /// From SeasonResult, EndToMain goes to MainMenu and End goes to SeasonStart; any other state
    /// leaves the scene as it is. From any other sub-scene the reply opens SeasonResult.
    /// </summary>
    void OnRecv_A_SEASON_END(PacketRead reader)
    {
        Net.MyClubSeasonEndData endData = null;
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_END(reader, out endData);

        if (serverResult.isOK)
        {
            // Saved first because seasonMgr.CleanUp runs on the next line, and only the saved
            // value is tested afterwards.
            var state = seasonMgr.seasonState;
            seasonMgr.CleanUp();

            if (null != resultScene)
            {
                if (state == LeagueSeason.ProgressState.EndToMain)
                {
                    scene.ChangeSubScene(MyClubSubScene.Type.MainMenu);
                }
                else if (state == LeagueSeason.ProgressState.End)
                {
                    scene.ChangeSubScene(MyClubSubScene.Type.SeasonStart);
                }
            }
            else
            {
                scene.ChangeSubScene(MyClubSubScene.Type.SeasonResult);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    public void OnSend_R_SEASON_DESTROY()
    {
        Net.GProtocol.OnSend_R_SEASON_DESTROY();
    }
    /// <summary>
    /// A destroyed season returns to SeasonStart; failure shows the server message and stays.
    /// </summary>
    void OnRecv_A_SEASON_DESTROY(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_DESTROY(reader);

        if (serverResult.isOK)
        {
            scene.ChangeSubScene(MyClubSubScene.Type.SeasonStart);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    public void OnSend_R_SEASON_MATCH_CONTINUE()
    {
        Net.GProtocol.OnSend_R_SEASON_MATCH_CONTINUE();
    }

    /// <summary>
    /// OK resumes play through scene.OnMatchStart. Client code 1005 is handled by opening
    /// SeasonMatchFinish instead of a box, and any other failure shows the server message.
    /// </summary>
    void OnRecv_A_SEASON_MATCH_CONTINUE(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_MATCH_CONTINUE(reader);

        if (serverResult.isOK)
        {
            scene.OnMatchStart();
        }
        else if (serverResult.client == 1005)
        {
            scene.ChangeSubScene(MyClubSubScene.Type.SeasonMatchFinish);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }
    /// <summary>
    /// LeagueManager turns the play type into the byte the packet carries; the uniform and item ids
    /// go on as given.
    /// </summary>
    public void OnSend_R_SEASON_PENNANTRACE_MATCHSTART(PlayType playType, int uniformTID, int itemUID)
    {
        Net.GProtocol.OnSend_R_SEASON_MATCH_START(LeagueManager.ConvertPlayTypeToByte(playType), uniformTID, itemUID);
    }

    /// <summary>
    /// Success hands control to scene.OnMatchStart, the same entry the continue and postseason
    /// start replies use.
    /// </summary>
    void OnRecv_A_SEASON_PENNANTRACE_MATCHSTART(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_MATCH_START(reader);

        if (serverResult.isOK)
        {
            scene.OnMatchStart();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    /// <summary>
    /// The N_ variant takes a league argument and the R_ variant takes none. The dispatch routes
    /// A_SEASON_MATCH_END to the handler below.
    /// </summary>
    public void OnSend_N_SEASON_PENNANTRACE_MATCHEND(int league)
    {
        Net.GProtocol.OnSend_N_SEASON_MATCH_END(league);
    }
    public void OnSend_R_SEASON_PENNANTRACE_MATCHEND()
    {
        Net.GProtocol.OnSend_R_SEASON_MATCH_END();
    }

    /// <summary>
    /// A finished pennant race match opens SeasonMatchResult; failure shows the server message.
    /// </summary>
    void OnRecv_A_SEASON_PENNANTRACE_MATCHEND(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_MATCH_END(reader);

        if (serverResult.isOK)
        {
            scene.ChangeSubScene(MyClubSubScene.Type.SeasonMatchResult);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }
    /// <summary>
    /// No packet is sent: break time is handled locally by calling the reply handler directly, with
    /// a null reader that it does not read.
    /// </summary>
    public void OnSend_R_SEASON_PENNANTRACE_BREAKTIME()
    {
        OnRecv_A_SEASON_PENNANTRACE_BREAKTIME(null);
    }

    /// <summary>
    /// A round without the user's match is over: the schedule goes on to the next round, or to the
    /// pennant race's result after its last round, as the match end's reply gives them; the round's
    /// games count in the standings, and the next round's page opens (there is no game of the
    /// user's to show a result of), as the league's break time does.
    /// </summary>
    void OnRecv_A_SEASON_PENNANTRACE_BREAKTIME(PacketRead reader)
    {
        LeagueSeason.ScheduleManager sMgr = seasonMgr.scheduleMgr;
        // last turns true once roundNumber reaches maxRoundNumber. With maxRoundNumber 10, round 9
        // moves on to PennantRace round 10, and round 10 moves on to PennantResult with round 0.
        bool last = sMgr.roundNumber >= sMgr.pennantRace.maxRoundNumber;
        sMgr.Next(last ? LeagueSeason.SeriesType.PennantResult : LeagueSeason.SeriesType.PennantRace, last ? 0 : sMgr.roundNumber + 1);
        // The round result is applied after the schedule has moved. OnNextRound(true) is asked
        // last, and its result picks the season scene to open.
        sMgr.ApplyRoundResult();
        scene.ChangeSeasonScene(sMgr.OnNextRound(true));
    }

    public void OnSend_R_SEASON_REWARD()
    {
        Net.GProtocol.OnSend_R_SEASON_REWARD();
    }
    /// <summary>
    /// Success opens SeasonSeriesResult with true as the second argument; the postseason reward
    /// handler below makes the same change without it.
    /// </summary>
    void OnRecv_A_SEASON_REWARD(PacketRead reader)
    {
        LeagueSeason.SeriesType sType = LeagueSeason.SeriesType.None;
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_REWARD(reader, out sType);

        if (serverResult.isOK)
        {
            scene.ChangeSubScene(MyClubSubScene.Type.SeasonSeriesResult, true);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }
    #region POSTSEASON

    public void OnSend_R_SEASON_POSTSEASON_INFO()
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
    }

    /// <summary>
    /// Closes MyClubSeasonResultBoxUI before either path runs. On SeasonLoad the season load state
    /// is set to MatchInfo and the load advances. On any other sub-scene, OnNextRound(false)
    /// chooses the season scene to open.
    /// </summary>
    void OnRecv_A_SEASON_POSTSEASON_INFO(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_INFO(reader);

        if (serverResult.isOK)
        {
            MyClubSeasonResultBoxUI.Close();

            if (null != seasonLoadScene)
            {
                seasonMgr.OnLoadState(MyClub.SeasonLoadState.MatchInfo);
                seasonLoadScene.NextLoad();
            }
            else
            {
                var nextRound = seasonMgr.scheduleMgr.OnNextRound(false);
                scene.ChangeSeasonScene(nextRound);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    /// <summary>
    /// Carries the play type byte, the uniform, both team ids and an item id. The reply starts the
    /// match through scene.OnMatchStart, like the pennant race start.
    /// </summary>
    public void OnSend_R_SEASON_POSTSEASON_MATCHSTART(PlayType playType, int uniformTID, int awayTeamTID, int homeTeamTID, int itemUID)
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_MATCH_START(LeagueManager.ConvertPlayTypeToByte(playType), uniformTID, awayTeamTID, homeTeamTID, itemUID);
    }

    void OnRecv_A_SEASON_POSTSEASON_MATCHSTART(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_MATCH_START(reader);

        if (serverResult.isOK)
        {
            scene.OnMatchStart();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    public void OnSend_R_SEASON_POSTSEASON_MATCHEND()
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_MATCH_END();
    }

    /// <summary>
    /// A finished postseason match opens SeasonMatchResult, the same sub-scene as a pennant race
    /// match end.
    /// </summary>
    void OnRecv_A_SEASON_POSTSEASON_MATCHEND(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_MATCH_END(reader);

        if (serverResult.isOK)
        {
            scene.ChangeSubScene(MyClubSubScene.Type.SeasonMatchResult);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    /// <summary>
    /// seriesType and sendStartRoundNumber go to GProtocol as given; the reply moves the schedule
    /// on.
    /// </summary>
    public void OnSend_R_SEASON_POSTSEASON_SIMULATION(LeagueSeason.SeriesType seriesType, int sendStartRoundNumber)
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_SIMULATION(seriesType, sendStartRoundNumber);
    }
    /// <summary>
    /// Success moves on with OnNextRound(true), the same call the break time path makes after a
    /// round without the user's game.
    /// </summary>
    void OnRecv_A_SEASON_POSTSEASON_SIMULATION(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_SIMULATION(reader);

        if (serverResult.isOK)
        {
            var nextRound = seasonMgr.scheduleMgr.OnNextRound(true);
            scene.ChangeSeasonScene(nextRound);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    public void OnSend_R_SEASON_POSTSEASON_REWARD()
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
    }

    /// <summary>
    /// Success opens SeasonSeriesResult; failure shows the server message.
    /// </summary>
    void OnRecv_A_SEASON_POSTSEASON_REWARD(PacketRead reader)
    {
        var serverResult = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_REWARD(reader);

        if (serverResult.isOK)
        {
            scene.ChangeSubScene(MyClubSubScene.Type.SeasonSeriesResult);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, serverResult.GetMessage());
        }
    }

    #endregion

    #region AllStar

    /// <summary>
    /// Static, and reads the LeagueManager singleton's schedule rather than the club season. It
    /// resets both team ids on the user's match only when that match is an all-star one. Otherwise
    /// it logs an error and calls Debug.Break, which pauses play in the Unity editor.
    /// </summary>
    static void OnCorrectAllStarTeamInfo(int awayTeamTID, int homeTeamTID)
    {
        LeagueSeason.MatchPlay matchPlay = Singleton<LeagueManager>.Inst.scheduleMgr.GetUserMatchPlay();
        if (matchPlay != null && matchPlay.isAllStar)
        {
            matchPlay.matchInfo.ResetAwayTeamID(awayTeamTID, true);
            matchPlay.matchInfo.ResetHomeTeamID(homeTeamTID, true);
        }
        else
        {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }
    }

    public void OnSend_R_SEASON_ALLSTAR_MATCHSTART()
    {
        OnRecv_A_SEASON_ALLSTAR_MATCHSTART(null);
    }

    void OnRecv_A_SEASON_ALLSTAR_MATCHSTART(PacketRead reader)
    {
    }

    public void OnSend_R_SEASON_ALLSTAR_MATCHEND()
    {
        Debug.LogError("!!! TODO !!!");
    }

    void OnRecv_A_SEASON_ALLSTAR_MATCHEND(PacketRead reader)
    {
        Debug.LogError("!!! TODO !!!");
    }

    #endregion

    #endregion

    #region MyClub

    /// <summary>
    /// srcUID and dstUID go to GProtocol as given; the reply closes LineupChangeUI either way.
    /// </summary>
    public void OnSend_R_MYCLUB_LINEUP_SWAP(int srcUID, int dstUID)
    {
        Net.GProtocol.OnSend_R_MYCLUB_LINEUP_SWAP(srcUID, dstUID);
    }

    /// <summary>
    /// Both outcomes close LineupChangeUI, with true only on success. When isClientOK is false, the
    /// client code picks a fixed message. When only the server failed, the server message is shown
    /// with a fixed heading.
    /// </summary>
    void OnRecv_A_MYCLUB_LINEUP_SWAP(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_LINEUP_SWAP(reader);

        if (serverResult.isOK)
        {
            LineupChangeUI.Close(true);
        }
        else
        {
            // isClientOK separates failures reported by client code numbers from server-side ones,
            // and each kind gets its own message path.
            if (!serverResult.isClientOK)
            {
                LineupChangeUI.Close(false);

                string content = null;
                switch (serverResult.client)
                {
                    // Client code 1, code 2, and codes 3 or 4 each choose a fixed message. Any
                    // other code leaves content null, and the box opens with that null text.
                    case 1:
                        content = "선수 교체에 실패했습니다.\n게임을 재시작해 주세요.";
                        break;
                    case 2:
                        content = "선수를 찾지 못했습니다. \n 게임을 재시작해 주세요.";
                        break;
                    case 3:
                    case 4:
                        content = "선수의 정보가 서버와 맞지 않습니다.\n게임을 재시작해 주세요.";
                        break;
                }

                MessageBoxUI.Open(MsgType.Ok, content);
            }
            else
            {
                LineupChangeUI.Close(false);
                MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
            }
        }
    }

    public void OnSend_R_MYCLUB_LINEUP_REGIST_FROM_INVEN(int lineupCardUID, int invenCardUID)
    {
        Net.GProtocol.OnSend_R_MYCLUB_LINEUP_REGIST_FROM_INVEN(lineupCardUID, invenCardUID);
    }

    /// <summary>
    /// Success closes LineupChangeUI with true. A client-side failure shows a fixed text with
    /// returnCode formatted in; a server failure shows the server message.
    /// </summary>
    void OnRecv_A_MYCLUB_LINEUP_REGIST_FROM_INVEN(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_LINEUP_REGIST_FROM_INVEN(reader);

        if (serverResult.isOK)
        {
            LineupChangeUI.Close(true);
        }
        else
        {
            if( !serverResult.isClientOK )
            {
                LineupChangeUI.Close(false);
                // The return code is formatted into the text so the user sees which code failed.
                MessageBoxUI.Open(MsgType.Ok, string.Format("선수 교체를 실패했습니다.\nERROR CODE : {0}", serverResult.returnCode));
            }
            else
            {
                LineupChangeUI.Close(false);
                MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
            }
        }
    }

    public void OnSend_R_MYCLUB_LINEUP_REGIST_FROM_FARM(int lineupCardUID, int invenCardUID)
    {
        Net.GProtocol.OnSend_R_MYCLUB_LINEUP_REGIST_FROM_FARM(lineupCardUID, invenCardUID);
    }

    /// <summary>
    /// Both outcomes close LineupChangeUI, and only failure opens a box, with no client-code branch
    /// here.
    /// </summary>
    void OnRecv_A_MYCLUB_LINEUP_REGIST_FROM_FARM(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_LINEUP_REGIST_FROM_FARM(reader);

        if (serverResult.isOK)
        {
            LineupChangeUI.Close(true);
        }
        else
        {
            LineupChangeUI.Close(false);
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    public void OnSend_R_MYCLUB_POSITION_SWAP(int srcUID, int dstUID)
    {
        Net.GProtocol.OnSend_R_MYCLUB_POSITION_SWAP(srcUID, dstUID);
    }

    /// <summary>
    /// Same handling as the farm lineup reply: close true on success, close false and show the
    /// server message on failure.
    /// </summary>
    void OnRecv_A_MYCLUB_POSITION_SWAP(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_POSITION_SWAP(reader);

        if (serverResult.isOK)
        {
            LineupChangeUI.Close(true);
        }
        else
        {
            LineupChangeUI.Close(false);
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    /// <summary>
    /// opList and secondList go to GProtocol unchanged; the reply refreshes the lineup sub-scene.
    /// </summary>
    public void OnSend_R_MYCLUB_LINEUP_AUTOSETTING(List<OptimizerData> opList, List<int> secondList)
    {
        Net.GProtocol.OnSend_R_MYCLUB_LINEUP_AUTOSETTING(opList, secondList);
    }

    /// <summary>
    /// Success refreshes TeamManageLineup when it is current and shows text 930087, without closing
    /// LineupChangeUI. Failure closes it with false and shows the server message.
    /// </summary>
    void OnRecv_A_MYCLUB_LINEUP_AUTOSETTING(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_LINEUP_AUTOSETTING(reader);

        if (serverResult.isOK)
        {
            TeamManageLineupScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageLineupScene>(MyClubSubScene.Type.TeamManageLineup);
            if (null != scene)
            {
                scene.Refresh();
            }
            MessageBoxUI.Open(MsgType.Ok, 930087);
        }
        else
        {
            LineupChangeUI.Close(false);
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

	/// <summary>
	/// 팜 확장
	/// </summary>
	/// <param name="currentStorageSize"></param>
    public void OnSend_R_MYCLUB_FARM_EXTEND(int currentStorageSize)
    {
        // The size is cast to short without a check, so values above 32767 wrap; 32768 sends
        // -32768.
        Net.GProtocol.OnSend_R_MYCLUB_FARM_EXTEND((short)currentStorageSize);
    }

    /// <summary>
    /// Success refreshes the top bar, shows text 930021, then refreshes the storage sub-scene if it
    /// is current.
    /// </summary>
    void OnRecv_A_MYCLUB_FARM_EXTEND(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_FARM_EXTEND(reader);

        if (serverResult.isOK)
        {
            MainTopUI.Refresh();
            MessageBoxUI.Open(MsgType.Ok, 930021);

            TeamManageStorageManageScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageStorageManageScene>(MyClubSubScene.Type.TeamManageStorageManage);
            if (null != scene)
            {
                scene.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

	/// <summary>
	/// 인벤토리 확장
	/// </summary>
	/// <param name="currentInvenSize"></param>
	public void OnSend_R_MYCLUB_INVENTORY_EXTEND (int currentInvenSize)
    {
        // Same narrowing to short as the farm extend send, with the same wrap above 32767.
        Net.GProtocol.OnSend_R_MYCLUB_INVENTORY_EXTEND((short)currentInvenSize);
    }

    /// <summary>
    /// Same routing as the farm extend reply, with text 930020 instead.
    /// </summary>
    void OnRecv_A_MYCLUB_INVENTORY_EXTEND (PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_INVENTORY_EXTEND(reader);

        if (serverResult.isOK)
        {
            MainTopUI.Refresh();
            MessageBoxUI.Open(MsgType.Ok, 930020 );
            TeamManageStorageManageScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageStorageManageScene>(MyClubSubScene.Type.TeamManageStorageManage);
            if( null != scene )
            {
                scene.Refresh();
            }

        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    /// <summary>
    /// The list of player cards goes to GProtocol as given; the reply reports the move by name and
    /// count.
    /// </summary>
    public void OnSend_R_MYCLUB_FARM_REGIST(List<PlayerBase> lst)
    {
        Net.GProtocol.OnSend_R_MYCLUB_FARM_REGIST(lst);
    }

    /// <summary>
    /// The message depends on moveInfo.count: a positive count uses 930028 with the count, zero or
    /// less uses 930027. Success also clears the storage screen's selection before refreshing.
    /// Server code 20608 gets its own message from the selection size and the roster's remaining
    /// storage; any other failure shows the server message.
    /// </summary>
    void OnRecv_A_MYCLUB_FARM_REGIST(PacketRead reader)
    {
        Net.LineupMoveInfo moveInfo;
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_FARM_REGIST(reader, out moveInfo);

        if (serverResult.isOK)
        {
            string message = null;
            // Two-digit year of moveInfo.playerBase, e.g. 2019 gives 19. moveInfo.playerBase must
            // be set on success, because it is dereferenced here.
            int number = moveInfo.playerBase.year % 100;
            if (0 < moveInfo.count)
            {
                message = Manage.Utility.GetStringFormat(930028, number, moveInfo.playerBase.name, moveInfo.count);
            }
            else
            {
                message = Manage.Utility.GetStringFormat(930027, number, moveInfo.playerBase.name);
            }
            MessageBoxUI.Open(MsgType.Ok, message);


            TeamManageStorageManageScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageStorageManageScene>(MyClubSubScene.Type.TeamManageStorageManage);
            if (null != scene)
            {
                scene.subSceneUI.ClearSel();
                scene.Refresh();
            }
        }
        else if (serverResult.server == 20608)
        {
            // For this code the storage screen must be current, otherwise nothing is shown. Text
            // 930351 gets the selected count and remainStorageCount; for example, 5 selected with
            // 3 left formats 5 and 3.
            TeamManageStorageManageScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageStorageManageScene>(MyClubSubScene.Type.TeamManageStorageManage);
            if (null != scene)
            {
                int count = scene.subSceneUI.setInfo_Second.selectedList.Count;
                string message = Manage.Utility.GetStringFormat(930351, count, Singleton<MyClubManager>.Inst.roster.remainStorageCount);
                MessageBoxUI.Open(MsgType.Ok, message);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    public void OnSend_R_MYCLUB_FARM_REGIST_CANCEL(List<PlayerBase> lst)
    {
        Net.GProtocol.OnSend_R_MYCLUB_FARM_REGIST_CANCEL(lst);
    }

    /// <summary>
    /// Mirror of the farm registration reply, with texts 930030 and 930029. Here the screen
    /// refreshes before the message opens, and server code 20608 has no separate branch.
    /// </summary>
    void OnRecv_A_MYCLUB_FARM_REGIST_CANCEL(PacketRead reader)
    {
        Net.LineupMoveInfo moveInfo;
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_FARM_REGIST_CANCEL(reader, out moveInfo);

        if (serverResult.isOK)
        {
            string message = null;
            int number = moveInfo.playerBase.year % 100;
            if (0 < moveInfo.count)
            {
                message = Manage.Utility.GetStringFormat(930030, number, moveInfo.playerBase.name, moveInfo.count);
            }
            else
            {
                message = Manage.Utility.GetStringFormat(930029, number, moveInfo.playerBase.name);
            }

            TeamManageStorageManageScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageStorageManageScene>(MyClubSubScene.Type.TeamManageStorageManage);
            if (null != scene)
            {
                scene.subSceneUI.ClearSel();
                scene.Refresh();
            }

            MessageBoxUI.Open(MsgType.Ok, message);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }


    #endregion

    #region Team Manage

    #region Option

    /// <summary>
    /// isNew and cost go to GProtocol unchanged. The reply refreshes the top bar and the option
    /// sub-scene.
    /// </summary>
    public void OnSend_R_MYCLUB_HEADCOACH_RECRUIT(int isNew, int cost)
    {
        Net.GProtocol.OnSend_R_MYCLUB_HEADCOACH_RECRUIT(isNew, cost);
    }

    /// <summary>
    /// Success refreshes the top bar, then TeamManageOption if it is current. Failure shows the
    /// server message with a fixed heading.
    /// </summary>
    void OnRecv_A_MYCLUB_HEADCOACH_RECRUIT(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_HEADCOACH_RECRUIT(reader);

        if (serverResult.isOK)
        {
            MainTopUI.Refresh();
            TeamManageOptionScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageOptionScene>(MyClubSubScene.Type.TeamManageOption);
            if (null != scene)
            {
                scene.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    /// <summary>
    /// invenID names the inventory item to equip; the reply refreshes the option sub-scene.
    /// </summary>
    public void OnSend_R_MYCLUB_PATCH_EQUIP(int invenID)
    {
        Net.GProtocol.OnSend_R_MYCLUB_PATCH_EQUIP(invenID);
    }

    /// <summary>
    /// The patch, uniform and item delete replies share one routing: refresh TeamManageOption when
    /// it is current, and show the server message on failure, with no top bar refresh.
    /// </summary>
    void OnRecv_A_MYCLUB_PATCH_EQUIP(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_PATCH_EQUIP(reader);

        if (serverResult.isOK)
        {
            TeamManageOptionScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageOptionScene>(MyClubSubScene.Type.TeamManageOption);
            if (null != scene)
            {
                scene.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    public void OnSend_R_MYCLUB_PATCH_UNEQUIP()
    {
        Net.GProtocol.OnSend_R_MYCLUB_PATCH_UNEQUIP();
    }

    void OnRecv_A_MYCLUB_PATCH_UNEQUIP(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_PATCH_UNEQUIP(reader);

        if (serverResult.isOK)
        {
            TeamManageOptionScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageOptionScene>(MyClubSubScene.Type.TeamManageOption);
            if (null != scene)
            {
                scene.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    public void OnSend_R_MYCLUB_UNIFORM_EQUIP(int uID)
    {
        Net.GProtocol.OnSend_R_MYCLUB_UNIFORM_EQUIP(uID);
    }

    void OnRecv_A_MYCLUB_UNIFORM_EQUIP(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_UNIFORM_EQUIP(reader);

        if (serverResult.isOK)
        {
            TeamManageOptionScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageOptionScene>(MyClubSubScene.Type.TeamManageOption);
            if (null != scene)
            {
                scene.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    public void OnSend_R_MYCLUB_UNIFORM_UNEQUIP()
    {
        Net.GProtocol.OnSend_R_MYCLUB_UNIFORM_UNEQUIP();
    }

    void OnRecv_A_MYCLUB_UNIFORM_UNEQUIP(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_UNIFORM_UNEQUIP(reader);

        if (serverResult.isOK)
        {
            TeamManageOptionScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageOptionScene>(MyClubSubScene.Type.TeamManageOption);
            if (null != scene)
            {
                scene.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    public void OnSend_R_INVENTORY_ITEM_DELETE(int invenUID)
    {
        Net.GProtocol.OnSend_R_INVENTORY_ITEM_DELETE(invenUID);
    }

    /// <summary>
    /// GProtocol also returns the deleted item's invenUID; the screen update is the same option
    /// refresh as for equips.
    /// </summary>
    void OnRecv_A_INVENTORY_ITEM_DELETE(PacketRead reader)
    {
        int invenUID;
        Net.Result serverResult = Net.GProtocol.OnRecv_A_INVENTORY_ITEM_DELETE(reader, out invenUID);

        if (serverResult.isOK)
        {
            TeamManageOptionScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageOptionScene>(MyClubSubScene.Type.TeamManageOption);
            if (null != scene)
            {
                scene.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    #endregion

    #region Staff

    /// <summary>
    /// type and grade go to GProtocol unchanged; the reply refreshes the staff sub-scene.
    /// </summary>
    public void OnSend_R_MYCLUB_STAFF_RECRUIT(int type, int grade)
    {
        Net.GProtocol.OnSend_R_MYCLUB_STAFF_RECRUIT(type, grade);
    }

    /// <summary>
    /// Like the head coach reply, but the sub-scene refreshed is TeamManageStaff.
    /// </summary>
    void OnRecv_A_MYCLUB_STAFF_RECRUIT(PacketRead reader)
    {
        Net.Result serverResult = Net.GProtocol.OnRecv_A_MYCLUB_STAFF_RECRUIT(reader);

        if (serverResult.isOK)
        {
            MainTopUI.Refresh();
            TeamManageStaffScene scene = this.scene.sceneMgr.GetCurrentScene<TeamManageStaffScene>(MyClubSubScene.Type.TeamManageStaff);
            if (null != scene)
            {
                scene.Refresh();
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), "알림");
        }
    }

    #endregion

    #endregion

    #region Battle.
    /// <summary>
    /// type selects the versus mode; the reply opens or applies that mode's lobby.
    /// </summary>
    public void OnSend_R_VERSUS_LOBBY_INFO(byte type)
    {
        Net.GProtocol.OnSend_R_VERSUS_LOBBY_INFO(type);
    }

    /// <summary>
    /// Three values come back by ref: the mode type, an extend flag and a continue flag. If a match
    /// can be continued, an OK/Cancel box offers it. The lobby for the type is then applied if it
    /// is current, or the scene changes to it; a type that is neither Action nor Highlight changes
    /// nothing.
    /// </summary>
    void OnRecv_A_VERSUS_LOBBY_INFO(PacketRead reader)
    {
        byte btType = 0;
        byte btIsCountExtend = 0;
        bool isMatchContinue = false;
        Net.Result serverResult = Net.GProtocol.OnRecv_A_VERSUS_LOBBY_INFO(reader, ref btType, ref btIsCountExtend, ref isMatchContinue);
        
        if (serverResult.isOK)
        {
            // Flag value 1 switches WaitingUI on; OnRecv_E_VERSUS_SEASON_REWARD switches it off.
            if (btIsCountExtend == 1)            
                WaitingUI.Active(true);                

            if (isMatchContinue)
            {
                // Text 930269 names the Action mode, and 930267 is used for any other type.
                string modeName = btType == (int)MyClub.VersusType.Action ? Manage.Utility.GetString(930269) : Manage.Utility.GetString(930267);
                MessageBoxUI.Open(MsgType.OkCancel,
                    delegate (MsgID msgID)
                    {
                        if (msgID == MsgID.Ok)
                        {
                            // Only Ok sends the continue request, for the same mode as the lobby
                            // reply. Cancel leaves the user in the lobby.
                            if (btType == (int)MyClub.VersusType.Action)
                                OnSend_R_VERSUS_ACTION_Q_MATCH_CONTINUE();
                            else
                                OnSend_R_VERSUS_HIGHLIGHT_MATCH_CONTINUE();
                        }
                    },
                    Manage.Utility.GetStringFormat(930318, modeName),
                    Manage.Utility.GetStringFormat(930319, modeName));
            }
            
            // Any type other than Action maps to the Highlight lobby here, but the fallback below
            // changes scenes only for exact Action or Highlight values.
            MyClubSubScene.Type nextSceneType = (btType == (int)MyClub.VersusType.Action ? MyClubSubScene.Type.VersusAction : MyClubSubScene.Type.VersusHighlight);
            
            MyClubVersusLobbyScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubVersusLobbyScene>(nextSceneType);
            if (null != scene)
            {
                scene.Apply();
            }
            else if (btType == (int)MyClub.VersusType.Action)
            {
                this.scene.ChangeSubScene(MyClubSubScene.Type.VersusAction, true);
            }
            else if (btType == (int)MyClub.VersusType.Highlight)
            {
                this.scene.ChangeSubScene(MyClubSubScene.Type.VersusHighlight, true);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, serverResult.GetMessage(), Manage.Utility.GetString(900085));
        }
    }


    /// <summary>
    /// A failed result is ignored. On success WaitingUI goes off. A non-zero seasonIdx opens the
    /// reward box, whose callback opens the season start box for the same mode's VersusInfo. The
    /// lobby for the reward's mode is applied if it is current.
    /// </summary>
    void OnRecv_E_VERSUS_SEASON_REWARD(PacketRead reader)
    {
        Net.MyClubVersusSeasonReward reward;
        var result = GProtocol.OnRecv_E_VERSUS_SEASON_REWARD(reader, out reward);
        if (result.isOK)
        {
            WaitingUI.Active(false);
            if (reward.seasonIdx != 0)
            {
                MyClubVersusSeasonRewardBoxUI.Open(reward, () =>
                {
                    // The mode is read from the reward when the callback runs, choosing
                    // versus.action or versus.highlight.
                    MyClub.VersusInfo versusData = reward.type == MyClub.VersusType.Action ? myClubMgr.versus.action : myClubMgr.versus.highlight;
                    MyClubVersusSeasonStartBoxUI.Open(versusData);
                });
            }

            MyClubSubScene.Type type = reward.type == MyClub.VersusType.Action ? MyClubSubScene.Type.VersusAction : MyClubSubScene.Type.VersusHighlight;

            MyClubVersusLobbyScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubVersusLobbyScene>(type);
            if (null != scene)
            {
                scene.Apply();
            }
        }
    }

    /// <summary>
    /// btType is the mode and page the history page; the box wires this same method to its season
    /// record button.
    /// </summary>
    public void OnSend_R_VERSUS_RECORD_MATCH_HISTORY(byte btType, int page)
    {
        GProtocol.OnSend_R_VERSUS_RECORD_MATCH_HISTORY(btType, page);
    }

    /// <summary>
    /// Opens the record box for the mode and wires its buttons to the request methods here, plus
    /// the lineup request on DataGlobalProtocol. The replies to those buttons come back through the
    /// handlers below, which refresh the open box.
    /// </summary>
    void OnRecv_A_VERSUS_RECORD_MATCH_HISTORY(PacketRead reader)
    {
        byte btType = 0;
        var result = GProtocol.OnRecv_A_VERSUS_RECORD_MATCH_HISTORY(reader, ref btType);
        if (result.isOK)
        {
			MyClub.VersusInfo info = btType == (int)MyClub.VersusType.Action ? myClubMgr.versus.action : myClubMgr.versus.highlight;
			MyClubVersusRecordBoxUI ui = MyClubVersusRecordBoxUI.Open(info);
			if (null != ui)
			{
				// This is the same request that opened the box, so the box can ask for the history
				// again for another mode or page.
				ui.onClickTeamSeasonChangeRecord = OnSend_R_VERSUS_RECORD_MATCH_HISTORY;
				ui.onClickTeamTotalRecord = OnSend_R_VERSUS_RECORD_TOTAL;
				ui.onClickLineup = Singleton<DataGlobalProtocol>.Inst.OnSend_R_VERSUS_USER_LINEUP;
				ui.onClickUserRankFilter = OnSend_R_VERSUS_USER_TOP_RANK;
				ui.onClickTop5Pitcher = OnSend_R_VERSUS_PLAYER_PITCHER_TOP_RANK;
				ui.onClickTop5Batter = OnSend_R_VERSUS_PLAYER_BATTER_TOP_RANK;
			}
		}
		else
		{
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString( 900085 ) );
		}
	}
    public void OnSend_R_VERSUS_RECORD_TEAM(byte btType)
    {
        GProtocol.OnSend_R_VERSUS_RECORD_TEAM( btType );
    }

    void OnRecv_A_VERSUS_RECORD_TEAM(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_RECORD_TEAM( reader );
        if (result.isOK)
        {
        }
        else
        {
            MessageBoxUI.Open( MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString( 900085 ) );
        }
    }

    public void OnSend_R_VERSUS_RECORD_PLAYER(byte btType)
    {
        GProtocol.OnSend_R_VERSUS_RECORD_PLAYER( btType );
    }


    void OnRecv_A_VERSUS_RECORD_PLAYER(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_RECORD_PLAYER( reader );
        if (result.isOK)
        {
        }
        else
        {
            MessageBoxUI.Open( MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString( 900085 ) );
        }
    }

    public void OnSend_R_VERSUS_RECORD_TOTAL(byte btType)
    {
        GProtocol.OnSend_R_VERSUS_RECORD_TOTAL( btType );
    }

    /// <summary>
    /// GProtocol returns the mode, and the record box's team total section refreshes from that
    /// mode's VersusInfo.
    /// </summary>
    void OnRecv_A_VERSUS_RECORD_TOTAL(PacketRead reader)
    {
        byte btType;
        var result = GProtocol.OnRecv_A_VERSUS_RECORD_TOTAL( reader, out btType );
        if (result.isOK)
        {
            MyClubVersusRecordBoxUI.Refresh_TeamTotal(btType == (int)MyClub.VersusType.Action ? myClubMgr.versus.action : myClubMgr.versus.highlight);
        }
        else
        {
            MessageBoxUI.Open( MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString( 900085 ) );
        }
    }

    /// <summary>
    /// inning and btTryCount are bytes and go to GProtocol as given.
    /// </summary>
    public void OnSend_R_VERSUS_ACTION_Q_JOIN(byte inning, byte btTryCount)
    {
        GProtocol.OnSend_R_VERSUS_ACTION_Q_JOIN( inning, btTryCount );
    }

    /// <summary>
    /// Success sets the send flag on the VersusAction lobby if it is current; failure shows the
    /// server message.
    /// </summary>
    void OnRecv_A_VERSUS_ACTION_Q_JOIN(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_ACTION_Q_JOIN( reader );
        if (result.isOK)
        {
            MyClubVersusLobbyScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubVersusLobbyScene>( MyClubSubScene.Type.VersusAction );
            if (null != scene)
            {
                scene.SetSendQ( true );
            }
        }
        else
        {
            MessageBoxUI.Open( MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString( 900085 ) );
        }
    }
    public void OnSend_R_VERSUS_ACTION_Q_MATCH_CONTINUE()
    {
        GProtocol.OnSend_R_VERSUS_ACTION_Q_MATCH_CONTINUE();
    }

    void OnRecv_A_VERSUS_ACTION_Q_MATCH_CONTINUE(PacketRead reader)
    {
         var result = GProtocol.OnRecv_A_VERSUS_ACTION_Q_MATCH_CONTINUE( reader );
    }
    /// <summary>
    /// The mode is sent so the server cancels that queue; the reply resets the matching lobby.
    /// </summary>
    public void OnSend_R_VERSUS_Q_CANCEL(MyClub.VersusType type)
    {
        GProtocol.OnSend_R_VERSUS_Q_CANCEL( type );
    }

    /// <summary>
    /// The matchmaking UI closes before the result is parsed, so it closes on failure too. On
    /// success the reset targets the lobby for the mode read below, then text 930625 opens.
    /// </summary>
    void OnRecv_A_VERSUS_Q_CANCEL(PacketRead reader)
    {
        MyClubVersusMatchMakingUI.Close();

        var result = GProtocol.OnRecv_A_VERSUS_Q_CANCEL( reader );
        if (result.isOK)
        {
            // One more byte, the mode, is read after GProtocol's parse. This read depends on
            // GProtocol leaving the reader just before that byte.
            byte btType = reader.ReadByte();
            MyClubVersusLobbyScene scene = this.scene.sceneMgr.GetCurrentScene<MyClubVersusLobbyScene>( (btType == (int)MyClub.VersusType.Action ? MyClubSubScene.Type.VersusAction : MyClubSubScene.Type.VersusHighlight) );
            if (null != scene)
            {
                // All four queue values are reset together: count, time, send flag and start.
                scene.versusInfo.ResetQCount();
                scene.ResetQTime();
                scene.SetSendQ( false );
                scene.ResetQStart();
            }
            MessageBoxUI.Open(MsgType.Ok, 930625);
        }
        else
        {
            MessageBoxUI.Open( MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString( 900085 ) );
        }
    }

    public void OnSend_R_VERSUS_HIGHLIGHT_Q_EXTEND()
    {
        GProtocol.OnSend_R_VERSUS_HIGHLIGHT_Q_EXTEND();
    }

    void OnRecv_A_VERSUS_HIGHLIGHT_Q_EXTEND(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_HIGHLIGHT_Q_EXTEND( reader );
        if (result.isOK)
        {
        }
    }
    public void OnSend_R_VERSUS_ACTION_Q_EXTEND()
    {
        GProtocol.OnSend_R_VERSUS_ACTION_Q_EXTEND();
    }

    /// <summary>
    /// Works on whatever object is current, cast to a lobby. It sets the send flag, then refreshes
    /// the open matchmaking UI with the returned tryCount, but only when the grade table has data
    /// for the mode and current grade.
    /// </summary>
    void OnRecv_A_VERSUS_ACTION_Q_EXTEND(PacketRead reader)
    {
        int tryCount = 0;
        var result = GProtocol.OnRecv_A_VERSUS_ACTION_Q_EXTEND( reader, out tryCount );
        if (result.isOK)
        {
            MyClubVersusLobbyScene scene = sceneMgr.currentObject as MyClubVersusLobbyScene;
            if (null != scene)
            {
                scene.SetSendQ(true);

                int extendCount = scene.versusInfo.qCount;

                // The table is keyed by the mode as an int and the lobby's current grade; a null
                // row skips the matchmaking UI refresh.
                var gradeData = MyClubVersusGradePointTBL.GetData((int)scene.versusInfo.type, scene.versusInfo.curRank.grade );
                if (null != gradeData)
                {   // Refresh Q Card
                    MyClubVersusMatchMakingUI qUI = MainUI.GetUI<MyClubVersusMatchMakingUI>(UI.MyClubVersusMatchMakingUI);
                    if (null != qUI)
                    {
                        qUI.Refresh(scene.versusInfo, tryCount);
                    }
                }
            }
        }
    }

    /// <summary>
    /// qCount is a byte and goes to GProtocol as given; the reply either keeps queuing or starts
    /// the match.
    /// </summary>
    public void OnSend_R_VERSUS_HIGHLIGHT_Q_JOIN(byte qCount)
    {
        GProtocol.OnSend_R_VERSUS_HIGHLIGHT_Q_JOIN(qCount);
    }

    /// <summary>
    /// Two OK outcomes split on the return code. S_VERSUS_HIGHLIGHT_MATCHING_FAIL sets the send
    /// flag again. Any other OK code resets the lobby's queue, closes matchmaking and opens
    /// VersusMatchStart.
    /// </summary>
    void OnRecv_A_VERSUS_HIGHLIGHT_Q_JOIN(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_HIGHLIGHT_Q_JOIN( reader );
        if (result.isOK)
        {
            // Cast from currentObject, so on a non-lobby sub-scene this is null and the queue
            // updates are skipped, while the scene change still runs.
            MyClubVersusLobbyScene scene = sceneMgr.currentObject as MyClubVersusLobbyScene;

            if (result.returnCode == ReturnCode.S_VERSUS_HIGHLIGHT_MATCHING_FAIL)
            {
                if (null != scene)
                    scene.SetSendQ(true);
            }
            else
            {
                // matched: the queue is left with its match, so leaving the lobby cancels nothing
                if (null != scene)
                {
                    scene.versusInfo.ResetQCount();
                    scene.ResetQStart();
                }

                MyClubVersusMatchMakingUI.Close();
                this.scene.ChangeSubScene(MyClubSubScene.Type.VersusMatchStart, false);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString(900085));
        }
    }

    public void OnSend_R_VERSUS_HIGHLIGHT_MATCH_CONTINUE()
    {
        GProtocol.OnSend_R_VERSUS_HIGHLIGHT_MATCH_CONTINUE();
    }

    /// <summary>
    /// Success sets the MyClub versus match mode, opens the loading page and loads GamePlayScene.
    /// The mode is set before the load starts.
    /// </summary>
    void OnRecv_A_VERSUS_HIGHLIGHT_MATCH_CONTINUE(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_HIGHLIGHT_MATCH_CONTINUE( reader );
        if (result.isOK)
        {
            GameData.OnMatchMode( Match.GameMode.MyClub, Match.GameSubMode.MyClub_Versus );
            GameLoadingPageUI.Open();
            AppScene.Load( SceneType.GamePlayScene, false );
        }
    }

    public void OnSend_R_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE(FieldType fieldType, List<Match.ChangeData> listData)
    {
        GProtocol.OnSend_R_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE(fieldType, listData);
    }

    /// <summary>
    /// On success the same field type goes back in a hold-condition notice.
    /// </summary>
    void OnRecv_A_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE(PacketRead reader)
    {
        FieldType type = FieldType.Max;
        var result = GProtocol.OnRecv_A_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE(reader, ref type);

        if (result.isOK)
            OnSend_N_VERSUS_HIGHLIGHT_INGAME_HOLDCONDITION( type );
    }

    public void OnSend_N_VERSUS_HIGHLIGHT_INGAME_SKIPPED()
    {
        GProtocol.OnSend_N_VERSUS_HIGHLIGHT_INGAME_SKIPPED();
    }

    public void OnSend_N_VERSUS_HIGHLIGHT_INGAME_TURNEND()
    {
        GProtocol.OnSend_N_VERSUS_HIGHLIGHT_INGAME_TURNEND();
    }

    public void OnSend_N_VERSUS_HIGHLIGHT_INGAME_HOLDCONDITION(FieldType fieldType)
    {
        GProtocol.OnSend_N_VERSUS_HIGHLIGHT_INGAME_HOLDCONDITION( fieldType );
    }

    public void OnSend_R_VERSUS_HIGHLIGHT_MATCH_END()
    {
        GProtocol.OnSend_R_VERSUS_HIGHLIGHT_MATCH_END();
    }

    /// <summary>
    /// Success refreshes the top bar, fills the shared reward effect settings with the gained exp
    /// and level span, opens that box, and then opens the match reward UI with score and points.
    /// The reward uses the highlight mode's type and winPoint.
    /// </summary>
    void OnRecv_A_VERSUS_HIGHLIGHT_MATCH_END(PacketRead reader)
    {
        Net.MyClubVersusMatchResult matchResult;
        var result = GProtocol.OnRecv_A_VERSUS_HIGHLIGHT_MATCH_END( reader, out matchResult );
        if (result.isOK)
        {
            MainTopUI.Refresh();

            // setInfo is the box's static instance, so Clear runs before filling, to drop values
            // left from an earlier reward.
            RewardEffectBoxUI.SetInfo setInfo = RewardEffectBoxUI.setInfo;
            setInfo.Clear();

            setInfo.expSetInfo.startExp = 0;
            // The gained exp is the current account exp minus prevExp, cast to int. For example,
            // 12500 after with 12000 before gives 500, animated up from a startExp of 0.
            setInfo.expSetInfo.endExp = (int)(Singleton<UserInfo>.Inst.account.accountExp - matchResult.prevExp);
            setInfo.expSetInfo.prevExp = matchResult.prevExp;
            // The start level comes from the level table at prevExp, and the end level is the
            // account's level now.
            setInfo.expSetInfo.startLevel = UserLevelTBL.GetLevel(matchResult.prevExp);
            setInfo.expSetInfo.endLevel = Singleton<UserInfo>.Inst.account.accountLevel;
            setInfo.expSetInfo.titleID = 991401;
            setInfo.expSetInfo.descID = 930372;
            setInfo.expSetInfo.Apply();

            // SetLevelUp is called after the exp settings are applied and before the level-up
            // texts are set.
            setInfo.SetLevelUp();

            setInfo.levelUpSetInfo.titleID = 991402;
            setInfo.levelUpSetInfo.descID = 991403;
            setInfo.levelUpSetInfo.nameType = Unit.UnitItemUI.NameType.NAMExCOUNT;

            setInfo.startType = RewardEffectBoxUI.Type.Exp;
            RewardEffectBoxUI.Open(setInfo, null);

            MatchRewardUI rewardUI = MatchRewardUI.Open(null);
            if (null != rewardUI)
            {
                var mData = myClubMgr.versus.matchDataMgr.gameResult;

                // Win by default, Draw when awayDeltaScore is 0, Lose when loseUserID is this
                // account. For example, a delta of 2 with the other user as loser stays Win.
                MatchResult resultType = MatchResult.Win;
                if (mData.awayDeltaScore == 0)
                    resultType = MatchResult.Draw;
                else if (mData.loseUserID == Singleton<UserInfo>.Inst.accountID)
                    resultType = MatchResult.Lose;

                rewardUI.SetTeam(mData.awayTeamRecord.teamTID, mData.homeTeamRecord.teamTID);
                rewardUI.SetScore(resultType, mData.awayScore, mData.homeScore);
                rewardUI.SetVersusActionReward(matchResult.resultPoint, matchResult.successPoint, matchResult.totalPoint, matchResult.prevPoint, matchResult.resultReward, matchResult.recordReward, matchResult.extraReward, (byte)versusMgr.highlight.type, versusMgr.highlight.curRank.winPoint);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString(900085));
        }
    }

    /// <summary>
    /// Both int arguments are cast to byte without a check, so 256 sends 0; page goes as an int.
    /// </summary>
    public void OnSend_R_VERSUS_USER_TOP_RANK(int rankType, int type, int page)
    {
        GProtocol.OnSend_R_VERSUS_USER_TOP_RANK((byte)rankType, (byte)type, page);
    }

    /// <summary>
    /// If the record box is open, its user rank section refreshes in place. Otherwise a separate
    /// rank box opens with its lineup button wired to DataGlobalProtocol.
    /// </summary>
    void OnRecv_A_VERSUS_USER_TOP_RANK(PacketRead reader)
    {
        int viewType, standingPoint, tableCount, liveBallTBLID;
        List<MyClub.VersusMatchTeam> matchTeam;
        var result = GProtocol.OnRecv_A_VERSUS_USER_TOP_RANK(reader, out viewType, out matchTeam, out standingPoint, out tableCount, out liveBallTBLID);
        if (result.isOK)
        {
            // The returned viewType picks the mode's VersusInfo through GetVersusInfo.
            MyClub.VersusInfo info = myClubMgr.versus.GetVersusInfo(viewType);
            if (MainUI.IsActiveUI(UI.MyClubVersusRecordBoxUI))
            {
                MyClubVersusRecordBoxUI.Refresh_UserRank(info, matchTeam, standingPoint, tableCount, liveBallTBLID);
            }
            else
            {
                MyClubVersusUserRankBoxUI ui = MyClubVersusUserRankBoxUI.Open(info, matchTeam);
                if (null != ui)
                {
                    ui.onClickLineup = Singleton<DataGlobalProtocol>.Inst.OnSend_R_VERSUS_USER_LINEUP;
                }
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString(900085));
        }
    }

    public void OnSend_R_VERSUS_PLAYER_PITCHER_TOP_RANK( int type, int recordType, int page )
    {
        GProtocol.OnSend_R_VERSUS_PLAYER_PITCHER_TOP_RANK( type, recordType, page );
    }

    /// <summary>
    /// The top five are shown only while the record box is active; a reply that arrives after it
    /// closed changes nothing.
    /// </summary>
    void OnRecv_A_VERSUS_PLAYER_PITCHER_TOP_RANK(PacketRead reader)
    {
        MyClub.VersusTopRank topRank;
        var serverResult = GProtocol.OnRecv_A_VERSUS_PLAYER_PITCHER_TOP_RANK( reader, out topRank );
        if (serverResult.isOK)
        {
            if (MainUI.IsActiveUI(UI.MyClubVersusRecordBoxUI))
            {
                MyClubVersusRecordBoxUI.Refresh_Top5(topRank);
            }
        }
    }

    public void OnSend_R_VERSUS_PLAYER_BATTER_TOP_RANK( int type, int recordType, int page )
    {
        GProtocol.OnSend_R_VERSUS_PLAYER_BATTER_TOP_RANK( type, recordType, page );
    }

    /// <summary>
    /// Same as the pitcher reply, feeding the same Refresh_Top5 section of the record box.
    /// </summary>
    void OnRecv_A_VERSUS_PLAYER_BATTER_TOP_RANK(PacketRead reader)
    {
        MyClub.VersusTopRank topRank;
        var serverResult = GProtocol.OnRecv_A_VERSUS_PLAYER_BATTER_TOP_RANK( reader, out topRank );
        if (serverResult.isOK)
        {
            if (MainUI.IsActiveUI(UI.MyClubVersusRecordBoxUI))
            {
                MyClubVersusRecordBoxUI.Refresh_Top5(topRank);
            }
        }
    }

    /// <summary>
    /// The placement senders return GProtocol's Result to their caller, where the other senders in
    /// this class return nothing.
    /// </summary>
    public Result OnSend_R_VERSUS_PLACEMENT_MATCH_START(MyClub.VersusType versusType)
    {
        return GProtocol.OnSend_R_VERSUS_PLACEMENT_MATCH_START( versusType );
    }

    /// <summary>
    /// Success loads the game scene and returns the Result to the caller. OnRecvMessage calls this
    /// and drops the Result.
    /// </summary>
    public Result OnRecv_A_VERSUS_PLACEMENT_MATCH_START (PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_PLACEMENT_MATCH_START( reader );
        if (result.isOK)
        {
            // the action placement game is played: its in-game missions made and kept, as a season game's
            if (Match.PlayType.Play == myClubMgr.versus.matchDataMgr.playTypeBegin)
                myClubMgr.versus.matchDataMgr.DummyDBInGameMission((int)InGameMissionDB.Flag.Versus_Action);
            // Same mode-then-load sequence as the highlight continue reply.
            GameData.OnMatchMode( Match.GameMode.MyClub, Match.GameSubMode.MyClub_Versus );
            GameLoadingPageUI.Open();
            AppScene.Load( SceneType.GamePlayScene, false );
        }

        return result;
    }

    public Result OnSend_R_VERSUS_PLACEMENT_PLAYER_CHANGE ()
    {
        return GProtocol.OnSend_R_VERSUS_PLACEMENT_PLAYER_CHANGE();
    }

    public Result OnRecv_A_VERSUS_PLACEMENT_PLAYER_CHANGE (PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_PLACEMENT_PLAYER_CHANGE( reader );
        if (result.isOK)
        {

        }

        return result;
    }

    public Result OnSend_N_VERSUS_PLACEMENT_SKIPPED()
    {
        return GProtocol.OnSend_N_VERSUS_PLACEMENT_SKIPPED();
    }

    public Result OnSend_N_VERSUS_PLACEMENT_TURNEND()
    {
        return GProtocol.OnSend_N_VERSUS_PLACEMENT_TURNEND();
    }

    public Result OnSend_N_VERSUS_PLACEMENT_HOLDCONDITION()
    {
        return GProtocol.OnSend_N_VERSUS_PLACEMENT_HOLDCONDITION();
    }

    public Result OnSend_R_VERSUS_PLACEMENT_MATCH_END(MyClub.VersusType versusType)
    {
        return GProtocol.OnSend_R_VERSUS_PLACEMENT_MATCH_END( versusType );
    }

    public Result OnRecv_A_VERSUS_PLACEMENT_MATCH_END(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_PLACEMENT_MATCH_END( reader );
        if (result.isOK)
        {

        }

        return result;
    }

    public Result OnRecv_E_VERSUS_PLACEMENT_RESULT(PacketRead reader)
    {
        var result = GProtocol.OnRecv_E_VERSUS_PLACEMENT_RESULT( reader );
        if (result.isOK)
        {

        }

        return result;
    }
    #endregion
    #region Match.

    /// <summary>
    /// The matchmaking UI closes first. The lobby's queue time, send flag and start are reset only
    /// when the app is in MyClubScene and a lobby object is current. GProtocol reads the packet
    /// after these resets.
    /// </summary>
    void OnRecv_E_MATCH_MATCHING(PacketRead reader)
    {
        MyClubVersusMatchMakingUI.Close();

        // This local scene is a SceneType and hides the scene property, so this method does not
        // use the bound MyClubScene.
        SceneType scene = AppScene.sceneType;
        if (scene == SceneType.MyClubScene)
        {
            MyClubVersusLobbyScene versusScene = sceneMgr.currentObject as MyClubVersusLobbyScene;
            if (null != versusScene)
            {
                versusScene.ResetQTime();
                versusScene.SetSendQ( false );
                versusScene.ResetQStart();      // matched: the queue is left with its match, so leaving the lobby cancels nothing
            }
        }
        int gameNumber;
        GProtocol.OnRecv_E_MATCH_MATCHING(reader, out gameNumber);
    }
    #endregion

    #region Network.

    /// <summary>
    /// The game number comes from matchDataMgr.setInfo.gameNo, so it must already be set there when
    /// this is called.
    /// </summary>
    public Result OnSend_R_USER_JOIN(string deviceID)
    {
        return GProtocol.OnSend_R_USER_JOIN(deviceID, Singleton<MyClubManager>.Inst.versus.matchDataMgr.setInfo.gameNo);
    }

    void OnRecv_A_USER_JOIN (PacketRead reader)
    {
        GProtocol.OnRecv_A_USER_JOIN( reader );
    }

    /// <summary>
    /// GProtocol's MyClub variant parses the entry, then VersusMatchStart opens with false as the
    /// second argument.
    /// </summary>
    void OnRecv_E_NETOWRKMATCH_MATCH_ENTER(PacketRead reader)
    {
        GProtocol.OnRecv_E_NETOWRKMATCH_MATCH_ENTER_MYCLUB(reader);

        scene.ChangeSubScene(MyClubSubScene.Type.VersusMatchStart, false);
    }

    /// <summary>
    /// Has no isOK branch: after every parse the scene switches to VersusMatchResult, then the exp
    /// box and the rewards open. When the game had missions, the mission box opens first and the
    /// reward UI opens from its callback.
    /// </summary>
    void  OnRecv_E_MATCH_GAME_RESULT (PacketRead reader)
    {
        Net.MyClubVersusMatchResult matchResult;

        GProtocol.OnRecv_E_MATCH_GAME_RESULT_MYCLUB(reader, out matchResult);

        // The result sub-scene opens before the reward boxes, so they appear over it.
        scene.ChangeSubScene(MyClubSubScene.Type.VersusMatchResult, false);

        MainTopUI.Refresh();

        RewardEffectBoxUI.SetInfo setInfo = RewardEffectBoxUI.setInfo;
        setInfo.Clear();
        
        setInfo.expSetInfo.startExp = 0;
        // Same gained-exp rule as the highlight end, e.g. 12500 after with 12000 before gives 500.
        setInfo.expSetInfo.endExp = (int)(Singleton<UserInfo>.Inst.account.accountExp - matchResult.prevExp);
        setInfo.expSetInfo.prevExp = matchResult.prevExp;
        setInfo.expSetInfo.startLevel = UserLevelTBL.GetLevel( matchResult.prevExp);
        setInfo.expSetInfo.endLevel = Singleton<UserInfo>.Inst.account.accountLevel;
        setInfo.expSetInfo.titleID = 991401;
        // Description 930371 here against 930372 in the highlight end reply; the other exp texts
        // are the same.
        setInfo.expSetInfo.descID = 930371;
        setInfo.expSetInfo.Apply();

        setInfo.SetLevelUp();

        setInfo.levelUpSetInfo.titleID = 991402;
        setInfo.levelUpSetInfo.descID = 991403;
        setInfo.levelUpSetInfo.nameType = Unit.UnitItemUI.NameType.NAMExCOUNT;

        setInfo.startType = RewardEffectBoxUI.Type.Exp;
        RewardEffectBoxUI.Open( setInfo, null );

        // A positive mission count routes the reward through the mission box; zero opens the
        // reward UI directly below.
        if (0 < myClubMgr.versus.matchDataMgr.gameMission.missionCount)
        {
            // Missions are updated before the box opens, so the box shows the updated gameMission.
            myClubMgr.versus.matchDataMgr.UpdateInGameMission(null, true);
            MatchMissonGamePlayBoxUI.Open(myClubMgr.versus.matchDataMgr.gameMission, () =>
            {
                MatchRewardUI rewardUI = MatchRewardUI.Open(null);
                if (null != rewardUI)
                {
                    var gData = myClubMgr.versus.matchDataMgr.gameResult;

                    MatchResult resultType = MatchResult.Win;
                    if (gData.awayDeltaScore == 0)
                        resultType = MatchResult.Draw;
                    else if (gData.loseUserID == Singleton<UserInfo>.Inst.accountID)
                        resultType = MatchResult.Lose;

                    rewardUI.SetTeam(gData.awayTeamRecord.teamTID, gData.homeTeamRecord.teamTID);
                    rewardUI.SetScore(resultType, gData.awayScore, gData.homeScore);
                    // This path uses the action mode's type and winPoint, where the highlight end
                    // reply uses the highlight mode's.
                    rewardUI.SetVersusActionReward(matchResult.resultPoint, matchResult.successPoint, matchResult.totalPoint, matchResult.prevPoint, matchResult.resultReward, matchResult.recordReward, matchResult.extraReward, (byte)versusMgr.action.type, versusMgr.action.curRank.winPoint);
                }
            });
        }
        else
        {
            // Same reward UI fill as in the mission box callback, run at once when there are no
            // missions.
            MatchRewardUI rewardUI = MatchRewardUI.Open(null);
            if (null != rewardUI)
            {
                var gData = myClubMgr.versus.matchDataMgr.gameResult;

                MatchResult resultType = MatchResult.Win;
                if (gData.awayDeltaScore == 0)
                    resultType = MatchResult.Draw;
                else if (gData.loseUserID == Singleton<UserInfo>.Inst.accountID)
                    resultType = MatchResult.Lose;

                rewardUI.SetTeam(gData.awayTeamRecord.teamTID, gData.homeTeamRecord.teamTID);
                rewardUI.SetScore(resultType, gData.awayScore, gData.homeScore);
                rewardUI.SetVersusActionReward(matchResult.resultPoint, matchResult.successPoint, matchResult.totalPoint, matchResult.prevPoint, matchResult.resultReward, matchResult.recordReward, matchResult.extraReward, (byte)versusMgr.action.type, versusMgr.action.curRank.winPoint);
            }
        }
    }

    /// <summary>
    /// The status value goes to GProtocol unchanged.
    /// </summary>
    public void OnSend_N_MATCH_STATUS(Match.MatchStatus status)
    {
        GProtocol.OnSend_N_MATCH_STATUS( status );
    }

#endregion
}
