using UnityEngine.SceneManagement;

/// <summary>
/// The scene the game is in: each scene's root pushes itself in Start, so back and move queries
/// reach it through IScene; Load moves to another scene, keeping the sub-scene it is to open.
/// </summary>
public class AppScene
{
	/// <summary>Sub-scene numbers that are asked for by name.</summary>
	public enum SubScene
	{
		/// <summary>The quick match scene opened for a friend match: the mode's number, QuickMatchMode.VS_Friend.</summary>
		QuickMatch_Friend = 2,
	}

	public static IScene scene { get; private set; }
	public static SceneType sceneType { get; private set; }

	/// <summary>The sub-scene asked for by the last Load (0 when none).</summary>
	public int subSceneType { get; private set; }

	int popupType;
	int popupNo;
	int popupParam;

	/// <summary>The scene now in the engine's active scene takes the back and move queries; it is in, so the load's waiting overlay goes.</summary>
	public static void Push(IScene _scene)
	{
		scene = _scene;
		WaitingUI.Active(false);
		SceneType type;
		if (System.Enum.TryParse(SceneManager.GetActiveScene().name, out type))
			sceneType = type;
	}

	public static void Load(SceneType type)
	{
		Load(type, 0, false);
	}

	public static void Load(SceneType type, bool _waiting)
	{
		Load(type, 0, _waiting);
	}

	/// <summary>Loads the scene named by type; with _waiting the waiting overlay shows until the new scene pushes itself.</summary>
	public static void Load(SceneType type, int subScene, bool _waiting)
	{
		Singleton<AppScene>.Inst.subSceneType = subScene;
		if (_waiting)
			WaitingUI.Active(true);
		SceneManager.LoadScene(type.ToString());
	}

	public static bool OnBack()
	{
		return null != scene && scene.OnBack();
	}

	public static bool OnMove(int subScene, int subTab = 0)
	{
		return null != scene && scene.OnMove(subScene, subTab);
	}

	/// <summary>The popup the new scene is to open at its start (0 when none); it is given once.</summary>
	public int GetPopupUI(out int noParam, out int paramType)
	{
		int type = popupType;
		noParam = popupNo;
		paramType = popupParam;
		popupType = popupNo = popupParam = 0;
		return type;
	}
}
