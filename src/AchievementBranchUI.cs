/*
 * Shows one achievement branch as a selectable tab. Apply stores the SetInfo that later clicks
 * rely on, writes the branch title and shows the notice icon when the branch has any achievement
 * in the Clear state. Select swaps the title and line between two color states and toggles the
 * light sprites. A click hands the stored index to the owner's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Manage;

public class AchievementBranchUI : UIBase
{
    private SetInfo setInfo = new SetInfo();

    [SerializeField] private Gong.UI.UILabel text_Title = null;
    [SerializeField] private Gong.UI.UISprite sprite_Line = null;
    [SerializeField] private Gong.UI.UISprite[] sprite_Lights = null;
    [SerializeField] private GameObject go_NotiIcon = null;

    public struct SetInfo
    {
        public int index;
        public Achievement.Branch branch;
        public Action<int> onClickBranch;
    }

    public override void Init()
    {
        base.Init();

        // Every tab starts in the unselected look until Select(true) is called on it.
        Select( false );
        
        
    }

    public void Apply( SetInfo setInfo )
    {
        this.setInfo = setInfo;

        if( null != this.setInfo.branch )
        {
            UIUtil.SetText( text_Title, setInfo.branch.title );
        }

        bool isExistClear = setInfo.branch.IsExistsAchivements( MissionItem.State.Clear );
        UIUtil.SetActive( go_NotiIcon, isExistClear );

    }

    public void Select( bool select )
    {
        if( null != text_Title )
        {
            text_Title.SetColorOption( select == false ? Gong.UI.ColorUnit.State.Custom1 : Gong.UI.ColorUnit.State.Custom2 );
        }

        if( null != sprite_Line )
        {
            sprite_Line.SetColorOption( select == false ? Gong.UI.ColorUnit.State.Custom1 : Gong.UI.ColorUnit.State.Custom2 );
        }

        // sprite_Lights must be assigned, since it is iterated without a null check; each light is
        // shown only while the tab is selected.
        foreach( var item in sprite_Lights )
        {
            UIUtil.SetActive( item, select );
        }
    }

    

    public void OnClickBranch()
    {
        if( null != setInfo.onClickBranch )
        {
            setInfo.onClickBranch( setInfo.index );
        }

    }
}
