/*
 * Wraps one stat bonus, which is a detail-stat type with an amount. A bonus can be merged with
 * another of the same type, then applied either to a plain per-stat array or to a StatUnit. Each
 * operation first checks isValid, and logs an error and returns false when the bonus itself is
 * unusable.
 */
using UnityEngine;

public class AddStatData
{
    public AddStatData(PlayerDetailStat type, int value)
    {
        statType = type;
        statValue = value;
    }

    public bool isValid
    {
        get
        {
            // Valid only when the type is a stat (the first is 0) and the value is positive; zero or
            // negative amounts are rejected.
            return !(0 > (int) statType || 0 >= statValue);
        }
    }

    #region class function.

    /// <summary>
    /// Merging sums the amounts in place, so after a successful call this object holds the total.
    /// For example, 5 plus 3 on the same type leaves statValue at 8, while addStat is unchanged.
    /// </summary>
    public bool Add(AddStatData addStat)
    {
        if (!isValid)
        {
            Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
            return false;
        }

        if (null == addStat)
        {
            Debug.LogError("[AddStat] Add is failed");
            return false;
        }

        if (addStat.statType == statType)
        {
            statValue += addStat.statValue;
            return true;
        }

        // A different stat type ends here returning false, so callers can tell a merge that
        // happened from one that did not.
        Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);
        return false;
    }

    public bool ApplyToPlayer(ref int[] addStat)
    {
        if (!isValid)
        {
            Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
            return false;
        }

        // The array must have exactly one slot per detail stat, so that the type can index it
        // directly.
        if (null == addStat || (int) PlayerDetailStat.Max != addStat.Length)
        {
            Debug.LogError("[AddStat] apply is failed");
            return false;
        }

        addStat[(int)statType] = addStat[(int)statType] + statValue;

        return true;
    }

    public bool Apply(StatUnit stat)
    {
        if (!isValid)
        {
            Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
            return false;
        }

        if (null == stat)
        {
            Debug.LogError("[AddStat] apply is failed");
            return false;
        }

        // StatUnit.Add writes through StatUnit.Set, which recomputes the headline stat this detail
        // belongs to and raises onRefresh.
        stat.Add(statType, statValue);

        return true;
    }

    public string ToString()
    {
        if (isValid)
        {
            return string.Format("[{0}] +{1}", statType.ToString(), statValue);
        }

        return "-";
    }
    #endregion

    #region class variable.
    public PlayerDetailStat statType;
    public int statValue;
    #endregion
}
