/// <summary>The club scene's own data, held by the scene for its protocol.</summary>
public class MyClubSceneDataBase
{
}
