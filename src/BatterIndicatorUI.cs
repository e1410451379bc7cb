/*
 * Places an on-screen batting indicator over the strike zone and decides when it is shown.
 * Reposition caches the strike zone center in screen space as an anchor. Refresh offsets that
 * anchor by a joystick delta, while SetPos places the indicator straight from a game-world point.
 * Entering Ready2Hit recomputes the anchor and snaps the indicator back to center, and SetActive
 * picks visibility from the state and match info.
 */
using UnityEngine;
using UnityEngine.UI;

using Match;

public class BatterIndicatorUI : UIBase, IGameStateUI
{
    [SerializeField]
    private GameObject object_Bat = null;
    [SerializeField]
    private Image img_Bat = null;

    private Player batter { get { return Match.Instance.attackTeam.curBatter; } }
    private Player pitcher { get { return Match.Instance.defenseTeam.pitcher; } }

    StrikeZoneUI strikezoneUI = null;
    /// <summary>
    /// The anchor is in screen space and goes stale when the camera moves, so Reposition must run
    /// after a camera change before Refresh gives a correct position.
    /// </summary>
    private Vector2 sZoneScreenPos = Vector2.zero;  // 현재 인디케이터 위치(스크린) - 카메라 변경되므로 다시 구해야 함
    public override void Init() { base.Init(); }
    public override void Clear() { base.Clear(); }

    //////////////////////////////////////////////////////////////////////////
    public void Refresh(Vector2 deltaPosition)
    {
        // Example: with stickMoveRate_B 2, resolutionMin 1 and a delta of (10, 0), the indicator
        // lands 20 units right of the cached center; a zero delta puts it back on the center.
        transform.position = sZoneScreenPos + deltaPosition * Match.Instance.gameMgr.stickMoveRate_B * GameUtil.resolutionMin;
        if (null != object_Bat)
        {
            Vector3 v = transform.position;
            RectTransform rt = object_Bat.GetComponent<RectTransform>();
            // The bat is turned 180 degrees about z for a left-handed batter and 0 otherwise, and
            // pinned to the indicator's origin, so it follows whichever method last moved the
            // transform.
            rt.rotation = Quaternion.Euler(0, 0, batter.isLeftHand ? 180 : 0);  // 왼손 타자의 경우 뒤집어주고
            rt.localPosition = Vector3.zero;
        }
    }
    public void SetPos(Vector2 pos)
    {
        // Unlike Refresh, this ignores the cached anchor and the stick delta, so the caller
        // supplies the full position, as the auto-tracking path in MatchBatterUI does.
        transform.position = GameUtil.GameWorldToScreen(pos);
        if (null != object_Bat)
        {
            Vector3 v = transform.position;
            RectTransform rt = object_Bat.GetComponent<RectTransform>();
            rt.rotation = Quaternion.Euler(0, 0, batter.isLeftHand ? 180 : 0);  // 왼손 타자의 경우 뒤집어주고
            rt.localPosition = Vector3.zero;
        }
    }
    public void Reposition()
    {
        sZoneScreenPos = GameUtil.GameWorldToScreen(MatchUtility.strikeZoneCenter);
    }

    //////////////////////////////////////////////////////////////////////////
    public void OnEnter(GameStateType state)
    {
        SetActive(state);

        switch (state)
        {
            case GameStateType.Ready2Hit:
                sZoneScreenPos = GameUtil.GameWorldToScreen(MatchUtility.strikeZoneCenter);
                Reposition();
                Refresh(Vector2.zero);
                break;
            case GameStateType.ThrowStart:
                break;
        }
    }
    public void OnUpdate(GameStateType state) { }
    public void OnExit(GameStateType state) { }
    public void SetActive(GameStateType state)
    {
        bool pre_Active = false;    // 카메라 전환(인터섹션, 원위치) 후 아직 리포지션 끝나지 않았으니 새로 카메라 변경되지 전까지는 미리 표시 X.

        // The indicator can be visible only when the hit result is not Balls. Within that,
        // Ready2Hit and TurnEnd always hide it. ThrowWait hides it under auto tracking, Throw when
        // a bunt is ready, and ThrowEnd on no swing, strikeout or hit by pitch. Any other state
        // leaves it visible.
        if (Instance.MatchInfo.hitResult != HitResult.Balls)
        {
            pre_Active = true;

            switch (state)
            {
                case GameStateType.Ready2Hit:   // 카메라 전환(인터섹션, 원위치) 후 릴리스 직전까지도 숨김 : 원위치-> 인터섹션 카메라 전환 때 re-position 문제
                    pre_Active = false;
                    break;
                case GameStateType.ThrowWait:
                    if (Instance.MatchInfo.isAutoTracking)
                        pre_Active = false;
                    break;
                case GameStateType.Throw:
                    if (Instance.MatchInfo.isBuntReady)
                        pre_Active = false;
                    break;
                case GameStateType.ThrowEnd:
                    if (Instance.MatchInfo.isSwing == false || Instance.MatchInfo.hitResult == HitResult.StrikeOut || Instance.MatchInfo.hitResult == HitResult.HitByPitch)
                        pre_Active = false;
                    break;
                case GameStateType.TurnEnd:
                    pre_Active = false;
                    break;
            }
        }
        base.SetActive(pre_Active);
    }
}
