using UnityEngine;

/// <summary>
/// This component has no behaviour; it can be attached but does nothing.
/// </summary>
public class MyClubPromoteChangeSlotUI : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
