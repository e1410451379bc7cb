/*
 * Fills one row of the mastery effect list from a MasteryBase: level text, title, an effect
 * description formatted with the effect percentage, and a background color chosen by row order. A
 * row whose mastery or skill data is null is hidden instead.
 */
using Gong.UI;
using Mastery;
using UnityEngine;
using UnityEngine.UI;

public class MasteryEffectItemUI : UIBase
{
    [SerializeField]
    private UILabel text_Level;
    
    [SerializeField]
    private UILabel text_Title;

    [SerializeField]
    private UILabel text_Desc;
    [SerializeField]
    private UISprite image_Bg;

    public class SetInfo
    {
        public int order;
        public MasteryBase masteryBase;
    }

    private SetInfo setInfo;

    public void Apply(SetInfo setInfo)
    {
        this.setInfo = setInfo;

        if(null == setInfo.masteryBase || null == setInfo.masteryBase.skillData)      
        {
            SetActive(false);
            return;
        }

        UIUtil.SetText(text_Level, setInfo.masteryBase.levelString);
        UIUtil.SetText(text_Title, setInfo.masteryBase.title);
        UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(setInfo.masteryBase.skillData.effectDescStringID, setInfo.masteryBase.skillData.effectValuePercentage));

        // Order 0 gives ODD and order 1 gives EVEN, so rows alternate starting with ODD.
        if (null != image_Bg)
            image_Bg.SetColorOption((0 != setInfo.order % 2) ? ColorUnit.State.EVEN : ColorUnit.State.ODD);

    }
}
