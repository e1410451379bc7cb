/*
 * Runs the team management options sub-scene. Enter shows its UI, wires the head coach, shop,
 * equip, delete, tab and expiry callbacks to handlers here, draws the UI, and reports the entry to
 * the server. Handlers either send requests through sceneProtocol (recruit, equip, delete) or
 * react to local expiries by removing items, updating the club manager and refreshing the UI. Exit
 * clears and hides the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class TeamManageOptionScene : MyClubSubScene, IScene
{
    public TeamManageOptionScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene)
    { 
    }

    public TeamManageOptionSceneUI subSceneUI { get; private set; }

    public Roster roster
    {
        get { return myClubMgr.roster; }
    }

    public override void Enter()
    {
        base.Enter();
        MainTopUI.Active(930007);

        // Callbacks are assigned before Apply, so anything the UI raises while drawing already
        // reaches this scene. The entry message is sent even when no UI was returned.
        subSceneUI = sceneUI.ActiveSubSceneUI<TeamManageOptionSceneUI>(MyClubSceneUI.UIType.TeamManageOption, true);
        if (null != subSceneUI)
        {
            subSceneUI.Init();
            subSceneUI.onClickPick = OnClickHeadCoach;
            subSceneUI.onExpireCoach = OnExpireHeadCoach;
            subSceneUI.onClickShop = OnClickShop;
            subSceneUI.onClickDelete = OnClickDelete;
            subSceneUI.onClickEquip = OnClickEquip;
            subSceneUI.onExpireEquip = OnExpireEquipped;
            subSceneUI.onExpireListItem = OnExpireListItem;
            subSceneUI.onClickTab = OnClickTab;
            Apply();
        }

        Singleton<DataGlobalProtocol>.Inst.OnSend_N_MISSION_CONTENTS_ENTER(Net.PROTOCOL_TYPE.N_MYCLUB_MANAGEMENT_HEADCOACH_ENTER);        
    }

    public override void Exit()
    {
        if (null != subSceneUI)
            subSceneUI.Clear();
        sceneUI.InactiveSubSceneUI<TeamManageOptionSceneUI>(MyClubSceneUI.UIType.TeamManageOption);
        base.Exit();
    }

    /// <summary>
    /// Back reports the press as unhandled, while OnBack always leaves for the main menu and
    /// reports it as handled.
    /// </summary>
    public override bool Back()
    {
        return false;
    }

    public bool OnBack()
    {
        AppScene.Load(SceneType.MainMenuScene);
        return true;
    }

    public bool OnMove(int subScene, int subTab)
    {
        return false;
    }

    public void Apply()
    {
        if (null != subSceneUI)
            subSceneUI.Apply();
    }

    public void Refresh()
    {
        if (null != subSceneUI)
            subSceneUI.Refresh();      
    }

    /// <summary>
    /// Cost row 1 applies when the club has no valid coach and row 2 when it has one. After Ok, the
    /// recruit request carries 1 when a coach is held and 0 otherwise, with that row's cost. A
    /// missing row or Cancel sends nothing.
    /// </summary>
    private void OnClickHeadCoach()
    {
        MyClubHeadCoachCostData data = MyClubHeadCoachCostTBL.GetData(
                !myClubMgr.teamOption.headCoach.isVaild ? 1 : 2);

        if (data != null)
        {
            if (myClubMgr.teamOption.headCoach.isVaild)
            {
                MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID msgID)
                    {
                        if (msgID == MsgID.Ok)
                            sceneProtocol.OnSend_R_MYCLUB_HEADCOACH_RECRUIT(1, data.costValue);
                    },
                    Utility.GetString(930343), Utility.GetString(930345));
            }
            else
            {
                MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID msgID)
                    {
                        if (msgID == MsgID.Ok)
                            sceneProtocol.OnSend_R_MYCLUB_HEADCOACH_RECRUIT(0, data.costValue);
                    },
                    Utility.GetString(930344), Utility.GetString(930346));
            }            
        }
    }

    /// <summary>
    /// Clears the coach in the club manager before Refresh, so the redraw uses the cleared data.
    /// </summary>
    private void OnExpireHeadCoach()
    {
        myClubMgr.ClearTeamHeadCoach();
        Refresh();
    }

    private void OnClickShop()
    {
        ShopBox.SetInfo set = ShopBoxUI.GetSetInfo();
        int category = 2;
        int tab = 22;

        set.Set(category, tab);
        ShopBoxUI.Open(set);
    }

    private void OnClickDelete(int uID, MyClub.EquipType type)
    {
        sceneProtocol.OnSend_R_INVENTORY_ITEM_DELETE(uID);
    }

    private void OnClickEquip(int uID, MyClub.EquipType type)
    {
        switch (type)
        {
            case MyClub.EquipType.Uniform:
                sceneProtocol.OnSend_R_MYCLUB_UNIFORM_EQUIP(uID);
                break;
            case MyClub.EquipType.Patch:
                sceneProtocol.OnSend_R_MYCLUB_PATCH_EQUIP(uID);
                break;
        }
    }

    /// <summary>
    /// Negative uIDs are ignored. The item is deleted before this equipment type is unequipped
    /// across the main roster players, and Refresh then redraws with both changes.
    /// </summary>
    private void OnExpireEquipped(int uID, MyClub.EquipType type)
    {
        if (uID < 0)
            return;

        // refresh item
        DelItem(uID);       

        // refresh myclub
        myClubMgr.teamOption.UnEquip(type, myClubMgr.roster.GetMainRosterPlayers());

        // refresh
        Refresh();       
    }

    /// <summary>
    /// Unlike OnExpireEquipped, this accepts any uID. After deletion, the list box is rebuilt from
    /// the remaining club items of the same type, sorted by UID. A type other than uniform or patch
    /// leaves list null and shows message 930534 instead.
    /// </summary>
    private void OnExpireListItem(int uID, MyClub.EquipType type)
    {
        // refresh item
        DelItem(uID);

        // List
        List<ItemBase> list = null;
        switch (type)
        {
            case MyClub.EquipType.Uniform:
                list = Singleton<ItemManager>.Inst.GetItems(ItemStorageCategory.MyClub, ItemEffectType.Uniform, ItemSort.UID);
                break;
            case MyClub.EquipType.Patch:
                list = Singleton<ItemManager>.Inst.GetItems(ItemStorageCategory.MyClub, ItemEffectType.UniformPatch, ItemSort.UID);
                break;
        }

        if (list == null)
        {
            MessageBoxUI.Open(MsgType.Ok, Utility.GetString(930534));
            return;
        }

        // refresh
        TeamManageEquipListBoxUI.Refresh(list);
    }

    private void DelItem(int uID)
    {
        Singleton<ItemManager>.Inst.DelItem(uID);
    }

    private void OnClickTab(MyClubSubScene.Type type)
    {
        scene.ChangeSubScene(type);
    }
}
