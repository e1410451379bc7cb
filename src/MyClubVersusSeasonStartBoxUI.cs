/*
 * Pops up a season start box on layer 920 showing the versus grade icon, the grade name, and a
 * description built from the grade name and the current win points; every close path plays the
 * cancel sound and only deactivates the box.
 */
using MyClub;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusSeasonStartBoxUI : UIBase
{
	[SerializeField]
	Image image_Grade;

	[SerializeField]
	Text text_Grade;

	[SerializeField]
	Text text_GradeDesc;


	//----------------------------------//
	public static MyClubVersusSeasonStartBoxUI Open(VersusInfo vsInfo)
	{
		MyClubVersusSeasonStartBoxUI ui = MainUI.ActiveUI<MyClubVersusSeasonStartBoxUI>(UI.MyClubVersusSeasonStartBoxUI, new UIResc("MyClub", "Contents/MyClubVersus", "MyClubVersusSeasonStartBoxUI" ), 920, true);

		if( null != ui )
		{
			ui.Apply(vsInfo);
		}

		return ui;
	}

	public static void Close()
	{
		MyClubVersusSeasonStartBoxUI ui = MainUI.GetUI<MyClubVersusSeasonStartBoxUI>(UI.MyClubVersusSeasonStartBoxUI);

		if( null != ui )
		{
			ui.Closed();
		}
	}

	public override bool Shuts()
	{
		Closed();
		return true;
	}

	public void Apply(VersusInfo vsInfo)
	{
		// A null info hides the box right after Open, so the caller still gets the instance back,
		// but it is inactive.
		if( vsInfo == null)
		{
			Closed();
			return;
		}

		Utility.SetVersusGradeIcon(vsInfo, image_Grade);

		string strGradeName = Utility.GetVersusGradeName(vsInfo);

		UIUtil.SetText(text_Grade, Manage.Utility.GetStringFormat(931175, strGradeName));
		UIUtil.SetText(text_GradeDesc, Manage.Utility.GetStringFormat(931176, strGradeName, vsInfo.curRank.winPoint.ToString()));
	}

	public void Closed()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );

		SetActive(false);
	}
}
