extern alias server;
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Server = server::GameServer;

public class LeagueTests
{
	static readonly Assembly game = typeof(UIBase).Assembly;

	// The server stand-in's reply to a request, answered in-process; gives the reply's body.
	static object Reply(Server.Session session, Net.PROTOCOL_TYPE request)
	{
		var stream = (MemoryStream)typeof(Server.Session).GetField("stream", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session);
		stream.SetLength(0);
		Server.Server.replies[(server::Net.PROTOCOL_TYPE)(int)request](session, new Server.Req(new byte[0]));
		byte[] packet = stream.ToArray();
		byte[] body = new byte[packet.Length - 8];
		Array.Copy(packet, 8, body, 0, body.Length);
		return Activator.CreateInstance(game.GetType("PacketRead"), body);
	}

	// J17: the league scene as start/ joins it. Its load page asks for the league, the server's
	// replies load the teams and the schedule, the lobby opens, and the scheduler opens the match
	// page of the round, with the user's match of the schedule's first round.
	[SkippableFact]
	public void TheLeagueLoadsFromTheServersRepliesAndTheSchedulerOpensTheRoundsMatch()
	{
		Type sceneType = game.GetType("LeagueScene");
		Skip.If(sceneType == null || game.GetType("PacketRead") == null, "LeagueScene is not in the build yet");
		Singleton<NetworkManager>.Inst.Initialize();			// as the login scene does: network and tables
		AppData.Destroy();
		AppData.Initialize();
		Assert.True(AppData.isValid);
		dynamic leagueMgr = game.GetType("Singleton`1").MakeGenericType(game.GetType("LeagueManager")).GetProperty("Inst").GetValue(null);
		leagueMgr.Initialize();
		leagueMgr.OnCreateState(League.CreateState.WasCreated);

		Engine.RegisterScene("LeagueScene", sceneType);
		Engine.LoadScene("LeagueScene");
		Engine.Frame();
		dynamic scene = AppScene.scene;
		Assert.Equal("Load", scene.sceneMgr.currentScene.ToString());

		var session = new Server.Session(Server.State.Seed(), new MemoryStream(), 1);
		session.account = session.state.accounts[0];
		UserInfo.Initialize();									// the logged-in account
		Singleton<UserInfo>.Inst.account.accountID = session.account.id;
		foreach (Net.PROTOCOL_TYPE request in new[] { Net.PROTOCOL_TYPE.R_LEAGUE_INFO, Net.PROTOCOL_TYPE.R_LEAGUE_INFO_TEAM, Net.PROTOCOL_TYPE.R_LEAGUE_INFO_RECORD })
			scene.sceneProtocol.OnRecvMessage(request + 1, (dynamic)Reply(session, request));
		Assert.Equal("Lobby", scene.sceneMgr.currentScene.ToString());
		Assert.Equal(3, leagueMgr.teamMgr.teamCount);

		scene.sceneMgr.currentObject.subSceneUI.OnClickScheduler();
		Assert.Equal("MatchMain", scene.sceneMgr.currentScene.ToString());
		dynamic userMatch = leagueMgr.scheduleMgr.GetUserMatchPlay();
		Assert.Equal(102, userMatch.matchInfo.awayTeamID);
		Assert.Equal(101, userMatch.matchInfo.homeTeamID);
	}
}
