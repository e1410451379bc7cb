/*
 * Shows one achievement root as a selectable tab. Apply stores the SetInfo read by the click
 * handler, sets the title and shows the notice icon when at least one branch of the root holds an
 * achievement in the Clear state. Select only recolors the title and line, and a click passes the
 * stored index to onClickRoot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using Manage;

public class AchievementRootUI : UIBase
{
    [SerializeField] private Gong.UI.UILabel text_Title = null;
    [SerializeField] private Gong.UI.UISprite sprite_Line = null;

    [SerializeField] private GameObject go_NotiIcon = null;

    public struct SetInfo
    {
        public int index;
        public Achievement.Root root;
        public bool isSelect;
        public Action<int> onClickRoot;
    }

    private SetInfo setInfo = new SetInfo();

    public override void Init()
    {
        base.Init();

        Select( false );
    }

    public void Apply( SetInfo setInfo )
    {
        this.setInfo = setInfo;

        if (setInfo.root != null)
        {
            UIUtil.SetText(text_Title, setInfo.root.title);
        }

        // The notice depends only on how many branch indexes the root reports, not on which ones.
        bool isExistClear = setInfo.root.GetBranchIndexsWithExistsAchivements(MissionItem.State.Clear).Count > 0;
        UIUtil.SetActive(go_NotiIcon, isExistClear);
    }

    public void Select( bool select )
    {
        if( null != text_Title )
        {
            text_Title.SetColorOption( select == false ? Gong.UI.ColorUnit.State.Custom1 : Gong.UI.ColorUnit.State.Custom2 );
        }

        if (null != sprite_Line)
        {
            sprite_Line.SetColorOption(select == false ? Gong.UI.ColorUnit.State.Custom1 : Gong.UI.ColorUnit.State.Custom2);
        }
    }

    public void OnClickRoot()
    {
        if( null != setInfo.onClickRoot )
        {
            setInfo.onClickRoot( setInfo.index );
        }
    }
}
