/// <summary>
/// Holds a TID and a fixed 13-slot integer position array.
/// </summary>
public class PlayerPositionData
{
	public int TID;

	public int[] position = new int[13];
}
