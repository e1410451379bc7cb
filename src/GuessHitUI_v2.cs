/*
 * Positions and sizes the batter's guess-hit marker over the strike zone. On entering Ready2Hit
 * the marker is centred on the strike zone's screen position, its prediction box is sized from the
 * match's box size, and with auto predict on it jumps to the catcher's lead point. Stick input
 * then moves it relative to the zone centre, and a zero input returns it to its resting position.
 * On ThrowWait, if the marker was visible, its position is converted back to game space and stored
 * as the prediction position before it is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using Manage;
using Match;

public class GuessHitUI_v2 : UIBase, IGameStateUI
{
	private Match.Player batter { get { return Match.Instance.attackTeam.curBatter; } }
	private Match.Player pitcher { get { return Match.Instance.defenseTeam.pitcher; } }
	private Vector2 OrigPos = Vector2.zero;
	private Vector2 sZoneScreenPos = Vector2.zero;
	[SerializeField]
	private Image img_PredictionBox;
	[SerializeField]
	private GameObject effect;

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void RefreshPredictionBox()
	{
		if (img_PredictionBox == null)
			return;

		UIUtil.SetActive(img_PredictionBox, true);
		Player curBatter = Match.Instance.gameMgr.attackTeam.curBatter;
		if (curBatter != null)
		{
			float width = Match.Instance.MatchInfo.predictionBoxSize;
			float height = Match.Instance.MatchInfo.predictionBoxSize;
			// The box is a square of side predictionBoxSize centred on the origin; size 0.4 gives
			// corners (-0.2, -0.2) and (0.2, 0.2). Both corners are projected to screen, and the
			// difference is scaled and taken as absolute, rounded width and height.
			Vector2 LowLeft = new Vector3(width * -0.5f, height * -0.5f);
			Vector2 topRight = new Vector3(width * 0.5f, height * 0.5f);
			Vector2 LowLeftPos = Match.GameUtil.GameWorldToScreen(LowLeft);
			Vector2 topRightPos = Match.GameUtil.GameWorldToScreen(topRight);
			Vector2 vPos = (LowLeftPos - topRightPos) * Match.GameUtil.resolutionToWorld;
			img_PredictionBox.rectTransform.sizeDelta = new Vector2(Utility.RoundToInt(Mathf.Abs(vPos.x)), Utility.RoundToInt(Mathf.Abs(vPos.y)));

			if (null != effect)
			{
				// Scaling by the box size over the image's preferred size stretches the effect to
				// match the box.
				effect.transform.localScale = new Vector3(
						img_PredictionBox.rectTransform.sizeDelta.x / img_PredictionBox.preferredWidth,
						img_PredictionBox.rectTransform.sizeDelta.y / img_PredictionBox.preferredHeight,
						1);
			}
		}
	}

	public void Refresh(Vector2 deltaPosition)
	{
		// The marker moves by the stick offset times the stick rate and minimum resolution from
		// the zone centre. A zero offset snaps it back to OrigPos, which after auto predict is the
		// lead point rather than the zone centre.
		transform.position = sZoneScreenPos + deltaPosition * Match.Instance.gameMgr.stickMoveRate_B * GameUtil.resolutionMin;

		if (deltaPosition == Vector2.zero)
		{
			transform.position = OrigPos;
		}
	}

	public void SetAutoPredict(bool bAutoPredict)
	{
		if (bAutoPredict)
		{
			PitchType pitchType = PitchType.Max;
			Vector3 vPos = Vector3.zero;
			// The marker moves only if a pitcher exists and the catcher lead calculation succeeds;
			// otherwise it stays where it was.
			if (Match.Instance.GetPlayer(E_PLAYER_POSITION.ePP_P) != null && MatchUtility.CalcCatcherLead(out pitchType, out vPos))
			{
				SetPosition(vPos);
			}
		}
		else
		{
			Reposition();
			Refresh(Vector2.zero);
		}
	}

	private void SetPosition(Vector3 position)
	{
		Vector3 initPosition = GameUtil.GameWorldToScreen(position);
		transform.position = initPosition;
		// Updating OrigPos here makes a later zero-offset Refresh return to this point.
		OrigPos = initPosition;
	}

	public void Reposition()
	{
		sZoneScreenPos = GameUtil.GameWorldToScreen(MatchUtility.strikeZoneCenter);
		OrigPos = sZoneScreenPos;
	}

	public void OnEnter(GameStateType state)
	{
		SetActive(state);
		switch (state)
		{
			case GameStateType.Ready2Hit:
				Reposition();
				Refresh(Vector2.zero);
				RefreshPredictionBox();
				SetAutoPredict(Match.Instance.MatchInfo.isAutoPredict);
				break;
		}
	}

	public void OnUpdate(GameStateType state)
	{
	}

	public void OnExit(GameStateType state)
	{
	}

	public void SetActive(GameStateType state)
	{
		bool bActive = false;
		switch (state)
		{
			case GameStateType.Ready2Hit:
				bActive = true;
				break;

			case GameStateType.ThrowWait:
				// ThrowWait always hides the marker, but first saves its game-space position if it
				// was showing.
				if (isActive)
					Match.Instance.MatchInfo.predictionPos = GameUtil.ScreenToGameWorld(transform.position);
				break;
		}
		SetActive(bActive);
	}

}
