/*
 * Shows a loading label that follows the season load state. Loading starts a coroutine that calls
 * Refresh on each fixed update, and Refresh writes new text only when the state has changed.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class MyClubSeasonLoadSceneUI : UIBase
{
	[SerializeField]
	private Text text_State = null;
	
	/// <summary>
	/// Starts at Failed, so the first Refresh with any other state writes text.
	/// </summary>
	private MyClub.SeasonLoadState curLoadState = MyClub.SeasonLoadState.Failed;

    public void Loading()
    {
        // The coroutine is started by name, so renaming Load breaks this call.
        this.StartCoroutine("Load");
    }

	public void Refresh()
	{
        MyClub.SeasonLoadState loadState = Singleton<MyClubManager>.Inst.season.loadState;
		
		if (curLoadState == loadState) return;
		curLoadState = loadState;

        // MatchInfo and Ending have no case, so the label keeps its previous text for them.
        switch (curLoadState)
        {
        case MyClub.SeasonLoadState.PlayInfo: UIUtil.SetText(text_State, "시즌 정보를 불러오는 중..."); break;
        case MyClub.SeasonLoadState.BaseInfo: UIUtil.SetText(text_State, "시즌 정보를 불러오는 중..."); break;
        case MyClub.SeasonLoadState.TeamInfo: UIUtil.SetText(text_State, "팀 정보를 불러오는 중..."); break;
        case MyClub.SeasonLoadState.Record: UIUtil.SetText(text_State, "팀 기록 정보를 불러오는 중..."); break;
        case MyClub.SeasonLoadState.Schedule: UIUtil.SetText(text_State, "시즌 일정을 불러오는 중..."); break;
        case MyClub.SeasonLoadState.Complete: UIUtil.SetText(text_State, "잠시 후 시즌이 시작됩니다."); break;
        }
	}

    IEnumerator Load()
    {
        MyClub.SeasonLoadState loadState = Singleton<MyClubManager>.Inst.season.loadState;
        // The loop continues while the state is at or before Complete in the enum's order.
        while (MyClub.SeasonLoadState.Complete >= loadState)
        {
            Refresh();

            yield return new WaitForFixedUpdate();

            loadState = Singleton<MyClubManager>.Inst.season.loadState;
        }
    }
}
