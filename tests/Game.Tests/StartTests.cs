using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	public StartTests() { TestWorld.Reset(); }

	// Stands for the login scene: the logo only has to ask for it.
	class LoginSceneProbe : MonoBehaviour { }

	[Fact]
	public void TheLogoShowsAndThenTheLoginSceneIsAskedFor()
	{
		Engine.RegisterScene("LogoScene", typeof(LogoScene));
		Engine.RegisterScene("LoginScene", typeof(LoginSceneProbe));
		Engine.ThrowExceptions = true;
		Engine.LoadScene("LogoScene");
		Engine.Frame();

		Assert.Equal("127.0.0.1", Config.serverConfig.selected.host);
		LogoSceneUI logo = UIManager.uiMainMgr.At<LogoSceneUI>((int)UI.LogoScene);
		Assert.True(logo.isActive);
		Assert.Equal(SceneType.LogoScene, AppScene.sceneType);

		// Two clips of a second each: after one second the logo still plays.
		Engine.Frames(30);
		Assert.Equal("LogoScene", Engine.ActiveScene);
		Engine.Frames(40);
		Assert.Equal("LoginScene", Engine.ActiveScene);
		Assert.True(logo == null);
	}
}
