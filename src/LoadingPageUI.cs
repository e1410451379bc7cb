/*
 * Shows one shared loading screen through static calls. Open creates the page once through MainUI,
 * caches it in main, then resets the bar to zero and shows a random tip. Doing pushes progress
 * into the slider. Close clears main and removes the page. Doing and Close do nothing while no
 * page is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//--------------------------------------------------------------------------------------
//
// 로딩 UI
//
//--------------------------------------------------------------------------------------
public class LoadingPageUI : UIBase
{
	[SerializeField]
	Text txtTip;

	[SerializeField]
	Slider sldLoadingBar;

	/// <summary>
	/// Set by Open and cleared by Close. While it is null, Doing and Close return at once and the
	/// next Open builds a new page.
	/// </summary>
	public static LoadingPageUI main;

	//--------------------------------------------------------------------------------------
	//UI 초기화
	public override void Init()
	{
		base.Init();
	}

	//--------------------------------------------------------------------------------------
	//UI 정리
	public override void Clear()
	{
		base.Clear();
	}

	//--------------------------------------------------------------------------------------
	public void ApplyTip(bool bView = true)
	{
		if (txtTip == null)
		{
			return;
		}

		UIUtil.SetText(txtTip, Manage.Utility.GetRandomStringTip());
	}

	//--------------------------------------------------------------------------------------
	public void ApplyLoadingBar(float value)
	{
		if (sldLoadingBar == null)
		{
			return;
		}

		sldLoadingBar.value = value;
	}

	//--------------------------------------------------------------------------------------
	public static void Open()
	{
		// Reuses the cached page, so a second Open only resets the bar and tip instead of creating
		// another page.
		if (main == null)
		{
			main = MainUI.ActiveUI<LoadingPageUI>(UI.LoadingPage, new UIResc("In_Common", "LoadingPageUI"), 920, true, true);
		}

		if (main != null)
		{
			main.ApplyLoadingBar(0);
			main.ApplyTip();
		}
	}

	//--------------------------------------------------------------------------------------
	public static void Doing(float progress)
	{
		if (main != null)
		{
			main.ApplyLoadingBar(progress);
		}
	}

	//--------------------------------------------------------------------------------------
	public static void Close()
	{
		if (main != null)
		{
			// Cleared before the UI is removed, so a later Open creates a fresh page rather than
			// reusing the removed one.
			main = null;
			MainUI.RemoveUI(UI.LoadingPage);
		}
	}
}
