/*
 * Fills one slot with either a trait from the tendency table or an attribute from the skill list
 * table, looked up by ID. The slot starts in its empty state with the matching empty text. It
 * switches to the equipped group only when the ID is positive and found in the chosen table.
 * Attributes also get a colour picked from their condition and condition value.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineupChangeAttributeItem : UIBase
{
    [SerializeField] private GameObject goEmptyGroup;
    [SerializeField] private GameObject goEqiupGroup;
    [SerializeField] private Text text_Empty;
    [SerializeField] private Text text_Name;
    [SerializeField] private Text text_Desc;
    [SerializeField] private Image image_Icon;
    [SerializeField] private ColorSetter colorSetter;

    public void Apply(int TID, bool bAttribute = true)
    {
        // Resetting to empty first means a failed lookup or a zero ID never leaves the previous
        // entry on screen.
        ApplyState(true);
        ApplyEmpty(bAttribute);

        if (0 >= TID)
        {
            // 빈 슬롯.
            return;
        }

        bool isSuccess = false;

        if (bAttribute)
        {
            isSuccess = ApplyAttribute(TID);
        }
        else
        {
            isSuccess = ApplyCharacteric(TID);
        }

        // A missing table row keeps the empty group shown.
        ApplyState(!isSuccess);
    }

    private void ApplyState(bool bEmpty)
    {
        UIUtil.SetActive(goEmptyGroup, bEmpty);
        UIUtil.SetActive(goEqiupGroup, !bEmpty);
    }

    private void ApplyEmpty(bool bAttribute)
    {
        UIUtil.SetText(text_Empty, bAttribute ? 990133 : 990132);
    }

    private bool ApplyCharacteric(int TID)
    {
        var data = PlayerDefineTendencyTBL.GetData(TID);
        if (data == null)
            return false;

        UIUtil.SetText(text_Name, data.name);
        UIUtil.SetText(text_Desc, data.descTID);

        return true;
    }

    private bool ApplyAttribute(int TID)
    {
        var data = MyClubPlayerSkillListTBL.GetData(TID);
        if (data == null)
            return false;

        UIUtil.SetText(text_Name, data.nameTID);
        UIUtil.SetText(text_Desc, data.descTID);

        if (colorSetter != null)
        {
            // 특성 컬러 설정.
            colorSetter.SetColor(GetColorState(data.condition, data.conditionValue));
        }

        return true;
    }

    private ColorSetter.State GetColorState(int condition, int conditionValue)
    {
        // For this condition any non-zero value takes the second branch, so the function always
        // returns inside this block.
        if (condition == 2) // 구종
        {
            if (conditionValue == 0) // 나쁨
            {
                return ColorSetter.State.Custom0; // 빨강
            }

            if (conditionValue != 0) // 좋음
            {
                return ColorSetter.State.Custom1; // 파랑
            }
        }

        // Values not listed here, and any other condition, fall through to Custom2; for example,
        // condition 3 with value 14 gives Custom2.
        if (condition == 3) // 세부능력치
        {
            switch (conditionValue)
            {
                case 0: // 순간구속
                case 2: // 제구
                case 3: // 이닝소화력
                case 4: // 피로도
                case 5: // 베팅컨트롤
                case 6: // 팔심
                case 7: // 파워
                case 8: // 배트스피드
                case 9: // 주루판단력
                case 13:// 컨택
                    return ColorSetter.State.Custom1;

                case 1: // 구위
                case 10:// 주력
                case 11:// 수비력
                case 12:// 에너지
                    return ColorSetter.State.Custom0; 
            }
        }

        return ColorSetter.State.Custom2;
    }
}
