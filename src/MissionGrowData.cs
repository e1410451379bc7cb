/// <summary>
/// Plain record of ten integer fields, with no logic or loading of its own.
/// </summary>
public class MissionGrowData
{
	public int tID;
	public int seasonTID;
	public int orderBy;
	public int titleID;
	public int descID;
	public int type;
	public int typeValue;
	public int count;
	public int rewardTID;
	public int sceneType;
}
