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
    }
}
