/// <summary>
/// A pitcher's scouting report (a row of the pitcher report table): how often he throws to each
/// course and how often each pitch, as weights.
/// </summary>
public class PlayerReportPitcherData
{
    public int cardTID;
    public int[] courseWeight = new int[14];
    public int[] pitchWeight = new int[8];
}
