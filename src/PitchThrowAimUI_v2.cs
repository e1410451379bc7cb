/*
 * Places an aim marker over the strike zone during the pitch. The Match state machine drives it
 * through OnEnter, which first decides visibility through SetActive(state). On ThrowRelease it
 * moves the whole panel to the strike-zone rectangle's x and y, then snaps the aim image onto the
 * serialized target's position.
 */
using UnityEngine;

public class PitchThrowAimUI_v2 : UIBase, Match.IGameStateUI
{
    [SerializeField]
    RectTransform positionTarget = null;
    [SerializeField]
    UnityEngine.UI.Image img_aimPoint = null;

    public override void Init()
    {
    }

    public override void Clear()
    {
        base.Clear();
    }

    #region [Interface]
    public void OnEnter(Match.GameStateType state)
    {
        SetActive(state);
        // SetActive(state) above shows the panel only for ThrowStart, ThrowRelease and ThrowEnd,
        // so entering any other state stops here.
        if (!isActive) { return; }

        switch (state)
        {
            case Match.GameStateType.Ready2Hit:
                break;
            case Match.GameStateType.ThrowStart:
                break;
            case Match.GameStateType.ThrowRelease:
                Rect rct = Match.GameUtil.GetStrikeZoneSize();
                // The position goes through a Vector2, so writing it back below also sets z to 0.
                Vector2 pos = base.transform.position;
                pos.x = rct.x;
                pos.y = rct.y;
                base.transform.position = pos;
                if(null != positionTarget)
                {
                    img_aimPoint.rectTransform.position = positionTarget.position;
                }
                break;
            case Match.GameStateType.ThrowEnd:
                break;
            case Match.GameStateType.TurnEnd:
                break;
        }
    }
    public void OnUpdate(Match.GameStateType state)
    {
        switch (state)
        {
            case Match.GameStateType.Throw:
                break;
        }
    }

    public void OnExit(Match.GameStateType state)
    {

    }


    public void SetActive(Match.GameStateType state)
    {
        bool isActive = false;

        // Throw leaves isActive false, so the marker hides during the throw itself and shows again
        // at ThrowEnd.
        switch (state)
        {
            case Match.GameStateType.ThrowStart:
                isActive = true;
                break;
            case Match.GameStateType.Throw:
                break;

            case Match.GameStateType.ThrowRelease:
                isActive = true;
                break;
            case Match.GameStateType.ThrowEnd:
                isActive = true;
                break;
        }
        SetActive(isActive);
    }
    #endregion

}
