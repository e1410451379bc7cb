/// <summary>The event mode scene's parts, with the back stack of TSceneManager.</summary>
public class EventModeSceneManager : TSceneManager<EventModeSubScene.Type>
{
    /// <summary>Goes back to the last part that can be returned to; false when there is none.</summary>
    public bool OnBack()
    {
        return Return();
    }
}
