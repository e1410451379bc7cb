/*
 * Runs a popup frame that shows a title, an optional team logo texture, and either an icon sprite
 * or a placeholder object, and exposes a close event. The logo setters first hide the logo and
 * show it again only when a team table row resolves to a non-null emblem texture. SetIcon switches
 * between the icon and the placeholder. OnClickClose plays a cancel sound and then invokes
 * whatever listeners the owner placed in onClickClose.
 */
using System;
using Gong.UI;
using UnityEngine;
using UnityEngine.UI;

public class PopupFrameRC : UIBase
{
    [Serializable]
    public class OnCloseEvent : UnityEngine.Events.UnityEvent
    {
    }

    [SerializeField]
    private RawImage rawImage_TeamLogo;
    [SerializeField]
    private Text text_Title;
    [SerializeField]
    private GameObject go_CloseButton;
    
    // 팝업에 이미지가아닌 아이콘으로 표시되는 경우
    [SerializeField]
    private Image image_Icon;
    [SerializeField]
    private GameObject go_Dummy;
    
    [HideInInspector]
    public OnCloseEvent onClickClose = new OnCloseEvent();

    public void SetTitle(string title)
    {
        UIUtil.SetText(text_Title, title);
    }

    /// <summary>
    /// TeamTID로 그룹핑된 엠블럼 셋팅(공용)
    /// </summary>
    public void SetTeamLogoByTeamTID(int teamTID)
    {

        // The logo is hidden before the lookup, so a zero or negative TID, a missing RawImage or a
        // failed lookup leaves no logo from an earlier call on screen.
        UIUtil.SetActive(rawImage_TeamLogo, false);


        if (null != rawImage_TeamLogo && 0 < teamTID)
        {
            var data = TeamListTBL.GetData(teamTID);
            SetTeamLogo(data);
        }
    }

    public void SetTeamLogoByTeamGroupTID(int teamGroupTID)
    {

        UIUtil.SetActive(rawImage_TeamLogo, false);


        if (null != rawImage_TeamLogo && 0 < teamGroupTID)
        {
            var data = TeamListTBL.GetDataByTeamGroupTID(teamGroupTID);
            SetTeamLogo(data);
        }
    }

    /// <summary>
    /// The logo is shown only when both the row and its emblem texture resolve. If the texture is
    /// null, the image stays hidden from the caller's earlier deactivation.
    /// </summary>
    void SetTeamLogo(TeamListData data)
    {
        if (null != data)
        {
            var texture = Manage.Utility.GetTextureTeamMark700(data.teamResourceData.emblem_700);
            if (null != texture)
            {
                UIUtil.SetActive(rawImage_TeamLogo, true);
                rawImage_TeamLogo.texture = texture;
                rawImage_TeamLogo.raycastTarget = true;
            }
        }
        else
            UIUtil.SetActive(rawImage_TeamLogo, false);
    }

    public void SetIcon(Sprite sprite)
    {
        // Exactly one of the two objects ends up active: a null sprite shows the placeholder and
        // hides the icon, and any sprite does the reverse.
        UIUtil.SetActive(go_Dummy, null == sprite ? true : false);
        UIUtil.SetActive(image_Icon, null != sprite ? true : false);
        UIUtil.SetImage(image_Icon, sprite);
    }
    
    public void OnClickClose()
    {
        if (null != onClickClose)
        {
            AppSound.PlayUISound(UIEffectSound.Cancel);

            if (null != onClickClose)
            {
                onClickClose.Invoke();
            }
        }
    }

    public void SetCloseButton(bool active)
    {
        UIUtil.SetActive(go_CloseButton, active);
    }
}
