/*
 * Clamps the fraction to 0–1, sets the slider to it, optionally shows it as percent text, and
 * turns on one base image for each 25 percent reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondGaugeUI : MonoBehaviour
{
    // Inspector 설정.
    [SerializeField] private Slider slider;
    [SerializeField] private Text text_Value;
    [SerializeField] private Image[] image_Base;

    /// <summary>
    /// ( { value : 소숫점-첫째자리까지/ 0.0f ~ 1.0f } )
    /// </summary>
    public void Apply(float value, bool isShowText = true)
    {
        if(0.0f > value) value = 0.0f;
        else if(1.0f < value) value = 1.0f;

        slider.value = value;

        UIUtil.SetActive(text_Value, isShowText);
        
        if(isShowText)
            UIUtil.SetText(text_Value, string.Format("{0}%", value * 100.0f));

        for (int i = 0; i < image_Base.Length; i++)
        {
            int diaIndex = 1 + i;
            // Image i needs (i+1)*25 percent, so at 0.6 images 0 and 1 show and image 2, which
            // needs 75, hides.
            UIUtil.SetActive(image_Base[i], diaIndex * 25.0f <= value * 100.0f);
        }
    }
}
