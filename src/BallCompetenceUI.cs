/*
 * Shows the pitcher's pitches beside the strike zone when Ready2Hit is entered. Refresh packs each
 * valid pitch into the leading item slots and hides the rest. It then calls Reposition, which
 * places the panel left or right of the strike zone by batter hand and attacking side.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using Manage;
using Gong.Mechanism;
using Match;

public class BallCompetenceUI : UIBase, Match.IGameStateUI
{
	[SerializeField]
	private BallCompetenceItemUI[] pitchType;
	[SerializeField]
	private GridLayoutGroup grid;
	[SerializeField]
	private SpriteAtlas atlas;
	[SerializeField]
	private Image img_StrikeZone;	

	public override void Init()
	{		
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Reposition()
	{		
		if (null == grid || null == img_StrikeZone)
			return;
		
		//바운드, 셀 간격 변경에따라 수정될 수 있음
		var sz_pos		= img_StrikeZone.transform.localPosition;

		float sizeX		= 0.0f;
		var rect		= img_StrikeZone.rectTransform.rect;
		sizeX			= rect.width;

		var scale		= img_StrikeZone.transform.localScale;

		// A left-handed batter gives -1, and the sign flips again when the other team bats: a
		// right-hander on my team gives +1, and so does a left-hander on the other team.
		float sign		= (Match.Instance.attackTeam.curBatter.isLeftHand)? -1.0f : 1.0f;
		sign			*= (Match.Instance.attackTeam.isMyTeam)? 1.0f : -1.0f;

		//position.x = Sign * (BoundsX + Cell Size X + Bound_Pull)
		float posX		= sign * ((sizeX * 0.5f) * scale.x + grid.cellSize.x + 40.0f * scale.x);

		// Only x is computed; y and z follow the strike zone's position.
		transform.localPosition				= new Vector3(posX, sz_pos.y, sz_pos.z);
	}

	private void Refresh(Player pitcher, Player batter)
	{
		if(null == pitcher.pitchUseRate)
		{
			return;
		}

		// index counts only shown pitches: if types 0, 2 and 5 are valid they fill slots 0 to 2,
		// and slots 3 to 7 are hidden.
		int index = 0;
		for(int i = 0; i < 8; i++)
		{
			PlayerPitchStat stat = pitcher.playerAttribute.GetPitch((PitchType)i);
			if (null == stat || stat.pitchTID < 100000) continue;
			
			if (null == pitchType[index])
			{
				break;
			}

			string pitchGrade;
			Sprite bgGrade;			

			MatchUtility.GetPitchGrade(atlas, stat.average, out pitchGrade, out bgGrade);
			UIUtil.SetActive(pitchType[index].gameObject, true);
			pitchType[index].Apply(stat.pitchTID, pitchGrade, pitcher.pitchUseRate.GetPitchUseRate((PitchType)i), bgGrade);
			index++;
		}
		
		// Slots up to index 7 are read here, so the array needs eight entries.
		for(;index < 8; index++)
		{
			if(null == pitchType[index])
			{
				continue;
			}			
			UIUtil.SetActive(pitchType[index].gameObject, false);
		}

		Reposition();
	}

	public void OnEnter(GameStateType state)
	{			
		SetActive(state);

		if (state != GameStateType.Ready2Hit)
			return;
        
		Refresh(Match.Instance.defenseTeam.pitcher, Match.Instance.attackTeam.curBatter);
    }

	public void OnUpdate(GameStateType state)
	{
	}

	public void OnExit(GameStateType state)
	{
	}

	public void SetActive(GameStateType state)
	{
		bool enable = false;

		SetActive(enable);
	}
}
