/*
 * Shows a user's emblem, name and level, with an experience gauge and quarter markers, built from
 * an emblem ID, a name and a total experience value. Apply runs the three parts independently, and
 * an emblem or experience value with no table entry leaves that part unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserExpInfoUI : MonoBehaviour
{
    [SerializeField]
    private Slider slider_Gauge;

    [SerializeField]
    private Image image_Emblem;

    [SerializeField]
    private Text text_UserName;
    [SerializeField]
    private ColorSetter colorSetter_UserName;

    [SerializeField]
    private Text text_Level;

    [SerializeField]
    private Text text_ExpValue;

    [SerializeField]
    private Image[] image_Base;

    public void Apply(int emblemTID, string userName, long userExp)
    {
        ApplyEmblem(emblemTID);
        ApplyUserName(userName);
        ApplyLevel(userExp);
    }

    void ApplyUserName(string userName)
    {
        UIUtil.SetText(text_UserName, userName);

        if (null != colorSetter_UserName && null != text_UserName)
        {
            // Picks the color by the laid-out width of the name: a preferred width of 296 or more
            // gives DARK, anything narrower gives BRIGHT.
            colorSetter_UserName.SetColor(296.0f <= text_UserName.preferredWidth ? ColorSetter.State.DARK : ColorSetter.State.BRIGHT);
        }        
    }

    void ApplyEmblem(int emblemTID)
    {
        var userEmblemData = UserEmblemListTBL.GetData(emblemTID);
        if (null != userEmblemData)
        {
            UIUtil.SetImage(image_Emblem, Manage.Emblem.Utility.GetUserEmblem(userEmblemData.TID), false);
        }
    }

    void ApplyLevel(long userExp)
    {
        var data = UserLevelTBL.GetData(userExp);
        if (null != data)
        {
            UserLevelData currLevelData;
            var currExp = Manage.Utility.GetCurrLevelExp(userExp, out currLevelData);
            var rate = Manage.Utility.GetCurrLevelExpRate(userExp);

            // At the maximum level the gauge is drawn full regardless of the rate, and the
            // experience text becomes a fixed string instead of the formatted value.
            slider_Gauge.value = (data.level == Singleton<UserLevelTBL>.Inst.maxLevel) ? 1 : rate;

            UIUtil.SetText(text_ExpValue, (data.level == Singleton<UserLevelTBL>.Inst.maxLevel) ? Manage.Utility.GetString(929156) : Manage.Utility.GetStringFormat(929206, currExp, (int)(rate * 100)));

            for (int i = 0; i < image_Base.Length; ++i)
            {
                var curr = i + 1;
                // Marker i shows once the rate reaches (i+1)*25 percent: a rate of 0.6 gives 60,
                // so markers 0 and 1 show while 2 and 3 stay hidden.
                UIUtil.SetActive(image_Base[i], (curr * 25) <= (rate * 100));
            }

            UIUtil.SetText(text_Level, data.level.ToString());
        }
    }
}
