using UnityEngine;

namespace Manage.Skin
{
    /// <summary>
    /// The account's skin: each SkinType names one of the skin's resources (its row in the user
    /// skin table lists them in SkinType order), loaded from the skin's bundle.
    /// </summary>
    public static class Utility
    {
        /// <summary>The skin's sprite for type; skinTID -1 is the account's own skin.</summary>
        public static Sprite GetResource(SkinType type, int skinTID = -1)
        {
            UserSkinListData data = UserSkinListTBL.GetData(skinTID < 0 ? Singleton<UserInfo>.Inst.accountSkinTID : skinTID);
            if (null == data)
                return null;
            return Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, data.bundelName, data.GetResource((int)type));
        }

        public static string GetCurrentSkinName()
        {
            UserSkinListData data = UserSkinListTBL.GetData(Singleton<UserInfo>.Inst.accountSkinTID);
            return null == data ? string.Empty : data.skinName;
        }

        /// <summary>Morning, afternoon or night by this month's hours in the skin time table.</summary>
        public static SkinTime GetCurrentSkinTime()
        {
            return UserSkinTimeTBL.GetTime();
        }

        public static Sprite GetImage_UserSkinIcon(int skinTID) { return GetImage(skinTID, data => data.iconRescName); }
        public static Sprite GetImage_UserSkinPreview(int skinTID) { return GetImage(skinTID, data => data.previewResc); }
        public static Sprite GetImage_UserInfoSkin(int skinTID) { return GetImage(skinTID, data => data.userInfoResc); }

        static Sprite GetImage(int skinTID, System.Func<UserSkinListData, string> resc)
        {
            UserSkinListData data = UserSkinListTBL.GetData(skinTID);
            return null == data ? null : Singleton<AssetManager>.Inst.LoadAssetRes<Sprite>(RESOURCE_TYPE.Texture, data.bundelName, resc(data));
        }

        /// <summary>How the skin is had: its description text.</summary>
        public static string GetTxt_GetMethod(int skinTID)
        {
            UserSkinListData data = UserSkinListTBL.GetData(skinTID);
            return null == data ? string.Empty : Manage.Utility.GetString(data.skinDescTID);
        }

        /// <summary>The displayed skins of one kind (every kind for 0 or less), by their order number; the default skin is not listed (the skin box holds an item for each other skin).</summary>
        public static System.Collections.Generic.List<UserSkinListData> GetSortList(int filterType)
        {
            var list = UserSkinListTBL.GetList().FindAll(data => data.isOnDisplay && !data.isDefault && (filterType <= 0 || data.skinKindTID == filterType));
            list.Sort((l, r) => l.orderNo.CompareTo(r.orderNo));
            return list;
        }
    }
}
