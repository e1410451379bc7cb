/// <summary>
/// One sound of a sound table: its group and play type, file, volume adjustment and looping.
/// </summary>
public class SoundData
{
    public int soundID;
    public SoundGroupType groupType;
    public int playType;
    public string filepath;
    public int adjustVolume;
    public bool loop;

    public int soundKey { get { return SoundKey(groupType, playType); } }

    /// <summary>
    /// One key per group and play type; play types stay below 100000.
    /// </summary>
    public static int SoundKey(SoundGroupType groupType, int playType)
    {
        return (int)groupType * 100000 + playType;
    }
}
