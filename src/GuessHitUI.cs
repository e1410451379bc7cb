using Gong.Mechanism;
using UnityEngine;
using UnityEngine.UI;

using Match;
using Manage;
using Instance = Match.Instance;
using HitResult = Match.HitResult;
using Utility = Manage.Utility;

/// <summary>
/// Guessed-hit box: follows the stick like the bat indicator and, when active at ThrowWait, records
/// where the batter aimed.
/// </summary>
public class GuessHitUI : UIBase, IGameStateUI
{
    [SerializeField]
    private Image img_PredictionBox = null;
    [SerializeField]
    private GameObject effect = null;

    private Player batter { get { return Match.Instance.attackTeam.curBatter; } }
    private Player pitcher { get { return Match.Instance.defenseTeam.pitcher; } }

    private Vector2 sZoneScreenPos = Vector2.zero;  // 스트라이크존 스크린 좌표 기억 - 월드좌표 사용한 Refresh에서 사용

    public override void Init() { base.Init(); }

    public override void Clear() { base.Clear(); }

    public void RefreshPredictionBox()
    {
        if (null == img_PredictionBox)
            return;
        // The box image is shown even when there is no current batter, in which case its size is
        // left unchanged.
        UIUtil.SetActive(img_PredictionBox, true);

        Player batter = Match.Instance.gameMgr.attackTeam.curBatter;
        if (null != batter)
        {
            do
            {
                float width = Match.Instance.MatchInfo.predictionBoxSize;
                float height = Match.Instance.MatchInfo.predictionBoxSize;

                // Corners of a square of side predictionBoxSize centred on the world origin;
                // projecting both and taking the difference gives its on-screen size.
                Vector2 p1 = new Vector3(width * -0.5f, height * -0.5f);
                Vector2 p2 = new Vector3(width * 0.5f, height * 0.5f);

                Vector2 p1_ = GameUtil.GameWorldToScreen(p1);
                Vector2 p2_ = GameUtil.GameWorldToScreen(p2);

                Vector2 diff = (p1_ - p2_) * GameUtil.resolutionToWorld;

                // Size is rounded to whole pixels, e.g. a projected diff of (-41.6, -41.4) becomes
                // 42 by 41.
                img_PredictionBox.rectTransform.sizeDelta = new Vector2(Utility.RoundToInt(Mathf.Abs(diff.x)), Utility.RoundToInt(Mathf.Abs(diff.y)));

                if(null != effect)
                {
                    // Scales the effect by the ratio of the new size to the image's preferred size
                    // so it covers the box.
                    effect.transform.localScale = new Vector3(img_PredictionBox.rectTransform.sizeDelta.x / img_PredictionBox.preferredWidth, img_PredictionBox.rectTransform.sizeDelta.y / img_PredictionBox.preferredHeight, 1.0F);
                }                
            } while (false);
        }
    }

    public void Refresh(Vector2 deltaPosition)
    {
        transform.position = sZoneScreenPos + deltaPosition * Match.Instance.gameMgr.stickMoveRate_B * GameUtil.resolutionMin;
    }

    /// <summary>
    /// Auto-tracking hides the box; turning it off shows it again with the centre re-read from the
    /// camera.
    /// </summary>
    public void SetAutoTracking(bool bAutoTracking)
    {
        SetActive(!bAutoTracking);

        if (!bAutoTracking)
        {
            Reposition();
        }
    }

    public void Reposition()
    {
        sZoneScreenPos = GameUtil.GameWorldToScreen(MatchUtility.strikeZoneCenter);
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
                break;
        }
    }
    public void OnUpdate(GameStateType state) { }
    public void OnExit(GameStateType state) { }
    public void SetActive(GameStateType state)
    {
        bool pre_Active = false;    // 카메라 전환(인터섹션, 원위치) 후 아직 리포지션 끝나지 않았으니 새로 카메라 변경되지 전까지는 미리 표시 X.

        switch (state)
        {
            case GameStateType.Ready2Hit:
                {   // 투구 전(릴리스 직전..)
                    // Shown before the pitch only with auto-tracking off and when the last result
                    // was not a ball; every other state hides it.
                    if (!Instance.MatchInfo.isAutoTracking && Instance.MatchInfo.hitResult != HitResult.Balls)
                    { // 자동 추적 off 인(혹은 앞이나 스윙 후 어웨이) 경우만
                        pre_Active = true;
                    }
                }
                break;
            case GameStateType.ThrowWait:   // 진입시 포커스 변경
                if (isActive)   // 실제 원래 인디케이터 포지션은 픽셀 단위로 완벽하지 않음(계산 후에도 소수점 단위로 남으나 GUI시스템에서 인터페이스 해상도에 따른 그림 일그러짐 방지를 위해 픽셀 단위로 반올림 됨) - 타임드 서클 원을 위해 실제 히트 위치 보정
                    Instance.MatchInfo.predictionPos = GameUtil.ScreenToGameWorld(transform.position);
                break;
        }
        base.SetActive(pre_Active);
    }
}
