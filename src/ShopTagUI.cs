/*
 * Shows a shop tag badge: hidden when the tag ID is not positive or has no table entry, otherwise
 * colored and named from that entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTagUI : UIBase
{
    [SerializeField]
    private Text txtTagName;    // 태그 이름
    [SerializeField]
    private Image imgTabBG;     // 탭 이미지

    public void Apply(int tagTID)
    {
        ShopTagData tag = 0 < tagTID ? ShopTagTBL.GetData(tagTID) : null;
        if (null == tag) { SetActive(false); return; }

        // Re-activated on each successful call, since an earlier call with an unknown tag may have
        // hidden it.
        SetActive(true);

        // 태그 색상, 이름 설정
        UIUtil.SetColor(imgTabBG, ColorRegister.GetColor(tag.backColorID));
        UIUtil.SetColor(txtTagName, ColorRegister.GetColor(tag.nameColorID));
        UIUtil.SetText(txtTagName, tag.name);
    }
}
