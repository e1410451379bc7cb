/*
 * Runs the batting-side match HUD for the local attacking team. Init loads each child panel into
 * its slot and registers those implementing IGameStateUI, so state enter, update and exit calls
 * reach them through stateUIs. Joystick events are routed to the stick, the prediction box and the
 * batter indicator. During Throw, with auto-tracking on and no swing, OnUpdate eases the indicator
 * from the prediction point toward the auto-tracking point. It also writes the indicator's world
 * position back to the match on every Throw frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using UnityEngine.EventSystems;
using Gong;
using Gong.Mechanism;
using Manage;
using Match;

public class MatchBatterUI_v2 : UIManager, Match.IGameStateUI
{
	private enum MatchUI
	{
		Joystick,
		StrikeZone,
		Competence,
		HotColdZone,
		PitchLocation,
		ControlButton,
		BattingPoint,
		Prediction,
		BallPicker,
		FormShift,
		SwingTiming,
		MissionGamePlay,
		/// <summary>
		/// Max is the slot count passed to NewBases.
		/// </summary>
		Max,
	}

	[HideInInspector]
	public JoyStickUI joystickUI { get; private set; }	
	[HideInInspector]
	public StrikeZoneUI strikeZoneUI { get; private set; }
	[HideInInspector]
	public BallCompetenceUI competenceUI { get; private set; }
	[HideInInspector]
	public HotColdZoneUI hotColdZoneUI { get; private set; }
	[HideInInspector]
	public GuessHitUI_v2 guessHitUI { get; private set; }
	[HideInInspector]
	public BatterIndicatorUI batterIndicatorUI { get; private set; }
	[HideInInspector]
	public BatterControlUI_v2 controlButtonUI { get; private set; }	
	[HideInInspector]
	public PitchPointUI_v2 pitchPointUI { get; private set; }	
	[HideInInspector]
	public MissionGamePlayInfoUI missionGamePlayInfoUI { get; private set; }

	private Match.GameStateUI stateUIs { get; set; }
	private Match.GameInterface gameInterface { get { return Match.Instance.gameInterface; } }	

	/// <summary>
	/// The getter reads match info but the setter writes through the game setting, so the two sides
	/// use different stores.
	/// </summary>
	private bool isAutoTracking 
	{
		get { return Match.Instance.MatchInfo.isAutoTracking; }
		set { GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, value); }
	}	
	/// <summary>
	/// True only while the stick exists and is being dragged.
	/// </summary>
	private bool isJoystickMove { get { return joystickUI != null && joystickUI.isDraging; } }

	private float ChaseAccelRate
	{
		get { return Match.Instance.attackTeam.curBatter.playerAttribute.GetAttrib(ActorAttributeType.B_ChaseAccelRate); }
	}

	private float[] hcPoint { get { return Match.Instance.defenseTeam.pitcher.playerBase.hotColdZone; } }	
	private float[] plPoint { get { return Match.Instance.defenseTeam.pitcher.playerBase.pitchLocation; } }

	public UnityEngine.U2D.SpriteAtlas atlas;

	private float trackingTime;

	public override void Init()
	{	
		// stateUIs has to exist before any LoadUI call, or panels load without being registered
		// for state callbacks.
		stateUIs = new Match.GameStateUI();
		NewBases((int)MatchUI.Max);

		base.Init();

		// Create		
		joystickUI			= LoadUI<JoyStickUI>(MatchUI.Joystick, "JoyStickUI");						
		strikeZoneUI		= LoadUI<StrikeZoneUI>(MatchUI.StrikeZone, "StrikeZoneUI");
		competenceUI 		= LoadUI<BallCompetenceUI>(MatchUI.Competence, "BallCompetenceUI");	
		hotColdZoneUI		= LoadUI<HotColdZoneUI>(MatchUI.HotColdZone, "HotColdZoneUI");
		controlButtonUI		= LoadUI<BatterControlUI_v2>(MatchUI.ControlButton, "BatterControlUI");		
		batterIndicatorUI	= LoadUI<BatterIndicatorUI>(MatchUI.BattingPoint, "BatterIndicatorUI");
		guessHitUI			= LoadUI<GuessHitUI_v2>(MatchUI.Prediction, "GuessHitUI");		
		pitchPointUI		= LoadUI<PitchPointUI_v2>(MatchUI.BallPicker, "PitchPointUI");
		missionGamePlayInfoUI = LoadUI<MissionGamePlayInfoUI>(MatchUI.MissionGamePlay, "MissionGamePlayInfoUI");

		if (null != controlButtonUI)
		{
			controlButtonUI.Initialize(this);
		}

		// Joystick Setting
		if (joystickUI != null)
		{			
			// Stick events feed the stick, the prediction box and the indicator through the
			// handlers below.
			joystickUI.isReleaseReset = true;
			joystickUI.onBeginEvent	= OnStickPressed;
			joystickUI.onMoveEvent	= OnStickDragging; 
			joystickUI.onEndEvent	= OnStickReleased;
		}
	}

	public override void Clear()
	{
		joystickUI				= null;							
		strikeZoneUI			= null;
		competenceUI			= null;
		hotColdZoneUI			= null;
		controlButtonUI			= null;		
		batterIndicatorUI		= null;
		guessHitUI				= null;
		pitchPointUI			= null;	
		missionGamePlayInfoUI	= null;	

		if (stateUIs != null)
			stateUIs.Clear();
		stateUIs				= null;

		base.Clear();
	}

	public override void SetActive(bool value)
	{
		// Skips the base call when the visibility is unchanged.
		if (isActive == value)
			return;

		base.SetActive(value);
	}

	public void Update()
	{		
		if (joystickUI != null)
		{
			joystickUI.Refresh();
		}
	}

	private T LoadUI<T>(MatchUI type, string path) where T : UIBase
	{
		T node = Active<T>((int)type, new UIResc (path));
		if (stateUIs != null)
		{
			// A failed load returns null and registers nothing.
			IGameStateUI gui = (null == node) ? null : node.GetComponent<IGameStateUI>();
			if (gui != null)
			{
				stateUIs.Add(gui);				
			}
		}

		return node;
	}

	public void OnAutoContact()
	{		
		var state = Match.Instance.MatchInfo.gameState;

		if (joystickUI != null)
		{
			// Without auto-tracking the stick is centred. Outside Ready2Hit it is shown and
			// enabled only when auto-tracking is off, while Ready2Hit always shows it.
			if (isAutoTracking == false)
			{
				joystickUI.MoveStick(Vector3.zero);
			}

			if (GameStateType.Ready2Hit != state) 
			{
				joystickUI.SetEnable(!isAutoTracking);
				joystickUI.SetActive(!isAutoTracking);
			}
			else
			{
				joystickUI.SetEnable(true);
				joystickUI.SetActive(true);
			}			
		}

		if(null != batterIndicatorUI)
		{
			batterIndicatorUI.Reposition();
		}
	}

	public void OnAutoPredict(bool isAutoPredict)
	{//내부 자동예측
		if (guessHitUI != null)
		{			
			guessHitUI.SetAutoPredict(isAutoPredict);
			joystickUI.MoveStick(Vector3.zero);
		}

		if (null != batterIndicatorUI)
		{
			batterIndicatorUI.Reposition();
		}
	}

	public void OnCamChange(object[] args)
	{		
		// Refreshes layout that depends on the camera; the indicator and prediction box are
		// repositioned and reset to a zero stick offset.
		if (strikeZoneUI != null)
		{
			strikeZoneUI.Refresh();
		}

		if (null != hotColdZoneUI)
		{
			hotColdZoneUI.Refresh();
		}

		if (batterIndicatorUI != null)
		{			
			batterIndicatorUI.Reposition();

			batterIndicatorUI.Refresh(
				Vector2.zero
				);
		}

		if (guessHitUI != null)
		{
			guessHitUI.Reposition();
			guessHitUI.Refresh(
				Vector2.zero
			);

			guessHitUI.RefreshPredictionBox();
		}

		if (null != competenceUI)
		{
			competenceUI.Reposition();
		}
	}

	public void OnStickPressed(Joystick_N.Result result)
	{
		if (joystickUI != null)
		{
			joystickUI.MoveStick(result.deltaPosition);		
		}

		// The prediction box follows the stick only while visible; the indicator always follows.
		if (guessHitUI.isActive)
		{
			guessHitUI.Refresh(result.deltaPosition);
		}

		batterIndicatorUI.Refresh(result.deltaPosition);
	}

	public void OnStickDragging(Joystick_N.Result result)
	{
		if (joystickUI != null)
		{
			joystickUI.MoveStick(result.deltaPosition);
		}

		if (guessHitUI.isActive)
		{
			guessHitUI.Refresh(result.deltaPosition);
		}

		batterIndicatorUI.Refresh(result.deltaPosition);
	}

	public void OnStickReleased(Joystick_N.Result result)
	{
		// Defaults to true when there is no stick, so the indicator is still reset.
		bool enableMove = true;
		if (joystickUI != null)
		{
			enableMove = joystickUI.isEnable;
			joystickUI.MoveStick(Vector3.zero);	
		}
		
		if (guessHitUI.isActive)
		{
			guessHitUI.Refresh(Vector2.zero);
		}

		if (null != batterIndicatorUI)
		{
			// With a disabled stick, the indicator keeps its position on release.
			if (enableMove == true)
			{
				batterIndicatorUI.Refresh(Vector2.zero);
			}
		}
	}

	public void OnEnter(GameStateType state)
	{		
		SetActive(state);

		// When hidden, child panels get no OnEnter, though OnUpdate and OnExit still reach them.
		if (isActive == false)
			return;
		
		if (stateUIs != null)
		{
			stateUIs.OnEnter(state);
		}
	}

	public void OnUpdate(GameStateType state)
	{
		if (stateUIs != null)
		{
			stateUIs.OnUpdate(state);

			if (state == GameStateType.Throw)
			{				
				if (null != batterIndicatorUI)
				{
					if (batterIndicatorUI.isActive && !Match.Instance.MatchInfo.isSwing && Match.Instance.MatchInfo.isAutoTracking)
					{
						{
							// trackingTime is reset on Ready2Hit for the local team, so each pitch
							// starts from the prediction point.
							trackingTime += Time.deltaTime;

							Vector2 nextPos = Match.Instance.MatchInfo.autoTrackingPos;
							Vector2 startPos = Match.Instance.MatchInfo.predictionPos;
							
							// With ChaseAccelRate 2 and ballReachTime 0.5, after 0.1 s lerp is
							// 0.4, so the indicator sits 40% of the way along. From 0.25 s lerp is
							// clamped to 1 and the indicator stays on the target.
							float lerp	= (trackingTime * ChaseAccelRate) / Match.Instance.gameInfo.ballReachTime;
							lerp		= (lerp > 1)? 1.0f : lerp;
							var pos = startPos + (nextPos - startPos) * lerp;

							batterIndicatorUI.SetPos(pos);
						}
					}

					// Written every Throw frame, whether or not auto-tracking moved the indicator.
					Match.Instance.MatchInfo.hitIndicatorPos = GameUtil.ScreenToGameWorld(batterIndicatorUI.transform.position);
				}
			}
		}
	}

	public void OnExit(GameStateType state)
	{		
		if (stateUIs != null)
		{
			stateUIs.OnExit(state);
		}
	}

	public void SetActive(GameStateType state)
	{
		bool enable = false;

		switch (state)
		{
		case GameStateType.Ready2Hit:
			{
				// Only the local attacking team sees the panel; the control buttons are refreshed
				// in Ready2Hit for either side.
				if (Match.Instance.attackTeam.isMyTeam)
				{
					enable = true;
					trackingTime = 0.0f;
				}
                controlButtonUI.SetActive();
            }
			break;
		case GameStateType.ThrowWait:
		case GameStateType.ThrowStart:
		case GameStateType.Throw:
		case GameStateType.ThrowEnd:
			{
				if (Match.Instance.attackTeam.isMyTeam)
				{
					enable = true;
				}
			}
			break;
		case GameStateType.TurnEnd:
            if (Match.Instance.attackTeam.isMyTeam)
            {
                // On TurnEnd the panel stays shown only for a steal with no hit and no foul.
                if (false == Match.Instance.gameMgr.gameInfo.isHit &&
                    false == Match.Instance.gameMgr.gameInfo.isFoul &&
                    Match.Instance.gameMgr.gameInfo.isSteal)
                {
                    enable = true;
                }
            }
            break;
		}

		// Every state without a case hides the panel.
		SetActive(enable);
	}	
}
