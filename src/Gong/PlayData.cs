/*
 * Tracks game currency amounts per MoneyType. GMoneyData keeps the current value in a GgSvLong
 * plus a previous snapshot, so GetChangedValue reports the difference since the last
 * SetPreviousValue. GameMoney holds one GMoneyData per type below Max and exposes wrappers that
 * check the type before touching a slot. The Gong types wrap one primitive each with get and set;
 * their add and sub are refused, logging and pausing the editor, when the wrapper was constructed
 * with the flag set.
 */
using UnityEngine;

public class GMoneyData
{
    /// <summary>
    /// Constructed with the flag true, so this wrapper's add and sub are refused; GMoneyData
    /// changes it only through set.
    /// </summary>
    private Gong.GgSvLong _money = new Gong.GgSvLong(true);

    public long previous
    {
        get;
        private set;
    }

    public long current
    {
        get { return _money.get(); }
        private set { _money.set(value); }
    }

    public void Reset()
    {
        previous = 0;
        current = 0;
    }

	public void SetValue( long value ) 		{ current = value; }
	/// <summary>
	/// Reads, adds and writes back through set, which avoids the wrapper's refused add.
	/// </summary>
	public void AddValue( long value ) 		{ current = current + value; }
	public void SetPreviousValue() 			{ previous = current; }
	/// <summary>
	/// Example: previous 100 and current 150 give 50; spending below the snapshot gives a negative
	/// value.
	/// </summary>
	public long GetChangedValue() 			{ long ret = (current - previous); return ret; }

}

[System.Serializable]
public class GameMoney
{
	private GMoneyData[] moneys = null;
    public GameMoney()
	{
		// One slot per enum value below Max, indexed by the type's integer value.
		moneys = new GMoneyData[(int)MoneyType.Max];

        for (int i = 0; i < moneys.Length; ++i)
        {
            moneys[i] = new GMoneyData();
        }
	}

    /// <summary>
    /// Zeros current only; the previous snapshots stay, so GetChangedValue afterwards returns minus
    /// the snapshot (previous 100 gives -100).
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < moneys.Length; ++i)
        {
            moneys[i].SetValue(0);
        }
    }
	
	public GMoneyData GetMoney( MoneyType type )
	{
		// Type values outside Gold..Max log, pause the editor and return null. The wrappers below
		// treat null as 0, false or no-op.
		if ( MoneyType.Gold <= type && type < MoneyType.Max ) {
			return ( moneys[(int)type] );
		} else {
			Debug.LogErrorFormat( " >> Money Type erorr : {0}" ,type.ToString() );
			Debug.Break();
		}
		
		return ( null );
	}
	
	public long GetValue( MoneyType type )
	{
		GMoneyData money = GetMoney(type);
		// An invalid type reads as 0.
		if ( money == null ) return (0);
		
		return money.current;
	}
	
	public void SetValue( MoneyType type, long value )
	{
		GMoneyData money = GetMoney(type);
		if ( money == null ) return;
		
		money.SetValue(value);
	}
    public void AddValue(MoneyType type, long value)
    {
        GMoneyData money = GetMoney(type);
        if (money == null) return;

        money.AddValue(value);
    }

    /// <summary>
    /// Snapshots current as previous before a change, so a later GetChangedValue returns the delta;
    /// returns false for an invalid type.
    /// </summary>
    public bool InitPrevExchange(MoneyType type)
    {
        GMoneyData money = GetMoney(type);
        if (money == null) return false;

        money.SetPreviousValue();

        return true;
    }

    public long GetPreviousValue(MoneyType type)
    {
        GMoneyData money = GetMoney(type);
        if (money == null) return 0;

        return money.previous;
    }

    public long GetChangedValue(MoneyType type)
    {
        GMoneyData money = GetMoney(type);
        if (money == null) return 0;

        return money.GetChangedValue();
    }
}

#region Gong Type

namespace Gong
{
    public static class GgSvSet
    {
        public static bool isSecurity = true;

        /// <summary>
        /// Logs an error, pauses the editor via Debug.Break and returns false, so callers can
        /// return it directly as their failure result.
        /// </summary>
        public static bool LogBreak(string log)
        {
            Debug.LogError(log);
            Debug.Break();
            return false;
        }
    }

    public class GgSvByte
    {
        private byte oVar = 0;

        /// <summary>
        /// Fixed at construction; when true, add and sub leave the value unchanged and return
        /// false.
        /// </summary>
        private bool isSp = false;

        public GgSvByte(bool bIsSp = false)
        {
            oVar = 0;
            isSp = bIsSp;
        }

        public byte get()
        {
            return oVar;
        }

        /// <summary>
        /// set succeeds whatever the flag, which makes it the only way to change a flagged wrapper.
        /// </summary>
        public bool set(byte value)
        {
            oVar = value;
            return true;
        }

        public bool add( byte value ) 
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GGSvByte : add isn't possible") ); }
			// Byte arithmetic wraps in C#'s default unchecked context: 250 + 10 stores 4.
			oVar += value; 
			return true; 
		}

		public bool sub( byte value ) 
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GGSvByte : sub isn't possible") ); }
			// Wraps below zero: 5 - 10 stores 251.
			oVar -= value; 
			return true;
		}
    }

	public class GgSvShort
	{
		private short oVar = 0;

		private bool isSp = false;
		
		public GgSvShort(bool bIsSp = false)
		{
			oVar = 0; 
			isSp = bIsSp;
        }

        public short get()
        {
			return ( oVar ); 
		}

		public bool set( short value ) 
		{ 
			oVar = value; 
			return ( true ); 
		}

		public bool add( short value ) 
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvShort : add isn't possible") ); }
			// Also wraps on overflow: 32767 + 1 stores -32768.
			oVar += value; 
			return ( true ); 
		}

		public bool sub( short value ) 
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvShort : sub isn't possible") ); }
			oVar -= value; 
			return ( true ); 
		}
	}

	public class GgSvInt
	{
		private int oVar = 0;

        private bool isSp = false;
		
		public GgSvInt( bool bIsSp = false )
		{
			oVar = 0;
			isSp = bIsSp;
        }

        public int get()
        {
			return ( oVar ); 
		}
	
		public bool set( int value ) 
		{ 
			oVar = value; 
			return ( true ); 
		}

		public bool add( int value ) 
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvInt : add isn't possible") ); }
			// int addition wraps past int.MaxValue in the default unchecked context.
			oVar += value; 
			return ( true ); 
		}

		public bool sub( int value )  
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvInt : add isn't possible") ); }
			oVar -= value; 
			return ( true ); 
		}
	}

	public class GgSvLong
	{
        private long oVar = 0;

        private bool isSp = false;
		
		public GgSvLong( bool bIsSp = false )
		{
			oVar = 0;
			isSp = bIsSp;
        }

        public long get()
        {
			return ( oVar ); 
		}
	
		public bool set( long value ) 
		{ 
			oVar = value; 
			return ( true ); 
		}

		public bool add( long value ) 
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvLong : add isn't possible") ); }
			// long arithmetic wraps the same way at its own limits.
			oVar += value; 
			return ( true ); 
		}

		public bool sub( long value )  
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvLong : sub isn't possible") ); }
			oVar -= value; 
			return ( true ); 
		}
	}
	
	public class GgSvFloat
	{
		private float oVar = 0;

        private bool isSp = false;
		
		public GgSvFloat( bool bIsSp = false )
		{
			oVar = 0;
			isSp = bIsSp;
        }

        public float get()
        {
			return ( oVar ); 
		}
	
		public bool set( float value ) 
		{ 
			oVar = value; 
			return ( true ); 
		}

		public bool add( float value ) 
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvFloat : add isn't possible") ); }
			// float and double do not wrap; repeated additions build up rounding error instead.
			oVar += value; 
			return ( true ); 
		}

		public bool sub( float value )  
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvFloat : sub isn't possible") ); }
			oVar -= value; 
			return ( true ); 
		}
	}

	public class GgSvDouble
	{
        private double oVar = 0;

        private bool isSp = false;
		
		public GgSvDouble( bool bIsSp = false )
		{
			oVar = 0;
			isSp = bIsSp;
        }

        public double get()
        {
			return ( oVar ); 
		}
	
		public bool set( double value ) 
		{ 
			oVar = value; 
			return ( true ); 
		}

		public bool add( double value ) 
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvDouble : add isn't possible") ); }
			oVar += value; 
			return ( true ); 
		}

		public bool sub( double value )  
		{ 
			if ( isSp ) { return ( GgSvSet.LogBreak ("GgSvDouble : sub isn't possible") ); }
			oVar -= value; 
			return ( true ); 
		}
	}
}

#endregion Gong Type
