/*
 * Score tables that turn a stat value into points. Each entry pairs a value range with a point
 * award, and a list returns the award of the first entry whose range contains the value, or 0 if
 * no entry does. Int ranges include both ends, while float ranges include the minimum and exclude
 * the maximum.
 */
using System.Collections.Generic;

public class Int32RecordPoint
{
    public int minValue;
    public int maxValue;
    public int point;

    public Int32RecordPoint()
    {
    }

    public bool IsRange( int value )
    {
        // Both bounds are inclusive. With minValue 10 and maxValue 19, the values 10 and 19 both
        // match and 20 does not.
        if( minValue <= value && value <= maxValue )
            return true;

        return false;
    }
}

public class Int32RecordPointList
{
    List<Int32RecordPoint> lstPoint = new List<Int32RecordPoint>();

    public Int32RecordPointList()
    {
    }

    public int Count { get { return lstPoint.Count; } }

    public void Add( Int32RecordPoint point )
    {
        lstPoint.Add( point );
    }

    public void Clear()
    {
        lstPoint.Clear();
    }

    /// <summary>
    /// Entries are checked in the order they were added, so if ranges overlap, the earlier entry
    /// wins; an empty list or a gap returns 0.
    /// </summary>
    public int GetPoint( int value )
    {
        foreach( var point in lstPoint )
        {
            if( point.IsRange( value ) )
                return point.point;
        }

        return 0;
    }
}

public class FloatRecordPoint
{
    public float minValue;
    public float maxValue;
    public int point;

    public FloatRecordPoint()
    {
    }

    public bool IsRange( float value )
    {
        // The range is half-open. With entries [0, 0.5) and [0.5, 1), the value 0.5 falls in the
        // second entry and 1.0 matches neither.
        if( minValue <= value && value < maxValue )
            return true;

        return false;
    }
}

public class FloatRecordPointList
{
    List<FloatRecordPoint> lstPoint = new List<FloatRecordPoint>();

    public FloatRecordPointList()
    {
    }

    public int Count { get { return lstPoint.Count; } }

    public void Add( FloatRecordPoint point )
    {
        lstPoint.Add( point );
    }

    public void Clear()
    {
        lstPoint.Clear();
    }

    /// <summary>
    /// The first matching entry in insertion order decides the result; if nothing matches, the
    /// method returns 0.
    /// </summary>
    public int GetPoint( float value )
    {
        foreach( var point in lstPoint )
        {
            if( point.IsRange( value ) )
                return point.point;
        }

        return 0;
    }
}
