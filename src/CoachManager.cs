/*
 * Empty class with a parameterless constructor and no state.
 */
using UnityEngine;
public class CoachManager
{
    public CoachManager()
	{}
}
