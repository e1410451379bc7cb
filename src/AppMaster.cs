using UnityEngine;

/// <summary>
/// The app-wide answers: the back key (the top screen first, then the scene), the exit question
/// and the forced quit.
/// </summary>
public static class AppMaster
{
	public static void OnBack()
	{
		if (null != UIManager.uiMainMgr && UIManager.uiMainMgr.Shuts())
			return;
		AppScene.OnBack();
	}

	public static void ShowGameExit()
	{
		MessageBoxUI.Open(MsgType.OkCancel, (msgID) =>
		{
			if (msgID == MsgID.Ok)
				ForceQuit();
		}, Manage.Utility.GetString(929075));
	}

	public static void ForceQuit()
	{
		Application.Quit();
	}
}
