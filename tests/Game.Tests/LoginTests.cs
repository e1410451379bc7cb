extern alias server;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Gong.Platform;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    // Stands for the main menu: the login's last step only has to ask for it.
    class MainMenuProbe : MonoBehaviour { }

    // Looked up by name, as start/ does, so these run once the login scene is in the build.
    static Type GameType(string name) { return typeof(UIBase).Assembly.GetType(name); }

    /// <summary> Loads the login scene against the server at port and runs frames until done says so. </summary>
    static dynamic RunLogin(int port, Func<dynamic, bool> done)
    {
        Type loginScene = GameType("LoginScene");
        Skip.If(loginScene == null, "LoginScene is not in the build yet");
        // As at the program's start, no table is loaded yet (other tests load some on their own).
        foreach (Type t in typeof(ITable).Assembly.GetTypes().Where(t => typeof(ITable).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
            ((ITable)t.BaseType.GetProperty("Inst").GetValue(null)).Destroy();
        Engine.RegisterScene("LoginScene", loginScene);
        Engine.RegisterScene("MainMenuScene", typeof(MainMenuProbe));
        Config.LoadServerConfig("{\"selectedConfig\":\"t\",\"servers\":[{\"name\":\"t\",\"host\":\"127.0.0.1\",\"port\":" + port + "}]}");
        Engine.LoadScene("LoginScene");
        dynamic scene = null;
        for (int i = 0; i < 500 && Engine.ActiveScene == "LoginScene"; i++)
        {
            Engine.Frame();
            scene = UnityEngine.Object.FindObjectOfType(loginScene) ?? scene;
            if (scene != null && done(scene)) break;
            Thread.Sleep(5);
        }
        return scene;
    }

    [SkippableFact]
    public void TheStepsRunIntoTheServersAccountAndTheMainMenuIsAskedFor()
    {
        var game = new server::GameServer.Server(server::GameServer.State.Seed(null), 0);
        game.log = s => { };
        game.Start();
        try
        {
            RunLogin(game.Port, s => false);
            Assert.Equal("MainMenuScene", Engine.ActiveScene);
            // The seeded account now belongs to this machine's sign-in key, and the connection is bound to it.
            server::GameServer.Account account = game.state.accountsByToken.Values.Single();
            Assert.Equal(GPSDK.getUser().platformUID, account.deviceID);
        }
        finally
        {
            game.Stop();
        }
    }

    [SkippableFact]
    public void AServerThatDoesNotAnswerEndsInTheErrorStepsMessageBox()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        dynamic scene = RunLogin(port, s => s.sequenceMgr.currentState.ToString() == "ERROR");
        Assert.Equal("ERROR", scene.sequenceMgr.currentState.ToString());
        UIBase box = (UIBase)GameType("MessageBoxUI").GetProperty("main").GetValue(null);
        Assert.True(box.isActive);
        Assert.Contains(box.GetComponentsInChildren<Text>(true), t => t.text.Contains("GSERVER"));
    }
}
