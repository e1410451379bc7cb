/// <summary>
/// Plain record of one stadium's names, seat count, penceL, penceC, penceR, length, home value and
/// dome flag.
/// </summary>
public class StadiumInfoData
{
    public string szInitial = string.Empty;
    public string name;
    public string regionName;
    public int seatCount;
    public float penceL;
    public float penceC;
    public float penceR;
    public float length;
    public int home;
    public bool isDome;
} // class StadiumInfoData
