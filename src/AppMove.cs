/// <summary>
/// Moves asked for by a number from the tables (missions, achievements, skins, notices): a number
/// above 100 is a scene move, its thousands picking the mode scene in SceneType's order (1000 my
/// club, 2000 quick match, 3000 league, 4000 event mode, 5000 challenge) and the rest the
/// sub-scene to open there; 100 and below is a move inside the current scene.
/// </summary>
public static class AppMove
{
	public static void Action(int moveType)
	{
		if (moveType <= 100)
		{
			AppScene.OnMove(moveType);
			return;
		}

		SceneType type = SceneType.MyClubScene + (moveType / 1000 - 1);
		int subScene = moveType % 1000;
		if (type < SceneType.MyClubScene || type > SceneType.ChallengeScene)
			return;

		if (AppScene.sceneType == type)
			AppScene.OnMove(subScene);
		else
			AppScene.Load(type, subScene, true);
	}
}
