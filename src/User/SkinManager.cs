/*
 * Skin collection built on EquipManager that also counts skin filter types in a FilterModule and
 * runs a repeating expiry check through EventTimer. The timer action is registered when an item
 * arrives while the list is empty, and it is removed when a removal leaves the list empty or when
 * Reset runs. If an expiry sweep leaves nothing equipped, the manager falls back to the table's
 * default skin and refreshes the UI that shows the player's skin.
 */
using System.Collections.Generic;

namespace User
{
    public class SkinManager : EquipManager<SkinBase>
    {
        FilterModule<UserSkinListData> filter = new FilterModule<UserSkinListData>();

        public override void Initialize()
        {
            // base.Initialize calls Reset through virtual dispatch, so this override's Reset also
            // clears the filter and removes the timer action before the filter is seeded again.
            base.Initialize();

            // The default set counts only skins that are on display and are not the default skin.
            // filter.Add(0) then puts type 0 in the active set, so it is listed even when no skins
            // are owned.
            filter.Initialzie(UserSkinListTBL.GetList(), (UserSkinListData data) => { return (data.isDefault || !data.isOnDisplay) ? false : true; });
            filter.Add(0);
        }

        public override void Reset()
        {
            base.Reset();
            filter.Reset();

            Singleton<EventTimer>.Inst.RemoveAction(EventTimer.Type.User_Skin);
        }

        public override void Add(SkinBase item)
        {
            if (null == item)
            {
                return;
            }

            // Checked before base.Add, so the action is registered whenever the list is empty at
            // this moment, even if base.Add then rejects the item.
            if (1 > equipList.Count)
            {
                Singleton<EventTimer>.Inst.AddAction(EventTimer.Type.User_Skin, 1, DistroyExpireEquips, true);
            }

            base.Add(item);
            // Counted even when base.Add rejects an expired item; skipped when tblData is null.
            if (null != item.tblData)
            {
                filter.Add(item.tblData.filterType);
            }
        }

        /// <summary>
        /// The filter count drops before the base removal. The method returns true whether or not
        /// any item matched.
        /// </summary>
        public override bool Remove(int TID)
        {
            SkinBase item = Get(TID);
            if (null != item && null != item.tblData)
            {
                filter.Remove(item.tblData.filterType);
            }

            if (base.Remove(TID))
            {
                if (0 >= equipList.Count)
                {
                    Singleton<EventTimer>.Inst.RemoveAction(EventTimer.Type.User_Skin);
                }
            }

            return true;
        }

        public override void DistroyExpireEquips()
        {
            base.DistroyExpireEquips();

            // Runs after the base sweep. current is null both when the equipped skin just expired
            // and when nothing was equipped before the sweep.
            if (null == current)
            {
                // If the default TID is not in the list, SetCurrent returns false and current
                // stays null.
                SetCurrent(UserSkinListTBL.GetDefaultTID());
                
                var userInfoBoxUIInfo = UserInfoBoxUI.GetSetInfo();
                // Only an info box that shows the player's own data gets the new skin TID.
                if (userInfoBoxUIInfo.isMine)
                {
                    userInfoBoxUIInfo.skinTID = GetCurrentTID();

                    UserInfoBoxUI.Refresh();
                }

                RefreshUI.Refresh(RefreshUI.Type.mainBoard);
                MainTopUI.Refresh();
            }
        }

        public override void Equip(int TID, bool isOnTimer, int expireHour, int remainSecond)
        {
            base.Equip(TID, isOnTimer, expireHour, remainSecond);
            RefreshUI.Refresh(RefreshUI.Type.mainBoard);
        }

        public override List<int> GetActiveFilterList()
        {
            return filter.GetActiveFilterList();
        }
    }
}
