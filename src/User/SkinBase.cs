/*
 * Skin item that looks up its table row by TID when it is built and exposes display data from that
 * row. When no row exists, every property falls back: false for the flags, empty strings for name,
 * description and image, and -1 for the shop link.
 */
namespace User
{
    public class SkinBase : EquipBase
    {
        public SkinBase(int TID, bool isUsed, bool isPeriod, int expireHour, int remainExpireSecond)
            : base(TID, isUsed, isPeriod, expireHour, remainExpireSecond)
        {
            tblData = UserSkinListTBL.GetData(TID);
        }

        public UserSkinListData tblData { get; private set; }

        public bool isDefault { get { return (null != tblData) && (tblData.isDefault); } }
        public bool isOnDisplay { get { return (null != tblData) && (tblData.isOnDisplay); } }

        /// <summary>
        /// Name and description pass the row's text IDs through Manage.Utility.GetStringFormat.
        /// </summary>
        public string name { get { return (null != tblData) ? Manage.Utility.GetStringFormat(tblData.skinNameTID) : string.Empty; } }
        public string description { get { return (null != tblData) ? Manage.Utility.GetStringFormat(tblData.skinDescTID) : string.Empty; } }
        public string imageName { get { return (null != tblData) ? tblData.iconRescName : string.Empty; } }
        public int linkID { get { return (null != tblData) ? tblData.shopLinkTID : -1; } }
    }
}
