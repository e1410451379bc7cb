/// <summary>
/// The game's sound list, read through SoundList from TBL/SoundList: soundID, group type (number),
/// play type, file path, volume adjustment, loop (1 or 0).
/// </summary>
public class SoundListTBL : Singleton<SoundListTBL>, ITable
{
    private SoundList lstSound = new SoundList("SoundListTBL");

    public override string ToString()
    {
        return lstSound.ToString();
    }

    public bool Initialize()
    {
        lstSound.Clear();
        return lstSound.Load("TBL", "SoundList", false);
    }

    public void Destroy()
    {
        lstSound.Clear();
    }
}
