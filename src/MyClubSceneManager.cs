/// <summary>The club scene's pages, by type, with the back stack of TSceneManager.</summary>
public class MyClubSceneManager : TSceneManager<MyClubSubScene.Type>
{
	/// <summary>The current page as T when it is the page of that type, else null.</summary>
	public T GetCurrentScene<T>(MyClubSubScene.Type type) where T : MyClubSubScene
	{
		return currentScene == type ? currentObject as T : null;
	}
}
