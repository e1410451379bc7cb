/*
 * Popup showing a skin's preview pages in a horizontal snap scroll, one page per SkinType value
 * before Max, with previous and next buttons and a name label. Apply discards the current pages,
 * creates the pages for the given skin TID and then sets the name; Init hides the page template
 * that Apply clones.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Manage;
using Unit;

public class UserInfoSkinPreviewUI : UIBase
{
    /// <summary>
    /// Max counts the page kinds, and Apply makes that many pages.
    /// </summary>
    private enum SkinType
    {
        Mainmenu,
        QuickMatch,

        Max
    }

    [SerializeField]
    private PopupFrameUI uiFrame;
    [SerializeField]
    private UnitStringUI uiString;
    [SerializeField]
    private Text txtSkinName;
    [SerializeField]
    private HorizontalScrollSnap scrollSkin;
    [SerializeField]
    private Image skinItemUI;

    private UserSkinListData skinData;

    public override void Init()
    {
        if (uiFrame != null)
        {
            uiFrame.Init();
        }

        UnitStringUI.Set(uiString, 0, 929135);

        UIUtil.SetActive(skinItemUI, false);
    }

    public override void Clear()
    {
        base.Clear();
    }
    // 뒤로가기
    public override bool Shuts()
    {
        if (isActive == false)
            return false;
        OnClickClose();
        return true;
    }

    private Sprite GetSkinRec(int index)
    {
        if (skinData == null)
            return null;

        return null;
    }

    public void Apply(int skinTID)
    {
        if (skinItemUI == null)
            return;

        // The scroll hands back the pages it removed, and they are destroyed here so repeated
        // Apply calls don't leave them behind.
        GameObject[] removedPages;
        scrollSkin.RemoveAllChildren(out removedPages);
        for (int r = 0; r < removedPages.Length; ++r)
        {
            Destroy(removedPages[r]);
        }

        skinData = UserSkinListTBL.GetData(skinTID);
        if (skinData != null)
        {
            // 전체 페이지 수 만큼 해상도 넣어주기
            for (int i = 0; i < (int)SkinType.Max; ++i)
            {
                Image item = null;
                // Reuses an existing page at this position when it has an Image, and otherwise
                // clones the template.
                if(i < scrollSkin.ChildObjects.Length)
                {
                    item = scrollSkin.ChildObjects[i].GetComponent<Image>();
                }

                if(item == null)
                {
                    item = Instantiate(skinItemUI);
                    UIUtil.SetActive(item, true);
                    scrollSkin.AddChild(item.gameObject);
                }

                UIUtil.SetImage(item, GetSkinRec(i), false);
            }
        }

        ApplyName();
    }
    public void ApplyName()
    {
        if(skinData == null)
        {
            // An unknown TID leaves skinData null, and this text marks that case.
            UIUtil.SetText(txtSkinName, "ERROR : NOT EXIST SKIN");
            return;
        }

        int idx = scrollSkin.CurrentPage;
        string skinName = "스킨 이름 필요";
        UIUtil.SetText(txtSkinName, Manage.Utility.GetStringFormat(929134, skinName));
    }

    public void OnClickPrev()
    {
        scrollSkin.PreviousScreen();
    }
    public void OnClickNext()
    {
        scrollSkin.NextScreen();
    }
    public void OnClickClose()
    {
        SetActive(false);
    }
}
