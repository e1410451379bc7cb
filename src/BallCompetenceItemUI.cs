/*
 * Fills one pitch row in the pitch list: the type name, the grade text, the usage percentage and
 * the grade's background sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Manage;

public class BallCompetenceItemUI : MonoBehaviour 
{
	public Text txt_type;
	public Text txt_grade;
	public Text txt_gage;
	public Image img_Type;

	public void Apply(int pitchTID, string pitchGrade, float pitchRate, Sprite bgGrade)
	{		
		txt_type.text		= Utility.GetPitchTypeEngString(pitchTID); //ball type	
		txt_grade.text		= pitchGrade; //ball grade
		// Casting truncates the rate, so 72.9 shows as "72".
		txt_gage.text		= ((int)pitchRate).ToString(); //% pitch
		img_Type.sprite		= bgGrade; //ball grade background
	}
}
