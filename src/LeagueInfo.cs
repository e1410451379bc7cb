/*
 * Holds a contract count and a break value as ints. The constructor sets them and Clear zeroes
 * them.
 */
using UnityEngine;

public class LeagueInfo
{
    public int reaminContract { get; private set; }
    public int isBreak { get; private set; }

    public LeagueInfo(int remainContract, int isBreak)
    {
        this.reaminContract = remainContract;
        this.isBreak = isBreak;
    }


    public void Clear()
    {
        this.reaminContract = 0;
        this.isBreak = 0;
    }
}
