extern alias server;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Gong.Platform;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    public LoginTests() { TestWorld.Reset(); }

    // Stands for the main menu: the login's last step only has to ask for it.
    class MainMenuProbe : MonoBehaviour { }

    /// <summary> Runs frames (the network answers on its own threads) until done says so, or the login scene ends. </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && Engine.ActiveScene == "LoginScene" && !done(); i++)
        {
            Engine.Frame();
            Thread.Sleep(5);
        }
    }

    /// <summary> Loads the login scene against the server at port, as the logo's end does. </summary>
    static LoginScene StartLogin(int port)
    {
        Engine.RegisterScene("LoginScene", typeof(LoginScene));
        Engine.RegisterScene("MainMenuScene", typeof(MainMenuProbe));
        Config.LoadServerConfig("{\"selectedConfig\":\"t\",\"servers\":[{\"name\":\"t\",\"host\":\"127.0.0.1\",\"port\":" + port + "}]}");
        Engine.LoadScene("LoginScene");
        Engine.Frame();
        return UnityEngine.Object.FindObjectOfType<LoginScene>();
    }

    static server::GameServer.Server StartServer(string deviceID)
    {
        var game = new server::GameServer.Server(server::GameServer.State.Seed(deviceID), 0);
        game.log = s => { };
        game.Start();
        return game;
    }

    [Fact]
    public void TheStepsRunIntoTheServersAccountAndTheMainMenuIsAskedFor()
    {
        var game = StartServer(null);
        try
        {
            StartLogin(game.Port);
            RunUntil(() => false);
            Assert.Equal("MainMenuScene", Engine.ActiveScene);
            Assert.True(AppData.isValid);
            // The seeded account now belongs to this machine's sign-in key, the connection is bound to
            // it, and its data is the client's.
            server::GameServer.Account account = game.state.accountsByToken.Values.Single();
            Assert.Equal(GPSDK.getUser().platformUID, account.deviceID);
            Assert.Equal(account.name, Singleton<UserInfo>.Inst.account.accountName);
            Assert.Equal(account.gold, Singleton<UserInfo>.Inst.gameMoney);
            // The mastery list is built from the tables the login loaded (J10's mastery tab lists its rows).
            Assert.Equal(UserMasteryListTBL.Inst.lst.Count, Singleton<UserInfo>.Inst.masteryMgr.lstMasteryBase.Count);
        }
        finally
        {
            game.Stop();
        }
    }

    [Fact]
    public void ADeviceTheServerDoesNotKnowCreatesAnAccountByTheNameTyped()
    {
        // The seeded account is another device's.
        var game = StartServer("another-device");
        try
        {
            LoginScene scene = StartLogin(game.Port);
            GameObject create = (GameObject)typeof(LoginSceneUI).GetField("obj_AccountCreate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scene.sceneUI);
            RunUntil(() => create.activeSelf);
            Assert.True(create.activeSelf);

            // A name taken is refused with the name box's text for it, and the creation stays.
            InputField name = create.GetComponentsInChildren<InputField>().Single();
            Button button = create.GetComponentsInChildren<Button>().Single(b => b.name == "btn_Create");
            Text refusal = scene.sceneUI.GetComponentsInChildren<Text>().Single(t => t.name == "text_Result");
            name.Type("Slugger");
            button.onClick.Invoke();
            RunUntil(() => refusal.text != "");
            Assert.Equal(Manage.Utility.GetString(928013), refusal.text);

            name.Type("Rookie7");
            button.onClick.Invoke();
            RunUntil(() => false);

            Assert.Equal("MainMenuScene", Engine.ActiveScene);
            server::GameServer.Account account = game.state.accountsByToken.Values.Single();
            Assert.Equal("Rookie7", account.name);
            Assert.Equal(GPSDK.getUser().platformUID, account.deviceID);
            Assert.Equal("Rookie7", Singleton<UserInfo>.Inst.account.accountName);
        }
        finally
        {
            game.Stop();
        }
    }

    [Fact]
    public void AServerThatDoesNotAnswerEndsInTheErrorStepsMessageBoxWhoseOkStartsAgain()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        LoginScene scene = StartLogin(port);
        RunUntil(() => scene.sequenceMgr.currentState == LoginSequence.ERROR);
        Assert.Equal(LoginSequence.ERROR, scene.sequenceMgr.currentState);
        Assert.True(MessageBoxUI.main.isActive);
        Assert.Contains(MessageBoxUI.main.GetComponentsInChildren<Text>(true), t => t.text.Contains("GSERVER"));

        // Its OK starts the game again from the logo (the network's frames read on, no exception) to the login.
        Engine.RegisterScene("LogoScene", typeof(LogoScene));
        Engine.ThrowExceptions = true;
        MessageBoxUI.main.OnOk();
        Engine.Frame();
        Assert.Equal("LogoScene", Engine.ActiveScene);
        for (int i = 0; i < 200 && Engine.ActiveScene != "LoginScene"; i++) Engine.Frame();
        Assert.Equal("LoginScene", Engine.ActiveScene);
    }
}
