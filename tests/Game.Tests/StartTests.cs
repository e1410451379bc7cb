using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	// Stands for the login scene, which comes with the network part.
	class LoginSceneProbe : MonoBehaviour { }

	[SkippableFact]
	public void TheLogoShowsAndThenTheLoginSceneIsAskedFor()
	{
		// Looked up by name, as start/ does, so this runs once LogoScene is in the build.
		Type logoScene = typeof(UIBase).Assembly.GetType("LogoScene");
		Skip.If(logoScene == null, "LogoScene is not in the build yet");
		Engine.RegisterScene("LogoScene", logoScene);
		Engine.RegisterScene("LoginScene", typeof(LoginSceneProbe));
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

	[Fact]
	public void TheLogoScreenPlaysItsTwoClipsAndThenMovesOn()
	{
		UIManager mgr = new GameObject("ui").AddComponent<UIManager>();
		mgr.NewBases(1);
		LogoSceneUI logo = mgr.Active<LogoSceneUI>(0, new UIResc("Logo", "LogoSceneUI"));
		int next = 0;
		logo.onNextScene = () => next++;

		Assert.True(logo.isActive);
		Engine.Frames(40);
		Assert.Equal(0, next);
		Assert.True(logo.videoPlayer.isPlaying);
		Engine.Frames(40);
		Assert.Equal(1, next);

		mgr.Clear();
		UnityEngine.Object.Destroy(mgr.gameObject);
		Engine.FlushDestroys();
		Assert.True(logo == null);
	}
}
