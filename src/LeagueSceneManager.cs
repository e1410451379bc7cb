/// <summary>The league scene's pages, by type, with the back stack of TSceneManager.</summary>
public class LeagueSceneManager : TSceneManager<LeagueSubScene.Type>
{
	/// <summary>The current page as T when it is the page of that type, else null.</summary>
	public T GetCurrentScene<T>(LeagueSubScene.Type type) where T : LeagueSubScene
	{
		return currentScene == type ? currentObject as T : null;
	}
}
