/*
 * Draws a field minimap of the batter and runners, plus a marker placing the point picker relative
 * to the strike zone. ResizeMinimapUI measures the field from base positions and reads the
 * widget's size. SetRunnerPosition scales each runner's foot position by that ratio into the
 * widget, and Refresh does this on every update. Apply writes runner speed stats and sizes the map
 * once. SetActive(state) shows the map in Control, resizes it, places the hit marker, and at
 * TurnEnd replays a hide animation after a hit. Actors, speed texts and items share one index
 * rule: position value minus 10.
 */
using UnityEngine;
using UnityEngine.UI;
using Gong.Mechanism;

public class MiniMapUI : UIBase, Match.IGameStateUI {

	[SerializeField]
	private RectTransform widget_Minimap;
    [SerializeField]
    private GameObject[] item_MinimapItem = null;
	[SerializeField]
	private Text[] txt_speedStat;
	[SerializeField]
	private Image img_strikeZone;
	[SerializeField]
	private Image img_hitPoint;
	[SerializeField]
	private bool isPitcherUse;
	[SerializeField]
	private Animation anim_HideMinimap;

    public Vector2 stadiumSize { get; private set; }
    public Vector2 minimapSize { get; private set; }
    public Vector2 minimapHB { get; private set; }

    /// <summary>
    /// True only when a steal is under way and the local team is defending. In Control it hides
    /// both strike-zone markers.
    /// </summary>
    private bool isSteal
    {
        get { return 
            Match.Instance.MatchInfo.isSteal && 
            Match.Instance.defenseTeam.isMyTeam; }
    }
    private bool isHomerun
    {
        get
        {
            return Match.Instance.MatchInfo.hitResult == Match.HitResult.Homerun;
        }
    }
    private bool isHit
    {
        get { return Match.Instance.MatchInfo.isHit; }
    }

    #region UIBase
    private bool isInit;
	public override void Init() {
		base.Init();
    }

	public void Apply() {
		for (int i = 0; i < txt_speedStat.Length; i++)
		{
			// Text slot i reads position 10 + i, the same offset Refresh subtracts, so texts and
			// minimap items line up.
			var runner = Gong.Mechanism.Instance.GetActor((E_PLAYER_POSITION)(10 + i));
			var player = Match.Instance.GetPlayer((E_PLAYER_POSITION)(10 + i));

			// A skipped slot keeps its previous text, and IsEnableRunner may also hide that slot's
			// minimap item as a side effect.
			if (player == null || runner == null || !IsEnableRunner(i, runner))
				continue;

			UIUtil.SetText( txt_speedStat[i],  
							player.playerAttribute.GetStat(PlayerDetailStat.R_Speed).ToString()
							);
		}

		// isInit limits this resize to the first Apply. The Control state still resizes on every
		// entry.
		if (isInit)
			return;

		ResizeMinimapUI();
		isInit = true;
    }

	/// <summary>
	/// Width is the x distance from third base to first, and height is the z distance from home to
	/// second. For example, bases at x ±20 with second at z 28 and home at z 0 give a 40 x 28
	/// field. Without a widget, minimapSize and minimapHB keep their last values.
	/// </summary>
	void ResizeMinimapUI()
	{
        float stadiumWidth = 0.0f;
        {
            Vector3 pos = Match.MatchUtility.GetBasePos(Match.BaseType.Base_1);
            stadiumWidth = pos.x - Match.MatchUtility.GetBasePos(Match.BaseType.Base_3).x;
        }

        float stadiumHeight = 0.0f;
        {
            Vector3 pos = Match.MatchUtility.GetBasePos(Match.BaseType.Base_2);
            stadiumHeight = pos.z - Match.MatchUtility.GetBasePos(Match.BaseType.Base_H).z;

            stadiumSize = new Vector2(stadiumWidth, stadiumHeight);

            if (widget_Minimap != null)
            {
                minimapSize = new Vector2(widget_Minimap.sizeDelta.x, widget_Minimap.sizeDelta.y);
                minimapHB = widget_Minimap.transform.localPosition;
            }
        }
	}

    /// <summary>
    /// Scales the picker's offset from the strike zone centre by the ratio of the UI strike-zone
    /// image size to the world zone size, then places the marker that far from the image. For
    /// example, an image 100 wide over a zone 0.5 wide gives ratio 200, so a 0.1 offset moves the
    /// marker 20 right.
    /// </summary>
    public void ApplyHitPoint()
    {
        if (img_hitPoint != null)
        {
            // Uses the current scene when it is a GamePlayScene and otherwise searches for one.
            // Any missing link down to bottomUI returns without moving the marker.
            GamePlayScene tmpScene = (AppScene.sceneType == SceneType.GamePlayScene ?
                AppScene.scene as GamePlayScene :
                GameObject.FindObjectOfType<GamePlayScene>());

            if (tmpScene == null ||
                tmpScene.sceneUI == null ||
                tmpScene.sceneUI.uiGamePlay == null ||
                tmpScene.sceneUI.uiGamePlay.bottomUI == null)
                return;

            // isPitcherUse picks the pitcher's or the batter's zone and picker, so one component
            // can serve either side.
            Match.StrikeZoneUI tmpStrikeZone = 
                (!isPitcherUse ? tmpScene.sceneUI.GetBatterStrikeZoneUI() : tmpScene.sceneUI.GetPitcherStrikeZoneUI());
            Vector3 pointPicker = 
                (!isPitcherUse ? tmpScene.sceneUI.GetBatterPointPickerPos() : tmpScene.sceneUI.GetPitcherPointPickerPos());

            Vector3 strikeZoneSize;
            Vector3 strikeZoneCenter = tmpStrikeZone.GetStrike2PitchPoint(out strikeZoneSize);

            Vector3 deltaPos = pointPicker - strikeZoneCenter;
            Vector3 ratio = Vector3.zero;

            Vector3 result = img_strikeZone.rectTransform.position;
            Vector3 currSZSize = img_strikeZone.rectTransform.sizeDelta;

            ratio.x = currSZSize.x / strikeZoneSize.x;
            ratio.y = img_strikeZone.rectTransform.sizeDelta.y / strikeZoneSize.y;

            result.x += (deltaPos.x * ratio.x);
            result.y += (deltaPos.y * ratio.y);
            result.z = 0;

            img_hitPoint.transform.position = result;
            UIUtil.SetActive(img_hitPoint.gameObject, true);
        }
    }

    /// <summary>
    /// Walks ePP_BATTER through ePP_RUNNER_3B and turns each into an item index by subtracting 10.
    /// </summary>
    public void Refresh() {
        for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_BATTER; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; i++)
        {
            int index = (int)i - 10;
            SetRunnerPosition (index, Gong.Mechanism.Instance.GetActor(i));
        }
    }

    public void SetRunnerPosition(int nBase, Actor runner)
    {
        if (!IsEnableRunner(nBase, runner))
        {
            return;
        }

        // x is centred on the widget origin, and z is shifted down by half the widget height so
        // home lies on the bottom edge. For example, a 40 x 28 field in a 200 x 140 widget scales
        // by 5, so a runner at x 10, z 14 lands at (50, 0).
        Vector3 runnerPos = runner.model.GetFootStepPos();
        Vector2 successPos = new Vector2(
                                        runnerPos.x * (minimapSize.x / stadiumSize.x), 
                                        (runnerPos.z * (minimapSize.y / stadiumSize.y)) - (widget_Minimap.sizeDelta.y / 2)
                                        );

        item_MinimapItem[nBase].transform.localPosition = successPos;
        item_MinimapItem[nBase].SetActive(true);
    }
    #endregion

    #region private method
    /// <summary>
    /// Returns false for a missing runner or AI, no items, an index past the items, or a runner
    /// that is out, has scored or is leading off. In those cases it also hides the item whenever
    /// the index is valid.
    /// </summary>
    private bool IsEnableRunner(int nBase, Actor runner)
    {
        if (runner == null || runner.aiRunner == null || !IsAvailable() || !IsAvailable(nBase) || !IsShowRunner(runner))
        {
            if (IsAvailable() && IsAvailable(nBase))
                item_MinimapItem[nBase].SetActive(false);
            return false;
        }

        return true;
    }

    private bool IsAvailable()
    {
        return (item_MinimapItem != null && item_MinimapItem.Length > 0);
    }

    private bool IsAvailable(int nBase)
    {
        // 출력할 UI가 있는 지 체크한다.
        if (item_MinimapItem.Length <= nBase || item_MinimapItem[nBase] == null)
        {
            return false;
        }

        return true;
    }

    private bool IsShowRunner(Actor runner)
    {
        // Runner가 null인지
        if (runner == null)
        {
            return false;
        }

        // 아웃인지 체크
        if (runner.aiRunner.isOut || runner.aiRunner.isScore)
        {
            return false;
        }

        // 리딩인지 체크
        if (runner.aiRunner.currState == runnerState.lead)
        {
            return false;
        }

        return true;
    }

    private void OnFinishHideMiniMap() {
        SetActive(false);
    }
    #endregion

    #region Match.IGameStateUI
	public void OnEnter(Match.GameStateType state) {
        SetActive(state);
        if (!isActive)
        {
            return;
        }

        Apply();
    }

    public void OnUpdate(Match.GameStateType state) {

        Refresh();
    }

    public void OnExit(Match.GameStateType state) {

    }

    /// <summary>
    /// A hidden parent forces the map off whatever the state.
    /// </summary>
    public void SetActive(Match.GameStateType state) {

		if(base.transform.parent != null && base.transform.parent.gameObject.activeSelf == false)
		{
			SetActive(false);
			return;
		}

		bool bEnable = false;
        switch (state)
        {
            // Control shows the map and re-measures the field. It shows and places the strike-zone
            // markers unless this is a steal on defense, a view game or a highlight game, and it
            // stops the hide animation.
            case Match.GameStateType.Control:
                bEnable = true;
                ResizeMinimapUI();

                bool isEnableHitPoint = true;
                if (Match.Instance.MatchInfo.isViewGame) {
                    isEnableHitPoint = false;
                }
                else if (Match.Instance.MatchInfo.isHighlightGame) {
                    isEnableHitPoint = false;
                }

				this.img_strikeZone.gameObject.SetActive( (isSteal ? false : isEnableHitPoint) );
				this.img_hitPoint.gameObject.SetActive( (isSteal ? false : isEnableHitPoint) );

                if (!isSteal && isEnableHitPoint) {
                    ApplyHitPoint();
                }

                if (anim_HideMinimap != null) {
                    anim_HideMinimap.Stop();
                }

                break;
            // ControlEnd keeps the map only if it is already visible in the hierarchy.
            case Match.GameStateType.ControlEnd:
                bEnable = this.gameObject.activeInHierarchy;
                break;
            // After a hit, with the map showing and the animation not already playing, the map
            // stays on and the hide animation restarts from its beginning. Otherwise, including
            // while the animation is still playing, the map is hidden at once.
            case Match.GameStateType.TurnEnd:
                if (anim_HideMinimap != null 
                    && !anim_HideMinimap.isPlaying 
                    && isHit
                    && this.gameObject.activeSelf) {
                    bEnable = true;
                    anim_HideMinimap.Rewind();
                    anim_HideMinimap.Play();
                }
                break;
        }

        SetActive(bEnable);
    }
	#endregion
}
