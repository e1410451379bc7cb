using System;
using System.Collections.Generic;
using System.Reflection;
using MyClub;
using UnityEngine;
using Xunit;

public class MyClubTests
{
	[Fact]
	public void PlacementMatchesCountPerVersusTypeAndTallyTheirResults()
	{
		var rec = new PlacementMatch();
		rec.Set(VersusType.Action, 0, new PlacementMatch.Data { matchNo = 1, result = (byte)Match.MatchResult.Win });
		rec.Set(VersusType.Action, 1, new PlacementMatch.Data { matchNo = 2, result = (byte)Match.MatchResult.Draw });
		rec.Set(VersusType.Action, 2, new PlacementMatch.Data { matchNo = 3, result = (byte)Match.MatchResult.Win });
		// The server sends a match again: its slot is replaced, not added.
		rec.Set(VersusType.Action, 2, new PlacementMatch.Data { matchNo = 3, result = (byte)Match.MatchResult.Lose });

		rec.GetResult(VersusType.Action, out int win, out int loss, out int draw);
		Assert.Equal((1, 1, 1), (win, loss, draw));
		Assert.Equal(3, rec.GetCurrRound(VersusType.Action));
		Assert.Equal(0, rec.GetCurrRound(VersusType.Highlight));
	}

	// Classes looked up by name run once they are in the build (the UI kit they use comes apart).
	static Type GameType(string name)
	{
		Type type = typeof(UIBase).Assembly.GetType(name);
		Skip.If(type == null, name + " is not in the build yet");
		return type;
	}

	static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	[SkippableFact]
	public void KeypadBuildsThePriceDigitByDigitWithinTheHighestPrice()
	{
		dynamic keypad = new GameObject("keypad").AddComponent(GameType("AuctionKeypadUI"));
		keypad.Init();
		var seen = new List<long>();
		keypad.Apply(new Action<long>(seen.Add), 12L, 10L, 5000L, true);

		keypad.OnClickNumber(3);
		keypad.OnClickNumber(4);
		keypad.OnClickNumber(5);		// 12345 passes the highest price
		keypad.OnClickDelete();
		keypad.OnClickClear();

		Assert.Equal(new long[] { 12, 123, 1234, 5000, 500, 0 }, seen);
	}

	[SkippableFact]
	public void PositionGroupsCheckTheirPositionsAndFollowThem()
	{
		Type itemType = GameType("AuctionSearchPositionItemUI");
		Type keyType = itemType.GetNestedType("SearchKeyType");
		Func<string, PlayerPosition, dynamic> item = (key, position) =>
		{
			Component c = new GameObject(key).AddComponent(itemType);
			SetField(c, "keyType", Enum.Parse(keyType, key));
			SetField(c, "position", position);
			return c;
		};
		dynamic all = item("All", PlayerPosition.DH), pitchers = item("Pitcher", PlayerPosition.DH);
		dynamic sp = item("Position", PlayerPosition.SP), rp = item("Position", PlayerPosition.RP), c = item("Position", PlayerPosition.C);
		Array items = Array.CreateInstance(itemType, 5);
		new object[] { all, pitchers, sp, rp, c }.CopyTo(items, 0);
		dynamic selector = new GameObject("selector").AddComponent(GameType("AuctionSearchPositionSelectorUI"));
		SetField(selector, "items", items);
		int refreshed = 0;
		selector.onRefreshSearchButton = new Action(() => refreshed++);
		selector.Apply(false);

		pitchers.OnClickCheck();
		Assert.Equal(new List<int> { (int)PlayerPosition.SP, (int)PlayerPosition.RP }, selector.GetSelectedPosition);
		Assert.False(all.IsChecked);

		c.OnClickCheck();			// every position checked: "all" follows
		Assert.True(all.IsChecked);
		rp.OnClickCheck();			// one pitcher off: both groups drop
		Assert.False(pitchers.IsChecked);
		Assert.False(all.IsChecked);
		Assert.Equal(3, refreshed);
	}

	[SkippableFact]
	public void J11_AClubSceneWithNoClubOpensTheCreatePage()
	{
		Type sceneType = GameType("MyClubScene");
		Engine.RegisterScene("MyClubScene", sceneType);
		Engine.ThrowExceptions = true;
		try
		{
			Engine.LoadScene("MyClubScene");
			Engine.Frame();
			dynamic scene = AppScene.scene;
			Assert.Equal("Create", scene.sceneMgr.currentScene.ToString());
			Assert.True(UIManager.uiMainMgr.At((int)UI.MyClubScene).isActive);
		}
		finally
		{
			Engine.ThrowExceptions = false;
		}
	}
}
