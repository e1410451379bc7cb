using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	// Stands for the login scene: the logo only has to ask for it.
	class LoginSceneProbe : MonoBehaviour { }

	[Fact]
	public void TheLogoShowsAndThenTheLoginSceneIsAskedFor()
	{
		Engine.RegisterScene("LogoScene", typeof(LogoScene));
		Engine.RegisterScene("LoginScene", typeof(LoginSceneProbe));
		// Leaves whatever scene another test left (its faults are not this test's).
		Engine.LoadScene("LoginScene");
		Engine.Frame();
		Engine.ThrowExceptions = true;
		try
		{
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
		finally
		{
			Engine.ThrowExceptions = false;
		}
	}
}
