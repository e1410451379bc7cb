/*
 * A MonoBehaviour whose Start and Update are both empty, so attaching it to an object adds no
 * behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

//---------------------------------------------------------------------
//  Class : SeasonSeriesResultBatterUI
//---------------------------------------------------------------------
public class SeasonSeriesResultBatterUI : MonoBehaviour
{
	//-----------------------------------------------------------------
	//  Cycle
	//-----------------------------------------------------------------
	void Start ()
	{
	}

	void Update ()
	{
	}
}
