/*
 * Runs the club storage-management sub-scene. Enter activates the matching sub-scene UI,
 * initializes it, wires its click callbacks to this class and then calls Apply. Exit clears the UI
 * and deactivates it. Each handler checks the selection and free capacity against roster counts or
 * inventory table data and shows a message box when a check fails. Otherwise it asks for
 * confirmation where needed and sends the request through sceneProtocol. Back always returns
 * false, and OnBack loads the main menu scene.
 */
using System.Collections.Generic;
using MyClub;
using Unit;

public class TeamManageStorageManageScene : MyClubSubScene, IScene
{
	//===================================================
	#region SubScene

	public TeamManageStorageManageSceneUI subSceneUI { get; private set; }

	public TeamManageStorageManageScene(MyClubScene root, Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();

		MainTopUI.Active(930003);
		// The callbacks are wired only when the sub-scene UI comes back non-null, but Apply is
		// still called and does its own null check.
		subSceneUI = sceneUI.ActiveSubSceneUI<TeamManageStorageManageSceneUI>(MyClubSceneUI.UIType.TeamManageStorageManage);
		if (null != subSceneUI)
		{
			subSceneUI.Init();
			subSceneUI.onClickSecondExtend = OnClickExtexnSecond;
			subSceneUI.onClickMoveSecond = OnClickMoveSecond;
			subSceneUI.onClickInvenExtend = OnClickExtendInven;
			subSceneUI.onClickMoveInven = OnClickMoveInven;
			subSceneUI.onClickTab = OnClickTab;
		}

		Apply();
	}

	public override void Exit()
	{
		// The UI's Clear runs before deactivation so it can drop its RefreshUI registration.
		if (null != subSceneUI)
			subSceneUI.Clear();
		sceneUI.InactiveSubSceneUI<TeamManageStorageManageSceneUI>(MyClubSceneUI.UIType.TeamManageStorageManage);

		base.Exit();
	}

	//-------------------------------------------------
	public override bool Back()
	{
		// Returning false means this sub-scene never handles Back itself.
		return false;
	}
	
	//-------------------------------------------------
	public bool OnBack()
	{
		AppScene.Load(SceneType.MainMenuScene, false);
		return true;
	}

	//-------------------------------------------------
	public bool OnMove(int subScene, int subTab)
	{
		// This sub-scene ignores move requests and always reports false.
		return false;
	}
	
	//-------------------------------------------------
	public void Apply()
	{
		if (null != subSceneUI)
		{
			subSceneUI.Apply();
		}
	}

	//-------------------------------------------------
	public void Refresh()
	{
		if (null != subSceneUI)
		{
			subSceneUI.Refresh();
		}
	}
	#endregion

	//-------------------------------------------------
	private void OnClickExtexnSecond()
	{
		// This extends the storage capacity. If the storage row of the inventory table is missing,
		// nothing happens.
		MyClubInventoryData tabledata = MyClubInventoryTBL.GetData((int)MyClubInventoryTBL.TYPE.STORAGE);

		if (null == tabledata)
			return;

		int currentCount = myClubMgr.roster.storageMaxCount;
		int newCount = currentCount + tabledata.extensionCount;
		// The value -1 marks the money type that does not apply, so only the matching cost line
		// below sets strType. If the money type is neither Gold nor Cash, strType stays null.
		long needGold = tabledata.moneyType == MoneyType.Gold ? tabledata.moneyValue : -1L;
		long needCash = tabledata.moneyType == MoneyType.Cash ? tabledata.moneyValue : -1L;

		// For example, a current count of 30 with an extension of 10 gives 40. That passes when
		// maxCount is 40 and is refused when maxCount is 35.
		if (tabledata.maxCount < newCount)
		{
			MessageBoxUI.Open(MsgType.Ok, 930063);
			return;
		}

		// 비용 메세지.
		string strType = null;
		if (-1L < needGold)		strType = Items.Utility.GetItemNameWithCount(ItemTBL.goldTID, needGold);
		if (-1L < needCash)		strType = Items.Utility.GetItemNameWithCount(ItemTBL.cashTID, needCash);

		string strNotice = Manage.Utility.GetStringFormat(930019, strType, currentCount, newCount);
		MessageBoxUI.Open(MsgType.OkCancel, (MsgID msgID) =>
		{
			if (MsgID.Ok == msgID) 
			{
				// The request sends the count from before the extension.
				sceneProtocol.OnSend_R_MYCLUB_FARM_EXTEND(currentCount);
			}
		}, strNotice);
	}

	//-------------------------------------------------
	private void OnClickMoveInven(SecondLineupUI.SetInfo setInfo)
	{
		// The storage lineup's selection is what moves to the inventory, so the inventory's free
		// slots must cover every selected player.
		int invenCount = setInfo.selectedList.Count;
		if (invenCount <= 0)
		{ 
			MessageBoxUI.Open(MsgType.Ok, 930025);
			return;
		}

		int remainInvenCount = setInfo.teamRoster.remainInvenCount;
		if (remainInvenCount < invenCount)
		{
			MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(930026, remainInvenCount));
			return;
		}

		// Nothing is sent until both the empty-selection check and the capacity check pass.
		sceneProtocol.OnSend_R_MYCLUB_FARM_REGIST_CANCEL(setInfo.selectedList);
	}

	//-------------------------------------------------
	private void OnClickMoveSecond(InvenLineupUI.SetInfo setInfo)
	{
		// The inventory lineup's selection moves into storage and is checked against the free
		// storage slots.
		int secondCount = setInfo.selectedList.Count;
		if (secondCount <= 0)
		{
			MessageBoxUI.Open(MsgType.Ok, 930023);
			return;
		}
		 
		int remainSecondCount = setInfo.teamRoster.remainStorageCount;
		if (remainSecondCount < secondCount)
		{
			MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(930024, remainSecondCount));
			return;
		}

		// 등록할 선수들 중에 중복되는 선수 여부
		bool isDuplicate = false;
		// Players whose playerTID the roster reports as duplicates are dropped, and the rest go
		// into filterList. isDuplicate only picks which confirmation text is shown.
		List<PlayerBase> filterList = new List<PlayerBase>();

		for (int i = 0; i < setInfo.filterSelList.Count; i++)
		{
			if (setInfo.teamRoster.IsDuplicate(setInfo.filterSelList[i].playerTID))
				isDuplicate = true;
			else
				filterList.Add(setInfo.filterSelList[i]);
		}

		string strDiplucateCheck = isDuplicate ? Manage.Utility.GetString(930632) : Manage.Utility.GetString(930631);
		MessageBoxUI.Open(MsgType.OkCancel, (MsgID msgID) =>
		 {
			 if (MsgID.Ok == msgID)
			 {
				 // If every selected player was a duplicate, nothing is sent. The view is
				 // refreshed and a notice is shown instead.
				 if (filterList.Count < 1)
				 {
					 MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(930634));
					 Refresh();
					 return;
				 }

				 sceneProtocol.OnSend_R_MYCLUB_FARM_REGIST(filterList);
			 }
		 }, strDiplucateCheck, Manage.Utility.GetString(930633));
	}

	private void OnClickExtendInven()
	{
		// This mirrors the storage extension, but it uses the inventory table row, invenMaxCount
		// and the inventory extend request.
		MyClubInventoryData tabledata = MyClubInventoryTBL.GetData((int)MyClubInventoryTBL.TYPE.INVENTORY);

		if (null == tabledata)
			return;

		int currentCount = myClubMgr.roster.invenMaxCount;
		int newCount = currentCount + tabledata.extensionCount;
		long needGold = tabledata.moneyType == MoneyType.Gold ? tabledata.moneyValue : -1L;
		long needCash = tabledata.moneyType == MoneyType.Cash ? tabledata.moneyValue : -1L;

		if (tabledata.maxCount < newCount)
		{
			MessageBoxUI.Open(MsgType.Ok, 930064);
			return;
		}

		// 비용 메세지.
		string strType = null;
		if (-1L < needGold)		strType = Items.Utility.GetItemNameWithCount(ItemTBL.goldTID, needGold);
		if (-1L < needCash)		strType = Items.Utility.GetItemNameWithCount(ItemTBL.cashTID, needCash);

		string strNotice = Manage.Utility.GetStringFormat(930018, strType, currentCount, newCount);
		MessageBoxUI.Open(MsgType.OkCancel, (MsgID msgID) =>
		   {
			   if (MsgID.Ok == msgID)
			   {
				   sceneProtocol.OnSend_R_MYCLUB_INVENTORY_EXTEND(currentCount);
			   }
		   }, strNotice);
	}

	//-------------------------------------------------
	private void OnClickTab(Type type)
	{
		// The tab switch is handed to the owning scene.
		scene.ChangeSubScene(type, false);
	}
}
