/*
 * Renders one achievement row: title, progress, percentage, description, an action button, reward
 * slots and a collapsible list of sub-step rows. Apply copies the SetInfo into a field that the
 * properties and click handlers read afterwards, so every click acts on the item from the most
 * recent Apply. The item's state drives the button label, whether the button is enabled, the
 * border and the background color. Sub-step rows are rebuilt on each Apply and start hidden;
 * OnClickExtend toggles them and can report a scroll position through onUpdateScroll.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Unit;
using Gong.UI;
using System.Linq;
using Manage;

public class AchievementItemUI : UIBase
{
    [SerializeField] private Text text_Title = null;
    [SerializeField] private Text text_Desc = null;
    [SerializeField] private Text text_CountSlashMax = null;
    [SerializeField] private Text text_Percentage = null;


    [SerializeField] private Button button_Interaction = null;

    [SerializeField] private UISprite image_Bg = null;
    [SerializeField] private UISprite image_Border = null;
    [SerializeField] private UISprite image_ExtendTab = null;
    [SerializeField] private AchievementSubItemUI subUIPrefab = null;
    [SerializeField] private GameObject subItemUIParent = null;

    [SerializeField] private GameObject go_rewardOneType = null;
    [SerializeField] private GameObject go_rewardTwoType = null;

    [SerializeField] private GameObject go_BeginBlank = null;
    [SerializeField] private GameObject go_EndBlank = null;

    /// <summary>
    /// Reward slots found under whichever reward container matches the reward count; reassigned on
    /// each Apply.
    /// </summary>
    private Unit.UnitItemUI[] unitItemUIs = null;

    /// <summary>
    /// Sub-step rows created by the last Apply, one per entry of item.lstSubItem; they are
    /// destroyed and replaced on the next Apply.
    /// </summary>
    private AchievementSubItemUI[] subUIs = null;

    private SetInfo setInfo = new SetInfo();

    public struct SetInfo
    {
        public int index;
        public Achievement.Item item;
        public Sprite sprite_Bg;
        public Action<int> onMove;
        public Action<Achievement.Item> onComplete;
        public Action<Vector2> onUpdateScroll;
    }

    public string interactionButtonText
    {
        get
        {
            if ( null == setInfo.item )
            {
                return string.Empty;
            }

            // Lock and Unlock share one label, so a locked item reads the same as an unlocked one
            // even though its button is disabled. A state not listed here, such as None, leaves
            // the ID at 0.
            int stringID = 0;
            switch ( setInfo.item.state )
            {
                case MissionItem.State.Lock : { stringID = 990953; break; }
                case MissionItem.State.Unlock: { stringID = 990953; break; }
                case MissionItem.State.Clear: { stringID = 990954; break; }
                case MissionItem.State.CompleteLock: { stringID = 990955; break; }
            }

            return Manage.Utility.GetString( stringID );
        }
    }

    public ColorUnit.State bgColorState
    {
        get
        {
            if( null == setInfo.item )
            {
                return ColorUnit.State.Normal;
            }

            
            switch( setInfo.item.state )
            {
                case MissionItem.State.Lock: { return ColorUnit.State.Custom0; }
                case MissionItem.State.Unlock: { return ColorUnit.State.Custom1; }
                case MissionItem.State.Clear: { return ColorUnit.State.Custom2; }
                case MissionItem.State.CompleteLock: { return ColorUnit.State.Custom3; }
            }

            return ColorUnit.State.Normal;
        }
    }


    public void Apply( SetInfo setInfo )
    {
        this.setInfo = setInfo;


        if( null != setInfo.item )
        {
            image_Bg.sprite = setInfo.sprite_Bg;

            UIUtil.SetText( text_Title, Manage.Utility.GetStringFormat(990960, new object[]{ setInfo.item.step, setInfo.item.title}) );
            UIUtil.SetText( text_CountSlashMax, Manage.Utility.GetStringFormat( 990951, new object[] { setInfo.item.currentCountClampMax, setInfo.item.maxCount } ) );
            UIUtil.SetText( text_Percentage, Manage.Utility.GetStringFormat( 990952, new object[] { setInfo.item.percentage } ) );
            UIUtil.SetText( text_Desc, setInfo.item.description );

            // Only Unlock (move to a scene) and Clear (claim) have actions in OnClickInteraction,
            // so the button is disabled in every other state.
            UIUtil.SetButtonEnabled( button_Interaction, setInfo.item.state == MissionItem.State.Unlock || setInfo.item.state == MissionItem.State.Clear );
            UIUtil.SetButtonName( button_Interaction, interactionButtonText );

            UIUtil.SetActive( image_Border, setInfo.item.state == MissionItem.State.Clear );

            if (image_ExtendTab != null)
            {
                // Custom2 is used only when the sub-item list exists and is empty; a missing list
                // gets the same look as a non-empty one.
                image_ExtendTab.SetColorOption(setInfo.item.lstSubItem == null || setInfo.item.lstSubItem.Count > 0 ? ColorUnit.State.Custom1 : ColorUnit.State.Custom2);
            }

            if (image_Bg != null)
            {
                image_Bg.SetColorOption(bgColorState);
            }

            if( null != setInfo.item.lstReward )
            {
                // Before the slot loop, at most one container is visible: the two-slot layout for
                // two or more rewards, the one-slot layout for exactly one, and neither for an
                // empty list.
                UIUtil.SetActive( go_rewardTwoType, ( 2 <= setInfo.item.lstReward.Count )   && 0 < setInfo.item.lstReward.Count );
                UIUtil.SetActive( go_rewardOneType, ( 2 > setInfo.item.lstReward.Count )    && 0 < setInfo.item.lstReward.Count );

                GameObject selecteRewardTypeObject = ( 2 > setInfo.item.lstReward.Count ) ? go_rewardOneType: go_rewardTwoType;
                // Without includeInactive this finds only slots that are currently active, so it
                // runs after the container has been switched on. Rewards beyond the slot count are
                // skipped.
                unitItemUIs = selecteRewardTypeObject.GetComponentsInChildren<Unit.UnitItemUI>();
                for ( int i = 0; i < setInfo.item.lstReward.Count; ++i )
                {
                    if ( i < unitItemUIs.Length && null != unitItemUIs[i] )
                    {
                        // A reward with itemTID 0 or below hides both containers and stops filling
                        // the remaining slots.
                        if ( 0 >= setInfo.item.lstReward[i].itemTID )
                        {
                            UIUtil.SetActive( go_rewardTwoType, false );
                            UIUtil.SetActive( go_rewardOneType, false );
                            break;
                        }

                        unitItemUIs[i].Apply( setInfo.item.lstReward[i].itemTID, setInfo.item.lstReward[i].itemCount, UnitItemUI.NameType.COUNT );
                    }
                }
            }
        }


        {
            if( null != setInfo.item.lstReward )
            {
                GameObject selecteRewardTypeObject = ( 2 > setInfo.item.lstReward.Count ) ? go_rewardOneType : go_rewardTwoType;
                // This pass includes inactive slots and has no itemTID check, so slots in a hidden
                // container also receive their reward data.
                unitItemUIs = selecteRewardTypeObject.GetComponentsInChildren<Unit.UnitItemUI>(true);
                for ( int i = 0; i < setInfo.item.lstReward.Count; ++i )
                {
                    if ( i < unitItemUIs.Length && null != unitItemUIs[i] )
                    {
                        unitItemUIs[i].Apply( setInfo.item.lstReward[i].itemTID, setInfo.item.lstReward[i].itemCount, UnitItemUI.NameType.COUNT );
                    }
                }
            }

            // Old rows are destroyed before the array is replaced, so repeated Apply calls do not
            // stack sub-rows under subItemUIParent.
            ClearSubUIs();

            var subItemList = setInfo.item.lstSubItem;
            if (subItemList != null)
            {
                subUIs = new AchievementSubItemUI[subItemList.Count];

                for ( int i = 0; i < subItemList.Count; ++i )
                {
                    subUIs[i] = MakeUI<AchievementSubItemUI>( subItemUIParent, new UIResc( "Mission", "Achievement", "AchievementSubItemUI", subUIPrefab ), true, false );
                    if ( null != subUIs[i] )
                    {
                        // The second argument is true for sub-steps whose step is lower than the
                        // item's current step, e.g. steps 1 and 2 when the item is on step 3.
                        subUIs[i].Apply( subItemList[i], subItemList[i].step < setInfo.item.step );
                        UIUtil.SetActive( subUIs[i], false );
                    }
                }
            }

            if ( null != go_EndBlank )
            {
                // The end spacer is moved after the newly created rows so it sits at the bottom of
                // the list once they are shown.
                go_EndBlank.transform.SetAsLastSibling();
                UIUtil.SetActive( go_EndBlank, false );
            }
        }
    }

    private void ClearSubUIs()
    {
        if ( null != subUIs )
        {
            for ( int i = 0; i < subUIs.Length; ++i )
            {
                if ( null != subUIs[i] )
                {
                    GameObject.Destroy( subUIs[i].gameObject );
                }
            }
        }
    }


    public void OnClickInteraction()
    {
        if( null == setInfo.item )
        {
            return;
        }

        switch( setInfo.item.state )
        {
            case MissionItem.State.None: { break; }
            case MissionItem.State.Clear: 
                
                // CompleteLock is called on the item before onComplete runs, so the callback
                // receives the item after that call.
                setInfo.item.CompleteLock();
                
                if( null != setInfo.onComplete )
                {
                    setInfo.onComplete( setInfo.item );
                }

                break;

            case MissionItem.State.Unlock: 
                
                if( null != setInfo.onMove )
                {
                    // Hands the item's moveSceneTID to the owner; no scene change happens in this
                    // method.
                    setInfo.onMove( setInfo.item.moveSceneTID );
                }

                break;

            case MissionItem.State.Lock: { break; }
            case MissionItem.State.CompleteLock: { break; }
        }
    }

    public void OnClickExtend()
    {
        bool isSubUIActive = false;

        if( null == subUIs )
        {
            return;
        }

        // Each non-null row flips its own active state, so rows toggle independently;
        // isSubUIActive ends up holding the state of the last non-null row.
        foreach( var subUI in subUIs )
        {
            if( null != subUI )
            {
                UIUtil.SetActive(subUI, !subUI.isActive );
                // Both spacers are flipped once per non-null row, with the begin spacer taking the
                // opposite of the end spacer's state before the end spacer flips.
                UIUtil.SetActive(go_BeginBlank, !go_EndBlank.activeSelf);
                UIUtil.SetActive(go_EndBlank, !go_EndBlank.activeSelf);

                isSubUIActive = subUI.isActive;
            }
        }

        if( isSubUIActive == true && null != setInfo.onUpdateScroll && subUIs.Length > 0 )
        {
            // The target y is this row's y minus its height minus the combined height of all
            // sub-rows, taking the first sub-row's height for each. Example: y -300, height 120
            // and three sub-rows of 80 give -300 - 120 - 240 = -660.
            setInfo.onUpdateScroll(new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y - rectTransform.sizeDelta.y - (subUIs.Length * subUIs[0].rectTransform.sizeDelta.y) ) );
        }
    }
}
