/*
 * Draws one stat bar against an average on a 0–100 scale. Apply stores the current and average
 * values and tints the bar for batters or pitchers. It then either draws the final state at once
 * or plays two tweens. The slider tween moves the bar through UpdateValue and FinishValue, and the
 * text tween counts the label up through UpdateValueText and FinishValueText. The text color and
 * the under-average bar color are set only when the slider tween finishes or in the static path.
 */
using UnityEngine;
using UnityEngine.UI;


public class LineupManageGraphItemUI : UIBase
{
    [SerializeField]
    private Slider sldUnder = null;

    [SerializeField]
    private Slider sldOver = null;

    [SerializeField]
    private Text txtValue = null;

    [SerializeField]
    private ColorSetter csSlider = null;

    [SerializeField]
    private ColorSetter csText = null;

    [SerializeField]
    private Unit.TweenValue unitSliderTween = null;

    [SerializeField]
    private Unit.TweenValue unitTextTween = null;

    private int average = 0;
    private int current = 0;
    private bool isBatterMode = false;

    /// <summary>
    /// Slider color states: the batter or pitcher color, and a separate color for values below the
    /// average.
    /// </summary>
    private readonly ColorSetter.State sliderBatter  = ColorSetter.State.Custom0;
    private readonly ColorSetter.State sliderPitcher = ColorSetter.State.Custom1;
    private readonly ColorSetter.State sliderAVGUnder= ColorSetter.State.Custom2;

    /// <summary>
    /// Text color states for values below, at and above the average.
    /// </summary>
    private readonly ColorSetter.State textAVGUnder  = ColorSetter.State.Custom0;
    private readonly ColorSetter.State textAVGEqual  = ColorSetter.State.Custom1;
    private readonly ColorSetter.State textAVGOver   = ColorSetter.State.Custom2;

    /// <summary>
    /// Divisor that turns stat values into slider fractions, e.g. 70 becomes 0.7 and 100 becomes
    /// 1.0.
    /// </summary>
    private int maximum { get { return 100; } }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The fields are stored before anything else because the tween callbacks read current and
    /// average later instead of taking them as arguments.
    /// </summary>
    public void Apply(int current, int average, bool bBatterMode, bool bPlayAnimation = false)
    {
        this.current = current;
        this.average = average;
        this.isBatterMode = bBatterMode;

        if (csSlider != null)
        {
            csSlider.SetColor(bBatterMode == false ? sliderPitcher : sliderBatter);
        }

        float fCurrent = (float)current / maximum;
        float fAverage = (float)average / maximum;

        if (unitSliderTween != null)
        {
            unitSliderTween.onPlaying = UpdateValue;
            unitSliderTween.onFinish = FinishValue;
        }

        if (unitTextTween != null)
        {
            unitTextTween.onPlaying = UpdateValueText;
            unitTextTween.onFinish = FinishValueText;
        }

        // Without both tweens it falls through to the static branch, which calls Stop on whichever
        // of those tweens are assigned.
        if (unitSliderTween != null && unitTextTween != null && bPlayAnimation == true)
        {
            PlayTween();
        }
        else
        {
            SetSlider(fCurrent, fAverage);
            SetColor(fCurrent, fAverage);
            SetText(current);

            if (unitSliderTween != null)
            {
                unitSliderTween.Stop();
            }

            if (unitTextTween != null)
            {
                unitTextTween.Stop();
            }
        }
    }

    private void UpdateValue(float curValue)
    {
        float fAverage = (float)average / maximum;

        SetSlider(curValue, fAverage);
    }

    private void FinishValue(float curValue)
    {
        float fAverage = (float)average / maximum;

        SetSlider(curValue, fAverage);
        SetColor(curValue, fAverage);
    }

    /// <summary>
    /// The text tween runs from 0 to 1 and scales current, e.g. current 70 at 0.5 shows 35; the int
    /// cast truncates.
    /// </summary>
    private void UpdateValueText(float curValue)
    {
        SetText((int)((float)current * curValue));
    }

    private void FinishValueText(float curValue)
    {
        SetText(current);
    }

    /// <summary>
    /// sldUnder stops at the smaller of current and average, while sldOver always shows current;
    /// with current 0.7 and average 0.6 they show 0.6 and 0.7.
    /// </summary>
    private void SetSlider(float curValue, float avgValue)
    {

        if (sldUnder != null)
        {
            sldUnder.value = curValue <= avgValue ? curValue : avgValue;
        }

        if (sldOver != null)
        {
            sldOver.value = curValue;
        }
    }

    private void SetText(int value)
    {
        if (txtValue != null)
        {
            txtValue.text = value.ToString();
        }
    }

    /// <summary>
    /// Exact float equality picks the at-average branch, which is what happens when current equals
    /// average, as in LineupManageGraphUI.RefreshGraph.
    /// </summary>
    private void SetColor(float endValue, float avgValue)
    {

        if (endValue > avgValue)
        {
            if (csText != null)
            {
                csText.SetColor(textAVGOver);
            }

            if (csSlider != null)
            {
                csSlider.SetColor(isBatterMode == false ? sliderPitcher : sliderBatter);
            }
        }
        else if (endValue < avgValue)
        {
            if (csText != null)
            {
                csText.SetColor(textAVGUnder);
            }

            if (csSlider != null)
            {
                csSlider.SetColor(sliderAVGUnder);
            }
        }
        else // 평균일 때는 팀 색, 텍스트는 기본
        {
            if (csText != null)
            {
                csText.SetColor(textAVGEqual);
            }

            if (csSlider != null)
            {
                csSlider.SetColor(isBatterMode == false ? sliderPitcher : sliderBatter);
            }
        }
    }

    /// <summary>
    /// Requires both tweens to be assigned. The third Play argument grows with how far current
    /// exceeds average: current 70 and average 60 give 1 - (60-70)/100 = 1.1, halved to 0.55. Equal
    /// values give 0.5.
    /// </summary>
    public void PlayTween()
    {
        float fCurrent = (float)current / maximum;
        float fAverage = 1.0f - (float)(average - current) / maximum;
        fAverage *= 0.5f;

        SetSlider(0,0);
        unitSliderTween.Play(0, fCurrent, fAverage);
        unitTextTween.Play(0, 1.0f, fAverage);

    }
}
