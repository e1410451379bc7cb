/// <summary>
/// Plain holder for a time option row with an ID, a time ID and an align value.
/// </summary>
public class QuickMatchTimeOptionData
{
    public int tID;
    public int timeTID;
    public int align;
}
