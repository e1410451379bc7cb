/*
 * A value struct holding one hit's data (an active flag, position, force and slice values), with a
 * method to clear it and a method to print it.
 */
using UnityEngine;

namespace Match
{
	public struct HitInfo 
	{
	    public bool active;
	    public bool hitSlice;
	    public Vector3 hitPos;
	    public float LHValue;
	    public float LRValue;
	    public float hitForce;
        public float sliceAngle;
        public float slicePoint;

	    /// <summary>
	    /// Sets every field to its zero or false value. Because this is a struct, calling it on a
	    /// copy leaves the original unchanged.
	    /// </summary>
	    public void Reset()
	    {
	        active = false;
	        hitSlice = false;
	        hitPos = new Vector3(0, 0, 0);
	        LHValue = 0f;
	        LRValue = 0f;
	        hitForce = 0f;
	        sliceAngle = 0f;
	        slicePoint = 0f;
	    }

	    public string ToString()
	    {
	        // The output order differs from the declaration order: hitSlice comes after hitForce,
	        // and the position is printed with three decimals.
	        return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}",
	            active, hitPos.ToString("f3"), LHValue, LRValue, hitForce, hitSlice, sliceAngle, slicePoint);
	    }
	}
	
}
