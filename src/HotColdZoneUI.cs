/*
 * Tints a grid of strike-zone images from the current batter's zone values, and keeps the panel
 * scaled and placed over the strike zone during the Ready2Hit state. The game-state callbacks
 * drive it. OnEnter sets visibility, and in Ready2Hit it calls Refresh and raises
 * onReady2HitEvent. OnUpdate repeats Refresh on every tick of that state. Refresh reads the
 * strike-zone rect, rescales and offsets the panel in Resize, then sets its world position in
 * Reposition.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotColdZoneUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private Image sprite_StrikeZone = null;
    [SerializeField] private Image[] hotCold = null;

    private const int width = 3;
    private const int height = 3;

    /// <summary>
    /// Cell count of the 3 by 3 grid, which is 9.
    /// </summary>
    private int hcCount => width * height;

    public System.Action onReady2HitEvent;

    private strikezoneArea[] hcBall;
    private bool isHotCold = true;

    public override void Init()
    {
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }

    public void SetValue(bool hotcold, float[] value)
    {
        isHotCold = hotcold;
        var coldZoneValue = Match.Instance.gameMgr.attackTeam.curBatter.playerBase.hotColdZone;

        // The loop is bounded by value.Length but also stops at the length of hotCold and skips
        // unassigned images. The color for cell i comes from entry i of the current batter's
        // hotColdZone, so that array needs at least as many entries as the cells tinted.
        for (var i = 0; i < value.Length; ++i)
        {
            if (hotCold.Length == i)
                break;

            if (null == hotCold[i])
                continue;

            hotCold[i].color = GetHotColdColor(coldZoneValue[i]);
        }
    }

    // meta 정보 최근 스트라이크존에 맞게 수정
    public void Refresh()
    {
        // Reposition runs after Resize, so the world position taken from the strike-zone rect
        // replaces the local offset that Resize sets.
        var rt = Match.GameUtil.GetStrikeZoneSize();
        Resize(rt);
        Reposition(new Vector2(rt.x, rt.y));
    }

    /// <summary>
    /// 스트라이크존 영역 안에 히트맵 위치 조정
    /// </summary>
    /// <param name="rect"></param>
    public void Resize(Rect rect)
    {
        // Scale goes back to one first, so when sprite_StrikeZone is unassigned the panel keeps
        // unit scale and is offset by its own sizeDelta.
        transform.localScale = Vector3.one;
        float width = rectTransform.sizeDelta.x, height = rectTransform.sizeDelta.y;
        if (null != sprite_StrikeZone)
        {        
            transform.localScale = new Vector3(rect.width / (sprite_StrikeZone.rectTransform.sizeDelta.x), rect.height / (sprite_StrikeZone.rectTransform.sizeDelta.y), 1);
            width = rect.width;
            height = rect.height;
        }
        // The two steps reduce to an offset of (width, -height); for a 90 by 120 strike-zone rect
        // the panel lands at local (90, -120).
        float x = -width * 2f;
        float y = height * 2f;
        transform.localPosition = new Vector3(x + width * 3, y - height * 3, 0);
    }

    public void Reposition(Vector2 position)
    {
        transform.position = position;
    }

    private Color GetHotColdColor(float value)
    {
        // Bands are half-open with the lower bound included, so 0.27 falls in the 0.25 to 0.3
        // band. Negative values, NaN and anything from 0.35 up all take the final color, and every
        // band shares alpha 0.4.
        if (0.0f <= value && value < 0.1f)
            return new Color(0.0f, 0.2784314f, 0.6156863f, 0.4f);

        if (0.1f <= value && value < 0.15f)
            return new Color(0.09803922f, 0.3333333f, 0.6196079f, 0.4f);

        if (0.15f <= value && value < 0.2f)
            return new Color(0.2f, 0.3882353f, 0.4117647f, 0.4f);

        if (0.2f <= value && value < 0.25f)
            return new Color(0.3019608f, 0.3019608f, 0.3019608f, 0.4f);

        if (0.25f <= value && value < 0.3f)
            return new Color(0.9294118f, 0.3529412f, 0.4117647f, 0.4f);

        if (0.3f <= value && value < 0.35f)
            return new Color(0.9215687f, 0.2156863f, 0.2862745f, 0.4f);

        return new Color(0.9254902f, 0.1058824f, 0.7333334f, 0.4f);
    }

    public void OnEnter(Match.GameStateType state)
    {
        SetActive(state);
        switch (state)
        {
            case Match.GameStateType.Ready2Hit:
                {
                    Refresh();
                    if(null != onReady2HitEvent)
                        onReady2HitEvent.Invoke();
                }
                break;
        }
    }
    public void OnUpdate(Match.GameStateType state)
    {
        switch (state)
        {
            case Match.GameStateType.Ready2Hit: // 타자 준비
                Refresh();
                break;
        }
    }
    public void OnExit(Match.GameStateType state) { }
    public void SetActive(Match.GameStateType state)
    {
        bool bActive = false;
        switch (state)
        {
            case Match.GameStateType.Ready2Hit:
                break;
        }
        SetActive(bActive);
    }
}
